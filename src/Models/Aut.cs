/*
 * Wraps one integer, aut, which reads as 0 when absent.
 */
namespace calnenix.Models
{
    public class Aut
    {
        public int aut { get; set; }

    }
}
