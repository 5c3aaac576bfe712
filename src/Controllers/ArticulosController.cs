/*
 * Exposes two article endpoints over the calnenix database. A POST passes a posted CrearArticulo
 * to the IS_AltaArt stored procedure. A GET marks an article as 'Baja' instead of deleting its
 * row. Each call opens its own connection from the configured connection string and returns a
 * plain text confirmation.
 */
using calnenix.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class ArticulosController : ApiController
    {
        /// <summary>
        /// A request with no usable body, including an OPTIONS call, binds null and gets a 400
        /// before any database work.
        /// </summary>
        [HttpOptions, HttpPost]
        [Route("api/InsertArt")]
        public HttpResponseMessage InsertArt([FromBody] CrearArticulo CrearArticulo)
        {
            if (CrearArticulo == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");

            String art = CrearArticulo.Articulo;
            string des = CrearArticulo.Descripcion1;
            string prec = CrearArticulo.MonedaPrecio;
            string mcost = CrearArticulo.MonedaCosto;
            string catego = CrearArticulo.Categoria;
            int impu = CrearArticulo.Impuesto1;
            string unid = CrearArticulo.Unidad;
            string prove =CrearArticulo.Proveedor;
            float preUnitario= CrearArticulo.Precio2;
            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                
                 con.Open();


                // The nine parameters go to IS_AltaArt by position, so their order here must match
                // the procedure's parameter order. Null strings become empty strings, while the
                // int and float values are sent as they are.
                SqlCommand cmd = new SqlCommand("exec IS_AltaArt @art,@des,@prec,@mcost,@catego,@impu,@unid,@prove,@preUnitario", con);
                cmd.Parameters.AddWithValue("@art", art ?? "");
                cmd.Parameters.AddWithValue("@des", des ?? "");
                cmd.Parameters.AddWithValue("@prec", prec ?? "");
                cmd.Parameters.AddWithValue("@mcost", mcost ?? "");
                cmd.Parameters.AddWithValue("@catego", catego ?? "");
                cmd.Parameters.AddWithValue("@impu", impu);
                cmd.Parameters.AddWithValue("@unid", unid ?? "");
                cmd.Parameters.AddWithValue("@prove", prove ?? "");
                cmd.Parameters.AddWithValue("@preUnitario", preUnitario);
                cmd.ExecuteNonQuery();
                con.Close();
                return Request.CreateResponse(HttpStatusCode.OK, "Articulo Insertado");
            }

        }

        [HttpGet]
        [Route("api/BorrarArt")]
        public HttpResponseMessage BorrarArt(String articulo)
        {

            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {



                con.Open();


                // This is a soft delete: the row stays in Articulos with estatus 'Baja'. A null
                // articulo is sent as an empty string, and a code that matches no row still gets
                // the OK reply.
                using (SqlCommand cmd = new SqlCommand("update Articulos set estatus ='Baja' where articulo =@articulo", con))
                {
                    cmd.Parameters.AddWithValue("@articulo", articulo ?? "");
                    SqlDataReader reader = cmd.ExecuteReader();

                    con.Close();
                    HttpResponseMessage artf = Request.CreateResponse(HttpStatusCode.OK, "se Elimino el articulo "+articulo);
                    return (artf);

                }
            }
        }
    }
}
