using calnenix.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class ProveedoresController : ApiController
    {
        [HttpGet]
        [Route("api/ProveedoresCon")]
        public HttpResponseMessage ProveedoresCon()
        {
            List<Proveedores> lista = new List<Proveedores>(); //crear una lista de Proveedores
            //crear un objeto de tipo conexion
            string cadenaConexion = ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString; //ruta de coneccion
            using (SqlConnection cnn = new SqlConnection(cadenaConexion)) //inicializa la coneccion con la DB
            {
                cnn.Open(); //abrimos la coneccion a la db
                            //creamos un objeto de tipo comando SQL
                using (SqlCommand cmd = new SqlCommand("select *from Proveedor", cnn)) //confeccionamos el comando con un select
                {
                    SqlDataReader dr = cmd.ExecuteReader(); //comando que lee la  tabla que retorna 
                    while (dr.Read())
                    {
                        Proveedores Prove = new Proveedores();//cada registro se asigna a un objeto de tipo Proveedores
                        // The query reads every column, but only id and nombre are mapped. A NULL
                        // id makes Convert.ToInt32 throw.
                        Prove.id = Convert.ToInt32(dr["id"]);
                        Prove.nombre = Convert.ToString(dr["nombre"]);
                        lista.Add(Prove); // se agregar cada registro a la lista


                    }
                    cnn.Close(); // cerramos la coneccion


                    Proveedores[] proveedores = lista.ToArray(); // conveirte la lista en un arreglo

                    return Request.CreateResponse(HttpStatusCode.OK, proveedores); // enviamos el arreglo
                }
            }
        }

    }
}
