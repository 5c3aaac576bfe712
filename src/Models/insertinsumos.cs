/*
 * Input line for Obra_nueva.ExplosionInsumos; instead of three cost columns, it splits cost into
 * six float categories.
 */
namespace calnenix.Models
{
    public class insertinsumos
    {
        public int IDobra { get; set; }
        public string Codigo { get; set; }
        public string Concepto { get; set; }
        public string Unidad { get; set; }
        /// <summary>
        /// Cantidad is an int, so fractional quantities cannot be held.
        /// </summary>
        public int Cantidad { get; set; }

        public string Categoria { get; set; }
        public float COSTO_MATERIAL { get; set; }
        public float COSTE_MO_DIRECTA { get; set; }
        public float GASTOS_SUBCONTRATOS { get; set; }
        public float MED_AUXI_SIS { get; set; }
        public float COSTE_MO_INDIRECTA { get; set; }
        public float COSTE_OTROS_INDIRECTOS { get; set; }
    }
}
