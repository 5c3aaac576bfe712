/*
 * Takes one requisition detail line as JSON and stores it through the insert_is_requisicionD
 * stored procedure, answering 200 with a fixed message once the call returns. The body is copied
 * into locals, bound as command parameters and run on a connection opened from the "calnenix"
 * connection string. No transaction is used, so the single procedure call is the whole unit of
 * work.
 */
using calnenix.Models;
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class InserRequisDController : ApiController
    {
        /// <summary>
        /// Accepts both OPTIONS and POST on this route; a missing body leaves REquisD null and
        /// yields 400 before any database work.
        /// </summary>
        [System.Web.Http.HttpOptions]
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/REQUISISIONINSERTD")]
        public HttpResponseMessage REQUISISIONINSERTD([FromBody] REquisD REquisD)
        {
            if (REquisD == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            // The detail line is keyed by idrequisicion, which the procedure receives as @id.
            int id = REquisD.idrequisicion;
            int Cantidad = REquisD.Cantidad;
            int Cantidad_pendiente= REquisD.Cantidad_pendiente;
            string Codigo= REquisD.Codigo;
            string Descripcion= REquisD.Descripcion;
            float EQUIPOHERRAMIENTA_cost= REquisD.EQUIPOHERRAMIENTA_cost;
            string Estatus= REquisD.Estatus;
            int  IDobra= REquisD.IDobra;
            float MANOOBRA_cost= REquisD.MANOOBRA_cost;
            float MAT_cost= REquisD.MAT_cost;
            string Unidad= REquisD.Unidad;
            int cantidad_solicitada= REquisD.cantidad_solicitada;
            String fecha_entrega= REquisD.fecha_entrega;

            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {

                var Mensaje = "Registro insertado";
                con.Open();

                // Arguments after exec are positional, so the order in this string, not the names
                // given to AddWithValue, decides which procedure parameter gets each value.
                SqlCommand cmd = new SqlCommand("exec insert_is_requisicionD @id,@Cantidad,@Cantidad_pendiente,@Codigo,@Descripcion,@EQUIPOHERRAMIENTA_cost,@Estatus,@IDobra,@MANOOBRA_cost,@MAT_cost,@Unidad,@cantidad_solicitada,@fecha_entrega", con);
                cmd.Parameters.AddWithValue("@id", id);
                cmd.Parameters.AddWithValue("@Cantidad", Cantidad);
                cmd.Parameters.AddWithValue("@Cantidad_pendiente", Cantidad_pendiente);
                // A parameter holding a C# null counts as not supplied, so null text fields go as
                // empty strings; the float costs are sent as single-precision real values.
                cmd.Parameters.AddWithValue("@Codigo", Codigo ?? "");
                cmd.Parameters.AddWithValue("@Descripcion", Descripcion ?? "");
                cmd.Parameters.AddWithValue("@EQUIPOHERRAMIENTA_cost", EQUIPOHERRAMIENTA_cost);
                cmd.Parameters.AddWithValue("@Estatus", Estatus ?? "");
                cmd.Parameters.AddWithValue("@IDobra", IDobra);
                cmd.Parameters.AddWithValue("@MANOOBRA_cost", MANOOBRA_cost);
                cmd.Parameters.AddWithValue("@MAT_cost", MAT_cost);
                cmd.Parameters.AddWithValue("@Unidad", Unidad ?? "");
                cmd.Parameters.AddWithValue("@cantidad_solicitada", cantidad_solicitada);
                cmd.Parameters.AddWithValue("@fecha_entrega", fecha_entrega ?? "");
                cmd.ExecuteNonQuery();
                con.Close();

                return Request.CreateResponse(HttpStatusCode.OK, Mensaje);
            }
        }

    }
}
