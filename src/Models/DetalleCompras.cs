/*
 * Detail row with an integer Cantidad and float Costo and Impuesto1, keyed by the Articulo and
 * Almacen strings.
 */
namespace calnenix.Models
{
    public class DetalleCompras
    {
        public int ID { get; set; }
        public int Cantidad { get; set; }
        public string Almacen { get; set; }
        public string Articulo { get; set; }
        public float Costo { get; set; }
        public float Impuesto1 { get; set; }
    }
}
