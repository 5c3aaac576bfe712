/*
 * Input for a new article; unlike ArticulosSelect, it types Impuesto1 as int and Precio2 as float
 * and carries no ID.
 */
namespace calnenix.Models
{
    public class CrearArticulo
    {
        public string Articulo { get; set; }
        public string Descripcion1 { get; set; }
        public string MonedaPrecio { get; set; }
        public string MonedaCosto { get; set; }
        public string Categoria { get; set; }
        public int Impuesto1 { get; set; }
        public string Unidad { get; set; }
        public string Proveedor { get; set; }
        public float Precio2 { get; set; }
    }
}
