/*
 * Holds two unrelated actions, each opening its own connection. InsertaDetalleDecompra sends one
 * detail line (ID, Cantidad, Almacen, Articulo, Costo, Impuesto1) from a POST body to the
 * IS_InsertCompraD stored procedure. inicioselect returns up to fifteen Articulos rows whose
 * estatus is 'Alta', with five fields each.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using calnenix.Models;
using System.Web.Http;
using System.Web.Http.Cors;


namespace calnenix.Controllers
{
    public class DefaultController : ApiController
    {
        [HttpOptions]
        [HttpPost]
        [Route("api/InsertaDetalleDecompra")]
        public HttpResponseMessage InsertaDetalleDecompra([FromBody] DetalleCompras DetalleCompras)
        {
            // A null body, as a bodyless OPTIONS request produces, gets 400 "Error:" and nothing
            // is inserted.
            if (DetalleCompras == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            Int32 ID = DetalleCompras.ID;
            Int32 Cantidad = DetalleCompras.Cantidad;
            string Almacen = DetalleCompras.Almacen;
            string Articulo = DetalleCompras.Articulo;
            float Costo = DetalleCompras.Costo;
            float Impuesto1 = DetalleCompras.Impuesto1;
            //Estamos llamando a la cadena de coneccion 
            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))

            {
                // respuesta is never reassigned, so a successful call always replies 200 with an
                // empty string.
                string respuesta = "";
                //Se abre la conexion 
                bd.Open();
                // AddWithValue infers SQL types from the .NET values: Int32 becomes int, float
                // becomes real and string becomes nvarchar. Null strings are replaced by empty
                // strings so every parameter is supplied.
                SqlCommand comando = new SqlCommand("exec IS_InsertCompraD @ID, @Cantidad, @Almacen, @Articulo, @Costo, @Impuesto1", bd);
                comando.Parameters.AddWithValue("@ID", ID);
                comando.Parameters.AddWithValue("@Cantidad", Cantidad);
                comando.Parameters.AddWithValue("@Almacen", Almacen ?? "");
                comando.Parameters.AddWithValue("@Articulo", Articulo ?? "");
                comando.Parameters.AddWithValue("@Costo", Costo);
                comando.Parameters.AddWithValue("@Impuesto1", Impuesto1);


            

                // ExecuteReader runs the procedure, but no rows are read from what it returns.
                comando.ExecuteReader();


                bd.Close();

                return Request.CreateResponse(HttpStatusCode.OK, respuesta);
            }

        }

        [HttpGet]
        [Route("api/inicioselect")]
        public HttpResponseMessage inicioselect()
        {
            List<calnenix.Models.ArticulosSelect> Buscararticulos = new List<ArticulosSelect>();

            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                bd.Open();
                // Without ORDER BY, SQL Server chooses which fifteen 'Alta' rows come back.
                using (SqlCommand Mostrar = new SqlCommand("select top 15 * from Articulos where estatus='Alta'", bd))
                {


                    SqlDataReader leer = Mostrar.ExecuteReader();
                    while (leer.Read())
                    {
                        // Only ID, Articulo, Descripcion1, Categoria and Precio2 are filled, the
                        // same columns the paged search maps. A NULL ID throws.
                        Buscararticulos.Add(new ArticulosSelect
                        {
                            ID = Convert.ToInt32(leer["ID"]),
                            Articulo = Convert.ToString(leer["Articulo"]),
                            Descripcion1 = Convert.ToString(leer["Descripcion1"]),
                            Categoria = Convert.ToString(leer["Categoria"]),
                            Precio2 = Convert.ToString(leer["Precio2"]),
                        });


                    }

                    //Aqui cerramos la conexion
                    bd.Close();
                    //Aqui llenamos la tabla 
                    var Lista = Buscararticulos.ToArray();
                    return Request.CreateResponse(HttpStatusCode.OK, Lista);

                }

            }
        }
    }
}
