/*
 * Wraps one integer ID, which is 0 when absent from the input.
 */
namespace calnenix.Models
{
    public class IDAutorizacion
    {
        public int ID { get; set; }

    }
}
