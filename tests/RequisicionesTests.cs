/*
 * Drives the requisition workflow over HTTP: creation, detail lines, search, the two authorization
 * steps, the send-to-authorize flag and the picked price. The helpers create a requisition, add
 * lines to it, read its lines and read a verdict string, and the tests combine them. Crear must
 * run first, because every later route is keyed by the ID it returns. The verdict routes answer
 * fixed Spanish sentences, and the tests compare them character for character.
 */
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace calnenix.Tests
{
    public class RequisicionesTests
    {
        // Creates a requisition through api/REQUISISIONINSERT and returns the ID it answers.
        static async Task<int> Crear(string requisicion, string solicita = "Juan Perez")
        {
            // The insert route answers with the new ID as a JSON string, not a number, hence the
            // parse below.
            var id = await Api.Post("api/REQUISISIONINSERT", new
            {
                requisicion, NombreRequisicion = "Material de obra", idObra = 7, nombreObra = "Torre Norte",
                solicita, Observaciones = "Entregar en obra", almacen = "ALM-7"
            });
            return int.Parse(id.GetString());
        }

        static async Task AgregarLinea(int id, string codigo, int cantidad)
        {
            // Every line shares the same costs, unit and delivery date; only the code and the
            // quantity vary, and the quantity is also used as the pending and requested amounts.
            await Api.Post("api/REQUISISIONINSERTD", new
            {
                idrequisicion = id, Cantidad = cantidad, Cantidad_pendiente = cantidad, Codigo = codigo, Descripcion = "Tubo " + codigo,
                EQUIPOHERRAMIENTA_cost = 1, Estatus = "Pendiente", IDobra = 7, MANOOBRA_cost = 2, MAT_cost = 3.25,
                Unidad = "pza", cantidad_solicitada = cantidad, fecha_entrega = "2026-12-20"
            });
        }

        /// <summary>
        /// Materializes the array so that callers can enumerate it more than once.
        /// </summary>
        static async Task<JsonElement[]> Lineas(int id)
        {
            return (await Api.Get("api/SelectRequisicionDet?id=" + id)).EnumerateArray().ToArray();
        }

        /// <summary>
        /// Shared reader for the routes that answer a single string for a requisition ID.
        /// </summary>
        static async Task<string> Veredicto(string ruta, int id)
        {
            return (await Api.Get($"api/{ruta}?id={id}")).GetString();
        }

        [Fact]
        public async Task RepeatedCodeIsStoredWithItsLastDigitRaised()
        {
            // The code ends in "-1" so the test can watch its last digit being raised on a repeat.
            string codigo = Api.Unique("REQ") + "-1";
            int primera = await Crear(codigo);
            int segunda = await Crear(codigo);

            Assert.NotEqual(primera, segunda);
            // TrimEnd removes the final "1", leaving a prefix that matches both rows. In the
            // answer, "requisicion" holds the ID and "NombreRequisicion" holds the stored code, so
            // the dictionary maps ID to code.
            var encontradas = (await Api.Post("api/IS_SElectRequisPG", new { parametro = codigo.TrimEnd('1'), pagina = 1 })).EnumerateArray()
                .ToDictionary(r => int.Parse(r.GetProperty("requisicion").GetString()), r => r.GetProperty("NombreRequisicion").GetString());
            Assert.Equal(codigo, encontradas[primera]);
            // Example: a repeated "X-1" is stored as "X-2", while the first keeps "X-1".
            Assert.Equal(codigo.TrimEnd('1') + "2", encontradas[segunda]);

            // With a last character that is not a digit, the repeat is expected to get a "1"
            // appended: "X-A" is stored as "X-A1".
            string sinDigito = Api.Unique("REQ") + "-A";
            await Crear(sinDigito);
            int repetida = await Crear(sinDigito);
            Assert.Equal(sinDigito + "1", (await Api.Post("api/IS_SElectRequisPG", new { parametro = sinDigito, pagina = 1 })).EnumerateArray()
                .Single(r => r.GetProperty("requisicion").GetString() == repetida.ToString()).GetProperty("NombreRequisicion").GetString());
        }

        [Fact]
        public async Task LinesAreReadBackWithTheirPrices()
        {
            int id = await Crear(Api.Unique("REQ") + "-1");
            await AgregarLinea(id, "PVC2", 10);
            await AgregarLinea(id, "CODO2", 4);

            var lineas = await Lineas(id);
            // The codes are sorted before comparing, so the test does not depend on the order the
            // route returns lines in.
            Assert.Equal(new[] { "CODO2", "PVC2" }, lineas.Select(l => l.GetProperty("Codigo").GetString()).OrderBy(c => c));
            var pvc = lineas.Single(l => l.GetProperty("Codigo").GetString() == "PVC2");
            Assert.Equal(10, pvc.GetProperty("Cantidad").GetInt32());
            Assert.Equal(id, pvc.GetProperty("idrequisicion").GetInt32());
            Assert.Equal(3.25, pvc.GetProperty("MAT_cost").GetDouble());
            Assert.Equal("2026-12-20", pvc.GetProperty("fecha_entrega").GetString());
            // A new line comes back with five price entries and a picked price of zero until one
            // is chosen.
            Assert.Equal(5, pvc.GetProperty("Precios").GetArrayLength());
            Assert.Equal(0, pvc.GetProperty("precioselec").GetDecimal());
        }

        [Fact]
        public async Task SearchFindsByWhoAsksAndCounts()
        {
            string solicita = Api.Unique("Solicitante ");
            await Crear(Api.Unique("REQ") + "-1", solicita);

            // The same search route also matches on who asked; the unique requester name makes the
            // result a single row.
            var encontrada = (await Api.Post("api/IS_SElectRequisPG", new { parametro = solicita, pagina = 1 })).EnumerateArray().Single();
            Assert.Equal("Torre Norte", encontrada.GetProperty("nombreObra").GetString());
            Assert.Equal("Entregar en obra", encontrada.GetProperty("Observaciones").GetString());
            Assert.Equal(1, (await Api.Get("api/IS_SElectRequisPG_Cont?Parametro=" + solicita)).GetInt32());
        }

        [Fact]
        public async Task NewRequisitionAwaitsAuthorizationUntilTheFirstIsGiven()
        {
            string codigo = Api.Unique("REQ") + "-1";
            int id = await Crear(codigo);
            // The first-authorization queue lists new requisitions; once AprovarAut1 approves one,
            // it must leave the queue.
            var pendiente = (await Api.Get("api/Autorizacion1Controller")).EnumerateArray().Single(r => r.GetProperty("id").GetInt32() == id);
            Assert.Equal(codigo, pendiente.GetProperty("requisicion").GetString());
            Assert.Equal("ALM-7", pendiente.GetProperty("almacen").GetString());

            await Api.Get($"api/AprovarAut1?autorizar=1&id={id}&comentario=Visto");

            Assert.DoesNotContain((await Api.Get("api/Autorizacion1Controller")).EnumerateArray(), r => r.GetProperty("id").GetInt32() == id);
        }

        [Fact]
        public async Task VerdictNeedsBothAuthorizations()
        {
            // One requisition passes both authorizations; the other passes the first and is
            // refused at the second.
            int autorizada = await Crear(Api.Unique("REQ") + "-1");
            await Api.Get($"api/AprovarAut1?autorizar=1&id={autorizada}&comentario=ok");
            await Api.Get($"api/AprovarAut2?autorizar=1&id={autorizada}&comentario=ok");
            int rechazada = await Crear(Api.Unique("REQ") + "-1");
            await Api.Get($"api/AprovarAut1?autorizar=1&id={rechazada}&comentario=ok");
            await Api.Get($"api/AprovarAut2?autorizar=0&id={rechazada}&comentario=sin presupuesto");

            // Both routes must give the same verdict for the same requisition.
            foreach (string ruta in new[] { "RespautController", "NuevaOC" })
            {
                Assert.Equal("La Solicitud Fue aurotizada", await Veredicto(ruta, autorizada));
                Assert.Equal("La Solicitud No  Fue aurotizada", await Veredicto(ruta, rechazada));
            }
        }

        [Fact]
        public async Task SendToAuthorizeFlagIsReadAndSet()
        {
            int id = await Crear(Api.Unique("REQ") + "-1");
            // Before AlterAut is ever called, the flag route answers a sentence rather than a
            // value.
            Assert.Equal("aun no se autoriza", await Veredicto("AuthRequisicionController", id));

            await Api.Get($"api/AlterAut?id={id}&Val=1");
            Assert.Equal("1", await Veredicto("AuthRequisicionController", id));
            await Api.Get($"api/AlterAut?id={id}&Val=0");
            // After Val=0 the expected answer carries a leading space, and the comparison is
            // exact.
            Assert.Equal(" 0", await Veredicto("AuthRequisicionController", id));
        }

        [Fact]
        public async Task PickedPriceIsShownOnTheLine()
        {
            int id = await Crear(Api.Unique("REQ") + "-1");
            await AgregarLinea(id, "PVC2", 10);

            // Picking a price goes through a GET that names the requisition, the article code and
            // the price.
            await Api.Get($"api/PrecioselectLEctura?id={id}&articulo=PVC2&precio=60.5");

            var precios = (await Api.Get($"api/PreciosPRob?almacen=ALM-7&idObra={id}&Articulo=PVC2")).EnumerateArray().Single();
            Assert.Equal(60.5m, precios.GetProperty("precioselec").GetDecimal());
            // The picked price must appear both in the price lookup and on the requisition's only
            // line.
            Assert.Equal(60.5m, (await Lineas(id)).Single().GetProperty("precioselec").GetDecimal());
        }
    }
}
