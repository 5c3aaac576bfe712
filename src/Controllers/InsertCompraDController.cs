/*
 * Declares an empty Web API controller type inside the Models namespace.
 */
using System.Net.Http;
using System.Web.Http;
using calnenix.Models;


namespace calnenix.Models
{
    public class InsertCompraDController : ApiController
    {
    }
}
