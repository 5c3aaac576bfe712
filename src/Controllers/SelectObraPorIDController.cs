/*
 * Returns the obra with the given ID together with a proposed next requisition code. The first
 * query takes the requisition code with the highest is_requisicion id for that obra and increments
 * the run of digits at its end. The second query reads the obra row, maps its columns onto Obras
 * and stamps the computed code into NextRequi. Both commands share one open connection, so the
 * first reader is closed before the second command runs. An obra without requisitions gets an
 * empty NextRequi, and an unknown ID gives an empty array.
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
    public class SelectObraPorIDController : ApiController
    {
        [Route("api/SelectObraPorID")]
        [HttpGet]
        public HttpResponseMessage SelectObraPorID(int ID)
        {
            List<Obras> Aplicacion = new List<Obras>();
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                // All three stay empty when the obra has no requisition, which leaves NextRequi as
                // "".
                string q1="";
                string digitos = "";
                string next ="";
                conn.Open();
                // TOP 1 with ORDER BY b.id DESC picks the requisition row with the highest id for
                // this obra, so at most one row is read.
                using (SqlCommand command4 = new SqlCommand("select top 1 b.requisicion requisicion1 from obras a join is_requisicion b on a.id = b.idobra where a.id = @id order by b.id desc" , conn))
                {
                    command4.Parameters.AddWithValue("@id", ID);
                    SqlDataReader reader = command4.ExecuteReader();
                    while (reader.Read())
                    {
                        q1 = Convert.ToString(reader["requisicion1"]);
                        // The pattern \d*$ matches the run of digits at the end of the code and
                        // can be empty; for "REQ-0099" it yields "0099".
                        digitos = System.Text.RegularExpressions.Regex.Match(q1, @"\d*$").Value;
                        // With no trailing digits the number is taken as 0. A digit run too large
                        // for a long makes Convert.ToInt64 throw OverflowException.
                        long numero = digitos == "" ? 0 : Convert.ToInt64(digitos);
                        // The text before the digits is kept, and the number plus one is
                        // left-padded with zeros to the old width. "REQ-0099" becomes "REQ-0100".
                        // "R99" becomes "R100", because PadLeft never shortens. "ABC" becomes
                        // "ABC1", since the width is 0 and the number is 0+1.
                        next = q1.Substring(0, q1.Length - digitos.Length) + Convert.ToString(numero + 1).PadLeft(digitos.Length, '0');
                    }
                    // The reader must be closed before the next command runs on this connection. A
                    // still-open reader makes the following ExecuteReader fail.
                    reader.Close();

                }
                // The id filter alone limits the rows, and TOP 15 only caps how many are read.
                using (SqlCommand command = new SqlCommand("select top 15 * from obras where id=@id", conn))
                    {
                        command.Parameters.AddWithValue("@id", ID);
                        SqlDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                            {
                                Obras regmov = new Obras();
                                // The table's id column is exposed as idObra.
                                regmov.idObra = Convert.ToInt32(reader["id"]);
                                regmov.nombreObra = Convert.ToString(reader["nombreObra"]);
                                regmov.codigoObra = Convert.ToString(reader["codigoObra"]);
                                regmov.SocioCliente = Convert.ToString(reader["SocioCliente"]);
                                regmov.Anticipo = Convert.ToString(reader["Anticipo"]);
                                regmov.LicitacionAdjudicacion = Convert.ToString(reader["LicitacionAdjudicacion"]);
                                regmov.ValorGarantia = Convert.ToString(reader["ValorGarantia"]);
                                regmov.PorcentajeAnticipo = Convert.ToString(reader["PorcentajeAnticipo"]);
                                regmov.Observacion = Convert.ToString(reader["Observacion"]);
                                // Most columns are read as strings, which turns NULL into "". The
                                // columns converted with ToInt32 or ToDecimal (anioApertura,
                                // Importe, TipoCambio, the Cost columns and two percentage
                                // columns) throw on NULL instead.
                                regmov.TazonSocialCliente = Convert.ToString(reader["TazonSocialCliente"]);
                                regmov.RFC = Convert.ToString(reader["RFC"]);
                                regmov.Fecha_SolApertura = Convert.ToString(reader["Fecha_SolApertura"]);
                                regmov.DireccionRazonsocial = Convert.ToString(reader["DireccionRazonsocial"]);
                                regmov.descripcionOT = Convert.ToString(reader["descripcionOT"]);
                                regmov.tipoObra = Convert.ToString(reader["tipoObra"]);
                                regmov.estatus = Convert.ToString(reader["estatus"]);
                                regmov.anioApertura = Convert.ToInt32(reader["anioApertura"]);
                                regmov.codigoCliente = Convert.ToString(reader["codigoCliente"]);
                                regmov.NombreCliente = Convert.ToString(reader["NombreCliente"]);
                                regmov.CTEHabitual = Convert.ToString(reader["CTEHabitual"]);
                                regmov.CodOferta = Convert.ToString(reader["CodOferta"]);
                                regmov.Divisa = Convert.ToString(reader["Divisa"]);
                                regmov.CodEmpleadoJefeObra = Convert.ToString(reader["CodEmpleadoJefeObra"]);
                                regmov.DuracionEstimada = Convert.ToString(reader["DuracionEstimada"]);
                                // Importe, TipoCambio and the Cost columns become decimal, while
                                // most matching Porc and DLS columns stay strings.
                                regmov.Importe = Convert.ToDecimal(reader["Importe"]);
                                regmov.HorasPropuesas = Convert.ToString(reader["HorasPropuesas"]);
                                regmov.TipoCambio = Convert.ToDecimal(reader["TipoCambio"]);
                                regmov.FactMateriales = Convert.ToString(reader["FactMateriales"]);
                                regmov.FactManoObra = Convert.ToString(reader["FactManoObra"]);
                                regmov.FactEquipos = Convert.ToString(reader["FactEquipos"]);
                                regmov.DLSFactManoObra = Convert.ToString(reader["DLSFactManoObra"]);
                                regmov.CostMateriales = Convert.ToDecimal(reader["CostMateriales"]);
                                regmov.DLSMateriales = Convert.ToString(reader["DLSMateriales"]);
                                regmov.CostEquipos = Convert.ToDecimal(reader["CostEquipos"]);
                                regmov.PorcEquipos = Convert.ToString(reader["PorcEquipos"]);
                                regmov.DLSEquipos = Convert.ToString(reader["DLSEquipos"]);
                                regmov.CostMODirecta = Convert.ToDecimal(reader["CostMODirecta"]);
                                regmov.PorcMODirecta = Convert.ToString(reader["PorcMODirecta"]);
                                regmov.DLSMODirecta = Convert.ToString(reader["DLSMODirecta"]);
                                regmov.CostSubcontratas = Convert.ToDecimal(reader["CostSubcontratas"]);
                                regmov.PorcSubcontratas = Convert.ToString(reader["PorcSubcontratas"]);
                                regmov.DLSSubcontratas = Convert.ToString(reader["DLSSubcontratas"]);
                                regmov.CostMedAuxSys = Convert.ToDecimal(reader["CostMedAuxSys"]);
                                regmov.PorcMedAuxSys = Convert.ToString(reader["PorcMedAuxSys"]);
                                regmov.DLSMedAuxSys = Convert.ToString(reader["DLSMedAuxSys"]);
                                regmov.CostMOIndirecta = Convert.ToDecimal(reader["CostMOIndirecta"]);
                                regmov.DLSMOIndirecta = Convert.ToString(reader["DLSMOIndirecta"]);
                                regmov.CostOtrosIndirectos = Convert.ToDecimal(reader["CostOtrosIndirectos"]);
                                regmov.PorcOtrosIndirectos = Convert.ToString(reader["PorcOtrosIndirectos"]);
                                regmov.DLSOtrosIndirectos = Convert.ToString(reader["DLSOtrosIndirectos"]);
                                regmov.CosteTotal = Convert.ToString(reader["CosteTotal"]);
                                regmov.PorcMargenBruto = Convert.ToString(reader["PorcMargenBruto"]);
                                regmov.PorcGastosOficinasCentrales = Convert.ToDecimal(reader["PorcGastosOficinasCentrales"]);
                                regmov.GastosFinancieros = Convert.ToString(reader["GastosFinancieros"]);
                                regmov.PorcGastosFinancieros = Convert.ToDecimal(reader["PorcGastosFinancieros"]);
                                regmov.MargenNeto = Convert.ToString(reader["MargenNeto"]);
                                regmov.PorcMargenNeto = Convert.ToString(reader["PorcMargenNeto"]);
                                regmov.Almacen = Convert.ToString(reader["Almacen"]);
                                // Every returned row receives the same next-code value computed
                                // from the first query.
                                regmov.NextRequi=next;
                                Aplicacion.Add(regmov);

                            }
                        // Closing here happens before the return; the using would also dispose the
                        // connection afterwards.
                        conn.Close();
                        Obras[] lis = Aplicacion.ToArray();
                        // The obras are returned as an array with status 200.
                        return Request.CreateResponse(HttpStatusCode.OK, lis);
                    }

            }

        }
    }
}
