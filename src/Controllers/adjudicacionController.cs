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
        public string id { get; set; }
        public string adjudicacion1 { get; set; }

    }



    public class adjudicacionController : ApiController
    {
        [HttpGet]
        [Route("api/adjudicacion")]
        public adjudicacion[] adjudicacion()
        {
            List<adjudicacion> largel = new List<adjudicacion>();
            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {

                con.Open();


                using (SqlCommand cmd = new SqlCommand("select*from adjudicacion", con))
                {
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        adjudicacion articulolis = new adjudicacion();

                        articulolis.id = Convert.ToString(reader["id"]);
                        articulolis.adjudicacion1 = Convert.ToString(reader["adjudicacion"]);
                    

                        largel.Add(articulolis);

                    }
                    con.Close();
                    adjudicacion[] articul;
                    articul = largel.ToArray();

                    return (articul);



                }
            }
        }
    }
}
