/*
 * Holds twenty string properties with auto-implemented accessors and no logic, so any value, null
 * included, is stored and read back unchanged; BuscarProveedor inherits all of them.
 */
namespace calnenix.Models
{
    public class CreatProv
    {
        public string Proveedor { get; set; }
        public string Rama { get; set; }
        public string Nombre { get; set; }
        public string Direccion { get; set; }
        public string Direccion_numero { get; set; }
        public string Delegacion { get; set; }
        public string Colonia { get; set; }
        public string Poblacion { get; set; }
        public string Estado { get; set; }
        public string Pais { get; set; }
        /// <summary>
        /// CodigoPostal, like Telefono and RFC, is a plain string, so no length or digit check
        /// applies and leading zeros are kept.
        /// </summary>
        public string CodigoPostal { get; set; }
        public string Contacto { get; set; }
        public string Telefono { get; set; }
        public string Email { get; set; }
        public string RFC { get; set; }
        public string Zona_de_impuesto { get; set; }
        public string Condiciones { get; set; }
        public string Horatio_de_Revision { get; set; }
        public string Dia_de_Pago { get; set; }
        public string Referencias { get; set; }
    }
}
