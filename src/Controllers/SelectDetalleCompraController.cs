/*
 * Reads comprasD rows whose own id column equals the ID query parameter and returns them as a
 * CompraDet array with status 200. It filters on the row id rather than on a parent key such as
 * idrequisicion, so it returns only the rows carrying that id, and an unknown id gives an empty
 * array.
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
    public class SelectDetalleCompraController : ApiController
    {
        [Route("api/selectIDCompra")]
        [HttpGet]
        public HttpResponseMessage selectIDCompra(int ID)
        {
            List<CompraDet> requi = new List<CompraDet>();
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand("select * from comprasD  where id=@id", conn))
                {
                    command.Parameters.AddWithValue("@id", ID);
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        CompraDet regmov = new CompraDet();
                        // Any numeric column holding NULL makes its Convert.ToInt32 call throw,
                        // while NULL text columns become empty strings.
                        regmov.ID = Convert.ToInt32(reader["ID"]);
                        regmov.Cantidad = Convert.ToInt32(reader["Cantidad"]);
                        regmov.Cantidad_pendiente = Convert.ToInt32(reader["Cantidad_pendiente"]);
                        regmov.Codigo = Convert.ToString(reader["Codigo"]);
                        regmov.Descripcion = Convert.ToString(reader["Descripcion"]);
                        // The cost columns are converted with Convert.ToInt32, which rounds
                        // fractions to the nearest integer with ties to even (12.5 becomes 12,
                        // 13.5 becomes 14). The requisition detail endpoint reads these columns as
                        // float instead.
                        regmov.EQUIPOHERRAMIENTA_cost = Convert.ToInt32(reader["EQUIPOHERRAMIENTA_cost"]);
                        regmov.Estatus = Convert.ToString(reader["Estatus"]);
                        regmov.IDobra = Convert.ToInt32(reader["IDobra"]);
                        regmov.MANOOBRA_cost = Convert.ToInt32(reader["MANOOBRA_cost"]);
                        regmov.MAT_cost = Convert.ToInt32(reader["MAT_cost"]);
                        regmov.Unidad = Convert.ToString(reader["Unidad"]);
                        // cantidad_solicitada and importe are taken as strings here, although
                        // cantidad_solicitada is an int in the insumos and requisition detail
                        // endpoints.
                        regmov.cantidad_solicitada = Convert.ToString(reader["cantidad_solicitada"]);
                        regmov.idrequisicion = Convert.ToInt32(reader["idrequisicion"]);
                        regmov.fecha_entrega = Convert.ToString(reader["fecha_entrega"]);
                        regmov.importe = Convert.ToString(reader["importe"]);
                        requi.Add(regmov);

                    }
                    conn.Close();
                    CompraDet[] lis = requi.ToArray();
                    // The rows are returned as an array with status 200.
                    return Request.CreateResponse(HttpStatusCode.OK, lis);
                }

            }

        }
    }
}
