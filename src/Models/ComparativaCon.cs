/*
 * Five fixed price and supplier pairs, matched by their 1 to 5 suffix; it has PrecioProveedor's
 * shape without precioselec.
 */
namespace calnenix.Models
{
    public class ComparativaCon
    {
        public decimal precio1 { get; set; }
        public string proveedor1 { get; set; }
        public decimal precio2 { get; set; }
        public string proveedor2 { get; set; }
        public decimal precio3 { get; set; }
        public string proveedor3 { get; set; }
        public decimal precio4 { get; set; }
        public string proveedor4 { get; set; }
        public decimal precio5 { get; set; }
        public string proveedor5 { get; set; }

    }
}
