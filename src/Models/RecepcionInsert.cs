using System.Collections.Generic;
using System.Web;

namespace calnenix.Models
{
    /// <summary>
    /// Repeats the five Recepcion header fields and adds NombreCompra, Estatus, Evidencia, ID and
    /// ID_COMPRA, plus a Productos list of ProductREC lines that starts null.
    /// </summary>
    public class RecepcionInsert
    {
        public string REC_OC { get; set; }
        public string Proveedor { get; set; }
        public string ReferenciaProveedor { get; set; }
        public string FechaREC { get; set; }
        public string Almacen { get; set; }
        public string NombreCompra { get; set; }
        public List<ProductREC> Productos { get; set; }
        public string Estatus { get; set; }
        public int ID_COMPRA { get; set; }
        public int ID { get; set; }
        public string Evidencia { get; set; }
    }
}
