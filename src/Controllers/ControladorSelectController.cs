/*
 * Empty API controller that declares no actions, so nothing routes here.
 */
using System.Web.Http;

namespace calnenix.Controllers
{
    public class ControladorSelectController : ApiController
    {
    }
}
