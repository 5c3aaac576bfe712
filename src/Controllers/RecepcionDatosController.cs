using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using calnenix.Models;
namespace calnenix.Controllers
{
    public class RecepcionDatosController : ApiController
    {
        [HttpGet]
        [Route("api/RecepcionDatos")]
        public HttpResponseMessage RecepcionDatos()
        {
            List<RecepcionDatos> Lista = new List<RecepcionDatos>(); // crear una lista de RecepcionDatos

            //crear un objeto de tipo conexion
            string cadenaConexion = ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString; //ruta de coneccion
            using (SqlConnection cnn = new SqlConnection(cadenaConexion)) //inicializa la coneccion con la DB
            {
                cnn.Open(); //abrimos la coneccion a la db
                            //creamos un objeto de tipo comando SQL
                using (SqlCommand cmd = new SqlCommand("select  * from RecepcionDatos", cnn)) //confeccionamos el comando con un select
                {
                    SqlDataReader dr = cmd.ExecuteReader(); // comando para leer los datos que devuelve el select


                    while (dr.Read())
                    {
                        RecepcionDatos RecDatosF = new RecepcionDatos(); //cada registro de la base de datos es asigando en el objeto de tipo RecepcionDatos

                        // A NULL id throws. NULL text columns become "". fechaTomaRevision is
                        // passed on as the text Convert.ToString produces, with no date
                        // formatting.
                        RecDatosF.id = Convert.ToInt32(dr["id"]);//COMO se llama mi dato de la basee de datos 
                        RecDatosF.FacturaProveedor = Convert.ToString(dr["FacturaProveedor"]); //COMO se llama mi dato de la basee de datos 
                        RecDatosF.fechaTomaRevision = Convert.ToString(dr["fechaTomaRevision"]); //COMO se llama mi dato de la basee de datos 
                        RecDatosF.Estatus = Convert.ToString(dr["Estatus"]); //COMO se llama mi dato de la basee de datos 
                        RecDatosF.Proveedor = Convert.ToString(dr["Proveedor"]); //COMO se llama mi dato de la basee de datos 


                        //agregando cada registro a la lista
                        Lista.Add(RecDatosF);
                    }
                    cnn.Close(); // cerramos la coneccion


                    RecepcionDatos[] buscarRecepcion = Lista.ToArray(); // conveirte la lista en un arreglo

                    return Request.CreateResponse(HttpStatusCode.OK, buscarRecepcion); // enviamos el arreglo
                }
            }
        }




    }
}
