/*
 * Flat read model that joins the Almacen fields (id, id_Obra, CodigoAlmacen) with a copy of the
 * work record's commercial and cost columns. It mirrors Obras but types most factor, percentage
 * and DLS columns as decimal instead of string, so the two cannot be exchanged field for field
 * without conversion.
 */
namespace calnenix.Models
{
    public class AlmacenSelect
    {
        public int id { get; set; }
        public int id_Obra { get; set; }
        public string CodigoAlmacen { get; set; }
        public string nombreObra { get; set; }
        public string codigoObra { get; set; }
        public string SocioCliente { get; set; }
        public string Anticipo { get; set; }
        public string LicitacionAdjudicacion { get; set; }
        public string ValorGarantia { get; set; }
        public string PorcentajeAnticipo { get; set; }
        public string Observacion { get; set; }
        public string TazonSocialCliente { get; set; }
        public string RFC { get; set; }
        public string Fecha_SolApertura { get; set; }
        public string DireccionRazonsocial { get; set; }
        public string descripcionOT { get; set; }
        public string tipoObra { get; set; }
        public string estatus { get; set; }
        /// <summary>
        /// anioApertura is a non-nullable int, so a missing value reads as 0.
        /// </summary>
        public int anioApertura { get; set; }
        public string codigoCliente { get; set; }
        public string NombreCliente { get; set; }
        public string CTEHabitual { get; set; }
        public string CodOferta { get; set; }
        public string Divisa { get; set; }
        public string CodEmpleadoJefeObra { get; set; }
        public string DuracionEstimada { get; set; }
        public decimal Importe { get; set; }
        /// <summary>
        /// HorasPropuesas is an int here but a string in Obras and Obra_nueva.
        /// </summary>
        public int HorasPropuesas { get; set; }
        public decimal TipoCambio { get; set; }
        public decimal FactMateriales { get; set; }
        public decimal FactManoObra { get; set; }
        public decimal FactEquipos { get; set; }
        /// <summary>
        /// DLSFactManoObra stays a string while the neighbouring DLS columns are decimal.
        /// </summary>
        public string DLSFactManoObra { get; set; }
        /// <summary>
        /// The decimal cost, percentage and DLS columns default to 0, not null, when absent.
        /// </summary>
        public decimal CostMateriales { get; set; }
        public decimal DLSMateriales { get; set; }
        public decimal CostEquipos { get; set; }
        public decimal PorcEquipos { get; set; }
        public decimal DLSEquipos { get; set; }
        public decimal CostMODirecta { get; set; }
        public decimal PorcMODirecta { get; set; }
        public decimal DLSMODirecta { get; set; }
        public decimal CostSubcontratas { get; set; }
        public decimal PorcSubcontratas { get; set; }
        public decimal DLSSubcontratas { get; set; }
        public decimal CostMedAuxSys { get; set; }
        public decimal PorcMedAuxSys { get; set; }
        public decimal DLSMedAuxSys { get; set; }
        public decimal CostMOIndirecta { get; set; }
        public decimal DLSMOIndirecta { get; set; }
        public decimal CostOtrosIndirectos { get; set; }
        public decimal PorcOtrosIndirectos { get; set; }
        public decimal DLSOtrosIndirectos { get; set; }
        public decimal CosteTotal { get; set; }
        public decimal PorcMargenBruto { get; set; }
        public decimal PorcGastosOficinasCentrales { get; set; }
        public decimal GastosFinancieros { get; set; }
        public decimal PorcGastosFinancieros { get; set; }
        public decimal MargenNeto { get; set; }
        public decimal PorcMargenNeto { get; set; }
        /// <summary>
        /// Almacen is a separate string from CodigoAlmacen; this type does not link the two.
        /// </summary>
        public string Almacen { get; set; }
    }
}
