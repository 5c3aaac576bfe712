/*
 * Movement record with four strings and a float Cantidad, so fractional quantities are allowed.
 */
namespace calnenix.Models
{
    public class Movimientos_Almacen
    {
        public string Movimiento { get; set; }
        public string Concepto { get; set; }
        public float Cantidad { get; set; }
        public string Clave_Art { get; set; }
        public string Alm_Destino { get; set; }
    }
}
