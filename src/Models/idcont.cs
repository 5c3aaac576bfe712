/*
 * Article summary with an integer id, a float precio and string descripcion1, unidad and
 * categoria.
 */
namespace calnenix.Models
{
    public class idcont
    {
        public int id { get; set; }
        public string descripcion1 { get; set; }
        public string unidad { get; set; }
        public float precio { get; set; }
        public string categoria { get; set; }
    }
}
