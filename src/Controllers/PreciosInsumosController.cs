/*
 * Saves supplier price quotes for requisition items posted as a JSON array. Each element carries
 * one article code, five prices with a contact string and a numeric ID per supplier, a work ID and
 * a selected price. For every element the method opens its own connection and runs one stored
 * procedure. That is IS_InsumoPRec with all prices, contacts and supplier IDs, or
 * actualizacionSoloPrec with only the prices when the first contact is blank. Elements are written
 * one at a time with no shared transaction, and a fixed confirmation text is returned after the
 * loop.
 */
using calnenix.Models;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class PreciosInsumosController : ApiController
    {
        /// <summary>
        /// OPTIONS and POST both map to this action; a request without a body binds Precios1 as
        /// null and gets 400 below.
        /// </summary>
        [HttpOptions]
        [HttpPost]
        [Route("api/PreciosInsumos")]
        public HttpResponseMessage Precios([FromBody] Precios[] Precios1)
        {
            // An empty array passes this check, skips the loop without touching the database and
            // still returns the success text.
            if (Precios1 == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");

            foreach (var Tablaprecios in Precios1)
            {

                //primer dato 
                string codigo = Tablaprecios.articulo;
                // Prices are floats, so AddWithValue sends them as SQL real values; a price or ID
                // absent from the JSON element arrives as 0.
                float precio = Tablaprecios.precio1;
            string correoProveedor = Tablaprecios.proveedor1;
                float precio2 = Tablaprecios.precio2;
                string correoProve2 = Tablaprecios.proveedor2;
                float precio3 = Tablaprecios.precio3;
                string correoProv3 = Tablaprecios.proveedor3;
                //precio4
                float precio4 = Tablaprecios.precio4;
                string correoprov4 = Tablaprecios.proveedor4;

                float precio5 = Tablaprecios.precio5;
                string correoprov5 = Tablaprecios.proveedor5;

                int idobra = Tablaprecios.IDobra;
                int idprov1 = Tablaprecios.IDprov1;
                int idprov2 = Tablaprecios.IDprov2;
                int idprov3 = Tablaprecios.IDprov3;
                int idprov4 = Tablaprecios.IDprov4;
                int idprov5 = Tablaprecios.IDprov5;
                float selec = Tablaprecios.precioselec;
                //////////////////////////////
                //crear un objeto de tipo conexion
                string cadenaConexion = ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString; //ruta de coneccion
                // A connection is opened and disposed per element, so an exception on the third
                // element leaves the first two written and stops the rest.
                using (SqlConnection cnn = new SqlConnection(cadenaConexion)) //inicializa la coneccion con la DB
                {
                    cnn.Open(); //abrimos la coneccion a la db
                                //creamos un objeto de tipo comando SQL
                    SqlCommand cmd = new SqlCommand();
                    if (correoProveedor != " " || correoProveedor != "" || correoProveedor != null)
                    {
                        // Null contact strings are sent as empty strings so that every placeholder
                        // in the exec text gets a value.
                        cmd = new SqlCommand("exec IS_InsumoPRec @idobra,@codigo,@precio,@correoProveedor,@precio2,@correoProve2,@precio3,@correoProv3,@precio4,@correoprov4,@precio5,@correoprov5,"
                        + "@idprov1,@idprov2,@idprov3,@idprov4,@idprov5,@selec", cnn); //confeccionamos el comando
                        cmd.Parameters.AddWithValue("@idobra", idobra);
                        cmd.Parameters.AddWithValue("@codigo", codigo ?? "");
                        cmd.Parameters.AddWithValue("@precio", precio);
                        cmd.Parameters.AddWithValue("@correoProveedor", correoProveedor ?? "");
                        cmd.Parameters.AddWithValue("@precio2", precio2);
                        cmd.Parameters.AddWithValue("@correoProve2", correoProve2 ?? "");
                        cmd.Parameters.AddWithValue("@precio3", precio3);
                        cmd.Parameters.AddWithValue("@correoProv3", correoProv3 ?? "");
                        cmd.Parameters.AddWithValue("@precio4", precio4);
                        cmd.Parameters.AddWithValue("@correoprov4", correoprov4 ?? "");
                        cmd.Parameters.AddWithValue("@precio5", precio5);
                        cmd.Parameters.AddWithValue("@correoprov5", correoprov5 ?? "");
                        cmd.Parameters.AddWithValue("@idprov1", idprov1);
                        cmd.Parameters.AddWithValue("@idprov2", idprov2);
                        cmd.Parameters.AddWithValue("@idprov3", idprov3);
                        cmd.Parameters.AddWithValue("@idprov4", idprov4);
                        cmd.Parameters.AddWithValue("@idprov5", idprov5);
                        cmd.Parameters.AddWithValue("@selec", selec);
                    }
                    // When the first contact is a single space, empty or null, cmd is replaced by
                    // actualizacionSoloPrec. That procedure receives the article, the five prices
                    // and the selection but no contacts or supplier IDs, even if suppliers two to
                    // five have them.
                    if (correoProveedor == " " || correoProveedor == "" || correoProveedor == null)
                    {
                        cmd = new SqlCommand("exec actualizacionSoloPrec @idobra,@codigo,@precio,@precio2,@precio3,@precio4,@precio5,@selec", cnn); //confeccionamos el comando
                        cmd.Parameters.AddWithValue("@idobra", idobra);
                        cmd.Parameters.AddWithValue("@codigo", codigo ?? "");
                        cmd.Parameters.AddWithValue("@precio", precio);
                        cmd.Parameters.AddWithValue("@precio2", precio2);
                        cmd.Parameters.AddWithValue("@precio3", precio3);
                        cmd.Parameters.AddWithValue("@precio4", precio4);
                        cmd.Parameters.AddWithValue("@precio5", precio5);
                        cmd.Parameters.AddWithValue("@selec", selec);

                    }

                    // Only one procedure runs per element, whichever command cmd holds at this
                    // point.
                    cmd.ExecuteNonQuery();// ejecutamos el comando

                    cnn.Close(); // cerramos la coneccion
                }

            }
            // The reply text is the same whatever number of elements was processed.
            string validacionPrecio = "Se modificaron los precios";


            return Request.CreateResponse(HttpStatusCode.OK, validacionPrecio);
        }
    }
}
