/*
 * Bundles header text fields with subtotal, iva and total as float values, plus a list of CompraD
 * lines in Productos.
 */
using System.Collections.Generic;
using System.Web;

namespace calnenix.Models
{
    public class ProveedorOC
    {
        public string OC_PEDIDO { get; set; }
        public string Direccion { get; set; }
        public string Atencionde { get; set; }
        public string Transporte { get; set; }
        public string FormaPag { get; set; }
        public string Modalidad { get; set; }
        public string TerminosPago { get; set; }
        public string Penalidad { get; set; }
        /// <summary>
        /// tcambio is a string, so any numeric use needs parsing by the consumer.
        /// </summary>
        public string tcambio { get; set; }
        public string Proveedor { get; set; }
        public string Nombre { get; set; }
        public string NombreObra { get; set; }
        public string NombreProveedor { get; set; }
        public string NombreRequisicion { get; set; }
        public float subtotal { get; set; }
        public float iva { get; set; }
        public float total { get; set; }
        public string almacen { get; set; }

        /// <summary>
        /// Productos is not initialized, so it stays null until set or bound from input.
        /// </summary>
        public List<CompraD> Productos { get; set; }
    }
}
