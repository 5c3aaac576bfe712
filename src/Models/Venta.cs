/*
 * Holds an integer ID and ten string fields such as Empresa, Cliente, RFC and mail, with no
 * validation or defaults, so unset strings stay null.
 */
using System.Web;

namespace calnenix.Models
{
    public class Venta
    {
        public int ID { get; set; }
        public string Empresa { get; set; }
        public string mail { get; set; }
        public string Mov { get; set; }
        public string MovID { get; set; }
        public string Cliente { get; set; }
        public string Direccion { get; set; }
        public string Colonia { get; set; }
        public string RFC { get; set; }
        public string Proyecto { get; set; }
        public string NombreAG { get; set; }
    }
}
