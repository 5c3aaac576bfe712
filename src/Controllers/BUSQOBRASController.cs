/*
 * Serves paged searches over Obras records. selevObra reads a page number and filter text from a
 * POST body, runs the is_BusquedaObra stored procedure and maps each returned row into an Obras
 * object, then returns the rows as an array. NRegistros runs is_ContadorObra with a filter taken
 * from the query string and returns one integer, so a caller can pair the count with the page
 * results. Each action opens its own connection from the "calnenix" connection string. They share
 * no state and can be called in any order.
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
using System.Web.Http.Cors;

namespace calnenix.Controllers
{
    public class BUSQOBRASController : ApiController
    {
        /// <summary>
        /// Answers POST and OPTIONS on api/selevObra. The body binds to Buscararticulos, whose
        /// pagina chooses the page and whose parametro holds the filter text.
        /// </summary>
        [HttpOptions]
        [HttpPost]
        [Route("api/selevObra")]

        public HttpResponseMessage selevObra([FromBody] Buscararticulos Buscararticulos)
        {
            // A missing or unreadable body binds as null, which is what a bodyless OPTIONS request
            // produces. That case gets 400 with the text "Error:" before any database work starts.
            if (Buscararticulos == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            // Collects one Obras per row, in the order the procedure returns them.
            List<calnenix.Models.Obras> tabla = new List<Obras>();
            int pag = Buscararticulos.pagina;
            string parametro = Buscararticulos.parametro;
            //Aqui estamos conectandonos a la conexion pasandole los datos
            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                //abrriendo la conexion 
                bd.Open();
                //Mandando a llamar al procedimiento alamacenado pasandole los parametros
                using (SqlCommand Mostrar = new SqlCommand("exec is_BusquedaObra @pagina, @parametro", bd))
                {
                    // pagina is passed through as it came, so zero or negative pages reach the
                    // procedure unchanged.
                    Mostrar.Parameters.AddWithValue("@pagina", pag);
                    // AddWithValue with a null value leaves the parameter unsupplied and the
                    // procedure call fails. A null filter is therefore sent as an empty string.
                    Mostrar.Parameters.AddWithValue("@parametro", parametro ?? "");

                    //Se prepara el SQLDatareader para poder llenar la tabla
                    SqlDataReader leer = Mostrar.ExecuteReader();
                    //Aqui se lee la informacion para guardarlo en el modelo
                    while (leer.Read())
                    {
                        // Each column name must exist in the procedure's result, or the indexer
                        // throws IndexOutOfRangeException. Text fields go through
                        // Convert.ToString, so a NULL becomes an empty string. A NULL in id,
                        // anioApertura or any field read with ToInt32 or ToDecimal makes Convert
                        // throw, and the request fails with a server error. Several cost figures
                        // are decimals, while their Porc and DLS companions are kept as the text
                        // Convert.ToString produces.
                        tabla.Add(new Obras
                        {
                            idObra = Convert.ToInt32(leer["id"]),
                            nombreObra = Convert.ToString(leer["nombreObra"]),
                            codigoObra = Convert.ToString(leer["codigoObra"]),
                            SocioCliente = Convert.ToString(leer["SocioCliente"]),
                            Anticipo = Convert.ToString(leer["Anticipo"]),
                            LicitacionAdjudicacion = Convert.ToString(leer["LicitacionAdjudicacion"]),
                            ValorGarantia = Convert.ToString(leer["ValorGarantia"]),
                            PorcentajeAnticipo = Convert.ToString(leer["PorcentajeAnticipo"]),
                            Observacion = Convert.ToString(leer["Observacion"]),
                            TazonSocialCliente = Convert.ToString(leer["TazonSocialCliente"]),
                            RFC = Convert.ToString(leer["RFC"]),
                            Fecha_SolApertura = Convert.ToString(leer["Fecha_SolApertura"]),
                            DireccionRazonsocial = Convert.ToString(leer["DireccionRazonsocial"]),
                            descripcionOT = Convert.ToString(leer["descripcionOT"]),
                            tipoObra = Convert.ToString(leer["tipoObra"]),
                            estatus = Convert.ToString(leer["estatus"]),
                            anioApertura = Convert.ToInt32(leer["anioApertura"]),
                            codigoCliente = Convert.ToString(leer["codigoCliente"]),
                            NombreCliente = Convert.ToString(leer["NombreCliente"]),
                            CTEHabitual = Convert.ToString(leer["CTEHabitual"]),

                            CodOferta = Convert.ToString(leer["CodOferta"]),
                            Divisa = Convert.ToString(leer["Divisa"]),
                            CodEmpleadoJefeObra = Convert.ToString(leer["CodEmpleadoJefeObra"]),
                            DuracionEstimada = Convert.ToString(leer["DuracionEstimada"]),
                            Importe = Convert.ToDecimal(leer["Importe"]),
                            HorasPropuesas = Convert.ToString(leer["HorasPropuesas"]),
                            TipoCambio = Convert.ToDecimal(leer["TipoCambio"]),

                            FactMateriales = Convert.ToString(leer["FactMateriales"]),
                            FactManoObra = Convert.ToString(leer["FactManoObra"]),
                            FactEquipos = Convert.ToString(leer["FactEquipos"]),
                            DLSFactManoObra = Convert.ToString(leer["DLSFactManoObra"]),
                            CostMateriales = Convert.ToDecimal(leer["CostMateriales"]),
                            DLSMateriales = Convert.ToString(leer["DLSMateriales"]),
                            CostEquipos = Convert.ToDecimal(leer["CostEquipos"]),
                            PorcEquipos = Convert.ToString(leer["PorcEquipos"]),
                            DLSEquipos = Convert.ToString(leer["DLSEquipos"]),
                            CostMODirecta = Convert.ToDecimal(leer["CostMODirecta"]),
                            PorcMODirecta = Convert.ToString(leer["PorcMODirecta"]),
                            DLSMODirecta = Convert.ToString(leer["DLSMODirecta"]),
                            CostSubcontratas = Convert.ToDecimal(leer["CostSubcontratas"]),
                            PorcSubcontratas = Convert.ToString(leer["PorcSubcontratas"]),
                            DLSSubcontratas = Convert.ToString(leer["DLSSubcontratas"]),
                            CostMedAuxSys = Convert.ToDecimal(leer["CostMedAuxSys"]),
                            PorcMedAuxSys = Convert.ToString(leer["PorcMedAuxSys"]),
                            DLSMedAuxSys = Convert.ToString(leer["DLSMedAuxSys"]),
                            CostMOIndirecta = Convert.ToDecimal(leer["CostMOIndirecta"]),
                            DLSMOIndirecta = Convert.ToString(leer["DLSMOIndirecta"]),
                            CostOtrosIndirectos = Convert.ToDecimal(leer["CostOtrosIndirectos"]),
                            PorcOtrosIndirectos = Convert.ToString(leer["PorcOtrosIndirectos"]),
                            DLSOtrosIndirectos = Convert.ToString(leer["DLSOtrosIndirectos"]),
                            CosteTotal = Convert.ToString(leer["CosteTotal"]),
                            PorcMargenBruto = Convert.ToString(leer["PorcMargenBruto"]),
                            PorcGastosOficinasCentrales = Convert.ToDecimal(leer["PorcGastosOficinasCentrales"]),
                            GastosFinancieros = Convert.ToString(leer["GastosFinancieros"]),
                            PorcGastosFinancieros = Convert.ToDecimal(leer["PorcGastosFinancieros"]),
                            MargenNeto = Convert.ToString(leer["MargenNeto"]),
                            PorcMargenNeto = Convert.ToString(leer["PorcMargenNeto"])


                        });


                    }

                    //Aqui cerramos la conexion
                    bd.Close();
                    //Aqui llenamos la tabla 
                    var Lista = tabla.ToArray();

                    //Estamos devolviendo la informacion
                    return Request.CreateResponse(HttpStatusCode.OK, Lista);

                }

            }
        }

        /// <summary>
        /// GET api/NregistrosObra?Parametro=... binds the filter from the query string.
        /// </summary>
        [HttpGet]
        [Route("api/NregistrosObra")]
        public HttpResponseMessage NRegistros(string Parametro)
        {
            // Stays 0 when the procedure returns no rows.
            int respuesta = 0;
            //Estamos llamando a la cadena de coneccion 
            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                //Se abre la conexion 
                bd.Open();

                using (SqlCommand Mostrar = new SqlCommand("exec is_ContadorObra @parametro", bd))
                {
                    Mostrar.Parameters.AddWithValue("@parametro", Parametro ?? "");
                    SqlDataReader leer = Mostrar.ExecuteReader();
                    // Each row overwrites respuesta, so the last row's NRegistros is the one
                    // returned. For example, rows of 12 and then 30 yield 30.
                    while (leer.Read())
                    {
                        // A NULL NRegistros throws here, because Convert.ToInt32 cannot convert
                        // DBNull.
                        respuesta = Convert.ToInt32(leer["NRegistros"]);
                    }
                    // The connection is closed before the response is built. The using blocks
                    // still dispose the command and connection on every exit, including
                    // exceptions.
                    bd.Close();
                    //Se envia la respuesta Http
                    HttpResponseMessage Cuenta = Request.CreateResponse(HttpStatusCode.OK, respuesta);
                    // The body is the bare number, for example 42, not an object wrapping it.
                    return Cuenta;

                }

            }

        }

    }
}
