using System.Web;

namespace calnenix.Controllers
{
    /// <summary>
    /// Plain property bag; every property is a string and stays null until assigned.
    /// </summary>
    public class CTEModel
    {

        public string  Cliente{ get; set; }
        public string ClienteNombre { get; set; }
        public string RazonSocial { get; set; }
        public string RFC { get; set; }
        public string DirRazon { get; set; }
        public string codigopostal { get; set; }
        public string Descripcion1 { get; set; }
    }
}
