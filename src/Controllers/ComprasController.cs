/*
 * Empty API controller that declares no actions, so nothing routes here.
 */
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;
using calnenix.Models;

namespace calnenix.Controllers
{
    public class ComprasController : ApiController
    {
       
    }
}
