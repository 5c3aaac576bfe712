/*
 * Model for one garantias table row, filled by LLENACTEController's Garantias action.
 */
using System.Web;

namespace calnenix.Controllers
{
    public class Garantias
    {
        public string id { get; set; }
        public string garantia { get; set; }
    }
}
