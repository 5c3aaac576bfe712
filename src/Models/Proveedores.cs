/*
 * Holds an integer id and a nombre, the same shape as ProvSelect.
 */
using System.Web;

namespace calnenix.Models
{
    public class Proveedores
    {
        public int id { get; set; }
        public string nombre { get; set; }
    }
}
