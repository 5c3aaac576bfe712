/*
 * Describes one detail line with the same fields as REquisD. It adds an ID, Importe and PU as
 * text, a decimal precioselec, and a Precios list of Precios2 entries.
 */
using System.Collections.Generic;
using System.Web;

namespace calnenix.Models
{
    public class RequisDetSelect
    {
        public int ID { get; set; }
        public int Cantidad { get; set; }
        public int Cantidad_pendiente { get; set; }
        public string Codigo { get; set; }
        public string Descripcion { get; set; }
        public float EQUIPOHERRAMIENTA_cost { get; set; }
        public string Estatus { get; set; }
        public int IDobra { get; set; }
        public float MANOOBRA_cost { get; set; }
        public float MAT_cost { get; set; }
        public string Unidad { get; set; }
        public int cantidad_solicitada { get; set; }
        public int idrequisicion { get; set; }
        public string fecha_entrega { get; set; }
        public string Importe { get; set; }
        public string PU { get; set; }
        /// <summary>
        /// precioselec is decimal while the cost fields are float, so mixing them in arithmetic
        /// needs an explicit cast.
        /// </summary>
        public decimal precioselec { get; set; }
        public List<Precios2> Precios { get; set; }
    }
}
