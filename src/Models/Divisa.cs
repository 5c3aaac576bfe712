/*
 * Wraps a single name string; Obra_nueva holds a list of these.
 */
namespace calnenix.Models
{
    public class Divisa
    {
        public string name { get; set; }
    }
}
