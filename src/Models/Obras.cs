/*
 * Read shape of a work record keyed by idObra; it has Obra_nueva's scalar fields with the same
 * string and decimal types, a single Divisa string in place of the lists, and adds Almacen and
 * NextRequi.
 */
namespace calnenix.Models
{
    public class Obras
    {

        /// <summary>
        /// idObra is an int that reads as 0 when absent.
        /// </summary>
        public int idObra { get; set; }
        public string nombreObra { get; set; }
        public string codigoObra { get; set; }
        public string SocioCliente { get; set; }
        public string Anticipo { get; set; }
        public string LicitacionAdjudicacion { get; set; }
        /// <summary>
        /// ValorGarantia and PorcentajeAnticipo are strings here but float in InsertObra.
        /// </summary>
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
        /// anioApertura is an int and is 0 when absent.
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
        /// HorasPropuesas is text here, while AlmacenSelect reads it as an int.
        /// </summary>
        public string HorasPropuesas { get; set; }
        public decimal TipoCambio { get; set; }
        public string FactMateriales { get; set; }
        public string FactManoObra { get; set; }
        public string FactEquipos { get; set; }
        public string DLSFactManoObra { get; set; }
        public decimal CostMateriales { get; set; }
        public string DLSMateriales { get; set; }
        public decimal CostEquipos { get; set; }
        public string PorcEquipos { get; set; }
        public string DLSEquipos { get; set; }
        public decimal CostMODirecta { get; set; }
        public string PorcMODirecta { get; set; }
        public string DLSMODirecta { get; set; }
        public decimal CostSubcontratas { get; set; }
        public string PorcSubcontratas { get; set; }
        public string DLSSubcontratas { get; set; }
        public decimal CostMedAuxSys { get; set; }
        public string PorcMedAuxSys { get; set; }
        public string DLSMedAuxSys { get; set; }
        public decimal CostMOIndirecta { get; set; }
        public string DLSMOIndirecta { get; set; }
        public decimal CostOtrosIndirectos { get; set; }
        public string PorcOtrosIndirectos { get; set; }
        public string DLSOtrosIndirectos { get; set; }
        /// <summary>
        /// CosteTotal, MargenNeto and the other string totals pass through as text; nothing here
        /// adds up the decimal Cost fields.
        /// </summary>
        public string CosteTotal { get; set; }
        public string PorcMargenBruto { get; set; }
        public decimal PorcGastosOficinasCentrales { get; set; }
        public string GastosFinancieros { get; set; }
        public decimal PorcGastosFinancieros { get; set; }
        public string MargenNeto { get; set; }
        public string PorcMargenNeto { get; set; }

        /// <summary>
        /// NextRequi appears only here; Almacen also appears in AlmacenSelect and Garantias_Select.
        /// </summary>
        public string Almacen { get; set; }
        public string NextRequi { get; set; }

    }
}
