/*
 * Holds one is_requisicion row as read by the Autorizacion1 endpoint: autorizar1 and autorizar2 as
 * ints, their two comments, and fecha kept as text.
 */
using System.Web;

namespace calnenix.Models
{
    public class SelectAutorizacion
    {
        public int id { get; set; }
        public string requisicion { get; set; }
        public string solicita { get; set; }
        public int autorizar1 { get; set; }
        public int autorizar2 { get; set; }
        public string comentarios1 { get; set; }
        public string comentarios2 { get; set; }
        public string fecha { get; set; }
        public int idobra { get; set; }
        public string almacen { get; set; }
    }
}
