/*
 * Holds an id, an integer id_Obra reference and a string CodigoAlmacen.
 */
namespace calnenix.Models
{
    public class Almacen
    {
        public int id { get; set; }
        public int id_Obra { get; set; }
        public string CodigoAlmacen { get; set; }
    }
}
