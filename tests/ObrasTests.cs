using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace calnenix.Tests
{
    /// <summary>
    /// Tests for creating works (obras) along with their guarantees, warehouse, insumos,
    /// requisition codes and prices.
    /// </summary>
    public class ObrasTests
    {
        /// <summary>
        /// The payload for both creation routes: two guarantees and two insumos. Several numeric
        /// fields are sent as strings.
        /// </summary>
        static object Obra(string nombre, string codigo)
        {
            return new
            {
                nombreObra = nombre, codigoObra = codigo, SocioCliente = "Grupo Socio", Anticipo = "Si",
                LicitacionAdjudicacion = "Licitacion Publica", ValorGarantia = "100000", PorcentajeAnticipo = "30",
                RFC = "TOR010101AA1", estatus = "Activa", anioApertura = 2026, NombreCliente = "Municipio",
                Importe = 150000.5m, TipoCambio = 17.25m, CostMateriales = 5000m, PorcGastosFinancieros = 2.5m, CosteTotal = "90000",
                Garantias = new[] { new { name = "Anticipo", valor = "10" }, new { name = "Cumplimiento", valor = "20" } },
                ExplosionInsumos = new[]
                {
                    new { Codigo = "PVC2", Concepto = "Tubo PVC", Unidad = "pza", Cantidad = 10, Categoria = "Plomeria", COSTO_MATERIAL = 3.5, COSTE_MO_DIRECTA = 1.0, GASTOS_SUBCONTRATOS = 2.0 },
                    new { Codigo = "CODO2", Concepto = "Codo", Unidad = "pza", Cantidad = 4, Categoria = "Plomeria", COSTO_MATERIAL = 1.5, COSTE_MO_DIRECTA = 0.0, GASTOS_SUBCONTRATOS = 0.0 }
                }
            };
        }

        // Creates a work through api/InsertObraNueva; it answers "id , warehouse".
        static async Task<(int id, string almacen)> Crear(string nombre, string codigo)
        {
            // The answer is split on " , " with the spaces included. If that format changes,
            // respuesta[1] no longer holds the warehouse.
            string[] respuesta = (await Api.Post("api/InsertObraNueva", Obra(nombre, codigo))).GetString().Split(" , ");
            return (int.Parse(respuesta[0]), respuesta[1]);
        }

        static async Task<JsonElement> PorId(int id)
        {
            // A lookup by ID must yield exactly one row.
            return (await Api.Get("api/SelectObraPorID?ID=" + id)).EnumerateArray().Single();
        }

        [Fact]
        public async Task WorkIsReadBackWithItsGuaranteesWarehouseAndInsumos()
        {
            string nombre = Api.Unique("Torre ");
            var (id, almacen) = await Crear(nombre, "OB-1");

            var obra = await PorId(id);
            Assert.Equal(nombre, obra.GetProperty("nombreObra").GetString());
            Assert.Equal("Licitacion Publica", obra.GetProperty("LicitacionAdjudicacion").GetString());
            Assert.Equal(2026, obra.GetProperty("anioApertura").GetInt32());
            Assert.Equal(150000.5m, obra.GetProperty("Importe").GetDecimal());
            Assert.Equal(17.25m, obra.GetProperty("TipoCambio").GetDecimal());
            // The payload has no Divisa, so "pesos" is what the work gets without one.
            Assert.Equal("pesos", obra.GetProperty("Divisa").GetString());
            Assert.Equal(almacen, obra.GetProperty("Almacen").GetString());

            var garantias = (await Api.Get("api/Garantias_ObrasSelect?id=" + id)).EnumerateArray().ToList();
            // The posted name field comes back as Garantia. Sorting removes any dependence on row
            // order.
            Assert.Equal(new[] { "Anticipo:10", "Cumplimiento:20" },
                garantias.Select(g => g.GetProperty("Garantia").GetString() + ":" + g.GetProperty("valor").GetString()).OrderBy(g => g));
            // Every guarantee row carries the warehouse created with the work.
            Assert.All(garantias, g => Assert.Equal(almacen, g.GetProperty("Almacen").GetString()));

            // A work gets exactly one warehouse.
            var almacenes = (await Api.Get("api/AlmacenSelect?id=" + id)).EnumerateArray().Single();
            Assert.Equal(almacen, almacenes.GetProperty("CodigoAlmacen").GetString());

            var insumos = (await Api.Get("api/SelectInsumos?idObra=" + id)).EnumerateArray().ToList();
            Assert.Equal(new[] { "CODO2", "PVC2" }, insumos.Select(i => i.GetProperty("Codigo").GetString()).OrderBy(c => c));
            var pvc = insumos.Single(i => i.GetProperty("Codigo").GetString() == "PVC2");
            Assert.Equal("Tubo PVC", pvc.GetProperty("Descripcion").GetString());
            // Before any requisition, the pending quantity equals the posted Cantidad (10) and
            // nothing is requested yet.
            Assert.Equal(10, pvc.GetProperty("Cantidad_pendiente").GetInt32());
            Assert.Equal(0, pvc.GetProperty("cantidad_solicitada").GetInt32());

            var enAlmacen = (await Api.Get("api/SelectInsumosAlm?almacen=" + almacen)).EnumerateArray().ToList();
            // The warehouse is new to this work, so it holds just the two posted insumos.
            Assert.Equal(2, enAlmacen.Count);
            var pvcAlm = enAlmacen.Single(i => i.GetProperty("Codigo").GetString() == "PVC2");
            // COSTO_MATERIAL from the payload is read back as MAT_cost.
            Assert.Equal(3.5m, pvcAlm.GetProperty("MAT_cost").GetDecimal());
            Assert.Equal("Plomeria", pvcAlm.GetProperty("Categoria").GetString());
            // Each insumo comes with five price entries.
            Assert.Equal(5, pvcAlm.GetProperty("Precios").GetArrayLength());
        }

        [Fact]
        public async Task NextRequisitionRaisesTheLastCodesDigit()
        {
            var (id, almacen) = await Crear(Api.Unique("Obra "), "OB-2");
            // The code ends in "-1". TrimEnd('1') drops only that digit, because '-' comes before
            // it.
            string codigo = Api.Unique("REQ") + "-1";
            await Api.Post("api/REQUISISIONINSERT", new { requisicion = codigo, idObra = id, almacen });

            // After "…-1" is stored, the next code offered is "…-2".
            Assert.Equal(codigo.TrimEnd('1') + "2", (await PorId(id)).GetProperty("NextRequi").GetString());

            // The trailing number is raised as a whole: after "…-19" comes "…-20", not "…-110".
            await Api.Post("api/REQUISISIONINSERT", new { requisicion = codigo + "9", idObra = id, almacen });
            Assert.Equal(codigo.TrimEnd('1') + "20", (await PorId(id)).GetProperty("NextRequi").GetString());
        }

        [Fact]
        public async Task OlderRouteAlsoCreatesAWork()
        {
            string nombre = Api.Unique("Nave ");
            // This route answers only the id, as a string, with no warehouse.
            int id = int.Parse((await Api.Post("api/Recepcion_insert", Obra(nombre, "OB-3"))).GetString());

            Assert.Equal(nombre, (await PorId(id)).GetProperty("nombreObra").GetString());
            Assert.Equal(2, (await Api.Get("api/Garantias_ObrasSelect?id=" + id)).GetArrayLength());
            Assert.Equal(2, (await Api.Get("api/SelectInsumos?idObra=" + id)).GetArrayLength());
        }

        // A missing list is refused; a list that breaks midway leaves no part of the work behind.
        [Theory]
        [InlineData("api/InsertObraNueva")]
        [InlineData("api/Recepcion_insert")]
        public async Task WorkIsStoredWholeOrNotAtAll(string ruta)
        {
            string codigo = Api.Unique("OB-");
            var sinInsumos = new { nombreObra = "Sin insumos", codigoObra = codigo, Garantias = new[] { new { name = "Anticipo", valor = "10" } } };
            // Leaving out ExplosionInsumos is refused with 400.
            Assert.Equal(HttpStatusCode.BadRequest, (await Api.Http.PostAsync(ruta, Api.Json(sinInsumos))).StatusCode);

            // Same code as above. The first guarantee is valid and the null second one makes the
            // request fail.
            var garantiaVacia = new { nombreObra = "Garantia vacia", codigoObra = codigo, Garantias = new[] { new { name = "Anticipo", valor = "10" }, null }, ExplosionInsumos = new object[0] };
            Assert.False((await Api.Http.PostAsync(ruta, Api.Json(garantiaVacia))).IsSuccessStatusCode);

            // A count of zero for the code shows that neither attempt stored the work or any part
            // of it.
            Assert.Equal(0, (await Api.Get("api/NregistrosObra?Parametro=" + codigo)).GetInt32());
        }

        [Fact]
        public async Task WorksAreSearchedAndCounted()
        {
            string codigo = Api.Unique("OB-");
            // The name is shared across runs. Only the unique code makes the search below return a
            // single row.
            var (id, _) = await Crear("Puente Sur", codigo);

            var encontrada = (await Api.Post("api/selevObra", new { parametro = codigo, pagina = 1 })).EnumerateArray().Single();
            Assert.Equal(id, encontrada.GetProperty("idObra").GetInt32());
            Assert.Equal("Puente Sur", encontrada.GetProperty("nombreObra").GetString());
            Assert.Equal(1, (await Api.Get("api/NregistrosObra?Parametro=" + codigo)).GetInt32());
        }

        [Fact]
        public async Task WarehousesAreSearchedAndCounted()
        {
            string nombre = Api.Unique("Hospital ");
            var (id, almacen) = await Crear(nombre, "OB-4");

            // Warehouses are searched by the work's name, which is unique here.
            var encontrado = (await Api.Post("api/Busqalmacen", new { parametro = nombre, pagina = 1 })).EnumerateArray().Single();
            Assert.Equal(almacen, encontrado.GetProperty("CodigoAlmacen").GetString());
            Assert.Equal(id, encontrado.GetProperty("id_Obra").GetInt32());
            Assert.Equal("OB-4", encontrado.GetProperty("codigoObra").GetString());
            Assert.Equal(1, (await Api.Get("api/NregistrosAlm?Parametro=" + nombre)).GetInt32());
        }

        [Fact]
        public async Task EachPostedInsumoIsAdded()
        {
            var (id, _) = await Crear(Api.Unique("Obra "), "OB-5");

            // The route takes an array and adds every element as an insumo of the given work.
            await Api.Post("api/insumos", new[]
            {
                new { IDobra = id, Codigo = "VAL1", Descripcion = "Valvula de bola", Unidad = "pza", Cantidad = 3, MAT_cost = 7.0, MANOOBRA_cost = 2.0, EQUIPOHERRAMIENTA_cost = 1.0, Categoria = "Hidraulica" },
                new { IDobra = id, Codigo = "VAL2", Descripcion = "Valvula check", Unidad = "pza", Cantidad = 5, MAT_cost = 8.0, MANOOBRA_cost = 3.0, EQUIPOHERRAMIENTA_cost = 1.0, Categoria = "Hidraulica" }
            });

            var insumos = (await Api.Get("api/SelectInsumos?idObra=" + id)).EnumerateArray().ToDictionary(i => i.GetProperty("Codigo").GetString());
            Assert.Equal("Valvula de bola", insumos["VAL1"].GetProperty("Descripcion").GetString());
            Assert.Equal(3, insumos["VAL1"].GetProperty("Cantidad").GetInt32());
            Assert.Equal(7, insumos["VAL1"].GetProperty("MAT_cost").GetDouble());
            Assert.Equal("Valvula check", insumos["VAL2"].GetProperty("Descripcion").GetString());
            Assert.Equal(5, insumos["VAL2"].GetProperty("Cantidad_pendiente").GetInt32());
            Assert.Equal(3, insumos["VAL2"].GetProperty("MANOOBRA_cost").GetDouble());
        }

        [Fact]
        public async Task RecordedPricesReachTheComparisonAndTheRequisitionLines()
        {
            var (id, almacen) = await Crear(Api.Unique("Obra "), "OB-6");
            // The requisition insert answers its id as a string.
            int requisicion = int.Parse((await Api.Post("api/REQUISISIONINSERT", new { requisicion = Api.Unique("REQ") + "-1", idObra = id, almacen })).GetString());
            await Api.Post("api/REQUISISIONINSERTD", new { idrequisicion = requisicion, Codigo = "PVC2", IDobra = id, Cantidad = 10 });

            // Two priced providers. IDprov2 = 4 shows up later as the Id of the second price
            // entry.
            await Api.Post("api/PreciosInsumos", new[]
            {
                new { articulo = "PVC2", IDobra = id, precio1 = 12345.67, proveedor1 = "ventas@aceros.mx", precio2 = 11.0, proveedor2 = "ventas@tubos.mx", IDprov1 = 3, IDprov2 = 4, precioselec = 12345.67 }
            });
            var comparativa = (await Api.Get($"api/ComparativaCon?id={id}&Articulo=PVC2")).EnumerateArray().Single();
            Assert.Equal(12345.67m, comparativa.GetProperty("precio1").GetDecimal());
            Assert.Equal("ventas@aceros.mx", comparativa.GetProperty("proveedor1").GetString());
            Assert.Equal("ventas@tubos.mx", comparativa.GetProperty("proveedor2").GetString());
            var linea = (await Api.Get("api/SelectRequisicionDet?id=" + requisicion)).EnumerateArray().Single();
            Assert.Equal(12345.67m, linea.GetProperty("precioselec").GetDecimal());
            Assert.Equal(4, linea.GetProperty("Precios")[1].GetProperty("Id").GetInt32());

            // Without a first provider only the prices change.
            await Api.Post("api/PreciosInsumos", new[] { new { articulo = "PVC2", IDobra = id, precio1 = 23456.78, proveedor1 = "", precio2 = 12.0, precioselec = 23456.78 } });
            // precio1 and precio2 take the new values, while proveedor1 keeps the earlier
            // provider.
            comparativa = (await Api.Get($"api/ComparativaCon?id={id}&Articulo=PVC2")).EnumerateArray().Single();
            Assert.Equal(23456.78m, comparativa.GetProperty("precio1").GetDecimal());
            Assert.Equal(12m, comparativa.GetProperty("precio2").GetDecimal());
            Assert.Equal("ventas@aceros.mx", comparativa.GetProperty("proveedor1").GetString());
            linea = (await Api.Get("api/SelectRequisicionDet?id=" + requisicion)).EnumerateArray().Single();
            Assert.Equal(23456.78m, linea.GetProperty("precioselec").GetDecimal());
            // The second provider is kept even though it was not sent again.
            Assert.Equal("ventas@tubos.mx", linea.GetProperty("Precios")[1].GetProperty("proveedor").GetString());
        }
    }
}
