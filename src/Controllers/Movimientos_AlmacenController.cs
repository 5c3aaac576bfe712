using calnenix.Models;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace calnenix.Controllers
{
    /// <summary>
    /// Records a single warehouse movement through the insertMovAlm procedure.
    /// </summary>
    public class Movimientos_AlmacenController : ApiController
    {
        [HttpOptions]
        [HttpPost]
        [Route("api/Movimientos_Almacen")]
        public HttpResponseMessage  Movimientos_Almacen([FromBody] Movimientos_Almacen Movimientos_Almacen)
        {
            if (Movimientos_Almacen == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            string movimiento = Movimientos_Almacen.Movimiento;//cliente
            string concepto = Movimientos_Almacen.Concepto;//Entrada/salida
            // cantidad is float, so it reaches the procedure as SQL real, not decimal.
            float cantidad = Movimientos_Almacen.Cantidad;//Ejem:100
            string claveArt = Movimientos_Almacen.Clave_Art;//PVC2
            string almDestino = Movimientos_Almacen.Alm_Destino;

            //crear un objeto de tipo conexion
            string cadenaConexion = ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString; //ruta de coneccion
            using (SqlConnection cnn = new SqlConnection(cadenaConexion)) //inicializa la coneccion con la DB
            {
                string resultado = "Registro insertado";
                cnn.Open(); //abrimos la coneccion a la db
                            //creamos un objeto de tipo comando SQL
                SqlCommand cmd = new SqlCommand("exec insertMovAlm @movimiento,@concepto,@cantidad,@claveArt,@almDestino", cnn);
                cmd.Parameters.AddWithValue("@movimiento", movimiento ?? "");
                cmd.Parameters.AddWithValue("@concepto", concepto ?? "");
                cmd.Parameters.AddWithValue("@cantidad", cantidad);
                cmd.Parameters.AddWithValue("@claveArt", claveArt ?? "");
                cmd.Parameters.AddWithValue("@almDestino", almDestino ?? "");
                // mi comando no es de tipo select por lo cual no devuelve nada
                cmd.ExecuteNonQuery(); // ejecutamos el comando

                cnn.Close(); // cerramos la coneccion

                // The message is fixed and is returned whenever the procedure runs without
                // throwing.
                return Request.CreateResponse(HttpStatusCode.OK, resultado);
            }
        }
    }
}
