/*
 * Input line with integer quantities and float MAT_cost, MANOOBRA_cost and EQUIPOHERRAMIENTA_cost;
 * Listainsumos wraps a list of it.
 */
namespace calnenix.Models
{
    public class Insumos
    {
        public int ID { get; set; }
        public int IDobra { get; set; }
        public string Codigo { get; set; }
        public string Descripcion { get; set; }
        public string Unidad { get; set; }
        public int Cantidad { get; set; }
        public float MAT_cost { get; set; }
        public float MANOOBRA_cost { get; set; }
        public float EQUIPOHERRAMIENTA_cost { get; set; }
        public int cantidad_solicitada { get; set; }
        public int Cantidad_pendiente { get; set; }
        public string Estatus { get; set; }

        /// <summary>
        /// Categoria is the only field here that CompraD does not also have.
        /// </summary>
        public string Categoria { get; set; }
    }
}
