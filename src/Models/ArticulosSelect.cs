/*
 * Read shape of an article row in which every field but ID is a string, including Impuesto1,
 * Precio2 and the ultimoCambio and Alta values.
 */
namespace calnenix.Models
{
    public class ArticulosSelect
    {
        public int ID { get; set; }
        public string Articulo { get; set; }
        public string Descripcion1 { get; set; }
        public string MonedaPrecio { get; set; }
        public string MonedaCosto { get; set; }
        public string Categoria { get; set; }
        public string Impuesto1 { get; set; }
        public string Unidad { get; set; }
        public string Proveedor { get; set; }
        /// <summary>
        /// CrearArticulo types Precio2 as float.
        /// </summary>
        public string Precio2 { get; set; }
        public string ultimoCambio { get; set; }
        public string Alta { get; set; }
        public string Estatus { get; set; }
    }
}
