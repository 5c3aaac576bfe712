/*
 * Pages through RequisSelect records. IS_SElectRequisPG takes a page number and filter from a POST
 * body and returns the rows of the stored procedure of the same name as an array.
 * IS_SElectRequisPG_Cont returns the integer produced by its own procedure for a query-string
 * filter. The two actions share no state, and each opens and closes its own connection.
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
    public class BusquedaIsREquiController : ApiController
    {
        [HttpOptions]
        [HttpPost]
        [Route("api/IS_SElectRequisPG")]


        public HttpResponseMessage IS_SElectRequisPG([FromBody] Buscararticulos Buscararticulos)
        {
            // A null body, as sent by a bodyless OPTIONS request, gets 400 "Error:" before the
            // database is touched.
            if (Buscararticulos == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            List<calnenix.Models.RequisSelect> consulta = new List<RequisSelect>();

            int pag = Buscararticulos.pagina;
            string parametro = Buscararticulos.parametro;


            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {

                bd.Open();
                using (SqlCommand Mostrar = new SqlCommand("exec IS_SElectRequisPG @pagina, @parametro", bd))
                {
                    Mostrar.Parameters.AddWithValue("@pagina", pag);
                    // A null filter becomes an empty string so the parameter is always supplied.
                    // The page number goes through as it came.
                    Mostrar.Parameters.AddWithValue("@parametro", parametro ?? "");


                    SqlDataReader leer = Mostrar.ExecuteReader();
                    while (leer.Read())
                    {

                        // The names cross over here: the model's requisicion receives the ID
                        // column, and NombreRequisicion receives the requisicion column. All six
                        // fields use Convert.ToString, so NULLs become empty strings. If Fecha is
                        // a date, its text follows the server's current culture.
                        consulta.Add(new RequisSelect
                        {
                            requisicion = Convert.ToString(leer["ID"]),
                            NombreRequisicion = Convert.ToString(leer["requisicion"]),
                            nombreObra = Convert.ToString(leer["nombreObra"]),
                            solicita = Convert.ToString(leer["solicita"]),
                            Observaciones = Convert.ToString(leer["Observaciones"]),
                            Fecha = Convert.ToString(leer["Fecha"])




                        });


                    }

                    //Aqui cerramos la conexion
                    bd.Close();
                    //Aqui llenamos la tabla 
                    var Lista = consulta.ToArray();
                    // An empty result still answers 200 with an empty array.
                    return Request.CreateResponse(HttpStatusCode.OK, Lista);

                }

            }
        }


        /// <summary>
        /// GET api/IS_SElectRequisPG_Cont?Parametro=... returns the count as a bare integer.
        /// </summary>
        [HttpGet]
        [Route("api/IS_SElectRequisPG_Cont")]
        public HttpResponseMessage IS_SElectRequisPG_Cont(string Parametro)
        {
            int respuesta = 0;
            //Estamos llamando a la cadena de coneccion 
            using (SqlConnection bd = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                //Se abre la conexion 
                bd.Open();

                using (SqlCommand Mostrar = new SqlCommand("exec IS_SElectRequisPG_Cont @parametro", bd))
                {
                    // A null filter is sent as an empty string, matching how the paging action
                    // treats it.
                    Mostrar.Parameters.AddWithValue("@parametro", Parametro ?? "");
                    SqlDataReader leer = Mostrar.ExecuteReader();
                    while (leer.Read())
                    {
                        // The last row's NRegistros wins. No rows leaves the starting 0.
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
