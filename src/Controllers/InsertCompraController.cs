/*
 * Saves purchase orders, one per supplier in the posted OC, each with its product lines. For every
 * ProveedorOC it opens a connection and transaction, runs IS_InsertCompra to create the order
 * header, reads the new id from the procedure's result, then runs IS_InsertCompraD for each
 * product with that id, and commits. A header and its lines share one transaction, but each
 * supplier is committed separately, so orders already committed stay in place if a later supplier
 * throws. The reply is the last header id read.
 */
using calnenix.Models;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web.Http;


namespace calnenix.Controllers
{
    public class InsertCompraController : ApiController
    {
        /// <summary>
        /// Returns 400 for a null body; otherwise 200 with idCompra, which is 0 when OC.Proveedor
        /// is empty.
        /// </summary>
        [System.Web.Http.HttpOptions]
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/InsertCompranueva")]
        public HttpResponseMessage InsertCompranueva([FromBody] OC OC)
        {
            if (OC == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            // Shared across the loop: each supplier overwrites it, so the value returned belongs
            // to the last supplier whose header call returned a row.
            int idCompra = 0;

            foreach (ProveedorOC proveedorOC in OC.Proveedor)
            {
                string OC_PEDIDO = proveedorOC.OC_PEDIDO;
                string Direccion = proveedorOC.Direccion;
                string Atencionde = proveedorOC.Atencionde;
                string Transporte = proveedorOC.Transporte;
                string FormaPag = proveedorOC.FormaPag;
                string Modalidad = proveedorOC.Modalidad;
                string TerminosPago = proveedorOC.TerminosPago;
                string Penalidad = proveedorOC.Penalidad;
                string tcambio = proveedorOC.tcambio;
                string Proveedor = proveedorOC.Proveedor;
                string Nombre = proveedorOC.Nombre;
                string NombreObra = proveedorOC.NombreObra;
                string NombreProveedor = proveedorOC.NombreProveedor;
                string NombreRequisicion = proveedorOC.NombreRequisicion;
                float subtotal = proveedorOC.subtotal;
                float iva = proveedorOC.iva;
                float total = proveedorOC.total;
                string almacen = proveedorOC.almacen;

                // A fresh connection per supplier keeps each order's transaction separate from the
                // others.
                using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
                {
                    string clave = "";
                    con.Open();
                    // Every command below must be given this transaction, since SqlClient refuses
                    // to execute a command on a connection with a pending local transaction unless
                    // it is enlisted in it.
                    SqlTransaction transaccion = con.BeginTransaction();
                    // Positional exec arguments: the order in this string must match the
                    // procedure's parameter list; subtotal, iva and total are sent as real values.
                    SqlCommand cmd = new SqlCommand("exec IS_InsertCompra @OC_PEDIDO,@Direccion,@Atencionde,@Transporte,@FormaPag,@Modalidad,@TerminosPago,@Penalidad,@tcambio,@Proveedor,@Nombre,@NombreObra,@NombreProveedor,@NombreRequisicion,@subtotal,@iva,@total,@almacen", con, transaccion);
                    cmd.Parameters.AddWithValue("@OC_PEDIDO", OC_PEDIDO ?? "");
                    cmd.Parameters.AddWithValue("@Direccion", Direccion ?? "");
                    cmd.Parameters.AddWithValue("@Atencionde", Atencionde ?? "");
                    cmd.Parameters.AddWithValue("@Transporte", Transporte ?? "");
                    cmd.Parameters.AddWithValue("@FormaPag", FormaPag ?? "");
                    cmd.Parameters.AddWithValue("@Modalidad", Modalidad ?? "");
                    cmd.Parameters.AddWithValue("@TerminosPago", TerminosPago ?? "");
                    cmd.Parameters.AddWithValue("@Penalidad", Penalidad ?? "");
                    cmd.Parameters.AddWithValue("@tcambio", tcambio ?? "");
                    cmd.Parameters.AddWithValue("@Proveedor", Proveedor ?? "");
                    cmd.Parameters.AddWithValue("@Nombre", Nombre ?? "");
                    cmd.Parameters.AddWithValue("@NombreObra", NombreObra ?? "");
                    cmd.Parameters.AddWithValue("@NombreProveedor", NombreProveedor ?? "");
                    cmd.Parameters.AddWithValue("@NombreRequisicion", NombreRequisicion ?? "");
                    cmd.Parameters.AddWithValue("@subtotal", subtotal);
                    cmd.Parameters.AddWithValue("@iva", iva);
                    cmd.Parameters.AddWithValue("@total", total);
                    cmd.Parameters.AddWithValue("@almacen", almacen ?? "");

                    SqlDataReader miReader;
                    // The new header's id is read from an id column in the result set the
                    // procedure returns.
                    miReader = cmd.ExecuteReader();

                    if (miReader.HasRows)
                    {
                        // If several rows come back, the last one's id wins; Convert.ToInt32
                        // throws if the id text is not a whole number.
                        while (miReader.Read())
                        {
                            clave = miReader["id"].ToString();
                            idCompra = System.Convert.ToInt32(clave);
                        }
                        // The reader must be closed before cmd3 runs, because the connection
                        // allows only one open reader at a time unless the connection string
                        // enables MARS.
                        miReader.Close();

                        // Lines are inserted only inside the HasRows branch: with no header row,
                        // the supplier's products are skipped but the transaction is still
                        // committed.
                        foreach (CompraD producto in proveedorOC.Productos)
                        {
                            int id = idCompra;
                            int Cantidad = producto.Cantidad;
                            int Cantidad_pendiente = producto.Cantidad_pendiente;
                            string Codigo = producto.Codigo;
                            string Descripcion = producto.Descripcion;
                            // The product cost fields are int here, so they are sent as int
                            // parameters, while PU goes as a real value.
                            int EQUIPOHERRAMIENTA_cost = producto.EQUIPOHERRAMIENTA_cost;
                            string Estatus = producto.Estatus;
                            int IDobra = producto.IDobra;
                            int MANOOBRA_cost = producto.MANOOBRA_cost;
                            int MAT_cost = producto.MAT_cost;
                            string Unidad = producto.Unidad;
                            int cantidad_solicitada = producto.cantidad_solicitada;
                            int idrequisicion = producto.idrequisicion;
                            string fecha_entrega = producto.fecha_entrega;
                            float PU = producto.PU;

                            // Each line is tied to its header through @id and also carries its own
                            // idrequisicion.
                            SqlCommand cmd3 = new SqlCommand("exec IS_InsertCompraD @id,@Cantidad,@Cantidad_pendiente,@Codigo,@Descripcion,@EQUIPOHERRAMIENTA_cost,@Estatus,@IDobra,@MANOOBRA_cost,@MAT_cost,@Unidad,@cantidad_solicitada,@idrequisicion,@fecha_entrega,@PU", con, transaccion);
                            cmd3.Parameters.AddWithValue("@id", id);
                            cmd3.Parameters.AddWithValue("@Cantidad", Cantidad);
                            cmd3.Parameters.AddWithValue("@Cantidad_pendiente", Cantidad_pendiente);
                            cmd3.Parameters.AddWithValue("@Codigo", Codigo ?? "");
                            cmd3.Parameters.AddWithValue("@Descripcion", Descripcion ?? "");
                            cmd3.Parameters.AddWithValue("@EQUIPOHERRAMIENTA_cost", EQUIPOHERRAMIENTA_cost);
                            cmd3.Parameters.AddWithValue("@Estatus", Estatus ?? "");
                            cmd3.Parameters.AddWithValue("@IDobra", IDobra);
                            cmd3.Parameters.AddWithValue("@MANOOBRA_cost", MANOOBRA_cost);
                            cmd3.Parameters.AddWithValue("@MAT_cost", MAT_cost);
                            cmd3.Parameters.AddWithValue("@Unidad", Unidad ?? "");
                            cmd3.Parameters.AddWithValue("@cantidad_solicitada", cantidad_solicitada);
                            cmd3.Parameters.AddWithValue("@idrequisicion", idrequisicion);
                            cmd3.Parameters.AddWithValue("@fecha_entrega", fecha_entrega ?? "");
                            cmd3.Parameters.AddWithValue("@PU", PU);
                            cmd3.ExecuteNonQuery();
                        }


                    }
                    // An exception before this Commit leaves the transaction pending, and
                    // disposing the connection rolls it back, discarding this supplier's header
                    // and lines.
                    transaccion.Commit();
                    con.Close();
                }

            }
            return Request.CreateResponse(HttpStatusCode.OK, idCompra);
        }  
    }
}
