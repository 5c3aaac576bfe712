/*
 * Input record whose ten fields are all strings, including both dates, so no format or type is
 * enforced on binding.
 */
namespace calnenix.Models
{
    public class InsertDataBiis
    {

        public string Solicitud { get; set; }
        public string Referencia1 { get; set; }
        public string Referencia2 { get; set; }
        public string Origen { get; set; }
        public string Destino { get; set; }
        public string fecha_inicio { get; set; }
        public string fecha_act { get; set; }
        public string linea_transporte { get; set; }
        public string chofer { get; set; }
        public string estatus { get; set; }
    }
}
