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

            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                conn.Open();
                string query = "select * from is_requisicionD where idrequisicion = @id";

                using (SqlCommand command = new SqlCommand(query, conn))
                {
                    command.Parameters.AddWithValue("@id", id);
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        RequisDetSelect var = new RequisDetSelect();
                        Precios2 proveedor1 = new Precios2();
                        Precios2 proveedor2 = new Precios2();
                        Precios2 proveedor3 = new Precios2();
                        Precios2 proveedor4 = new Precios2();
                        Precios2 proveedor5 = new Precios2();
                        var.ID = Convert.ToInt32(reader["id"]);
                        var.Cantidad = Convert.ToInt32(reader["Cantidad"]);
                        var.Cantidad_pendiente = Convert.ToInt32(reader["Cantidad_pendiente"]);
                        var.Codigo = Convert.ToString(reader["Codigo"]);
                        var.Descripcion = Convert.ToString(reader["Descripcion"]);
                        var.EQUIPOHERRAMIENTA_cost = Convert.ToSingle(reader["EQUIPOHERRAMIENTA_cost"]);
                        var.Estatus = Convert.ToString(reader["Estatus"]);
                        var.IDobra = Convert.ToInt32(reader["IDobra"]);
                        var.MANOOBRA_cost = Convert.ToSingle(reader["MANOOBRA_cost"]);
                        var.precioselec = Convert.ToDecimal(reader["precioselec"]);
                        var.MAT_cost = Convert.ToSingle(reader["MAT_cost"]);
                        var.Unidad = Convert.ToString(reader["Unidad"]);
                        var.cantidad_solicitada = Convert.ToInt32(reader["cantidad_solicitada"]);
                        var.idrequisicion = Convert.ToInt32(reader["idrequisicion"]);
                        var.fecha_entrega = Convert.ToString(reader["fecha_entrega"]);

                        var.Precios = new List<Precios2>();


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




                        var.Precios.Add(proveedor1);
                        var.Precios.Add(proveedor2);
                        var.Precios.Add(proveedor3);
                        var.Precios.Add(proveedor4);
                        var.Precios.Add(proveedor5);

                        requision.Add(var);

                    }
                    conn.Close();
                    RequisDetSelect[] Requisicion= requision.ToArray();

                    return Request.CreateResponse(HttpStatusCode.OK, Requisicion);

                }

            }

        }


    }
}
