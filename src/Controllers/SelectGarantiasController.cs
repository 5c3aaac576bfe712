/*
 * Lists the guarantees of one obra. It joins Garantias_Obra to obras on IDObra so each guarantee
 * carries its obra's Almacen. Each result maps id, IDObra, Garantia, valor and Almacen onto a
 * Garantias_Select and returns them as a JSON array with status 200; an obra with no guarantees
 * yields an empty array.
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
    public class SelectGarantiasController : ApiController
    {
        [Route("api/Garantias_ObrasSelect")]
        [HttpGet]
        public HttpResponseMessage Garantias_ObrasSelect(int id)
        {
            List<Garantias_Select> g_s = new List<Garantias_Select>();

            using (SqlConnection mcMexico = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                mcMexico.Open();
                // The explicit aliases come before the trailing *, and the reader's name lookup
                // returns the first column with that name. That is how reader["id"] resolves to
                // the guarantee's id and not the obra's id pulled in by *. IDObra in the WHERE
                // clause is unqualified.
                using (SqlCommand command = new SqlCommand("select a.id id,a.IDObra IDObra,a.Garantia Garantia,a.valor valor,b.Almacen Almacen,*from Garantias_Obra a join obras b on a.IDObra = B.id where IDObra=@id", mcMexico))
                {
                    command.Parameters.AddWithValue("@id", id);
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        Garantias_Select g_obras = new Garantias_Select();

                        g_obras.id = Convert.ToInt32(reader["id"]);
                        g_obras.IDObra = Convert.ToInt32(reader["IDObra"]);
                        g_obras.Garantia = Convert.ToString(reader["Garantia"]);
                        // valor is read as text, so whatever numeric form it has in the table
                        // reaches the client as a string.
                        g_obras.valor = Convert.ToString(reader["valor"]);
                        g_obras.Almacen = Convert.ToString(reader["Almacen"]);


                        g_s.Add(g_obras);
                    }

                    mcMexico.Close();
                    Garantias_Select[] g_obra = g_s.ToArray();
                    return Request.CreateResponse(HttpStatusCode.OK, g_obra);
                }
            }

        }
    }
}
