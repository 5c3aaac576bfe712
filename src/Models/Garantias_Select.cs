/*
 * Read shape with integer id and IDObra, string Garantia and valor, and an Almacen string.
 */
namespace calnenix.Models
{
    public class Garantias_Select
    {
        public int id { get; set; }
        public int IDObra { get; set; }
        public string Garantia { get; set; }
        public string valor { get; set; }
        public string Almacen { get; set; }
    }
}
