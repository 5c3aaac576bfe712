    /*
     * Lists the supply items of one warehouse. It selects every Is_Insumos row whose almacen
     * column equals the query value and turns each row into an InsumosXAlm, whose Precios list
     * holds five supplier quotes built from the numbered columns proveedorN, precioN and IDprovN.
     * The result is returned as an array in the order the rows are read.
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

namespace calnenix.Controllers
{
    public class InsumosPorAlmacenController : ApiController
    {
        /// <summary>
        /// Bound from the query string; a null almacen is searched as an empty string, matching
        /// only rows whose almacen is empty.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/SelectInsumosAlm")]
        public HttpResponseMessage SelectInsumosAlm(string almacen)
        {

            List<InsumosXAlm> list = new List<InsumosXAlm>();

            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                con.Open();
                // The column list comes from select *, so each name read below must exist in
                // Is_Insumos or the reader's indexer throws.
                using (SqlCommand cmd = new SqlCommand("select*from Is_Insumos  where almacen=@almacen", con))
                {
                    cmd.Parameters.AddWithValue("@almacen", almacen ?? "");
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        // Fresh objects are created per row, so no quote entry is shared between
                        // items.
                        InsumosXAlm ipd = new InsumosXAlm();
                        Precios2 proveedor1 = new Precios2();
                        Precios2 proveedor2 = new Precios2();
                        Precios2 proveedor3 = new Precios2();
                        Precios2 proveedor4 = new Precios2();
                        Precios2 proveedor5 = new Precios2();

                        // Convert.ToString turns a database NULL into an empty string, but the
                        // Int32 and Decimal conversions throw on NULL, so each numeric column read
                        // here must hold a value in every matching row.
                        ipd.ID = Convert.ToInt32(reader["ID"]);
                        ipd.IDobra = Convert.ToInt32(reader["IDobra"]);
                        ipd.Codigo = Convert.ToString(reader["Codigo"]);
                        ipd.Concepto = Convert.ToString(reader["Concepto"]);
                        ipd.Unidad = Convert.ToString(reader["Unidad"]);
                        ipd.Cantidad = Convert.ToInt32(reader["Cantidad"]);
                        ipd.MAT_cost = Convert.ToDecimal(reader["MAT_cost"]);
                        ipd.MANOOBRA_cost = Convert.ToDecimal(reader["MANOOBRA_cost"]);
                        ipd.EQUIPOHERRAMIENTA_cost = Convert.ToDecimal(reader["EQUIPOHERRAMIENTA_cost"]);
                        ipd.Cantidad_solicitada = Convert.ToInt32(reader["Cantidad_solicitada"]);
                        ipd.Cantidad_pendiente = Convert.ToInt32(reader["Cantidad_pendiente"]);
                        ipd.Estatus = Convert.ToString(reader["Estatus"]);
                        ipd.Categoria = Convert.ToString(reader["Categoria"]);
                        ipd.almacen = Convert.ToString(reader["almacen"]);
                        // precioselec is read as its own decimal, separate from the five quotes
                        // below.
                        ipd.precioselec= Convert.ToDecimal(reader["precioselec"]);

                        // Quotes are added in column order, so Precios[0] is supplier 1 and
                        // Precios[4] is supplier 5; every item gets exactly five entries.
                        ipd.Precios = new List<Precios2>();
                        proveedor1.proveedor = Convert.ToString(reader["proveedor1"]);
                        proveedor1.precio = Convert.ToDecimal(reader["precio1"]);
                        proveedor1.Id = Convert.ToInt32(reader["IDprov1"]);
                        proveedor2.proveedor = Convert.ToString(reader["proveedor2"]);
                        proveedor2.precio= Convert.ToDecimal(reader["precio2"]);
                        proveedor2.Id = Convert.ToInt32(reader["IDprov2"]);
                        proveedor3.precio = Convert.ToDecimal(reader["precio3"]);
                        proveedor3.proveedor= Convert.ToString(reader["proveedor3"]);
                        proveedor3.Id = Convert.ToInt32(reader["IDprov3"]);
                        proveedor4.precio = Convert.ToDecimal(reader["precio4"]);
                        proveedor4.proveedor = Convert.ToString(reader["proveedor4"]);
                        proveedor4.Id = Convert.ToInt32(reader["IDprov4"]);
                        proveedor5.precio = Convert.ToDecimal(reader["precio5"]);
                        proveedor5.proveedor = Convert.ToString(reader["proveedor5"]);
                        proveedor5.Id = Convert.ToInt32(reader["IDprov5"]);



                        ipd.Precios.Add(proveedor1);
                        ipd.Precios.Add(proveedor2);
                        ipd.Precios.Add(proveedor3);
                        ipd.Precios.Add(proveedor4);
                        ipd.Precios.Add(proveedor5);
                        list.Add(ipd);




                    }

                    con.Close();

                    // With no matching rows the reply is an empty array with status 200.
                    InsumosXAlm[] insumos;
                    insumos = list.ToArray();
                   
                    return Request.CreateResponse(HttpStatusCode.OK, insumos);
                }
                    
            }
        }
    }
}
