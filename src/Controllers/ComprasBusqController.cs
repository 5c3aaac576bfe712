/*
 * Pages through Compras rows. COmpraSelect takes a page and filter from a POST body, runs
 * procPG_Compras and maps each row into Compras. COmpraSelectreg runs PG_Compras_registros with a
 * query-string filter and returns a single count. The row mapping matches SelectCompras in
 * BusquedaCompraController, except that Estatus is not assigned here. Each action uses its own
 * connection and keeps nothing between calls.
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
    public class ComprasBusqController : ApiController
    {

        /// <summary>
        /// Answers POST and OPTIONS on api/COmpraSelect. The body's pagina and parametro drive the
        /// procedure.
        /// </summary>
        [HttpOptions]
        [HttpPost]
        [Route("api/COmpraSelect")]
        public HttpResponseMessage COmpraSelect([FromBody] Buscararticulos Buscararticulos)
        {
            // A null body, for example from a bodyless OPTIONS request, returns 400 "Error:"
            // without opening a connection.
            if (Buscararticulos == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            List<calnenix.Models.Compras> compras = new List<Compras>();
            int pag = Buscararticulos.pagina;
            string parametro = Buscararticulos.parametro;

            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                bd.Open();


                using (SqlCommand Mostrar = new SqlCommand("exec procPG_Compras @pagina, @parametro", bd))
                {
                    Mostrar.Parameters.AddWithValue("@pagina", pag);
                    // A null filter becomes an empty string so the procedure always receives the
                    // parameter.
                    Mostrar.Parameters.AddWithValue("@parametro", parametro ?? "");

                    SqlDataReader leer = Mostrar.ExecuteReader();
                    while (leer.Read())
                    {
                        // subtotal, iva and total go through Convert.ToSingle into float, about
                        // seven significant digits. A NULL in those columns or in id throws.
                        // IDCOMPRA comes from the id column, and text NULLs become empty strings.
                        compras.Add(new Compras
                        {
                            OC_PEDIDO = Convert.ToString(leer["OC_PEDIDO"]),
                            Direccion = Convert.ToString(leer["Direccion"]),
                            Atencionde = Convert.ToString(leer["Atencionde"]),
                            Transporte = Convert.ToString(leer["Transporte"]),
                            FormaPag = Convert.ToString(leer["FormaPag"]),
                            Modalidad = Convert.ToString(leer["Modalidad"]),
                            TerminosPago = Convert.ToString(leer["TerminosPago"]),
                            Penalidad = Convert.ToString(leer["Penalidad"]),
                            tcambio = Convert.ToString(leer["tcambio"]),
                            Proveedor = Convert.ToString(leer["Proveedor"]),
                            Nombre = Convert.ToString(leer["Nombre"]),
                            NombreObra = Convert.ToString(leer["NombreObra"]),
                            NombreProveedor = Convert.ToString(leer["NombreProveedor"]),
                            NombreRequisicion = Convert.ToString(leer["NombreRequisicion"]),
                            subtotal = Convert.ToSingle(leer["subtotal"]),
                            iva = Convert.ToSingle(leer["iva"]),
                            total = Convert.ToSingle(leer["total"]),
                            IDCOMPRA = Convert.ToInt32(leer["id"]),
                        });


                    }

                    bd.Close();
                    var Lista = compras.ToArray();
                    // An empty page still answers 200 with an empty array.
                    return Request.CreateResponse(HttpStatusCode.OK, Lista);

                }

            }

        }

        [HttpGet]
        [Route("api/COmpraSelectreg")]
        public HttpResponseMessage COmpraSelectreg(string Parametro)
        {
            int respuesta = 0;
            //Estamos llamando a la cadena de coneccion 
            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                //Se abre la conexion 
                bd.Open();

                using (SqlCommand Mostrar = new SqlCommand("exec PG_Compras_registros @parametro", bd))
                {
                    Mostrar.Parameters.AddWithValue("@parametro", Parametro ?? "");
                    SqlDataReader leer = Mostrar.ExecuteReader();
                    while (leer.Read())
                    {
                        // The last row's NRegistros is kept. With no rows, respuesta stays 0.
                        respuesta = Convert.ToInt32(leer["NRegistros"]);
                    }
                    bd.Close();
                    //Se envia la respuesta Http
                    HttpResponseMessage Cuenta = Request.CreateResponse(HttpStatusCode.OK, respuesta);
                    // The body is the bare integer.
                    return Cuenta;

                }

            }

        }
    }
}
