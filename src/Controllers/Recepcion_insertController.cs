/*
 * Saves a new obra record together with its guarantees and its list of material lines in one
 * database transaction. The posted Obra_nueva is mapped into the parameters of IS_InsertObra, and
 * the new record id is read from the row that procedure returns. Then insert_Garantia runs once
 * for each guarantee and IS_InsertInsumos once for each material line, each with that id. All
 * three procedures share one connection and one transaction, which is committed after the last
 * line, and the reply is the new id as text.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using calnenix.Models;
namespace calnenix.Controllers
{
    public class Recepcion_insertController :ApiController
    {
        /// <summary>
        /// OPTIONS and POST both map to this action; requests without a body are stopped by the
        /// checks below.
        /// </summary>
        [HttpOptions]
        [HttpPost]
        [Route("api/Recepcion_insert")]
        public HttpResponseMessage InsertObra([FromBody] Obra_nueva Obra_nueva)
        {
            // Both lists are checked up front because the loops below iterate them without a null
            // test. An empty list is allowed and simply inserts no rows of that kind, and any
            // failed check returns 400 before a connection is opened.
            if (Obra_nueva == null || Obra_nueva.Garantias == null || Obra_nueva.ExplosionInsumos == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
             // Locals carry the same names as the procedure parameters, which keeps each
             // AddWithValue call below aligned with its placeholder in the exec text.
             string nombreObra                      = Obra_nueva.nombreObra;
             string codigoObra                    =  Obra_nueva.codigoObra;
             string SocioCliente                  =  Obra_nueva.SocioCliente;
             string Anticipo                      =  Obra_nueva.Anticipo;
             string LicitacionAdjudicacion        =  Obra_nueva.LicitacionAdjudicacion;
             string ValorGarantia                 =  Obra_nueva.ValorGarantia;
             string PorcentajeAnticipo            =  Obra_nueva.PorcentajeAnticipo;
             string Observacion                   =  Obra_nueva.Observacion;
             string TazonSocialCliente            =  Obra_nueva.TazonSocialCliente;
             string RFC                           =  Obra_nueva.RFC;
             string Fecha_SolApertura             =  Obra_nueva.Fecha_SolApertura;
             string DireccionRazonsocial          =  Obra_nueva.DireccionRazonsocial;
             string descripcionOT                 =  Obra_nueva.descripcionOT;
             string tipoObra                      =  Obra_nueva.tipoObra;
             string estatus                       =  Obra_nueva.estatus;
             // anioApertura is an int, so a value absent from the JSON arrives as 0 rather than
             // null and is sent as 0.
             int anioApertura                     =  Obra_nueva.anioApertura;
             string codigoCliente                 =  Obra_nueva.codigoCliente;
             string NombreCliente                 =  Obra_nueva.NombreCliente;
             string CTEHabitual                   =  Obra_nueva.CTEHabitual;
             string CodOferta                     =  Obra_nueva.CodOferta;
             // Division is not read from the request: every record is saved with the fixed text
             // "Pesos", which is why its parameter below has no null fallback.
             string Division                      =  "Pesos";
             string CodEmpleadoJefeObra           =  Obra_nueva.CodEmpleadoJefeObra;
             string DuracionEstimada              =  Obra_nueva.DuracionEstimada;
             // Importe and the other decimal fields go to SQL as decimal, so amounts like 1234.56
             // stay exact; an absent JSON value becomes 0.
             decimal Importe                      =  Obra_nueva.Importe;
             string HorasPropuestas               =  Obra_nueva.HorasPropuesas;
             // TipoCambio is decimal, while the Fact* and DLS* fields are strings passed through
             // unchanged, so any numeric parsing of them is left to the procedure.
             decimal TipoCambio                   =  Obra_nueva.TipoCambio;
             string FactMateriales                =  Obra_nueva.FactMateriales;
             string FactManoObra                  =  Obra_nueva.FactManoObra;
             string FactEquipos                   =  Obra_nueva.FactEquipos;
             string DLSFactManoObra               =  Obra_nueva.DLSFactManoObra;
             // Each Cost* value is a decimal while its DLS* and most Porc* companions are strings;
             // the procedure receives both kinds side by side in the order of the exec text.
             decimal CostMateriales               =  Obra_nueva.CostMateriales;
             string DLSMateriales                 =  Obra_nueva.DLSMateriales;
             decimal CostEquipos                  =  Obra_nueva.CostEquipos;
             string PorcEquipos                   =  Obra_nueva.PorcEquipos;
             string DLSEquipos                    =  Obra_nueva.DLSEquipos;
             decimal CostMODirecta                =  Obra_nueva.CostMODirecta;
             string PorcMODirecta                 =  Obra_nueva.PorcMODirecta;
             string DLSMODirecta                  =  Obra_nueva.DLSMODirecta;
             decimal CostSubcontratas             =  Obra_nueva.CostSubcontratas;
             string PorcSubcontratas              =  Obra_nueva.PorcSubcontratas;
             string DLSSubcontratas               =  Obra_nueva.DLSSubcontratas;
             decimal CostMedAuxSys                =  Obra_nueva.CostMedAuxSys;
             string PorcMedAuxSys                 =  Obra_nueva.PorcMedAuxSys;
             string DLSMedAuxSys                  =  Obra_nueva.DLSMedAuxSys;
             decimal CostMOIndirecta              =  Obra_nueva.CostMOIndirecta;
             string DLSMOIndirecta                =  Obra_nueva.DLSMOIndirecta;
             decimal CostOtrosIndirectos          =  Obra_nueva.CostOtrosIndirectos;
             string PorcOtrosIndirectos           =  Obra_nueva.PorcOtrosIndirectos;
             string DLSOtrosIndirectos            =  Obra_nueva.DLSOtrosIndirectos;
             // CosteTotal, PorcMargenBruto, MargenNeto and PorcMargenNeto arrive as strings; this
             // endpoint computes no totals or margins and passes them on as given.
             string CosteTotal                    =  Obra_nueva.CosteTotal;
             string PorcMargenBruto               =  Obra_nueva.PorcMargenBruto;
             // PorcGastosOficinasCentrales and PorcGastosFinancieros are the only percentages
             // typed as decimal, so they are sent without a string fallback.
             decimal PorcGastosOficinasCentrales  =  Obra_nueva.PorcGastosOficinasCentrales;
             string GastosFinancieros             =  Obra_nueva.GastosFinancieros;
             decimal PorcGastosFinancieros        =  Obra_nueva.PorcGastosFinancieros;
             string MargenNeto                    =  Obra_nueva.MargenNeto;
             string PorcMargenNeto                =  Obra_nueva.PorcMargenNeto;


            // num keeps the new id as text for the reply and numero as int for the child rows;
            // they stay "" and 0 until a row is read.
            string num = "";
            int numero = 0;
           
            //crear un objeto de tipo conexion
            string cadenaConexion = ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString; //ruta de coneccion
            // One connection serves the header and all child commands; the using block disposes it
            // even when an exception leaves the method.
            using (SqlConnection cnn = new SqlConnection(cadenaConexion)) //inicializa la coneccion con la DB
            {
            cnn.Open(); //abrimos la coneccion a la db
            // Every command in this method is created with this transaction, because SqlClient
            // rejects a command on a connection with a pending local transaction unless the
            // command is given it.
            SqlTransaction transaccion = cnn.BeginTransaction();

            //creamos un objeto de tipo comando SQL
            SqlCommand cmd = new SqlCommand("exec IS_InsertObra @nombreObra," +
              "@codigoObra, @SocioCliente," +
                           "@Anticipo," +
                           "@LicitacionAdjudicacion," +
                           "@ValorGarantia," +
                           "@PorcentajeAnticipo," +
                           "@Observacion," +
                           "@TazonSocialCliente," +
                           "@RFC, " +
                           "@Fecha_SolApertura, " +
                           "@DireccionRazonsocial, " +
                           "@descripcionOT, " +
                           "@tipoObra, " +
                           "@estatus," +
                           "@anioApertura, " +
                           "@codigoCliente, " +
                           "@NombreCliente," +
                           "@CTEHabitual, " +
                           "@CodOferta, " +
                           "@Division, " +
                           "@CodEmpleadoJefeObra, " +
                           "@DuracionEstimada, " +
                           "@Importe, " +
                           "@HorasPropuestas, " +
                           "@TipoCambio," +
                           "@FactMateriales, " +
                           "@FactManoObra, " +
                           "@FactEquipos, " +
                           "@DLSFactManoObra, " +
                           "@CostMateriales, " +
                           "@DLSMateriales, " +
                           "@CostEquipos, " +
                           "@PorcEquipos, " +
                           "@DLSEquipos," +
                           "@CostMODirecta, " +
                           "@PorcMODirecta, " +
                           "@DLSMODirecta, " +
                           "@CostSubcontratas, " +
                           "@PorcSubcontratas, " +
                           "@DLSSubcontratas, " +
                           "@CostMedAuxSys, " +
                           "@PorcMedAuxSys, " +
                           "@DLSMedAuxSys," +
                           "@CostMOIndirecta, " +
                           "@DLSMOIndirecta, " +
                           "@CostOtrosIndirectos, " +
                           "@PorcOtrosIndirectos, " +
                           "@DLSOtrosIndirectos, " +
                           "@CosteTotal, " +
                           "@PorcMargenBruto, " +
                           "@PorcGastosOficinasCentrales," +
                           "@GastosFinancieros, " +
                           "@PorcGastosFinancieros, " +
                           "@MargenNeto, " +
                           "@PorcMargenNeto", cnn, transaccion);
            // The exec text binds arguments by position, so its placeholder order must follow the
            // procedure's parameter list, while these AddWithValue calls match by name and may
            // come in any order. The null-to-empty fallback matters because a parameter whose
            // value is null is treated as not supplied.
            cmd.Parameters.AddWithValue("@nombreObra", nombreObra ?? "");
            cmd.Parameters.AddWithValue("@codigoObra", codigoObra ?? "");
            cmd.Parameters.AddWithValue("@SocioCliente", SocioCliente ?? "");
            cmd.Parameters.AddWithValue("@Anticipo", Anticipo ?? "");
            cmd.Parameters.AddWithValue("@LicitacionAdjudicacion", LicitacionAdjudicacion ?? "");
            cmd.Parameters.AddWithValue("@ValorGarantia", ValorGarantia ?? "");
            cmd.Parameters.AddWithValue("@PorcentajeAnticipo", PorcentajeAnticipo ?? "");
            cmd.Parameters.AddWithValue("@Observacion", Observacion ?? "");
            cmd.Parameters.AddWithValue("@TazonSocialCliente", TazonSocialCliente ?? "");
            cmd.Parameters.AddWithValue("@RFC", RFC ?? "");
            cmd.Parameters.AddWithValue("@Fecha_SolApertura", Fecha_SolApertura ?? "");
            cmd.Parameters.AddWithValue("@DireccionRazonsocial", DireccionRazonsocial ?? "");
            cmd.Parameters.AddWithValue("@descripcionOT", descripcionOT ?? "");
            cmd.Parameters.AddWithValue("@tipoObra", tipoObra ?? "");
            cmd.Parameters.AddWithValue("@estatus", estatus ?? "");
            // Value-type fields such as anioApertura, the decimal amounts and TipoCambio cannot be
            // null, so they need no fallback.
            cmd.Parameters.AddWithValue("@anioApertura", anioApertura);
            cmd.Parameters.AddWithValue("@codigoCliente", codigoCliente ?? "");
            cmd.Parameters.AddWithValue("@NombreCliente", NombreCliente ?? "");
            cmd.Parameters.AddWithValue("@CTEHabitual", CTEHabitual ?? "");
            cmd.Parameters.AddWithValue("@CodOferta", CodOferta ?? "");
            // Division always carries the constant set above.
            cmd.Parameters.AddWithValue("@Division", Division);
            cmd.Parameters.AddWithValue("@CodEmpleadoJefeObra", CodEmpleadoJefeObra ?? "");
            cmd.Parameters.AddWithValue("@DuracionEstimada", DuracionEstimada ?? "");
            cmd.Parameters.AddWithValue("@Importe", Importe);
            cmd.Parameters.AddWithValue("@HorasPropuestas", HorasPropuestas ?? "");
            cmd.Parameters.AddWithValue("@TipoCambio", TipoCambio);
            cmd.Parameters.AddWithValue("@FactMateriales", FactMateriales ?? "");
            cmd.Parameters.AddWithValue("@FactManoObra", FactManoObra ?? "");
            cmd.Parameters.AddWithValue("@FactEquipos", FactEquipos ?? "");
            cmd.Parameters.AddWithValue("@DLSFactManoObra", DLSFactManoObra ?? "");
            cmd.Parameters.AddWithValue("@CostMateriales", CostMateriales);
            cmd.Parameters.AddWithValue("@DLSMateriales", DLSMateriales ?? "");
            cmd.Parameters.AddWithValue("@CostEquipos", CostEquipos);
            cmd.Parameters.AddWithValue("@PorcEquipos", PorcEquipos ?? "");
            cmd.Parameters.AddWithValue("@DLSEquipos", DLSEquipos ?? "");
            cmd.Parameters.AddWithValue("@CostMODirecta", CostMODirecta);
            cmd.Parameters.AddWithValue("@PorcMODirecta", PorcMODirecta ?? "");
            cmd.Parameters.AddWithValue("@DLSMODirecta", DLSMODirecta ?? "");
            cmd.Parameters.AddWithValue("@CostSubcontratas", CostSubcontratas);
            cmd.Parameters.AddWithValue("@PorcSubcontratas", PorcSubcontratas ?? "");
            cmd.Parameters.AddWithValue("@DLSSubcontratas", DLSSubcontratas ?? "");
            cmd.Parameters.AddWithValue("@CostMedAuxSys", CostMedAuxSys);
            cmd.Parameters.AddWithValue("@PorcMedAuxSys", PorcMedAuxSys ?? "");
            cmd.Parameters.AddWithValue("@DLSMedAuxSys", DLSMedAuxSys ?? "");
            cmd.Parameters.AddWithValue("@CostMOIndirecta", CostMOIndirecta);
            cmd.Parameters.AddWithValue("@DLSMOIndirecta", DLSMOIndirecta ?? "");
            cmd.Parameters.AddWithValue("@CostOtrosIndirectos", CostOtrosIndirectos);
            cmd.Parameters.AddWithValue("@PorcOtrosIndirectos", PorcOtrosIndirectos ?? "");
            cmd.Parameters.AddWithValue("@DLSOtrosIndirectos", DLSOtrosIndirectos ?? "");
            cmd.Parameters.AddWithValue("@CosteTotal", CosteTotal ?? "");
            cmd.Parameters.AddWithValue("@PorcMargenBruto", PorcMargenBruto ?? "");
            cmd.Parameters.AddWithValue("@PorcGastosOficinasCentrales", PorcGastosOficinasCentrales);
            cmd.Parameters.AddWithValue("@GastosFinancieros", GastosFinancieros ?? "");
            cmd.Parameters.AddWithValue("@PorcGastosFinancieros", PorcGastosFinancieros);
            cmd.Parameters.AddWithValue("@MargenNeto", MargenNeto ?? "");
            cmd.Parameters.AddWithValue("@PorcMargenNeto", PorcMargenNeto ?? "");
             // ExecuteReader is used because IS_InsertObra returns the new record id in an id
             // column that has to be read.
             SqlDataReader dr = cmd.ExecuteReader(); // comando para leer los datos que devuelve el select

                // Guarantees and material lines are written only inside this branch; when
                // IS_InsertObra returns no row, neither loop runs.
                if (dr.HasRows)
                {
                // With several rows the last id wins: ids 7 then 8 leave num "8" and numero 8.
                while (dr.Read())
                {
                    num = dr["id"].ToString();
                    numero = Convert.ToInt32(num);
                }
                // The reader is closed before any child command runs, since by default the shared
                // connection allows only one open reader at a time.
                dr.Close();


                // Each guarantee becomes one row through insert_Garantia; name and valor are both
                // sent as strings.
                foreach (var Garantias in Obra_nueva.Garantias)
                {

                  string  name  = Garantias.name;
                  string  valor = Garantias.valor;

            //creamos un objeto de tipo comando SQL
            SqlCommand cmd2 = new SqlCommand("exec insert_Garantia @numero,@name,@valor", cnn, transaccion);
            // The same numero is passed for every guarantee, so all of them attach to the record
            // just created.
            cmd2.Parameters.AddWithValue("@numero", numero);
            cmd2.Parameters.AddWithValue("@name", name ?? "");
            cmd2.Parameters.AddWithValue("@valor", valor ?? "");
            // mi comando no es de tipo select por lo cual no devuelve nada
            cmd2.ExecuteNonQuery(); // ejecutamos el comando





        }

                // Each material line becomes one row through IS_InsertInsumos, keyed by numero and
                // inside the same transaction as the guarantees.
                foreach (var insumos in Obra_nueva.ExplosionInsumos)
                {
                    string Codigo = insumos.Codigo;       
                    string Concepto = insumos.Concepto;       
                    string Unidad = insumos.Unidad;       
                    // Cantidad is read into an int, while the three cost fields are floats and go
                    // to SQL as real values.
                    int Cantidad			= insumos.Cantidad;    
                    string Categoria		= insumos.Categoria;    
                    float COSTO_MATERIAL	= insumos.COSTO_MATERIAL;  
                    float COSTE_MO_DIRECTA	= insumos.COSTE_MO_DIRECTA ;  
                    float GASTOS_SUBCONTRATOS	= insumos.GASTOS_SUBCONTRATOS;  


                    // Categoria is last in this exec text, and that position, not the order of the
                    // locals above, is what the procedure sees.
                    SqlCommand cmd3 = new SqlCommand("exec IS_InsertInsumos @numero,@Codigo," +
                        "@Concepto," +
                                   "@Unidad," +
                                   "@Cantidad," +
                                   "@COSTO_MATERIAL," +
                                   "@COSTE_MO_DIRECTA," +
                                   "@GASTOS_SUBCONTRATOS," +
                                   "@Categoria", cnn, transaccion);
                    cmd3.Parameters.AddWithValue("@numero", numero);
                    cmd3.Parameters.AddWithValue("@Codigo", Codigo ?? "");
                    cmd3.Parameters.AddWithValue("@Concepto", Concepto ?? "");
                    cmd3.Parameters.AddWithValue("@Unidad", Unidad ?? "");
                    cmd3.Parameters.AddWithValue("@Cantidad", Cantidad);
                    cmd3.Parameters.AddWithValue("@COSTO_MATERIAL", COSTO_MATERIAL);
                    cmd3.Parameters.AddWithValue("@COSTE_MO_DIRECTA", COSTE_MO_DIRECTA);
                    cmd3.Parameters.AddWithValue("@GASTOS_SUBCONTRATOS", GASTOS_SUBCONTRATOS);
                    // Categoria is bound by name, so adding it last here has no effect on its
                    // position, which comes from the exec text.
                    cmd3.Parameters.AddWithValue("@Categoria", Categoria ?? "");
                    
                    cmd3.ExecuteNonQuery(); // ejecutamos el comando

                }





        }

            // Commit runs only after the header, every guarantee and every material line have been
            // executed. An exception anywhere earlier skips it, and disposing the connection then
            // discards the uncommitted work.
            transaccion.Commit();
            cnn.Close(); // cerramos la coneccion

            // The new id goes back as text, for example "8", so the client can refer to the saved
            // record.
            return Request.CreateResponse(HttpStatusCode.OK, num); // enviamos el id de la obra
            }


        }
    }
}
