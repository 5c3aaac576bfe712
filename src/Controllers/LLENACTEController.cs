/*
 * Serves lookup data for forms: one action returns the client records of table cte whose id
 * matches ClienteID, the other returns every row of table garantias. Each opens its own
 * connection, reads rows into model objects, and returns them as an array that Web API serializes;
 * neither writes to the database.
 */
using calnenix.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;


namespace calnenix.Controllers
{
    public class LLENACTEController : ApiController
    {
        /// <summary>
        /// Returns an empty array when no cte row has that id.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/LLENACTE")] 
        public CTEModel[] LLENACTE(int ClienteID)
        {
            List<CTEModel> list = new List<CTEModel>();

                using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
                {
                    con.Open();
                    using (SqlCommand cmd = new SqlCommand("select*from cte where id=@id", con))
                    {
                        cmd.Parameters.AddWithValue("@id", ClienteID);
                        SqlDataReader reader = cmd.ExecuteReader();

                        while (reader.Read())
                        {
                            CTEModel ipd = new CTEModel();
                            // Convert.ToString maps a NULL column to an empty string, so missing
                            // client data reads as "" rather than failing.
                            ipd.Cliente = Convert.ToString(reader["Cliente"]);
                            // Column names differ from property names here: Nombre fills
                            // RazonSocial, Direccion fills DirRazon and CodigoPostal fills
                            // codigopostal.
                            ipd.RazonSocial= Convert.ToString(reader["Nombre"]);
                            ipd.RFC = Convert.ToString(reader["RFC"]);
                        

                        ipd.Descripcion1 = Convert.ToString(reader["Descripcion1"]);
                        ipd.DirRazon = Convert.ToString(reader["Direccion"]);
                        ipd.codigopostal = Convert.ToString(reader["CodigoPostal"]);
                        list.Add(ipd);



                        }

                        con.Close();

                        CTEModel[] clientes;
                        clientes = list.ToArray();
                       
                        return clientes;
                    }
                }
            
        }

        /// <summary>
        /// Returns all guarantee rows without filtering or ordering; the id column is converted to
        /// text for the Garantias model.
        /// </summary>
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/Garantias")]
        public Garantias[] Garantias()
        {
            List<Garantias> list = new List<Garantias>();

            using (SqlConnection conDGarantias = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                conDGarantias.Open();
                using (SqlCommand cmd = new SqlCommand("select*from garantias", conDGarantias))
                {
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        // Each row becomes a new Garantias object holding just id and garantia;
                        // other columns returned by select * are not read.
                        Garantias ipd = new Garantias();
                        ipd.id = Convert.ToString(reader["id"]);
                        ipd.garantia = Convert.ToString(reader["garantia"]);
                     
                        list.Add(ipd);



                    }

                    conDGarantias.Close();

                    Garantias[] Garantias;
                    Garantias = list.ToArray();
                    return Garantias;
                }
               
            }

        }
    }
}
