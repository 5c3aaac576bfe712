/*
 * Carries an int id and ID_COMPRA, with FacturaProveedor, fechaTomaRevision, Estatus and Proveedor
 * kept as strings.
 */
using System.Web;

namespace calnenix.Models
{
    public class RecepcionDatos
    {
        public int id { get; set; }
        public string FacturaProveedor { get; set; }
        public string fechaTomaRevision { get; set; }
        public string Estatus { get; set; }
        public string Proveedor { get; set; }
        public int ID_COMPRA { get; set; }
    }
}
