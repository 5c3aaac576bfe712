/*
 * Handles a GET request that stores the second-level decision and comment in autorizar2 and
 * comentarios2 of the is_requisicion row matching id, and overwrites mandarautorizar from the same
 * decision.
 */
using calnenix.Models;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class AprovarAut2Controller : ApiController
    {
        [HttpGet]
        [Route("api/AprovarAut2")]
        public HttpResponseMessage AprovarAut2(int autorizar, int id, string comentario)
        {

            // Only autorizar 1 sets val to 1. Autorizar 0 or any other number, say 3, leaves val
            // at 0, so mandarautorizar becomes 0.
            int val = 0;

            if (autorizar == 1)
            {
                val = 1;
            }
            if (autorizar == 0)
            {
                val = 0;
            }
            
            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand("update is_requisicion set autorizar2=@autorizar ,comentarios2=@comentario,mandarautorizar=@val   where id=@id", con))
                {
                    cmd.Parameters.AddWithValue("@autorizar", autorizar);
                    cmd.Parameters.AddWithValue("@comentario", comentario ?? "");
                    cmd.Parameters.AddWithValue("@val", val.ToString());
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.ExecuteNonQuery();

                    con.Close();
                    // The reply text is fixed and ignores the count ExecuteNonQuery returns, so it
                    // is sent even when no row matches id.
                    return Request.CreateResponse(HttpStatusCode.OK, "SE modifico la autorizacion 1");
                }
            }
        }


    }
}
