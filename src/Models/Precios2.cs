/*
 * One decimal price, a supplier name and an Id; InsumosXAlm lists these.
 */
namespace calnenix.Models
{
    public class Precios2
    {
        public decimal precio { get; set; }
        public string proveedor { get; set; }
        public int Id { get; set; }
    }
}
