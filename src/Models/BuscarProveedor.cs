/*
 * Adds an integer ID and string Estatus and Alta to every inherited CreatProv field.
 */
namespace calnenix.Models
{
    public class BuscarProveedor : CreatProv
    {
        public int ID { get; set; }
        public string Estatus { get; set; }
        public string Alta { get; set; }
    }
}
