/*
 * Receives one InsertDataBiis record and passes its six text fields to the nuevo_insert_Demo_Data
 * stored procedure, replying 200 with "ok" after the call. There is one connection, one command
 * and no transaction; an exception from the database propagates out of the action instead of
 * producing the "ok" reply.
 */
using calnenix.Models;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class InsertBiisController : ApiController
    {
        [System.Web.Http.HttpOptions]
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/InsertDataBiis")]
        public HttpResponseMessage InsertDataBiis([FromBody] InsertDataBiis InsertDataBiis)
        {
            // Only a null body is rejected; empty or missing fields are still inserted, as empty
            // strings.
            if (InsertDataBiis == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            string n_solicitud = InsertDataBiis.Solicitud;
            string n_Referencia1 = InsertDataBiis.Referencia1;
            string n_Referencia2 = InsertDataBiis.Referencia2;
            string n_linea_transporte = InsertDataBiis.linea_transporte;
            string n_chofer = InsertDataBiis.chofer;
            string f_act = InsertDataBiis.fecha_act;

            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                con.Open();

                SqlCommand cmd = new SqlCommand("exec nuevo_insert_Demo_Data @solicitud,@Referencia1,@Referencia2,@linea_transporte,@chofer,@fecha_act", con);
                // Null strings become empty strings because a parameter whose value is a C# null
                // is treated as not supplied and the call would fail.
                cmd.Parameters.AddWithValue("@solicitud", n_solicitud ?? "");
                cmd.Parameters.AddWithValue("@Referencia1", n_Referencia1 ?? "");
                cmd.Parameters.AddWithValue("@Referencia2", n_Referencia2 ?? "");
                cmd.Parameters.AddWithValue("@linea_transporte", n_linea_transporte ?? "");
                cmd.Parameters.AddWithValue("@chofer", n_chofer ?? "");
                cmd.Parameters.AddWithValue("@fecha_act", f_act ?? "");
                cmd.ExecuteNonQuery();
                var ok = "ok";

                con.Close();
                return Request.CreateResponse(HttpStatusCode.OK, ok);
            }

        }
       
    }
}
