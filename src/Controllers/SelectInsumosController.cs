/*
 * Returns the supply lines from is_insumos for one obra, keeping only rows whose
 * Cantidad_pendiente and Cantidad_solicitada are both non-null. Each row becomes an Insumos with
 * its quantities and costs converted to int. The results go back as a JSON array with status 200,
 * and an obra with no qualifying rows gives an empty array.
 */
using calnenix.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class SelectInsumosController : ApiController
    {
        [Route("api/SelectInsumos")]
        [HttpGet]
        public HttpResponseMessage SelectInsumos(int idObra)
        {
            List<Insumos> infin = new List<Insumos>();
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                conn.Open();
                // The two IS NOT NULL filters keep Convert.ToInt32 from meeting NULL in those
                // quantity columns. Cantidad and the three cost columns have no such guard, so a
                // NULL there throws.
                using (SqlCommand command = new SqlCommand("select  * from is_insumos where  Cantidad_pendiente is not null and Cantidad_solicitada is not null and idObra=@idObra", conn))
                {
                    command.Parameters.AddWithValue("@idObra", idObra);
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        Insumos regmov = new Insumos();
                        regmov.ID = Convert.ToInt32(reader["ID"]);
                        regmov.IDobra = Convert.ToInt32(reader["IDobra"]);
                        regmov.Codigo = Convert.ToString(reader["Codigo"]);
                        // The Concepto column feeds the Descripcion property, so clients see the
                        // same field name as in the requisition and purchase detail results.
                        regmov.Descripcion = Convert.ToString(reader["Concepto"]);
                        regmov.Unidad = Convert.ToString(reader["Unidad"]);
                        regmov.Cantidad = Convert.ToInt32(reader["Cantidad"]);
                        // Convert.ToInt32 rounds fractional costs to the nearest integer with ties
                        // to even, e.g. 2.5 becomes 2.
                        regmov.MAT_cost = Convert.ToInt32(reader["MAT_cost"]);
                        regmov.MANOOBRA_cost = Convert.ToInt32(reader["MANOOBRA_cost"]);
                        regmov.EQUIPOHERRAMIENTA_cost = Convert.ToInt32(reader["EQUIPOHERRAMIENTA_cost"]);
                        // Column names are matched case-insensitively when no exact match exists,
                        // so cantidad_solicitada finds the Cantidad_solicitada column.
                        regmov.cantidad_solicitada = Convert.ToInt32(reader["cantidad_solicitada"]);
                        regmov.Cantidad_pendiente = Convert.ToInt32(reader["Cantidad_pendiente"]);
                        regmov.Estatus = Convert.ToString(reader["Estatus"]);
                        infin.Add(regmov);

                    }
                    conn.Close();
                    Insumos[] inputs = infin.ToArray();
                    return Request.CreateResponse(HttpStatusCode.OK, inputs);
                }

            }

        }
    }
}
