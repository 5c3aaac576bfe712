/*
 * Updates one article through the is_CambioArticulos stored procedure. The POST body's id,
 * descripcion1, unidad, precio and categoria are passed as parameters. The reply is a fixed
 * confirmation text, sent once the command runs without throwing.
 */
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using calnenix.Models;

namespace calnenix.Controllers
{
    public class CambiaArtController : ApiController
    {
        [HttpOptions]
        [HttpPost]
        [Route("api/cambiart")]

        public HttpResponseMessage cambiart([FromBody] idcont idcont)
        {

            // A null body, including a bodyless OPTIONS request, gets 400 "Error:" and no update
            // is attempted.
            if (idcont == null)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            }
            //recibiendo los parametros 
            int id = idcont.id;
            string descripcion1 = idcont.descripcion1;
            string unidad = idcont.unidad;
            float precio = idcont.precio;
            string categoria = idcont.categoria;

            //Estamos llamando a la cadena de coneccion 
            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                //Se abre la conexion 
                bd.Open();

                string consulta = "exec is_CambioArticulos @id, @descripcion1, @unidad, @precio, @categoria";

                SqlCommand comando = new SqlCommand(consulta, bd);
                comando.Parameters.AddWithValue("@id", id);
                // Null strings become empty strings so every procedure parameter is supplied.
                comando.Parameters.AddWithValue("@descripcion1", descripcion1 ?? "");
                comando.Parameters.AddWithValue("@unidad", unidad ?? "");
                // precio goes as text from float.ToString(), which follows the server's current
                // culture. For example, 12.5 may arrive as "12.5" or "12,5".
                comando.Parameters.AddWithValue("@precio", precio.ToString());
                comando.Parameters.AddWithValue("@categoria", categoria ?? "");
                //ejecutamos el comando
                comando.ExecuteNonQuery();
                bd.Close();
                // This confirmation is sent whenever ExecuteNonQuery returns, whatever number of
                // rows it affected.
                return Request.CreateResponse(HttpStatusCode.OK, "Articulo Modificado");
            }





        }
    }
}
