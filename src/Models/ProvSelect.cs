/*
 * Holds just an integer id and a nombre string.
 */
using System.Web;

namespace calnenix.Models
{
    public class ProvSelect
    {
        public int id { get; set; }
        public string nombre { get; set; }
    }
}
