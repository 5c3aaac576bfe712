/*
 * Wraps a list of Insumos under Insumo, which is null until assigned.
 */
namespace calnenix.Models
{
    using System.Collections.Generic;

    public class Listainsumos
    {
        public List<Insumos> Insumo { get; set; }
    }
}
