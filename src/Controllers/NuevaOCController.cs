using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
namespace calnenix.Controllers
{
    public class NuevaOCController : ApiController
    {
        [HttpGet]
        [Route("api/NuevaOC")]
        public HttpResponseMessage NuevaOC(int id)
        {
            // Both start at 0, so an id with no row reads as not authorized.
            int auto1 = 0;
            int auto2 = 0;
            //crear un objeto de tipo conexion
            string cadenaConexion = ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString; //ruta de coneccion
            using (SqlConnection cnn = new SqlConnection(cadenaConexion)) //inicializa la coneccion con la DB
            {
                cnn.Open(); //abrimos la coneccion a la db
                            //creamos un objeto de tipo comando SQL
                using (SqlCommand cmd = new SqlCommand("select autorizar1,autorizar2 from is_requisicion where id =@id", cnn)) //confeccionamos el comando con un select
                {
                    cmd.Parameters.AddWithValue("@id", id);

                    SqlDataReader dr = cmd.ExecuteReader(); // comando para leer los datos que devuelve el select                           

                    // If several rows match the id, the last row read decides.
                    while (dr.Read())
                    {
                        // A NULL flag makes Convert.ToInt32 throw, which fails the request.
                        auto1 = Convert.ToInt32(dr["autorizar1"]);
                        auto2 = Convert.ToInt32(dr["autorizar2"]);

                    }
                    string validacion = "";
                    // Only the pair 1 and 1 counts as authorized. The four branches are exclusive
                    // and cover every pair, so validacion is never left empty.
                    if (auto1 == 1 & auto2 == 1 )
                    {
                        validacion  = "La Solicitud Fue aurotizada";
                    }
                    if (auto1 != 1 & auto2 == 1 )
                    {
                        validacion = "La Solicitud No  Fue aurotizada";
                    }
                    if (auto1 == 1 & auto2 != 1 )
                    {
                        validacion = "La Solicitud No  Fue aurotizada";
                    }
                    if (auto1 != 1 & auto2 != 1 )
                    {
                        validacion = "La Solicitud No  Fue aurotizada";
                    }
                    cnn.Close(); // cerramos la coneccion



                    return Request.CreateResponse(HttpStatusCode.OK, validacion);
                }
            }
        }
    }
}
