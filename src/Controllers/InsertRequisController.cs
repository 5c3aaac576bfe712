/*
 * Creates a requisition header and returns its new ID. It first looks up is_requisicion for a row
 * with the posted requisicion code; if none exists the code is used as posted, otherwise a new
 * code is derived by incrementing its trailing number. In both cases Insert_is_requisicion is run
 * and the ID column of its result is returned. Lookup and insert run on one connection without a
 * transaction.
 */
using calnenix.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class InsertRequisController : ApiController
    {
        /// <summary>
        /// Answers 400 for a null body, otherwise 200 with the new ID as text, or an empty string
        /// if the procedure returns no row.
        /// </summary>
        [System.Web.Http.HttpOptions]
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/REQUISISIONINSERT")]
        public HttpResponseMessage REQUISISIONINSERT([FromBody] Requisi Requisi)
        {
            if (Requisi == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            string requisicio = Requisi.requisicion;
            string NombreRequisicion = Requisi.NombreRequisicion;
            int idObra = Requisi.idObra;
            string nombreObra = Requisi.nombreObra;
            string solicita = Requisi.solicita;
            string Observaciones = Requisi.Observaciones;
            string n_almacen = Requisi.almacen;

            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                string idExistente = "";
                string idNuevo = "";
                string digitos = "";

                con.Open();

                // Any matching row counts; if several share the code, the id of the last one read
                // is kept.
                SqlCommand cmd_val = new SqlCommand("select * from is_requisicion where requisicion=@requisicion", con);
                cmd_val.Parameters.AddWithValue("@requisicion", requisicio ?? "");
                SqlDataReader myReader;
                myReader = cmd_val.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        idExistente = myReader["id"].ToString();
                    }
                }
                
                // The lookup reader is closed before the insert command runs, as the connection
                // holds one open reader at a time unless MARS is enabled.
                myReader.Close();

                // An empty idExistente means no row had that code, so the posted code is inserted
                // unchanged.
                if (idExistente == null || idExistente == "" || idExistente == " ")
                {
                    SqlCommand cmd = new SqlCommand("exec Insert_is_requisicion @requisicion,@NombreRequisicion,@idObra,@nombreObra,@solicita,@Observaciones,@almacen", con);
                    cmd.Parameters.AddWithValue("@requisicion", requisicio ?? "");
                    cmd.Parameters.AddWithValue("@NombreRequisicion", NombreRequisicion ?? "");
                    cmd.Parameters.AddWithValue("@idObra", idObra);
                    cmd.Parameters.AddWithValue("@nombreObra", nombreObra ?? "");
                    cmd.Parameters.AddWithValue("@solicita", solicita ?? "");
                    cmd.Parameters.AddWithValue("@Observaciones", Observaciones ?? "");
                    cmd.Parameters.AddWithValue("@almacen", n_almacen ?? "");
                    SqlDataReader miReader;
                    miReader = cmd.ExecuteReader();

                    if (miReader.HasRows)
                    {
                        while (miReader.Read())
                        {
                            // The procedure's result is read for an ID column; with several rows,
                            // the last one wins.
                            idNuevo = miReader["ID"].ToString();
                        }
                    }
               
                    miReader.Close();
                }
                else
                {
                    // The pattern \d*$ always matches, possibly empty, at the end of the string,
                    // so digitos is the run of trailing digits.
                    digitos = System.Text.RegularExpressions.Regex.Match(requisicio, @"\d*$").Value;
                    // No trailing digits gives 0, so the next number becomes 1.
                    long numero = digitos == "" ? 0 : System.Convert.ToInt64(digitos);
                    // Keeps the prefix and pads the incremented number to the old digit count:
                    // "REQ-009" gives "REQ-010", "REQ-99" gives "REQ-100" since PadLeft never
                    // shortens, and "ABC" gives "ABC1".
                    string siguiente = requisicio.Substring(0, requisicio.Length - digitos.Length) + System.Convert.ToString(numero + 1).PadLeft(digitos.Length, '0');

                    // Same insert as the first branch except that @requisicion carries the derived
                    // code.
                    SqlCommand cmd = new SqlCommand("exec Insert_is_requisicion @requisicion,@NombreRequisicion,@idObra,@nombreObra,@solicita,@Observaciones,@almacen", con);
                    cmd.Parameters.AddWithValue("@requisicion", siguiente);
                    cmd.Parameters.AddWithValue("@NombreRequisicion", NombreRequisicion ?? "");
                    cmd.Parameters.AddWithValue("@idObra", idObra);
                    cmd.Parameters.AddWithValue("@nombreObra", nombreObra ?? "");
                    cmd.Parameters.AddWithValue("@solicita", solicita ?? "");
                    cmd.Parameters.AddWithValue("@Observaciones", Observaciones ?? "");
                    cmd.Parameters.AddWithValue("@almacen", n_almacen ?? "");
                    SqlDataReader miReader;
                    miReader = cmd.ExecuteReader();

                    if (miReader.HasRows)
                    {
                        while (miReader.Read())
                        {
                            idNuevo = miReader["ID"].ToString();
                        }
                    }
           
                    miReader.Close();
                }

                con.Close();


                return Request.CreateResponse(HttpStatusCode.OK,idNuevo);
            }

        }
        
    }

}
