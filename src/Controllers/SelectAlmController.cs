/*
 * Lists up to 15 warehouses whose id_Obra equals the query id. It maps each row's id, id_Obra and
 * CodigoAlmacen onto an Almacen and returns them as a JSON array with status 200; an id with no
 * warehouses yields an empty array.
 */
using calnenix.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Cors;

namespace calnenix.Controllers
{
    public class SelectAlmController : ApiController
    {
        [Route("api/AlmacenSelect")]
        [HttpGet]
        public HttpResponseMessage AlmacenSelect(int id)
        {
            List<Almacen> rega = new List<Almacen>();
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                conn.Open();
                // TOP 15 has no ORDER BY, so when more than 15 rows match, the server decides
                // which 15 are returned.
                using (SqlCommand command = new SqlCommand("select top 15 * from Almacenes where id_Obra=@id", conn))
                {
                    command.Parameters.AddWithValue("@id", id);
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        Almacen regmov = new Almacen();
                        // A NULL id or id_Obra makes Convert.ToInt32 throw, whereas a NULL
                        // CodigoAlmacen becomes an empty string.
                        regmov.id = Convert.ToInt32(reader["id"]);
                        regmov.id_Obra = Convert.ToInt32(reader["id_Obra"]);
                        regmov.CodigoAlmacen = Convert.ToString(reader["CodigoAlmacen"]);
                        rega.Add(regmov);

                    }
                    conn.Close();
                    Almacen[] lis = rega.ToArray();
                    return Request.CreateResponse(HttpStatusCode.OK, lis);
                }

            }

        }
    }
}
