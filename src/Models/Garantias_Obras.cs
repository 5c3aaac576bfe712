/*
 * String id, name and valor; listed in Obra_nueva.Garantias.
 */
namespace calnenix.Models
{
    public class Garantias_Obras
    {
        public string id { get; set; }
        public string name { get; set; }
        public string valor { get; set; }
    }
}
