/*
 * Looks up one article by numeric id from the Articulos table. It returns every mapped field, but
 * only when the row's estatus is 'Alta'.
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
    public class busquedaindividualController : ApiController
    {
        [HttpGet]
        [Route("api/BusquedaID")]
        public HttpResponseMessage BusquedaID(int id)
        {
            List<calnenix.Models.ArticulosSelect> Buscararticulos = new List<ArticulosSelect>();

            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                bd.Open();
                // The int id is concatenated into the SQL text. For example, id 15 gives "...where
                // estatus='Alta' and id=15".
                using (SqlCommand Mostrar = new SqlCommand("select * from Articulos where estatus='Alta' and id=" + id + "", bd))
                {


                    SqlDataReader leer = Mostrar.ExecuteReader();
                    while (leer.Read())
                    {
                        // Unlike the list endpoints, this maps thirteen fields, including
                        // MonedaPrecio, MonedaCosto, Impuesto1, Unidad, Proveedor, ultimoCambio
                        // and Alta. Every field but ID goes through Convert.ToString, so NULLs
                        // become empty strings.
                        Buscararticulos.Add(new ArticulosSelect
                        {
                            ID = Convert.ToInt32(leer["ID"]),
                            Articulo = Convert.ToString(leer["Articulo"]),
                            Descripcion1 = Convert.ToString(leer["Descripcion1"]),
                            MonedaPrecio = Convert.ToString(leer["MonedaPrecio"]),
                            MonedaCosto = Convert.ToString(leer["MonedaCosto"]),
                            Categoria = Convert.ToString(leer["Categoria"]),
                            Impuesto1 = Convert.ToString(leer["Impuesto1"]),
                            Unidad = Convert.ToString(leer["Unidad"]),
                            Proveedor = Convert.ToString(leer["Proveedor"]),
                            Precio2 = Convert.ToString(leer["Precio2"]),
                            ultimoCambio = Convert.ToString(leer["ultimoCambio"]),
                            Alta = Convert.ToString(leer["Alta"]),
                            Estatus = Convert.ToString(leer["Estatus"]),
                        });


                    }

                    //Aqui cerramos la conexion
                    bd.Close();
                    //Aqui llenamos la tabla 
                    var Lista = Buscararticulos.ToArray();
                    // The reply is always an array. An unknown or non-'Alta' id gives an empty
                    // array with 200, not a 404.
                    return Request.CreateResponse(HttpStatusCode.OK, Lista);

                }

            }
        }
    }
}
