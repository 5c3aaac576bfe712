/*
 * Updates one article through the is_CambioArticulos procedure, taking id, description, unit,
 * price and category from the query string of a GET request.
 */
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class ModificacionesController : ApiController
    {
        
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/ModificacionRegistros")]
        public HttpResponseMessage ModificacionRegistros(int id, string descripcion1, string unidad, string precio, string categoria)
        {
        

            // Sent back as the body on success; it stays 0, so the reply signals only that the
            // procedure ran without throwing.
            int resultado = 0;

            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand("exec is_CambioArticulos @id,@descripcion1,@unidad,@precio,@categoria", con))
                {
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.Parameters.AddWithValue("@descripcion1", descripcion1 ?? "");
                    cmd.Parameters.AddWithValue("@unidad", unidad ?? "");
                    // precio is passed as text, not a number; null text arguments become empty
                    // strings.
                    cmd.Parameters.AddWithValue("@precio", precio ?? "");
                    cmd.Parameters.AddWithValue("@categoria", categoria ?? "");
                    cmd.ExecuteNonQuery();
                    con.Close();
                    var response = Request.CreateResponse(HttpStatusCode.OK, resultado);
                    return response;

                }
            }


             
        }
    
    }
}
