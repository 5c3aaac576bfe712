/*
 * Lists the whole adjudicacion table through one GET endpoint. Each row's id and adjudicacion
 * columns are copied into the small adjudicacion class defined here. The action returns a plain
 * array, which Web API serializes itself.
 */
using calnenix.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class adjudicacion
    {
        /// <summary>
        /// id is held as text even when the column is numeric, since Convert.ToString is used on
        /// read.
        /// </summary>
        public string id { get; set; }
        public string adjudicacion1 { get; set; }

    }



    public class adjudicacionController : ApiController
    {
        [HttpGet]
        [Route("api/adjudicacion")]
        public adjudicacion[] adjudicacion()
        {
            List<adjudicacion> lista = new List<adjudicacion>();
            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {

                con.Open();


                using (SqlCommand cmd = new SqlCommand("select*from adjudicacion", con))
                {
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        adjudicacion registro = new adjudicacion();

                        registro.id = Convert.ToString(reader["id"]);
                        // The adjudicacion column is stored in adjudicacion1 because a C# member
                        // cannot share its enclosing class's name.
                        registro.adjudicacion1 = Convert.ToString(reader["adjudicacion"]);
                    

                        lista.Add(registro);

                    }
                    con.Close();
                    adjudicacion[] adjudicaciones;
                    adjudicaciones = lista.ToArray();

                    return (adjudicaciones);



                }
            }
        }
    }
}
