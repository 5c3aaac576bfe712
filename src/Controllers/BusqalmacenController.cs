/*
 * Serves a paged warehouse search in the same two-call shape as the supplier search. Busqalmacen
 * posts a page number and text to IS_SElectAlm and returns one AlmacenSelect per row. NRegistros
 * gets the match count from select_Almpg. Each request opens and closes its own connection and
 * sends a null search text as an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using calnenix.Models;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class BusqalmacenController : ApiController
    {
        /// <summary>
        /// An OPTIONS request or an empty body binds null and gets a 400 without touching the
        /// database.
        /// </summary>
        [HttpOptions, HttpPost]
        [Route("api/Busqalmacen")]
        public HttpResponseMessage Busqalmacen([FromBody] Buscararticulos Buscararticulos)
        {
            if (Buscararticulos == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");

            List<AlmacenSelect> lista = new List<AlmacenSelect>();
            int pagina = Buscararticulos.pagina;
            string parametro = Buscararticulos.parametro;
            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                con.Open();
                // Paging rules such as page size and whether pages start at 0 or 1 live in
                // IS_SElectAlm; this code only passes pagina through.
                using (SqlCommand cmd = new SqlCommand("exec IS_SElectAlm @pagina,@parametro", con))
                {
                    cmd.Parameters.AddWithValue("@pagina", pagina);
                    cmd.Parameters.AddWithValue("@parametro", parametro ?? "");
                    SqlDataReader reader = cmd.ExecuteReader();


                    while (reader.Read())
                    {
                        AlmacenSelect ListAlma = new AlmacenSelect();
                      
                        // id and id_Obra go through Convert.ToInt32, which throws on a null column
                        // and fails the request. Every other field, including Anticipo,
                        // ValorGarantia and PorcentajeAnticipo, is kept as text, with null
                        // becoming an empty string.
                        ListAlma.id = Convert.ToInt32(reader["id"]);
                        ListAlma.id_Obra = Convert.ToInt32(reader["id_Obra"]);
                        ListAlma.CodigoAlmacen = Convert.ToString(reader["CodigoAlmacen"]);
                        ListAlma.nombreObra = Convert.ToString(reader["nombreObra"]);
                        ListAlma.codigoObra = Convert.ToString(reader["codigoObra"]);
                        ListAlma.SocioCliente = Convert.ToString(reader["SocioCliente"]);
                        ListAlma.Anticipo = Convert.ToString(reader["Anticipo"]);
                        ListAlma.LicitacionAdjudicacion = Convert.ToString(reader["LicitacionAdjudicacion"]);
                        ListAlma.ValorGarantia = Convert.ToString(reader["ValorGarantia"]);
                        ListAlma.PorcentajeAnticipo = Convert.ToString(reader["PorcentajeAnticipo"]);
                        ListAlma.Observacion = Convert.ToString(reader["Observacion"]);
                        // TazonSocialCliente is read under that exact name, so the procedure's
                        // column must match it.
                        ListAlma.TazonSocialCliente = Convert.ToString(reader["TazonSocialCliente"]);
                        ListAlma.RFC = Convert.ToString(reader["RFC"]);
                        ListAlma.Fecha_SolApertura = Convert.ToString(reader["Fecha_SolApertura"]);
                        ListAlma.DireccionRazonsocial = Convert.ToString(reader["DireccionRazonsocial"]);
                        ListAlma.descripcionOT = Convert.ToString(reader["descripcionOT"]);
                        ListAlma.tipoObra = Convert.ToString(reader["tipoObra"]);
                        ListAlma.estatus = Convert.ToString(reader["estatus"]);
                        ListAlma.Almacen = Convert.ToString(reader["Almacen"]);


                        lista.Add(ListAlma);

                    }
                    con.Close();
                    AlmacenSelect[] almacenes;
                    almacenes = lista.ToArray();
                    // An empty result is returned as an empty array with status 200.
                    return Request.CreateResponse(HttpStatusCode.OK, almacenes);

                }
            }

        }

        /// <summary>
        /// The action name matches the supplier count's, but attribute routing separates the two by
        /// route, here api/NregistrosAlm.
        /// </summary>
        [HttpGet]
        [Route("api/NregistrosAlm")]
        public HttpResponseMessage NRegistros(string Parametro)
        {
            int registros = 0;
            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand("exec select_Almpg @Parametro", con))
                {
                    cmd.Parameters.AddWithValue("@Parametro", Parametro ?? "");
                    SqlDataReader reader = cmd.ExecuteReader();


                    // Only the last row's NRegistros survives the loop, and no rows leave
                    // registros at 0.
                    while (reader.Read())
                    {

                        registros = Convert.ToInt32(reader["NRegistros"]);

                    }
                    con.Close();
                    return Request.CreateResponse(HttpStatusCode.OK, registros);

                }
            }
        }
    }
}
