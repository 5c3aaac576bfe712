/*
 * Backs paged article lookups. The POST action runs S_PagerProductosSearch with a page and filter
 * and returns ID, Articulo, Descripcion1, Categoria and Precio2 for each row. The GET action
 * returns the integer from S_CuentoPagerSearch for a filter, which a caller can use alongside the
 * pages. Each action opens its own connection, and no state is shared between them.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using calnenix.Models;



namespace calnenix.Controllers
{
    public class CargaSelectArtController : ApiController
    {
        [HttpOptions]
        [HttpPost]
        [Route("api/SelectARt")]
        public HttpResponseMessage Buscararticulos([FromBody] Buscararticulos Buscararticulos)
        {
            // A null body, such as a bodyless OPTIONS request, gets 400 "Error:".
            if (Buscararticulos == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            List<calnenix.Models.ArticulosSelect> articulos = new List<ArticulosSelect>();
            int pag = Buscararticulos.pagina;
            string parametro = Buscararticulos.parametro;

            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                bd.Open();
                using (SqlCommand Mostrar = new SqlCommand("exec S_PagerProductosSearch @pagina, @parametro", bd))
                {
                    Mostrar.Parameters.AddWithValue("@pagina", pag);
                    // A null filter is replaced by an empty string so the parameter is always
                    // supplied.
                    Mostrar.Parameters.AddWithValue("@parametro", parametro ?? "");


                    SqlDataReader leer = Mostrar.ExecuteReader();
                    while (leer.Read())
                    {
                        // Only five columns are mapped, so the other ArticulosSelect properties
                        // stay unset. Precio2 is kept as the text from Convert.ToString, and a
                        // NULL ID throws.
                        articulos.Add(new ArticulosSelect
                        {
                            ID = Convert.ToInt32(leer["ID"]),
                            Articulo = Convert.ToString(leer["Articulo"]),
                            Descripcion1 = Convert.ToString(leer["Descripcion1"]),
                            Categoria = Convert.ToString(leer["Categoria"]),
                            Precio2 = Convert.ToString(leer["Precio2"]),
                        });


                    }

                    bd.Close();
                    var Lista = articulos.ToArray();
                    // No matches still return 200 with an empty array.
                    return Request.CreateResponse(HttpStatusCode.OK, Lista);

                }

            }

        }

        [HttpGet]
        [Route("api/Nregistros")]
        public HttpResponseMessage NRegistros(string Parametro)
        {
            int respuesta = 0;
            //Estamos llamando a la cadena de coneccion 
            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                //Se abre la conexion 
                bd.Open();

                using (SqlCommand Mostrar = new SqlCommand("exec S_CuentoPagerSearch @parametro", bd))
                {
                    Mostrar.Parameters.AddWithValue("@parametro", Parametro ?? "");
                    SqlDataReader leer = Mostrar.ExecuteReader();
                    while (leer.Read())
                    {
                        // Each row overwrites the value, so the last row's NRegistros is returned.
                        // No rows leaves 0.
                        respuesta = Convert.ToInt32(leer["NRegistros"]);
                    }
                    bd.Close();
                    //Se envia la respuesta Http
                    HttpResponseMessage Cuenta = Request.CreateResponse(HttpStatusCode.OK, respuesta);
                    return Cuenta;

                }

            }

        }


    }
}
