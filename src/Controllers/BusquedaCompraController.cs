/*
 * Returns up to fifteen rows of the Compras table through a single parameterless GET action. Each
 * row is mapped into a Compras model whose Estatus is always set to "Pendiente", and the result
 * goes out as an array. Each request opens its own connection and holds no state between calls.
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
    public class BusquedaCompraController : ApiController
    {
        /// <summary>
        /// GET api/SelectCompras takes no input, so the row count is always capped at fifteen and
        /// no filter is applied.
        /// </summary>
        [HttpGet]
        [Route("api/SelectCompras")]
        public HttpResponseMessage SelectCompras()
        {
            List<calnenix.Models.Compras> compras = new List<Compras>();
            //Aqui estamos conectandonos a la conexion pasandole los datos
            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                //abrriendo la conexion 
                bd.Open();
                // TOP 15 without ORDER BY lets SQL Server decide which fifteen rows come back, so
                // successive calls need not return the same set.
                using (SqlCommand Mostrar = new SqlCommand("select top 15 * from Compras", bd))
                {

                    //Se prepara el SQLDatareader para poder llenar la tabla
                    SqlDataReader leer = Mostrar.ExecuteReader();
                    //Aqui se lee la informacion para guardarlo en el modelo
                    while (leer.Read())
                    {
                        // subtotal, iva and total are read as float through Convert.ToSingle,
                        // which keeps about seven significant digits. A NULL in those columns or
                        // in id throws and fails the request. Every row's Estatus is set to the
                        // literal "Pendiente", whatever the table holds. Text columns turn NULL
                        // into an empty string.
                        compras.Add(new Compras
                        {
                            OC_PEDIDO = Convert.ToString(leer["OC_PEDIDO"]),
                            Direccion = Convert.ToString(leer["Direccion"]),
                            Atencionde = Convert.ToString(leer["Atencionde"]),
                            Transporte= Convert.ToString(leer["Transporte"]),
                            FormaPag = Convert.ToString(leer["FormaPag"]),
                            Modalidad = Convert.ToString(leer["Modalidad"]),
                            TerminosPago = Convert.ToString(leer["TerminosPago"]),
                            Penalidad = Convert.ToString(leer["Penalidad"]),
                            tcambio = Convert.ToString(leer["tcambio"]),
                            Proveedor= Convert.ToString(leer["Proveedor"]),                          
                            Nombre = Convert.ToString(leer["Nombre"]),
                            NombreObra = Convert.ToString(leer["NombreObra"]),
                            NombreProveedor= Convert.ToString(leer["NombreProveedor"]),
                            NombreRequisicion= Convert.ToString(leer["NombreRequisicion"]),
                            subtotal= Convert.ToSingle(leer["subtotal"]),
                            iva = Convert.ToSingle(leer["iva"]),
                            total = Convert.ToSingle(leer["total"]),
                            IDCOMPRA = Convert.ToInt32(leer["id"]),
                            Estatus = "Pendiente",
                           
                        });


                    }

                    //Aqui cerramos la conexion
                    bd.Close();
                    //Aqui llenamos la tabla 
                    var Lista = compras.ToArray();

                    //Estamos devolviendo la informacion
                    return Request.CreateResponse(HttpStatusCode.OK, Lista);

                }

            }
        }

    }
}
