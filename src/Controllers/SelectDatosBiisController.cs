/*
 * Returns transport records from demo_data as InsertDataBiis objects, like the SelectDataBiis
 * endpoint. It is restricted to the request codes written literally into the query and to rows
 * with a non-empty transporte. It also fills fecha_inicio from the Fecha column, and it takes no
 * input and ignores any request body on POST or OPTIONS.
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
    public class SelectDatosBiisController : ApiController
    {
        [Route("api/SelectDatosBiis")]
        [HttpOptions]
        [HttpPost]
        public HttpResponseMessage SelectDatosBiis()
        {
            List<InsertDataBiis> transporte = new List<InsertDataBiis>();
            using (SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                connection.Open();
                // The set of requests is fixed in this SQL text, so changing it means editing the
                // literal. The transporte != '' test also drops rows whose transporte is NULL,
                // because a comparison with NULL is never true in SQL.
                SqlCommand sqlCommand = new SqlCommand("select*from demo_data where solicitud in('S202102270055','S202102270062','S202102270073','S202103010003','S202103010045', 'S202102250174', 'S202102200053', 'S202102120035', 'S202101300070') and transporte != ''", connection);
                SqlDataReader reader = sqlCommand.ExecuteReader();
                while (reader.Read())
                {
                    InsertDataBiis registro = new InsertDataBiis();
                    registro.Solicitud = Convert.ToString(reader["Solicitud"]);
                    registro.Referencia1 = Convert.ToString(reader["referencia1"]);
                    registro.Referencia2 = Convert.ToString(reader["referencia2"]);
                    // The transporte column lands in linea_transporte, the same mapping used by
                    // the unfiltered endpoint.
                    registro.linea_transporte = Convert.ToString(reader["transporte"]);
                    registro.chofer = Convert.ToString(reader["chofer"]);
                    registro.estatus = Convert.ToString(reader["estatus"]);
                    // Fecha is read as a string. If the column holds a date, Convert.ToString
                    // formats it with the server's current culture.
                    registro.fecha_inicio = Convert.ToString(reader["Fecha"]);


                    transporte.Add(registro);
                }



                connection.Close();

                InsertDataBiis[] artic = transporte.ToArray();
                return Request.CreateResponse(HttpStatusCode.OK, artic);

            }
        }
    }
}
