/*
 * Returns the stored supplier price rows for one article within one IDobra. The code reads the
 * is_insumos rows that match a numeric obra id and an article code, and maps each row into five
 * price and supplier pairs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using calnenix.Models;

namespace calnenix.Controllers
{
    public class ComparativaController : ApiController
    {
        [HttpGet]
        [Route("api/ComparativaCon")]
        public HttpResponseMessage ComparativaCon(int id,string Articulo)
        {
            List<calnenix.Models.ComparativaCon> comparativa = new List<ComparativaCon>();

            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                bd.Open();
                // id is an int concatenated into the SQL text, while the article code travels as
                // the @articulo parameter. For example, id 7 gives "...where IDobra=7 and
                // codigo=@articulo".
                using (SqlCommand Mostrar = new SqlCommand("select *from is_insumos where IDobra=" + id + " and codigo=@articulo", bd))
                {
                    Mostrar.Parameters.AddWithValue("@articulo", Articulo ?? "");


                    SqlDataReader leer = Mostrar.ExecuteReader();
                    while (leer.Read())
                    {
                        // The five precio columns use Convert.ToDecimal, so a NULL in any price
                        // slot throws and fails the request. NULL proveedor columns become empty
                        // strings.
                        comparativa.Add(new ComparativaCon
                        {
                            precio1 = Convert.ToDecimal(leer["precio1"]),
                            proveedor1 = Convert.ToString(leer["proveedor1"]),
                            precio2 = Convert.ToDecimal(leer["precio2"]),
                            proveedor2 = Convert.ToString(leer["proveedor2"]),
                            precio3 = Convert.ToDecimal(leer["precio3"]),
                            proveedor3= Convert.ToString(leer["proveedor3"]),
                            precio4 = Convert.ToDecimal(leer["precio4"]),
                            proveedor4 = Convert.ToString(leer["proveedor4"]),
                            precio5 = Convert.ToDecimal(leer["precio5"]),
                            proveedor5 = Convert.ToString(leer["proveedor5"])


                        });


                    }

                    //Aqui cerramos la conexion
                    bd.Close();
                    // The list is returned as is. It serializes as an array like the other
                    // endpoints, and is empty with 200 when nothing matches.
                    return Request.CreateResponse(HttpStatusCode.OK, comparativa);

                }

            }
        }
    }
}
