/*
 * Holds five text fields for a reception header, including FechaREC as an unparsed string.
 */
using System.Web;

namespace calnenix.Models
{
    public class Recepcion
    {
        public string REC_OC { get; set; } 
        public string Proveedor { get; set; }
        public string ReferenciaProveedor { get; set; }
        public string FechaREC { get; set; }
        public string Almacen { get; set; }
    }
}
