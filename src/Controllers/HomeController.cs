/*
 * MVC controller whose Index action sets the page title and then renders its default view.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace calnenix.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            ViewBag.Title = "Home Page";

            return View();
        }
    }
}
