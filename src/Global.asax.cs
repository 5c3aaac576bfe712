/*
 * Runs at start: sets up Web API with JSON-only formatting, three convention routes and CORS, then
 * adds the MVC filters and the MVC default route.
 */
using System.Web;
using System.Web.Http;
using System.Web.Http.Cors;
using System.Web.Http.Routing;
using System.Web.Mvc;
using System.Web.Routing;

namespace calnenix
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            // Web API routes go into the shared route table before the MVC Default route below, so
            // api/ URLs are matched by them first.
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteTable.Routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
        }
    }

    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            
             // Once the formatters are cleared and only JSON is added back, responses are written
             // as JSON and request bodies in other media types find no formatter.
             config.Formatters.Clear();
             config.Formatters.Add(new System.Net.Http.Formatting.JsonMediaTypeFormatter());
            



            // Web API routes
            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );

            // Routes are tried in the order added, so a URL with two segments after the controller
            // binds them here as id and op before ActionApi is checked.
            config.Routes.MapHttpRoute(
                name: "DefaultApi2",
                routeTemplate: "api/{controller}/{id}/{op}",
                defaults: new { id = RouteParameter.Optional, op = RouteParameter.Optional }
            );


            config.Routes.MapHttpRoute(
               name: "ActionApi",
               routeTemplate: "api/{controller}/{action}/{id}",
               defaults: new { id = RouteParameter.Optional }
           );

            // The wildcards allow any origin, header and method.
            var cors = new EnableCorsAttribute("*", "*", "*");
            config.EnableCors(cors);
        }
    }
}
