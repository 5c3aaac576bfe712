/*
 * Search input: a parametro string and an integer pagina, which is 0 when omitted.
 */
namespace calnenix.Models
{
    public class Buscararticulos
    {
        public string parametro { get; set; }

        public int pagina { get; set; }
    }
}
