/*
 * Reads and overwrites the mandarautorizar value of one is_requisicion row through two GET
 * endpoints. AuthRequisicion maps the stored number to a text reply. AlterAut writes whatever
 * integer the caller gives, and the read side answers with an empty string for any value other
 * than 0, 1 or 2.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using calnenix.Models;
using System.Configuration;
using System.Data.SqlClient;

namespace calnenix.Controllers
{
    public class AuthRequisicionController : ApiController
    {

        [HttpGet]
        [Route("api/AuthRequisicionController")]
        public HttpResponseMessage AuthRequisicion(int id)
        {

            int aut = 0;

            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand("select mandarautorizar from is_requisicion where id =@id", con))
                {
                    cmd.Parameters.AddWithValue("@id", id);
                    SqlDataReader reader = cmd.ExecuteReader();


                    // If several rows share the id, the last one read wins. A null or non-numeric
                    // column makes Convert.ToInt32 throw, which is caught and recorded as 2.
                    while (reader.Read())
                    {

                        try
                        {
                            aut = Convert.ToInt32(reader["mandarautorizar"]);
                        }
                        catch (Exception)
                        {
                            aut = 2;
                        }



                    }
                    string auto;

                    // Mapping: 1 gives "1", 0 gives " 0" with a leading space, and 2 gives the
                    // not-yet-authorized text. When no row matches id, aut stays 0 and the reply
                    // is " 0".
                    auto = "";
                    if (aut == 1)
                    {
                        auto = "1";
                    }
                    if (aut == 0)
                    {
                        auto = " 0";
                    }
                    if (aut == 2)
                    {
                        auto = "aun no se autoriza";
                    }
                    con.Close();
                    return Request.CreateResponse(HttpStatusCode.OK, auto);

                }
            }

        }
    
        [HttpGet]
        [Route("api/AlterAut")]
        public HttpResponseMessage AlterAut(int id, int Val)
        {

            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                con.Open();
                // Unlike the AprovarAut endpoints, this writes only mandarautorizar and leaves
                // autorizar1, autorizar2 and their comments untouched.
                using (SqlCommand cmd = new SqlCommand("update is_requisicion set  mandarautorizar=@Val where id=@id", con))
                {
                    cmd.Parameters.AddWithValue("@Val", Val);
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.ExecuteNonQuery();



                    con.Close();
                }
                string auto;

                auto = "se modifico la autorizacion";
                   
                return Request.CreateResponse(HttpStatusCode.OK, auto);

            }

        }
    }
}
