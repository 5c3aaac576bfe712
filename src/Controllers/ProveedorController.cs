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
    public class ProveedorController : ApiController
    {
        [HttpOptions]
        [HttpPost]
        [Route("api/InsertProv")]
        public HttpResponseMessage InsertProv([FromBody] CreatProv CrearProveedor)
        {
            if (CrearProveedor == null)//si viene vacio
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            }
            string Proveedor= CrearProveedor.Proveedor;
            string Rama = CrearProveedor.Rama;
            string Nombre = CrearProveedor.Nombre;
            string Direccion = CrearProveedor.Direccion;
            string Direccion_numero = CrearProveedor.Direccion_numero;
            string Delegacion = CrearProveedor.Delegacion;
            string Colonia = CrearProveedor.Colonia;
            string Poblacion = CrearProveedor.Poblacion;
            string Estado = CrearProveedor.Estado;
            string Pais = CrearProveedor.Pais;
            string CodigoPostal = CrearProveedor.CodigoPostal;
            string Contacto = CrearProveedor.Contacto;
            string Telefono = CrearProveedor.Telefono;
            string Email = CrearProveedor.Email;
            string RFC = CrearProveedor.RFC;
            string Zona_de_impuesto = CrearProveedor.Zona_de_impuesto;
            string Condiciones = CrearProveedor.Condiciones;
            string Horatio_de_Revision = CrearProveedor.Horatio_de_Revision;
            string Dia_de_Pago = CrearProveedor.Dia_de_Pago;
            string Referencias = CrearProveedor.Referencias;
            
            //crear un objeto de tipo conexion
            string cadenaConexion = ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString; //ruta de coneccion
            using (SqlConnection cnn = new SqlConnection(cadenaConexion)) //inicializa la coneccion con la DB
            {
                cnn.Open(); //abrimos la coneccion a la db
                            //creamos un objeto de tipo comando SQL
                SqlCommand cmd = new SqlCommand("exec IS_AltaProv @Proveedor,@Rama,@Nombre,@Direccion,@Direccion_numero,@Delegacion," +
                "@Colonia,@Poblacion,@Estado,@Pais,@CodigoPostal,@Contacto," +
                "@Telefono,@Email,@RFC,@Zona_de_impuesto,@Condiciones,@Horatio_de_Revision," +
                "@Dia_de_Pago,@Referencias", cnn); //confeccionamos el comando
                // Null fields are sent as "", because a null parameter value would be sent as not
                // supplied.
                cmd.Parameters.AddWithValue("@Proveedor", Proveedor ?? "");
                cmd.Parameters.AddWithValue("@Rama", Rama ?? "");
                cmd.Parameters.AddWithValue("@Nombre", Nombre ?? "");
                cmd.Parameters.AddWithValue("@Direccion", Direccion ?? "");
                cmd.Parameters.AddWithValue("@Direccion_numero", Direccion_numero ?? "");
                cmd.Parameters.AddWithValue("@Delegacion", Delegacion ?? "");
                cmd.Parameters.AddWithValue("@Colonia", Colonia ?? "");
                cmd.Parameters.AddWithValue("@Poblacion", Poblacion ?? "");
                cmd.Parameters.AddWithValue("@Estado", Estado ?? "");
                cmd.Parameters.AddWithValue("@Pais", Pais ?? "");
                cmd.Parameters.AddWithValue("@CodigoPostal", CodigoPostal ?? "");
                cmd.Parameters.AddWithValue("@Contacto", Contacto ?? "");
                cmd.Parameters.AddWithValue("@Telefono", Telefono ?? "");
                cmd.Parameters.AddWithValue("@Email", Email ?? "");
                cmd.Parameters.AddWithValue("@RFC", RFC ?? "");
                cmd.Parameters.AddWithValue("@Zona_de_impuesto", Zona_de_impuesto ?? "");
                cmd.Parameters.AddWithValue("@Condiciones", Condiciones ?? "");
                cmd.Parameters.AddWithValue("@Horatio_de_Revision", Horatio_de_Revision ?? "");
                cmd.Parameters.AddWithValue("@Dia_de_Pago", Dia_de_Pago ?? "");
                cmd.Parameters.AddWithValue("@Referencias", Referencias ?? "");

                cmd.ExecuteNonQuery(); // ejecutamos el comando

                cnn.Close(); // cerramos la coneccion

                // Fixed reply text, sent whenever the procedure does not throw.
                return Request.CreateResponse(HttpStatusCode.OK, "Articulo Insertado");
            }

        }

        [HttpGet]
        [Route("api/BorrarProv")]
        public HttpResponseMessage BorrarProv(string Proveedor)
        {
            //crear un objeto de tipo conexion
            string cadenaConexion = ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString; //ruta de coneccion
            using (SqlConnection cnn = new SqlConnection(cadenaConexion)) //inicializa la coneccion con la DB
            {
                cnn.Open(); //abrimos la coneccion a la db
                            //creamos un objeto de tipo comando SQL
                using (SqlCommand cmd = new SqlCommand(" update " +
                 " proveedor set estatus='Baja' " +
                 " where Proveedor=@Proveedor", cnn)) //confeccionamos el comando con un update
                {
                    cmd.Parameters.AddWithValue("@Proveedor", Proveedor ?? "");

                    SqlDataReader dr = cmd.ExecuteReader(); // ejecutamos el comando


                    cnn.Close(); // cerramos la coneccion


                    // Echoes the given name whether or not any row matched.
                    HttpResponseMessage respuesta = Request.CreateResponse(HttpStatusCode.OK, "Se Elimino el Proveedor " + Proveedor); //enviar el metodo via http
                    return respuesta;
                }
            }
        }
        [HttpGet]
        [Route("api/SelectInicioProv")]
        public HttpResponseMessage SelectInicioProv()
        {
            List<BuscarProveedor> Busqueda = new List<BuscarProveedor>(); //crear una lista de BuscarProveedor

            //crear un objeto de tipo conexion
            string cadenaConexion = ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString; //ruta de coneccion
            using (SqlConnection cnn = new SqlConnection(cadenaConexion)) //inicializa la coneccion con la DB
            {
                cnn.Open(); //abrimos la coneccion a la db
                            //creamos un objeto de tipo comando SQL
                using (SqlCommand cmd = new SqlCommand("select top 15 * from proveedor", cnn)) //confeccionamos el comando con un select
                {                                                                              // mi comando es ser select y requiere la tabla y datos que retornara
                    SqlDataReader dr = cmd.ExecuteReader(); // comando para leer los datos que devuelve el select
                    while (dr.Read())
                    {
                        BuscarProveedor Proveedores = new BuscarProveedor();//cada registro que reading reader sera asignado a Proveedores
                        // A NULL ID throws. NULL text columns become "".
                        Proveedores.ID = Convert.ToInt32(dr["ID"]);
                        Proveedores.Proveedor = Convert.ToString(dr["Proveedor"]);
                        Proveedores.Rama = Convert.ToString(dr["Rama"]);
                        Proveedores.Nombre = Convert.ToString(dr["Nombre"]);
                        Proveedores.Direccion = Convert.ToString(dr["Direccion"]);
                        Proveedores.Direccion_numero = Convert.ToString(dr["Direccion_numero"]);
                        Proveedores.Delegacion = Convert.ToString(dr["Delegacion"]);
                        Proveedores.Colonia = Convert.ToString(dr["Colonia"]);
                        Proveedores.Poblacion = Convert.ToString(dr["Poblacion"]);
                        Proveedores.Estado = Convert.ToString(dr["Estado"]);
                        Proveedores.Pais = Convert.ToString(dr["Pais"]);
                        Proveedores.CodigoPostal = Convert.ToString(dr["CodigoPostal"]);
                        Proveedores.Contacto = Convert.ToString(dr["Contacto"]);
                        Proveedores.Telefono = Convert.ToString(dr["Telefono"]);
                        Proveedores.Email = Convert.ToString(dr["Email"]);
                        Proveedores.RFC = Convert.ToString(dr["RFC"]);
                        Proveedores.Zona_de_impuesto = Convert.ToString(dr["Zona_de_impuesto"]);
                        Proveedores.Condiciones = Convert.ToString(dr["Condiciones"]);
                        Proveedores.Horatio_de_Revision = Convert.ToString(dr["Horatio_de_Revision"]);
                        Proveedores.Dia_de_Pago = Convert.ToString(dr["Dia_de_Pago"]);
                        Proveedores.Estatus = Convert.ToString(dr["Estatus"]);
                        Proveedores.Alta = Convert.ToString(dr["Alta"]);
                        Proveedores.Referencias = Convert.ToString(dr["Referencias"]);

                        Busqueda.Add(Proveedores);
                    }
                    cnn.Close(); // cerramos la coneccion
                    BuscarProveedor[] Resultado = Busqueda.ToArray(); // conveirte la lista en un arreglo

                    return Request.CreateResponse(HttpStatusCode.OK, Resultado); // enviamos el arreglo
                }
            }

        }
    }
}
