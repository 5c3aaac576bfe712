/*
 * Stores a supplier invoice reception record by passing its invoice number, review date text and
 * supplier to the Insert_RecepcionDatos procedure, then answers 200 with a fixed message.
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
    public class Insert_RecepcionDatosController : ApiController
    {
        [System.Web.Http.HttpOptions]
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/Insert_RecepcionDatos")]
        public HttpResponseMessage Insert_RecepcionDatos([FromBody] RecepcionDatos RecepcionDatos)
        {
            // Only a null body is rejected; absent fields are sent as empty strings rather than
            // failing.
            if (RecepcionDatos == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");

            string n_FacturaProveedor = RecepcionDatos.FacturaProveedor;
            string n_fechaTomaRevision = RecepcionDatos.fechaTomaRevision;
            string n_Proveedor = RecepcionDatos.Proveedor;
            

            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                string mensaje = "Registo Insertado";
                con.Open();

                // Positional arguments: invoice, review date, supplier, matching the procedure's
                // order; the date is passed as text, not as a date type.
                SqlCommand cmd = new SqlCommand("exec Insert_RecepcionDatos @FacturaProveedor,@fechaTomaRevision,@Proveedor", con);
                cmd.Parameters.AddWithValue("@FacturaProveedor", n_FacturaProveedor ?? "");
                cmd.Parameters.AddWithValue("@fechaTomaRevision", n_fechaTomaRevision ?? "");
                cmd.Parameters.AddWithValue("@Proveedor", n_Proveedor ?? "");
                cmd.ExecuteNonQuery();
       
                con.Close();

                return Request.CreateResponse(HttpStatusCode.OK, mensaje);
            }

        }
    }
}
