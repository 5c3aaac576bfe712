/*
 * Registers a new work (obra) with its guarantees and its list of supply items in one transaction.
 * IS_InsertObra creates the header from the posted Obra_nueva and returns a row holding the new id
 * and an Almacen value; that id is then passed to every insert_Garantia and IS_InsertInsumos call,
 * and the Almacen value is copied onto every supply item. The steps run in a fixed order on one
 * connection: header, reader closed, guarantees, supplies, then Commit. The reply is the id and
 * Almacen joined by " , ".
 */
using calnenix.Models;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace calnenix.Controllers
{
    public class InsertObraNuevaController : ApiController
    {
        /// <summary>
        /// Handles OPTIONS and POST on api/InsertObraNueva; the body must carry non-null Garantias
        /// and ExplosionInsumos collections, as both are iterated after the header is stored.
        /// </summary>
        [System.Web.Http.HttpOptions]
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/InsertObraNueva")]
        public HttpResponseMessage InsertObra([FromBody] Obra_nueva Obra_nueva)
        {
            // Checked up front because a null collection would throw inside the loops after the
            // header insert has already run in the transaction.
            if (Obra_nueva == null || Obra_nueva.Garantias == null || Obra_nueva.ExplosionInsumos == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Error:");
            // The header fields are copied into locals that mirror the procedure's parameters;
            // most are strings, even those holding percentages or amounts, while Importe,
            // TipoCambio, the Cost amounts other than CosteTotal, PorcGastosOficinasCentrales and
            // PorcGastosFinancieros are decimal.
            string nombreObra = Obra_nueva.nombreObra;
            string codigoObra = Obra_nueva.codigoObra;
            string SocioCliente = Obra_nueva.SocioCliente;
            string Anticipo = Obra_nueva.Anticipo;
            string LicitacionAdjudicacion = Obra_nueva.LicitacionAdjudicacion;
            string ValorGarantia = Obra_nueva.ValorGarantia;
            string PorcentajeAnticipo = Obra_nueva.PorcentajeAnticipo;
            string Observacion = Obra_nueva.Observacion;
            string TazonSocialCliente = Obra_nueva.TazonSocialCliente;
            string RFC = Obra_nueva.RFC;
            string Fecha_SolApertura = Obra_nueva.Fecha_SolApertura;
            string DireccionRazonsocial = Obra_nueva.DireccionRazonsocial;
            string descripcionOT = Obra_nueva.descripcionOT;
            string tipoObra = Obra_nueva.tipoObra;
            string estatus = Obra_nueva.estatus;
            // anioApertura is the only int header field and is sent as an int parameter.
            int anioApertura = Obra_nueva.anioApertura;
            string codigoCliente = Obra_nueva.codigoCliente;
            string NombreCliente = Obra_nueva.NombreCliente;
            string CTEHabitual = Obra_nueva.CTEHabitual;
            string CodOferta = Obra_nueva.CodOferta;
            // The currency is not read from the body; every work is sent with "pesos".
            string TipoMoneda = "pesos";
            string CodEmpleadoJefeObra = Obra_nueva.CodEmpleadoJefeObra;
            string DuracionEstimada = Obra_nueva.DuracionEstimada;
            decimal Importe = Obra_nueva.Importe;
            string HorasPropuesas = Obra_nueva.HorasPropuesas;
            decimal TipoCambio = Obra_nueva.TipoCambio;
            string FactMateriales = Obra_nueva.FactMateriales;
            string FactManoObra = Obra_nueva.FactManoObra;
            string FactEquipos = Obra_nueva.FactEquipos;
            string DLSFactManoObra = Obra_nueva.DLSFactManoObra;
            decimal CostMateriales = Obra_nueva.CostMateriales;
            string DLSMateriales = Obra_nueva.DLSMateriales;
            decimal CostEquipos = Obra_nueva.CostEquipos;
            string PorcEquipos = Obra_nueva.PorcEquipos;
            string DLSEquipos = Obra_nueva.DLSEquipos;
            decimal CostMODirecta = Obra_nueva.CostMODirecta;
            string PorcMODirecta = Obra_nueva.PorcMODirecta;
            string DLSMODirecta = Obra_nueva.DLSMODirecta;
            decimal CostSubcontratas = Obra_nueva.CostSubcontratas;
            string PorcSubcontratas = Obra_nueva.PorcSubcontratas;
            string DLSSubcontratas = Obra_nueva.DLSSubcontratas;
            decimal CostMedAuxSys = Obra_nueva.CostMedAuxSys;
            string PorcMedAuxSys = Obra_nueva.PorcMedAuxSys;
            string DLSMedAuxSys = Obra_nueva.DLSMedAuxSys;
            decimal CostMOIndirecta = Obra_nueva.CostMOIndirecta;
            string DLSMOIndirecta = Obra_nueva.DLSMOIndirecta;
            decimal CostOtrosIndirectos = Obra_nueva.CostOtrosIndirectos;
            string PorcOtrosIndirectos = Obra_nueva.PorcOtrosIndirectos;
            string DLSOtrosIndirectos = Obra_nueva.DLSOtrosIndirectos;
            // CosteTotal, despite the name, is a string field and is sent as text.
            string CosteTotal = Obra_nueva.CosteTotal;
            string PorcMargenBruto = Obra_nueva.PorcMargenBruto;
            decimal PorcGastosOficinasCentrales = Obra_nueva.PorcGastosOficinasCentrales;
            string GastosFinancieros = Obra_nueva.GastosFinancieros;
            decimal PorcGastosFinancieros = Obra_nueva.PorcGastosFinancieros;
            string MargenNeto = Obra_nueva.MargenNeto;
            string PorcMargenNeto = Obra_nueva.PorcMargenNeto;

          

            // One connection carries the header, guarantee and supply inserts so they can share
            // the transaction opened below.
            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["calnenix"].ConnectionString))
            {
                // These defaults are what the reply reports if the header procedure returns no
                // row: an empty clave and Almacen, giving " , ".
                int id = 0;
                string Almacen = "";
                string clave = "";
                con.Open();
                // Every command in this method is given this transaction; SqlClient refuses to
                // execute a command on this connection without it while the transaction is
                // pending.
                SqlTransaction transaccion = con.BeginTransaction();

                // Arguments are positional, so this string's order, not the AddWithValue names,
                // binds values to the procedure; a new field must go at its matching place both
                // here and in the procedure.
                SqlCommand cmd = new SqlCommand("exec IS_InsertObra @nombreObra,@codigoObra,@SocioCliente,@Anticipo,@LicitacionAdjudicacion,@ValorGarantia,@PorcentajeAnticipo,@Observacion,@TazonSocialCliente,@RFC,@Fecha_SolApertura,@DireccionRazonsocial,@descripcionOT,@tipoObra,@estatus,@anioApertura,@codigoCliente,@NombreCliente,@CTEHabitual,@CodOferta,@TipoMoneda,@CodEmpleadoJefeObra,@DuracionEstimada,@Importe,@HorasPropuesas,@TipoCambio,@FactMateriales,@FactManoObra,@FactEquipos,@DLSFactManoObra,@CostMateriales,@DLSMateriales,@CostEquipos,@PorcEquipos,@DLSEquipos,@CostMODirecta,@PorcMODirecta,@DLSMODirecta,@CostSubcontratas,@PorcSubcontratas,@DLSSubcontratas,@CostMedAuxSys,@PorcMedAuxSys,@DLSMedAuxSys,@CostMOIndirecta,@DLSMOIndirecta,@CostOtrosIndirectos,@PorcOtrosIndirectos,@DLSOtrosIndirectos,@CosteTotal,@PorcMargenBruto,@PorcGastosOficinasCentrales,@GastosFinancieros,@PorcGastosFinancieros,@MargenNeto,@PorcMargenNeto", con, transaccion);
                // Each string goes as-is or, when null, as an empty string, since a parameter
                // holding a C# null counts as not supplied and the call would fail.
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
                cmd.Parameters.AddWithValue("@anioApertura", anioApertura);
                cmd.Parameters.AddWithValue("@codigoCliente", codigoCliente ?? "");
                cmd.Parameters.AddWithValue("@NombreCliente", NombreCliente ?? "");
                cmd.Parameters.AddWithValue("@CTEHabitual", CTEHabitual ?? "");
                cmd.Parameters.AddWithValue("@CodOferta", CodOferta ?? "");
                cmd.Parameters.AddWithValue("@TipoMoneda", TipoMoneda);
                cmd.Parameters.AddWithValue("@CodEmpleadoJefeObra", CodEmpleadoJefeObra ?? "");
                cmd.Parameters.AddWithValue("@DuracionEstimada", DuracionEstimada ?? "");
                // Decimal locals are inferred as decimal parameters and string ones as nvarchar,
                // so the text amounts reach the procedure unconverted.
                cmd.Parameters.AddWithValue("@Importe", Importe);
                cmd.Parameters.AddWithValue("@HorasPropuesas", HorasPropuesas ?? "");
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
                SqlDataReader miReader;
                // The header call returns a result set carrying id and Almacen, so it is run with
                // ExecuteReader.
                miReader = cmd.ExecuteReader();

                // Guarantees and supplies are inserted only when that result set has rows;
                // otherwise the header call alone is committed.
                if (miReader.HasRows)
                {
                    // With several rows, the last row read supplies id, clave and Almacen.
                    while (miReader.Read())
                    {
                        clave = miReader["id"].ToString();
                        Almacen = miReader["Almacen"].ToString();
                        // clave keeps the id as text for the reply, while id holds it as an int
                        // for the child inserts; Convert.ToInt32 throws if the text is not a whole
                        // number, for example "" or "12.5".
                        id = System.Convert.ToInt32(clave);
                    }
                    
                    // The reader must be closed before cmd2 and cmd3 run on the same connection,
                    // which allows one open reader at a time unless the connection string enables
                    // MARS.
                    miReader.Close();

                    // Each guarantee name and value is stored against the new work id, in the
                    // order the list was posted; an empty list adds none.
                    foreach (Garantias_Obras garantias in Obra_nueva.Garantias)
                    {
                        string name = garantias.name;
                        string valor = garantias.valor;

                        // insert_Garantia takes the work id, the guarantee name and its value, in
                        // that order.
                        SqlCommand cmd2 = new SqlCommand("exec insert_Garantia @id,@name,@valor", con, transaccion);
                        cmd2.Parameters.AddWithValue("@id", id);
                        cmd2.Parameters.AddWithValue("@name", name ?? "");
                        cmd2.Parameters.AddWithValue("@valor", valor ?? "");
                        cmd2.ExecuteNonQuery();
                    }

                   
                    // Each item of the explosion list becomes one IS_InsertInsumos call linked to
                    // the same work id.
                    foreach (insertinsumos Insumos in Obra_nueva.ExplosionInsumos)
                    {
                        string Codigo_insumos = Insumos.Codigo;
                        string Concepto = Insumos.Concepto;
                        string Unidad = Insumos.Unidad;
                        // Cantidad is an int and the cost figures are float, sent as int and real
                        // parameters.
                        int Cantidad = Insumos.Cantidad;
                        string Categoria = Insumos.Categoria;
                        float COSTO_MATERIAL = Insumos.COSTO_MATERIAL;
                        float COSTE_MO_DIRECTA = Insumos.COSTE_MO_DIRECTA;
                        float GASTOS_SUBCONTRATOS = Insumos.GASTOS_SUBCONTRATOS;
                        // The warehouse comes from the header result, not from the posted item, so
                        // every supply of this work shares the Almacen the procedure returned.
                        string almacen = Almacen;

                        float MED_AUXI_SIS = Insumos.MED_AUXI_SIS;
                        float COSTE_MO_INDIRECTA = Insumos.COSTE_MO_INDIRECTA;
                        float COSTE_OTROS_INDIRECTOS = Insumos.COSTE_OTROS_INDIRECTOS;

                        // Thirteen positional arguments: work id first, then the item fields with
                        // almacen tenth; the order must match the procedure's declaration.
                        SqlCommand cmd3 = new SqlCommand("exec IS_InsertInsumos @id,@Codigo,@Concepto,@Unidad,@Cantidad,@COSTO_MATERIAL,@COSTE_MO_DIRECTA,@GASTOS_SUBCONTRATOS,@Categoria,@almacen,@MED_AUXI_SIS,@COSTE_MO_INDIRECTA,@COSTE_OTROS_INDIRECTOS", con, transaccion);
                        cmd3.Parameters.AddWithValue("@id", id);
                        cmd3.Parameters.AddWithValue("@Codigo", Codigo_insumos ?? "");
                        cmd3.Parameters.AddWithValue("@Concepto", Concepto ?? "");
                        cmd3.Parameters.AddWithValue("@Unidad", Unidad ?? "");
                        cmd3.Parameters.AddWithValue("@Cantidad", Cantidad);
                        cmd3.Parameters.AddWithValue("@COSTO_MATERIAL", COSTO_MATERIAL);
                        cmd3.Parameters.AddWithValue("@COSTE_MO_DIRECTA", COSTE_MO_DIRECTA);
                        cmd3.Parameters.AddWithValue("@GASTOS_SUBCONTRATOS", GASTOS_SUBCONTRATOS);
                        cmd3.Parameters.AddWithValue("@Categoria", Categoria ?? "");
                        cmd3.Parameters.AddWithValue("@almacen", almacen ?? "");
                        cmd3.Parameters.AddWithValue("@MED_AUXI_SIS", MED_AUXI_SIS);
                        cmd3.Parameters.AddWithValue("@COSTE_MO_INDIRECTA", COSTE_MO_INDIRECTA);
                        cmd3.Parameters.AddWithValue("@COSTE_OTROS_INDIRECTOS", COSTE_OTROS_INDIRECTOS);
                        cmd3.ExecuteNonQuery();
                    }

                   
                }

                   // Commit makes header, guarantees and supplies visible together; an exception
                   // anywhere above skips it, and disposing the connection rolls all of them back.
                   transaccion.Commit();
                   con.Close();


                // Reply text is clave and Almacen joined by " , ", so id 42 with warehouse A gives
                // "42 , A".
                return Request.CreateResponse(HttpStatusCode.OK, clave + " , " + Almacen);
            }

        }
    }
}
