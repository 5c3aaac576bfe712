/*
 * Input for creating a work record with scalar fields only; compared with Obra_nueva, it has
 * Divisa as a single string and no cost breakdown or lists.
 */
namespace calnenix.Models
{
    public class InsertObra
    {

        public string nombreObra { get; set; }
        public string codigoObra { get; set; }
        public string SocioCliente { get; set; }
        public string Anticipo { get; set; }
        public string LicitacionAdjudicacion { get; set; }
        /// <summary>
        /// ValorGarantia and PorcentajeAnticipo are float here but string in Obras, Obra_nueva and
        /// AlmacenSelect.
        /// </summary>
        public float ValorGarantia { get; set; }
        public float PorcentajeAnticipo { get; set; }
        public string Observacion { get; set; }
        public string TazonSocialCliente { get; set; }
        public string RFC { get; set; }
        public string Fecha_SolApertura { get; set; }
        public string DireccionRazonsocial { get; set; }
        public string descripcionOT { get; set; }
        public string tipoObra { get; set; }
        public string estatus { get; set; }
        public int anioApertura { get; set; }
        public string codigoCliente { get; set; }
        public string NombreCliente { get; set; }
        public string CTEHabitual { get; set; }
        public string CodOferta { get; set; }
        public string Divisa { get; set; }

        public string CodEmpleadoJefeObra { get; set; }
        public string DuracionEstimada { get; set; }

        /// <summary>
        /// Importe is float here but decimal in the other work types.
        /// </summary>
        public float Importe { get; set; }
        public int HorasPropuesas { get; set; }
        /// <summary>
        /// PorcentajeMejora, an int, appears in this type only.
        /// </summary>
        public int PorcentajeMejora { get; set; }
    }
}
