using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Npgsql;
using Xunit;

namespace calnenix.Tests
{
    /// <summary>
    /// Tests for the purchase, reception, warehouse movement and transport routes. Each test makes
    /// its own order codes with Api.Unique, so searches and Single lookups only ever match rows
    /// created by that test.
    /// </summary>
    public class ComprasTests
    {
        // Two purchase orders through api/InsertCompranueva: OC with two products, OC + "-B" with one. Answers the last id.
        static async Task<int> Crear(string oc)
        {
            var respuesta = await Api.Post("api/InsertCompranueva", new
            {
                Proveedor = new object[]
                {
                    new
                    {
                        OC_PEDIDO = oc, NombreProveedor = "Aceros del Norte", NombreObra = "Torre Norte", FormaPag = "Transferencia",
                        subtotal = 100, iva = 16, total = 116, almacen = "ALM-1",
                        Productos = new[]
                        {
                            new { Cantidad = 10, Codigo = "PVC2", Descripcion = "Tubo PVC", PU = 3.5, IDobra = 1, idrequisicion = 2 },
                            new { Cantidad = 2, Codigo = "CODO2", Descripcion = "Codo", PU = 5.0, IDobra = 1, idrequisicion = 2 }
                        }
                    },
                    new
                    {
                        OC_PEDIDO = oc + "-B", NombreProveedor = "Tubos del Sur", NombreObra = "Torre Norte", FormaPag = "Cheque",
                        subtotal = 75.25, iva = 12.04, total = 87.29, almacen = "ALM-1",
                        Productos = new[] { new { Cantidad = 3, Codigo = "VAL1", Descripcion = "Valvula", PU = 12345.67, IDobra = 1, idrequisicion = 2 } }
                    }
                }
            });
            // This route answers the id as a JSON number, unlike RecepcionInsert, which answers it
            // as a string that has to be parsed.
            return respuesta.GetInt32();
        }

        static async Task<JsonElement[]> Lineas(int id)
        {
            return (await Api.Get("api/selectIDCompra?ID=" + id)).EnumerateArray().ToArray();
        }

        static decimal Importe(JsonElement linea)
        {
            // The route sends importe as a string. Parsing with the invariant culture keeps the
            // dot as the decimal separator whatever the culture of the test machine.
            return decimal.Parse(linea.GetProperty("importe").GetString(), CultureInfo.InvariantCulture);
        }

        static async Task<JsonElement[]> Buscar(string parametro)
        {
            return (await Api.Post("api/COmpraSelect", new { parametro, pagina = 1 })).EnumerateArray().ToArray();
        }

        [Fact]
        public async Task EachProviderGetsAPurchaseWithItsLines()
        {
            string oc = Api.Unique("OC-");
            int ultima = await Crear(oc);

            // Crear returns the id of the second order, which has only the VAL1 line. Its importe
            // is 3 × 12345.67 = 37037.01.
            var segunda = (await Lineas(ultima)).Single();
            Assert.Equal("VAL1", segunda.GetProperty("Codigo").GetString());
            Assert.Equal(37037.01m, Importe(segunda));

            // Searching for oc also matches oc + "-B", so the exact OC_PEDIDO filter is needed
            // before Single.
            int primera = (await Buscar(oc)).Single(c => c.GetProperty("OC_PEDIDO").GetString() == oc).GetProperty("IDCOMPRA").GetInt32();
            var lineas = (await Lineas(primera)).ToDictionary(l => l.GetProperty("Codigo").GetString());
            // Line order is not part of the contract, so the codes are sorted before comparing.
            Assert.Equal(new[] { "CODO2", "PVC2" }, lineas.Keys.OrderBy(c => c));
            // Importe is Cantidad × PU: 10 × 3.5 = 35.0 here, and 2 × 5.0 = 10.0 for CODO2.
            Assert.Equal(35.0m, Importe(lineas["PVC2"]));
            Assert.Equal(10, lineas["PVC2"].GetProperty("Cantidad").GetInt32());
            Assert.Equal(10.0m, Importe(lineas["CODO2"]));
        }

        [Fact]
        public async Task OneLineIsAddedToAPurchase()
        {
            int id = await Crear(Api.Unique("OC-"));

            // The line goes onto the second order. The expected importe is 2 × 54321.09 =
            // 108642.18, so Impuesto1 is not part of it.
            await Api.Post("api/InsertaDetalleDecompra", new { ID = id, Cantidad = 2, Almacen = "ALM-1", Articulo = "TEE2", Costo = 54321.09, Impuesto1 = 16 });

            var agregada = (await Lineas(id)).Single(l => l.GetProperty("Codigo").GetString() == "TEE2");
            Assert.Equal(2, agregada.GetProperty("Cantidad").GetInt32());
            Assert.Equal(108642.18m, Importe(agregada));
            // Two lines: the VAL1 that Crear wrote plus the TEE2 added here.
            Assert.Equal(2, (await Lineas(id)).Length);
        }

        [Fact]
        public async Task PurchasesAreListedSearchedAndCounted()
        {
            string oc = Api.Unique("OC-");
            int id = await Crear(oc);

            // The returned id belongs to the "-B" order, so the listed row must carry its provider
            // and totals.
            var listada = (await Api.Get("api/SelectCompras")).EnumerateArray().Single(c => c.GetProperty("IDCOMPRA").GetInt32() == id);
            Assert.Equal(oc + "-B", listada.GetProperty("OC_PEDIDO").GetString());
            Assert.Equal("Tubos del Sur", listada.GetProperty("NombreProveedor").GetString());
            Assert.Equal(87.29, listada.GetProperty("total").GetDouble());

            var encontrada = (await Buscar(oc + "-B")).Single();
            Assert.Equal(id, encontrada.GetProperty("IDCOMPRA").GetInt32());
            Assert.Equal("Cheque", encontrada.GetProperty("FormaPag").GetString());
            Assert.Equal((75.25, 12.04, 87.29), (encontrada.GetProperty("subtotal").GetDouble(), encontrada.GetProperty("iva").GetDouble(), encontrada.GetProperty("total").GetDouble()));
            // Counting by oc + "-B" finds one order. Counting by oc also matches the "-B" order,
            // which gives 2.
            Assert.Equal(1, (await Api.Get("api/COmpraSelectreg?Parametro=" + oc + "-B")).GetInt32());
            Assert.Equal(2, (await Api.Get("api/COmpraSelectreg?Parametro=" + oc)).GetInt32());
        }

        [Fact]
        public async Task PurchaseIsReceivedWithItsProducts()
        {
            string oc = Api.Unique("OC-");
            int compra = await Crear(oc);

            // This route answers the new reception id as a string.
            int recepcion = int.Parse((await Api.Post("api/RecepcionInsert", new
            {
                REC_OC = "REC-" + oc, Proveedor = "Tubos del Sur", ReferenciaProveedor = "FAC-77", FechaREC = "2026-12-10",
                Almacen = "ALM-1", ID_COMPRA = compra, Evidencia = "foto.jpg",
                Productos = new[]
                {
                    new { Cantidad = 1, Codigo = "VAL1", CantidadRecepcionada = 1, importe = 7.5 },
                    new { Cantidad = 4, Codigo = "VAL2", CantidadRecepcionada = 3, importe = 30.0 }
                }
            })).GetString());

            var recibida = (await Api.Get("api/SelectRecepcion")).EnumerateArray().Single(r => r.GetProperty("ID").GetInt32() == recepcion);
            // compra is the "-B" order, so NombreCompra must show that OC_PEDIDO.
            Assert.Equal(oc + "-B", recibida.GetProperty("NombreCompra").GetString());
            Assert.Equal("REC-" + oc, recibida.GetProperty("REC_OC").GetString());
            Assert.Equal("FAC-77", recibida.GetProperty("ReferenciaProveedor").GetString());
            Assert.Equal(compra, recibida.GetProperty("ID_COMPRA").GetInt32());

            using var db = Api.Database();
            // Received products are checked in ProductREC directly. Ordering by Codigo fixes the
            // read order to VAL1, then VAL2.
            using var productos = new NpgsqlCommand("select Codigo, CantidadRecepcionada from ProductREC where ID_RECEPCION = @id order by Codigo", db);
            productos.Parameters.AddWithValue("id", recepcion);
            using var lector = productos.ExecuteReader();
            Assert.True(lector.Read());
            Assert.Equal(("VAL1", 1), (lector.GetString(0), lector.GetInt32(1)));
            Assert.True(lector.Read());
            // The stored quantity is CantidadRecepcionada (3), not the ordered Cantidad (4).
            Assert.Equal(("VAL2", 3), (lector.GetString(0), lector.GetInt32(1)));
            // Exactly two product rows, one per posted product.
            Assert.False(lector.Read());
        }

        [Fact]
        public async Task SupplierInvoiceDataIsAddedAndListed()
        {
            string factura = Api.Unique("FAC-");
            await Api.Post("api/Insert_RecepcionDatos", new { FacturaProveedor = factura, fechaTomaRevision = "2026-12-11", Proveedor = "Aceros del Norte" });

            // The unique invoice number is what makes Single possible on the full listing.
            var datos = (await Api.Get("api/RecepcionDatos")).EnumerateArray().Single(d => d.GetProperty("FacturaProveedor").GetString() == factura);
            Assert.Equal("2026-12-11", datos.GetProperty("fechaTomaRevision").GetString());
            Assert.Equal("Aceros del Norte", datos.GetProperty("Proveedor").GetString());
        }

        [Fact]
        public async Task WarehouseMovementIsStored()
        {
            string clave = Api.Unique("ART-");
            // The unique Clave_Art lets the table query below find only this movement.
            await Api.Post("api/Movimientos_Almacen", new { Movimiento = "Cliente", Concepto = "Entrada", Cantidad = 100.5, Clave_Art = clave, Alm_Destino = "ALM-2" });

            using var db = Api.Database();
            using var movimiento = new NpgsqlCommand("select Movimiento, Concepto, Cantidad, Alm_Destino from Movimientos_Almacen where Clave_Art = @clave", db);
            movimiento.Parameters.AddWithValue("clave", clave);
            using var lector = movimiento.ExecuteReader();
            Assert.True(lector.Read());
            // Cantidad is read back as float. 100.5 is exact in binary floating point, so the
            // equality holds.
            Assert.Equal(("Cliente", "Entrada", 100.5f, "ALM-2"), (lector.GetString(0), lector.GetString(1), lector.GetFloat(2), lector.GetString(3)));
            // One post stores exactly one row.
            Assert.False(lector.Read());
        }

        [Fact]
        public async Task TransportRecordsAreListedAndTheSelectedRequestsPicked()
        {
            string elegida = Api.Unique("REF-");
            string otra = Api.Unique("REF-");
            // Both records go through the same insert. They differ in Solicitud, Referencia2,
            // chofer and fecha_act.
            await Api.Post("api/InsertDataBiis", new { Solicitud = "S202102270055", Referencia1 = elegida, Referencia2 = "Pedido 1", linea_transporte = "Fletes MX", chofer = "Pedro", fecha_act = "2026-12-10" });
            await Api.Post("api/InsertDataBiis", new { Solicitud = "S209912310001", Referencia1 = otra, Referencia2 = "Pedido 2", linea_transporte = "Fletes MX", chofer = "Luis", fecha_act = "2026-12-11" });

            // SelectDataBiis lists every record, so both references must appear.
            var todos = (await Api.Post("api/SelectDataBiis", new { })).EnumerateArray().Select(r => r.GetProperty("Referencia1").GetString()).ToList();
            Assert.Contains(elegida, todos);
            Assert.Contains(otra, todos);

            // SelectDatosBiis must return the first record and leave out the second.
            var elegidos = (await Api.Post("api/SelectDatosBiis", new { })).EnumerateArray().ToList();
            Assert.DoesNotContain(elegidos, r => r.GetProperty("Referencia1").GetString() == otra);
            var registro = elegidos.Single(r => r.GetProperty("Referencia1").GetString() == elegida);
            // fecha_act sent on insert comes back under the name fecha_inicio.
            Assert.Equal("2026-12-10", registro.GetProperty("fecha_inicio").GetString());
            Assert.Equal("Pedro", registro.GetProperty("chofer").GetString());
            Assert.Equal("Fletes MX", registro.GetProperty("linea_transporte").GetString());
        }
    }
}
