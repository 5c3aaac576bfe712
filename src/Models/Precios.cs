/*
 * Price comparison row for one articulo and IDobra: five float prices, each with a supplier name
 * and a matching IDprovN integer, plus a chosen precioselec.
 */
namespace calnenix.Models
{
    public class Precios
    {
        public string articulo { get; set; }
        public float precio1 { get; set; }
        public string proveedor1 { get; set; }
        public float precio2 { get; set; }
        public string proveedor2 { get; set; }
        public float precio3 { get; set; }
        public string proveedor3 { get; set; }
        public float precio4 { get; set; }
        public string proveedor4 { get; set; }
        public float precio5 { get; set; }
        public string proveedor5 { get; set; }


        /// <summary>
        /// IDprovN pairs by suffix with proveedorN and precioN, so IDprov2 goes with precio2 and
        /// proveedor2; unset slots read as 0.
        /// </summary>
        public int IDprov1 { get; set; }
        public int IDprov2 { get; set; }
        public int IDprov3 { get; set; }
        public int IDprov4 { get; set; }
        public int IDprov5 { get; set; }

        public int IDobra { get; set; }
        public float precioselec { get; set; }
    }
}
