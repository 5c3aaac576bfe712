/*
 * Returns, through one GET endpoint, every is_requisicion row where both autorizar1 and autorizar2
 * are 0. Each row is copied into a SelectAutorizacion and the rows are sent as one serialized
 * array. The query has no ORDER BY, so row order is whatever the database returns, and no matches
 * yield an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using calnenix.Models;
using System.Configuration;
using System.Data.SqlClient;

namespace calnenix.Controllers
{
    public class Autorizacion1Controller : ApiController
    {
        [HttpGet]
        [Route("api/Autorizacion1Controller")]
        public HttpResponseMessage Autorizacion1()
        {

            List<SelectAutorizacion> lista = new List<SelectAutorizacion>();

            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                con.Open();
                // Writing 1 through AprovarAut1 or AprovarAut2 removes a row from this list, while
                // writing 0 keeps it listed. Rows with a null in either column are not returned.
                using (SqlCommand cmd = new SqlCommand("select idobra,almacen, fecha, autorizar1,  autorizar2 ,comentarios1, comentarios2, id ,requisicion,solicita from is_requisicion where autorizar1 =0 AND autorizar2=0", con))
                {
                    SqlDataReader reader = cmd.ExecuteReader();


                    while (reader.Read())
                    {

                        SelectAutorizacion ListCategorias = new SelectAutorizacion();

                        // Convert.ToInt32 throws on a null id or idobra column and fails the whole
                        // request, while Convert.ToString turns a null into an empty string.
                        ListCategorias.id = Convert.ToInt32(reader["id"]);
                        ListCategorias.requisicion = Convert.ToString(reader["requisicion"]);
                        ListCategorias.solicita = Convert.ToString(reader["solicita"]);
                        ListCategorias.autorizar1 = Convert.ToInt32(reader["autorizar1"]);
                        ListCategorias.autorizar2 = Convert.ToInt32(reader["autorizar2"]);
                        ListCategorias.comentarios1 = Convert.ToString(reader["comentarios1"]);
                        ListCategorias.comentarios2 = Convert.ToString(reader["comentarios2"]);
                        ListCategorias.fecha = Convert.ToString(reader["fecha"]);
                        ListCategorias.idobra = Convert.ToInt32(reader["idobra"]);
                        ListCategorias.almacen = Convert.ToString(reader["almacen"]);

                        lista.Add(ListCategorias);

                    }
                    con.Close();
                    SelectAutorizacion[] autorizaciones;
                    autorizaciones = lista.ToArray();
                    return Request.CreateResponse(HttpStatusCode.OK, autorizaciones);

                }
            }

        }
    }
}
