/*
 * Wraps one integer id, which is 0 when absent from the input.
 */
namespace calnenix.Models
{
    public class IDObra
    {
        public int id { get; set; }
    }
}
