/*
 * Inserts a posted array of supply items, one IS_InsertInsumos call per element, over a single
 * open connection. No transaction wraps the loop, so each call stands alone: if the third element
 * throws, the first two are already stored and the rest are not attempted. An empty array opens
 * and closes the connection and still answers 200.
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
    public class InsertInsumosController : ApiController
    {
        /// <summary>
        /// Answers 400 only when the body is null; the success reply is a fixed text message.
        /// </summary>
        [System.Web.Http.HttpOptions]
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/insumos")]
        public HttpResponseMessage Insumosinsert([FromBody] Insumos[] Insu)
        {
            if (Insu == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");

            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                
                con.Open();
                // Elements are sent to the database in array order.
                foreach (Insumos Insumos in Insu)
                {
                int n_IDobra = Insumos.IDobra;
                string n_Codigo = Insumos.Codigo;
                string n_Descripcion = Insumos.Descripcion;
                string n_Unidad = Insumos.Unidad;
                int n_Cantidad = Insumos.Cantidad;
                float n_MAT_cost = Insumos.MAT_cost;
                float n_MANOOBRA_cost= Insumos.MANOOBRA_cost;
                float n_EQUIPOHERRAMIENTA_cost = Insumos.EQUIPOHERRAMIENTA_cost;
                string n_Categoria = Insumos.Categoria;




                // Positional exec arguments: IDobra first, Categoria last, in the order the
                // procedure declares them; the three costs go as real values and null text as
                // empty strings.
                SqlCommand cmd = new SqlCommand("exec IS_InsertInsumos @IDobra,@Codigo,@Descripcion,@Unidad,@Cantidad,@MAT_cost,@MANOOBRA_cost,@EQUIPOHERRAMIENTA_cost,@Categoria", con);
                cmd.Parameters.AddWithValue("@IDobra", n_IDobra);
                cmd.Parameters.AddWithValue("@Codigo", n_Codigo ?? "");
                cmd.Parameters.AddWithValue("@Descripcion", n_Descripcion ?? "");
                cmd.Parameters.AddWithValue("@Unidad", n_Unidad ?? "");
                cmd.Parameters.AddWithValue("@Cantidad", n_Cantidad);
                cmd.Parameters.AddWithValue("@MAT_cost", n_MAT_cost);
                cmd.Parameters.AddWithValue("@MANOOBRA_cost", n_MANOOBRA_cost);
                cmd.Parameters.AddWithValue("@EQUIPOHERRAMIENTA_cost", n_EQUIPOHERRAMIENTA_cost);
                cmd.Parameters.AddWithValue("@Categoria", n_Categoria ?? "");
                cmd.ExecuteNonQuery();
                }
                con.Close();

            }

            return Request.CreateResponse(HttpStatusCode.OK, "Se Inserto  insumos");
        }
    }
}
