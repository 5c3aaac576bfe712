using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class PrecioselectLEcturaController : ApiController
    {
        [HttpGet]
        [Route("api/PrecioselectLEctura")]
        public HttpResponseMessage PrecioselectLEctura(int id, string articulo, float precio) //  http://localhost:64484/api/PrecioselectLEctura?id=2&articulo=tubo2&precio=60
        {
            //crear un objeto de tipo conexion
            string cadenaConexion = ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString; //ruta de coneccion
            using (SqlConnection cnn = new SqlConnection(cadenaConexion)) //inicializa la coneccion con la DB
            {
                cnn.Open(); //abrimos la coneccion a la db
                            //creamos un objeto de tipo comando SQL
                using (SqlCommand cmd = new SqlCommand("update is_requisicionD set precioselec=@precio where idrequisicion=@id and Codigo=@articulo  ", cnn)) //confeccionamos el comando con un update
                {
                    cmd.Parameters.AddWithValue("@precio", precio);
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.Parameters.AddWithValue("@articulo", articulo ?? "");

                    // The affected-row count is not checked, so "ok" comes back even when no row
                    // matched.
                    cmd.ExecuteNonQuery();// ejecutamos el comando



                    cnn.Close(); // cerramos la coneccion



                    return Request.CreateResponse(HttpStatusCode.OK, "ok");
                }
            }
        }
    }
}
