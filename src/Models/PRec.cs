/*
 * Wraps a list of Precios under Precios11, which is null until assigned.
 */
namespace calnenix.Models
{
    using System.Collections.Generic;

    public class PRec
    {
        public List<Precios> Precios11 { get; set; }
    }
}
