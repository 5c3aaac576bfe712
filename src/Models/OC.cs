/*
 * Wraps a list of ProveedorOC under Proveedor, which is null until assigned.
 */
namespace calnenix.Models
{
    using System.Collections.Generic;

    public class OC
    {
        public List<ProveedorOC> Proveedor { get; set; }
    }
}
