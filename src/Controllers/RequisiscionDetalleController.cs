/*
 * Serves the detail lines of one requisition through a GET endpoint. It reads every row of
 * is_requisicionD whose idrequisicion matches the query id and copies each row's columns onto a
 * RequisDetSelect. It also gathers the five per-row supplier triples (name, price, id) into that
 * object's Precios list. The rows go back as a JSON array with status 200, and an id with no
 * matching rows yields an empty array.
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
    public class RequisiscionDetalleController : ApiController
    {
        [Route("api/SelectRequisicionDet")]
        [HttpGet]
        public HttpResponseMessage SelectRequisicionDet(int id)
        {
            List<RequisDetSelect> requision = new List<RequisDetSelect>();

            // The connection string comes from the "calnenix" entry in configuration, and the
            // using disposes the connection on every exit path, including the return inside the
            // inner block.
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                conn.Open();
                string query = "select * from is_requisicionD where idrequisicion = @id";

                using (SqlCommand command = new SqlCommand(query, conn))
                {
                    // The id travels as a SQL parameter instead of being spliced into the query
                    // text.
                    command.Parameters.AddWithValue("@id", id);
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // Each row gets new detail and supplier objects, so no two lines share a
                        // Precios entry.
                        RequisDetSelect detalle = new RequisDetSelect();
                        Precios2 proveedor1 = new Precios2();
                        Precios2 proveedor2 = new Precios2();
                        Precios2 proveedor3 = new Precios2();
                        Precios2 proveedor4 = new Precios2();
                        Precios2 proveedor5 = new Precios2();
                        // Convert.ToInt32, ToSingle and ToDecimal throw on a NULL column value,
                        // while Convert.ToString turns NULL into an empty string.
                        detalle.ID = Convert.ToInt32(reader["id"]);
                        detalle.Cantidad = Convert.ToInt32(reader["Cantidad"]);
                        detalle.Cantidad_pendiente = Convert.ToInt32(reader["Cantidad_pendiente"]);
                        detalle.Codigo = Convert.ToString(reader["Codigo"]);
                        detalle.Descripcion = Convert.ToString(reader["Descripcion"]);
                        // The three cost columns become float, while precioselec and the supplier
                        // prices are kept as decimal.
                        detalle.EQUIPOHERRAMIENTA_cost = Convert.ToSingle(reader["EQUIPOHERRAMIENTA_cost"]);
                        detalle.Estatus = Convert.ToString(reader["Estatus"]);
                        detalle.IDobra = Convert.ToInt32(reader["IDobra"]);
                        detalle.MANOOBRA_cost = Convert.ToSingle(reader["MANOOBRA_cost"]);
                        detalle.precioselec = Convert.ToDecimal(reader["precioselec"]);
                        detalle.MAT_cost = Convert.ToSingle(reader["MAT_cost"]);
                        detalle.Unidad = Convert.ToString(reader["Unidad"]);
                        detalle.cantidad_solicitada = Convert.ToInt32(reader["cantidad_solicitada"]);
                        detalle.idrequisicion = Convert.ToInt32(reader["idrequisicion"]);
                        detalle.fecha_entrega = Convert.ToString(reader["fecha_entrega"]);

                        // Precios always ends up with exactly five entries in slot order 1 to 5,
                        // so a client can address supplier N at index N-1.
                        detalle.Precios = new List<Precios2>();


                        // Slot N reads columns proveedorN, precioN and IDprovN. Adding a sixth
                        // supplier would mean another object, another triple of reads and another
                        // Add.
                        proveedor1.proveedor = Convert.ToString(reader["proveedor1"]);
                        proveedor1.precio = Convert.ToDecimal(reader["precio1"]);
                        proveedor1.Id = Convert.ToInt32(reader["IDprov1"]);


                        proveedor2.proveedor = Convert.ToString(reader["proveedor2"]);
                        proveedor2.precio = Convert.ToDecimal(reader["precio2"]);
                        proveedor2.Id = Convert.ToInt32(reader["IDprov2"]);


                        proveedor3.precio = Convert.ToDecimal(reader["precio3"]);
                        proveedor3.proveedor = Convert.ToString(reader["proveedor3"]);
                        proveedor3.Id = Convert.ToInt32(reader["IDprov3"]);


                        proveedor4.precio = Convert.ToDecimal(reader["precio4"]);
                        proveedor4.proveedor = Convert.ToString(reader["proveedor4"]);
                        proveedor4.Id = Convert.ToInt32(reader["IDprov4"]);


                        proveedor5.precio = Convert.ToDecimal(reader["precio5"]);
                        proveedor5.proveedor = Convert.ToString(reader["proveedor5"]);
                        proveedor5.Id = Convert.ToInt32(reader["IDprov5"]);




                        detalle.Precios.Add(proveedor1);
                        detalle.Precios.Add(proveedor2);
                        detalle.Precios.Add(proveedor3);
                        detalle.Precios.Add(proveedor4);
                        detalle.Precios.Add(proveedor5);

                        requision.Add(detalle);

                    }
                    // The connection is closed explicitly before the response is built, and the
                    // enclosing using would close it as well.
                    conn.Close();
                    // The list is copied to an array, which is what gets serialized as the
                    // response body.
                    RequisDetSelect[] Requisicion= requision.ToArray();

                    return Request.CreateResponse(HttpStatusCode.OK, Requisicion);

                }

            }

        }


    }
}
