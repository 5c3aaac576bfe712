/*
 * Reports whether a requisition is authorized. It reads the autorizar1 and autorizar2 flags for
 * the given id from is_requisicion and returns a Spanish message string with status 200. The
 * authorized message is chosen only when both flags equal 1. Any other combination, including an
 * id with no row, produces the not-authorized message.
 */
using calnenix.Models;
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Cors;
using System.Web.Http.Results;

namespace calnenix.Controllers
{
    public class RespautController : ApiController
    {
        [Route("api/RespautController")]
        [HttpGet]
        public HttpResponseMessage Respaut(int id)
        {
            // Both flags start at 0, so an id with no matching row is treated as not authorized.
            int auto1=0;
            int auto2=0;
            string mensaje="";

            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                conn.Open();
                string query = "select autorizar1,autorizar2 from is_requisicion where id = @id";

                using (SqlCommand command = new SqlCommand(query, conn))
                {
                    command.Parameters.AddWithValue("@id", id);
                    SqlDataReader reader = command.ExecuteReader();
                    // If several rows matched, the flags from the last row read would decide the
                    // message.
                    while (reader.Read())
                    {
                       auto1 = Convert.ToInt32(reader["autorizar1"]);
                       auto2 = Convert.ToInt32(reader["autorizar2"]);
                    }

                    

                }

                    // Here & is the non-short-circuit logical AND on bools. The four conditions
                    // cover every combination, so exactly one message is assigned; for example
                    // autorizar1=1 and autorizar2=0 reaches only the third branch.
                    if (auto1==1 & auto2==1)
                    {
                        mensaje="La Solicitud Fue aurotizada";
                       
                    }

                    if (auto1!=1 & auto2==1)
                    {
                        mensaje="La Solicitud No  Fue aurotizada";
                       
                    }

                    if (auto1==1 & auto2!=1)
                    {
                        mensaje="La Solicitud No  Fue aurotizada";
                       
                    }

                    if(auto1!=1 & auto2!=1)
                    {
                        mensaje="La Solicitud No  Fue aurotizada";
                       

                    }
                            
                            
                conn.Close();
                    
                 // The message is returned as a plain string with status 200 whatever the outcome,
                 // so callers must compare the text to tell the cases apart.
                 return Request.CreateResponse(HttpStatusCode.OK, mensaje);
                       

                

            }

        }




    }
}
