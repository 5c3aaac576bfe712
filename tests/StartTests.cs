/*
 * Covers the site basics over the shared Api client and database: the home page, CORS behaviour,
 * two catalogs and reading a client back. The CORS test sends a browser-style preflight and then a
 * real POST, checking that each answer allows any origin. The client test writes its row straight
 * into the cte table with Npgsql and reads it back through LLENACTE by the generated id.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace calnenix.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task HomePageShowsItsTitle()
        {
            // An empty path requests the client's base address, which is the site root.
            string page = await Api.Http.GetStringAsync("");
            Assert.Contains("<title>Home Page</title>", page);
        }

        [Fact]
        public async Task CorsAnswersThePreflightAndMarksTheResponse()
        {
            // Origin plus the two Access-Control-Request headers make this OPTIONS request a CORS
            // preflight, which the server must answer with 200.
            var preflight = new HttpRequestMessage(HttpMethod.Options, "api/InsertArt");
            preflight.Headers.Add("Origin", "http://front.example");
            preflight.Headers.Add("Access-Control-Request-Method", "POST");
            preflight.Headers.Add("Access-Control-Request-Headers", "content-type");
            HttpResponseMessage answer = await Api.Http.SendAsync(preflight);
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
            // The wildcard means any origin is allowed, not just the one that was sent.
            Assert.Equal("*", answer.Headers.GetValues("Access-Control-Allow-Origin").Single());
            Assert.Contains("POST", answer.Headers.GetValues("Access-Control-Allow-Methods").Single());
            Assert.Contains("content-type", answer.Headers.GetValues("Access-Control-Allow-Headers").Single());

            // The POST has an empty body; only the CORS header on its response is checked, not the
            // status, so the header must be added whatever the endpoint answers.
            var post = new HttpRequestMessage(HttpMethod.Post, "api/InsertArt") { Content = new StringContent("") };
            post.Headers.Add("Origin", "http://front.example");
            HttpResponseMessage response = await Api.Http.SendAsync(post);
            Assert.Equal("*", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
        }

        [Fact]
        public async Task CatalogsListGuaranteeAndAdjudicationTypes()
        {
            var garantias = (await Api.Get("api/Garantias")).EnumerateArray().Select(g => g.GetProperty("garantia").GetString());
            // Each catalog is checked only for one known entry, so other entries may be present.
            Assert.Contains("Cumplimiento", garantias);
            var tipos = (await Api.Get("api/adjudicacion")).EnumerateArray().Select(a => a.GetProperty("adjudicacion1").GetString());
            Assert.Contains("Adjudicacion Directa", tipos);
        }

        [Fact]
        public async Task ClientIsReadBackByItsId()
        {
            string nombre = Api.Unique("Constructora ");
            int id;
            // The row is created with SQL, and "returning id" lets ExecuteScalar yield the
            // generated key; the int cast requires that column to be an integer.
            using (var db = Api.Database())
            using (var insert = new Npgsql.NpgsqlCommand(
                "insert into cte (Cliente, Nombre, RFC, Descripcion1, Direccion, CodigoPostal) " +
                "values ('C001', @nombre, 'CON010101AA1', 'Obra civil', 'Av. Reforma 10', '06600') returning id", db))
            {
                insert.Parameters.AddWithValue("nombre", nombre);
                id = (int)insert.ExecuteScalar();
            }

            // LLENACTE returns its columns under other names: Nombre comes back as RazonSocial,
            // Direccion as DirRazon, and CodigoPostal in lower case.
            var cliente = (await Api.Get("api/LLENACTE?ClienteID=" + id)).EnumerateArray().Single();
            Assert.Equal("C001", cliente.GetProperty("Cliente").GetString());
            Assert.Equal(nombre, cliente.GetProperty("RazonSocial").GetString());
            Assert.Equal("Av. Reforma 10", cliente.GetProperty("DirRazon").GetString());
            Assert.Equal("06600", cliente.GetProperty("codigopostal").GetString());
        }
    }
}
