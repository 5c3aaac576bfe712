using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using calnenix.Models;
namespace calnenix.Controllers
{
    public class PreciosPRobController : ApiController
    {    
        [HttpGet]
        [Route("api/PreciosPRob")]
        public HttpResponseMessage PreciosPRob(string almacen, int idObra, string Articulo)
        {
            List<PrecioProveedor> ListaIns = new List<PrecioProveedor>(); //crear una lista de PrecioProveedor
            //crear un objeto de tipo conexion
            string cadenaConexion = ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString; //ruta de coneccion
            using (SqlConnection cnn = new SqlConnection(cadenaConexion)) //inicializa la coneccion con la DB
            {
                cnn.Open(); //abrimos la coneccion a la db
                            //creamos un objeto de tipo comando SQL
                using (SqlCommand cmd = new SqlCommand("select*from is_requisicionD  where idrequisicion=@idObra and codigo=@Articulo ", cnn)) //confeccionamos el comando con un select
                {
                    cmd.Parameters.AddWithValue("@idObra", idObra);
                    cmd.Parameters.AddWithValue("@Articulo", Articulo ?? "");

                    SqlDataReader dr = cmd.ExecuteReader(); // comando para leer los datos que devuelve el select
                    // No match gives an empty array with 200, not an error.
                    while (dr.Read())
                    {
                        PrecioProveedor objInsumos = new PrecioProveedor();//cada registro que reading reader sera asignado a objInsumos
                        // Convert.ToDecimal throws on a NULL price and fails the whole request.
                        // Convert.ToString turns a NULL supplier into "".
                        objInsumos.precio1 = Convert.ToDecimal(dr["precio1"]);
                        objInsumos.proveedor1 = Convert.ToString(dr["proveedor1"]);
                        objInsumos.precio2 = Convert.ToDecimal(dr["precio2"]);
                        objInsumos.proveedor2 = Convert.ToString(dr["proveedor2"]);
                        objInsumos.precio3 = Convert.ToDecimal(dr["precio3"]);
                        objInsumos.proveedor3 = Convert.ToString(dr["proveedor3"]);
                        objInsumos.precio4 = Convert.ToDecimal(dr["precio4"]);
                        objInsumos.proveedor4 = Convert.ToString(dr["proveedor4"]);
                        objInsumos.precio5 = Convert.ToDecimal(dr["precio5"]);
                        objInsumos.proveedor5 = Convert.ToString(dr["proveedor5"]);
                        objInsumos.precioselec = Convert.ToDecimal(dr["precioselec"]);
                        ListaIns.Add(objInsumos);
                    }
                    cnn.Close(); // cerramos la coneccion
                    PrecioProveedor[] insumos = ListaIns.ToArray();

                    return Request.CreateResponse(HttpStatusCode.OK, insumos);
                }
            }
        }
    }
}
