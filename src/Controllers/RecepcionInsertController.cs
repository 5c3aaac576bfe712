/*
 * Records goods receptions and lists them. RecepcionInsert runs InsertRecepcion for the header and
 * reads the new reception id from the row it returns. It then runs insert_ProductREC once per
 * product with that id, all on one connection inside a single transaction committed after the last
 * product. The id is sent back as text so the client can refer to the new reception.
 * SelectRecepcion joins each reception with its purchase to return a flat list that also carries
 * the purchase order name.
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
using calnenix.Controllers;
namespace calnenix.Controllers
{
    public class RecepcionInsertController : ApiController
    {
        /// <summary>
        /// OPTIONS and POST both map to this action; a request without a body binds RecepcionInsert
        /// as null and gets 400.
        /// </summary>
        [HttpOptions]
        [HttpPost]
        [Route("api/RecepcionInsert")]
        public HttpResponseMessage RecepcionInsert([FromBody] RecepcionInsert RecepcionInsert)
        {
            if (RecepcionInsert == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");

            // Null header strings become empty strings when added as parameters below, and
            // ID_COMPRA, read as an int, is 0 when absent from the JSON.
            string REC_OC = RecepcionInsert.REC_OC;                  
            string Proveedor = RecepcionInsert.Proveedor;
            string ReferenciaProveedor = RecepcionInsert.ReferenciaProveedor;
            string FechaREC = RecepcionInsert.FechaREC;
            string Almacen = RecepcionInsert.Almacen;
            int ID_COMPRA = RecepcionInsert.ID_COMPRA;
            string Evidencia = RecepcionInsert.Evidencia;

            // NUM keeps the reception id as text for the reply and num the same id as an int for
            // the product rows; they stay "" and 0 until a row is read.
            string NUM = "";
            int num = 0;

            //crear un objeto de tipo conexion
            using (SqlConnection cnn = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString)) //ruta de coneccion
            {
            cnn.Open(); //abrimos la coneccion a la db
            // The header and every product command are created with this transaction, because
            // SqlClient rejects a command on a connection with a pending local transaction unless
            // the command is given it.
            SqlTransaction transaccion = cnn.BeginTransaction();
                        //creamos un objeto de tipo comando SQL
            SqlCommand cmd = new SqlCommand("exec InsertRecepcion @REC_OC,@Proveedor,@ReferenciaProveedor,@FechaREC,@Almacen,@ID_COMPRA,@Evidencia", cnn, transaccion);
            cmd.Parameters.AddWithValue("@REC_OC", REC_OC ?? "");
            cmd.Parameters.AddWithValue("@Proveedor", Proveedor ?? "");
            cmd.Parameters.AddWithValue("@ReferenciaProveedor", ReferenciaProveedor ?? "");
            cmd.Parameters.AddWithValue("@FechaREC", FechaREC ?? "");
            cmd.Parameters.AddWithValue("@Almacen", Almacen ?? "");
            cmd.Parameters.AddWithValue("@ID_COMPRA", ID_COMPRA);
            cmd.Parameters.AddWithValue("@Evidencia", Evidencia ?? "");

            // ExecuteReader is used instead of ExecuteNonQuery so the result set of the header
            // procedure can be read for its id column.
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.HasRows)
            {
                // If several rows come back the loop keeps the last one: rows with ids 41 then 42
                // leave NUM "42" and num 42.
                while (dr.Read())
                {
                    NUM = dr["id"].ToString();
                    num = Convert.ToInt32(NUM);
                }
                // The reader is closed before cmd2 runs, since by default a connection allows only
                // one open reader and the product commands share this connection.
                dr.Close();

            // Products are inserted only inside the HasRows branch; when the header procedure
            // returns no rows, no product rows are written.
            foreach (var Producto  in RecepcionInsert.Productos)
            {
                // Every product row links to the new header through ID_RECEPCION, which is the
                // same num for the whole loop.
                int ID_RECEPCION = num;
                int Cantidad = Producto.Cantidad;
                int Cantidad_pendiente = Producto.Cantidad_pendiente;
                string Codigo = Producto.Codigo;
                string Descripcion = Producto.Descripcion;
                float EQUIPOHERRAMIENTA_cost = Producto.EQUIPOHERRAMIENTA_cost;
                string Estatus = Producto.Estatus;
                int IDobra = Producto.IDobra;
                float MANOOBRA_cost = Producto.MANOOBRA_cost;
                float MAT_cost = Producto.MAT_cost;
                string Unidad = Producto.Unidad;
                string cantidad_solicitada = Producto.cantidad_solicitada;
                int idrequisicion = Producto.idrequisicion;
                string fecha_entrega = Producto.fecha_entrega;
                float importe = Producto.importe;
                int CantidadRecepcionada = Producto.CantidadRecepcionada;

                //creamos un objeto de tipo comando SQL
                SqlCommand cmd2 = new SqlCommand("exec insert_ProductREC @ID_RECEPCION,@Cantidad,@Cantidad_pendiente,@Codigo,@Descripcion,@EQUIPOHERRAMIENTA_cost,@Estatus,@IDobra,@MANOOBRA_cost,@MAT_cost,@Unidad,@cantidad_solicitada,@idrequisicion,@fecha_entrega,@importe,@CantidadRecepcionada", cnn, transaccion);
                // Numeric fields are sent as received: ints as int, the float costs and importe as
                // SQL real; only the string fields get an empty-string fallback.
                cmd2.Parameters.AddWithValue("@ID_RECEPCION", ID_RECEPCION);
                cmd2.Parameters.AddWithValue("@Cantidad", Cantidad);
                cmd2.Parameters.AddWithValue("@Cantidad_pendiente", Cantidad_pendiente);
                cmd2.Parameters.AddWithValue("@Codigo", Codigo ?? "");
                cmd2.Parameters.AddWithValue("@Descripcion", Descripcion ?? "");
                cmd2.Parameters.AddWithValue("@EQUIPOHERRAMIENTA_cost", EQUIPOHERRAMIENTA_cost);
                cmd2.Parameters.AddWithValue("@Estatus", Estatus ?? "");
                cmd2.Parameters.AddWithValue("@IDobra", IDobra);
                cmd2.Parameters.AddWithValue("@MANOOBRA_cost", MANOOBRA_cost);
                cmd2.Parameters.AddWithValue("@MAT_cost", MAT_cost);
                cmd2.Parameters.AddWithValue("@Unidad", Unidad ?? "");
                cmd2.Parameters.AddWithValue("@cantidad_solicitada", cantidad_solicitada ?? "");
                cmd2.Parameters.AddWithValue("@idrequisicion", idrequisicion);
                cmd2.Parameters.AddWithValue("@fecha_entrega", fecha_entrega ?? "");
                cmd2.Parameters.AddWithValue("@importe", importe);
                cmd2.Parameters.AddWithValue("@CantidadRecepcionada", CantidadRecepcionada);
                // mi comando no es de tipo select por lo cual no devuelve nada


                cmd2.ExecuteNonQuery(); // ejecutamos el comando
               
            }
            }
                    
                    // Commit comes after the last product, so header and products become visible
                    // together; an exception before this line skips it and the disposed connection
                    // discards the uncommitted inserts.
                    transaccion.Commit();
                    cnn.Close(); // cerramos la coneccion

            // The reply is the reception id as text, for example "42".
            return Request.CreateResponse(HttpStatusCode.OK, NUM); // enviamos el id de la recepcion
            }

        }
        [HttpGet]
        [Route("api/SelectRecepcion")]
        public HttpResponseMessage SelectRecepcion()
        {

            List<RecepcionInsert> Lista = new List<RecepcionInsert>(); // crear una lista de RecepcionInsert


            //crear un objeto de tipo conexion
            using (SqlConnection cnn = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString)) //ruta de coneccion
            {
                // The inner join keeps only receptions whose id_compra matches a compras row; a
                // reception with no matching purchase is left out of the list.
                cnn.Open(); //abrimos la coneccion a la db
                            //creamos un objeto de tipo comando SQL
                using (SqlCommand cmd = new SqlCommand("select a.id id1, b.OC_PEDIDO nom ,* from Recepcion a join compras b on a.id_compra=b.id ", cnn)) //confeccionamos el comando con un select
                {
                    SqlDataReader dr = cmd.ExecuteReader(); // comando para leer los datos que devuelve el select

                    while (dr.Read())
                    {
                        RecepcionInsert objRecepcion = new RecepcionInsert(); //cada registro de la base de datos es asigando en el objeto de tipo RecepcionInsert

                        // id1 is the alias for the reception's own id, needed because the * list
                        // also brings the id column of compras.
                        objRecepcion.ID = Convert.ToInt32(dr["id1"]);
                        objRecepcion.REC_OC = Convert.ToString(dr["REC_OC"]);
                        objRecepcion.Proveedor = Convert.ToString(dr["Proveedor"]);
                        objRecepcion.ReferenciaProveedor = Convert.ToString(dr["ReferenciaProveedor"]);
                        objRecepcion.FechaREC = Convert.ToString(dr["FechaREC"]);
                        objRecepcion.Almacen = Convert.ToString(dr["Almacen"]);
                        // ID_COMPRA can be converted to int without a DBNull check because a NULL
                        // id_compra never satisfies the join condition.
                        objRecepcion.ID_COMPRA = Convert.ToInt32(dr["ID_COMPRA"]);
                        // nom is the alias for the purchase's OC_PEDIDO, stored as the reception's
                        // NombreCompra.
                        objRecepcion.NombreCompra = Convert.ToString(dr["nom"]);
                        objRecepcion.Estatus = Convert.ToString(dr["estatus"]);

                        // agregamos cada objeto a la lista
                        Lista.Add(objRecepcion);
                    }
                    cnn.Close(); // cerramos la coneccion
                    RecepcionInsert[] Recepciones = Lista.ToArray(); // conveirte la lista en un arreglo

                    // With no matching rows the reply is an empty JSON array with status 200.
                    return Request.CreateResponse(HttpStatusCode.OK, Recepciones); // enviamos el arreglo
                }
            }
        }

    }
}
