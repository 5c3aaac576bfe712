/*
 * Serves a paged supplier search in two calls. SelectProv posts a page number and search text to
 * the Is_BusquedaProv procedure and returns one BuscarProveedor per row. NRegistros asks
 * Is_ContadorProv for the matching row count, so a client can work out how many pages exist. Both
 * send a null search text as an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using calnenix.Models;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class BuscarProvController : ApiController
    {
        /// <summary>
        /// A missing body, as with an OPTIONS request, binds null and is answered with 400 before
        /// any database work.
        /// </summary>
        [HttpOptions, HttpPost]
        [Route("api/SelectProv")]
        public HttpResponseMessage SelectProv([FromBody] Buscararticulos Buscararticulos)
        {
            if (Buscararticulos == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");

            List<BuscarProveedor> lista = new List<BuscarProveedor>();
            // pagina is sent as given. Page size and whether the first page is 0 or 1 are decided
            // inside Is_BusquedaProv.
            int pagina = Buscararticulos.pagina;
            string parametro = Buscararticulos.parametro;

            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand("exec Is_BusquedaProv @pagina,@parametro", con))
                {
                    cmd.Parameters.AddWithValue("@pagina", pagina);
                    cmd.Parameters.AddWithValue("@parametro", parametro ?? "");
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        // Every column named here must be in the procedure's result set, or the
                        // indexer throws IndexOutOfRangeException. Only ID goes through
                        // Convert.ToInt32, which throws on null. All other columns become strings,
                        // with null turning into an empty string.
                        BuscarProveedor ListCategorias = new BuscarProveedor();

                        ListCategorias.ID =Convert.ToInt32(reader["ID"]);
                        ListCategorias.Proveedor = Convert.ToString(reader["Proveedor"]);
                        ListCategorias.Rama = Convert.ToString(reader["Rama"]);
                        ListCategorias.Nombre = Convert.ToString(reader["Nombre"]);
                        ListCategorias.Direccion = Convert.ToString(reader["Direccion"]);
                        ListCategorias.Direccion_numero = Convert.ToString(reader["Direccion_numero"]);
                        ListCategorias.Delegacion = Convert.ToString(reader["Delegacion"]);
                        ListCategorias.Colonia = Convert.ToString(reader["Colonia"]);
                        ListCategorias.Poblacion = Convert.ToString(reader["Poblacion"]);
                        ListCategorias.Estado = Convert.ToString(reader["Estado"]);
                        ListCategorias.Pais = Convert.ToString(reader["Pais"]);
                        ListCategorias.CodigoPostal = Convert.ToString(reader["CodigoPostal"]);
                        ListCategorias.Contacto = Convert.ToString(reader["Contacto"]);
                        ListCategorias.Telefono = Convert.ToString(reader["Telefono"]);
                        ListCategorias.Email = Convert.ToString(reader["Email"]);
                        ListCategorias.RFC = Convert.ToString(reader["RFC"]);
                        ListCategorias.Zona_de_impuesto = Convert.ToString(reader["Zona_de_impuesto"]);
                        ListCategorias.Condiciones = Convert.ToString(reader["Condiciones"]);
                        // Horatio_de_Revision is read under this exact column name, so the result
                        // set must use the same spelling.
                        ListCategorias.Horatio_de_Revision = Convert.ToString(reader["Horatio_de_Revision"]);
                        ListCategorias.Dia_de_Pago = Convert.ToString(reader["Dia_de_Pago"]);
                        ListCategorias.Estatus = Convert.ToString(reader["Estatus"]);
                        ListCategorias.Alta = Convert.ToString(reader["Alta"]);
                        ListCategorias.Referencias = Convert.ToString(reader["Referencias"]);

                        lista.Add(ListCategorias);

                    }
                    con.Close();
                    BuscarProveedor[] proveedores;
                    proveedores = lista.ToArray();
                    // No rows give an empty array with status 200, not a 404.
                    return Request.CreateResponse(HttpStatusCode.OK, proveedores);

                }
            }

        }
        /// <summary>
        /// Parametro binds from the query string, e.g. api/NregistrosProv?Parametro=abc. When it is
        /// absent, the procedure receives an empty string.
        /// </summary>
        [HttpGet]
        [Route("api/NregistrosProv")]
        public HttpResponseMessage NRegistros(string Parametro)
        {
            int registros = 0;
            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand("exec Is_ContadorProv @Parametro", con))
                {
                    cmd.Parameters.AddWithValue("@Parametro", Parametro ?? "");
                    SqlDataReader reader = cmd.ExecuteReader();


                    // The loop keeps the NRegistros value of the last row read. A result with no
                    // rows yields 0, and a multi-row result yields only its final count.
                    while (reader.Read())
                    {

                        registros = Convert.ToInt32(reader["NRegistros"]);

                    }
                    con.Close();
                    return Request.CreateResponse(HttpStatusCode.OK, registros);

                }
            }
        }
    }
}
