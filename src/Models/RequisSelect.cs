/*
 * Holds seven fields, all strings except idObra. Requisi has the same shape with almacen in place
 * of Fecha.
 */
using System.Web;

namespace calnenix.Models
{
    public class RequisSelect
    {
        public string requisicion { get; set; }
        public string NombreRequisicion { get; set; }
        public int idObra { get; set; }
        public string nombreObra { get; set; }
        public string solicita { get; set; }
        public string Observaciones { get; set; }
        public string Fecha { get; set; }
    }
}
