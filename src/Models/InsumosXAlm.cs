/*
 * Line read with decimal costs, Concepto in place of Descripcion, an almacen string, and a chosen
 * price precioselec beside the Precios list of Precios2 entries.
 */
namespace calnenix.Models
{
    using System.Collections.Generic;

    public class InsumosXAlm
    {
        public int ID { get; set; }
        public int IDobra { get; set; }
        public string Codigo { get; set; }
        public string Concepto { get; set; }
        public string Unidad { get; set; }
        public int Cantidad { get; set; }
        public decimal MAT_cost { get; set; }
        public decimal MANOOBRA_cost { get; set; }
        public decimal EQUIPOHERRAMIENTA_cost { get; set; }
        public int Cantidad_solicitada { get; set; }
        public int Cantidad_pendiente { get; set; }
        public string Estatus { get; set; }
        public string Categoria { get; set; }
        public string almacen { get; set; }
        public decimal precioselec { get; set; }

        /// <summary>
        /// The list is null when not set, not empty.
        /// </summary>
        public List<Precios2> Precios { get; set; }
    }
}
