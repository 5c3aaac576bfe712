/*
 * Checks the provider endpoints from end to end through the shared Api helper. Each test creates a
 * provider with a code from Api.Unique, then reads it back through the listing, search and count
 * routes. The tests rely on those unique values so that each Single lookup matches only the row
 * the test itself made.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace calnenix.Tests
{
    public class ProveedoresTests
    {
        /// <summary>
        /// Posts a full provider record in which only the code and the name vary, so the asserts
        /// below can compare the fixed fields against known values.
        /// </summary>
        static async Task Crear(string proveedor, string nombre)
        {
            await Api.Post("api/InsertProv", new
            {
                Proveedor = proveedor, Rama = "Aceros", Nombre = nombre, Direccion = "Av. Industria", Direccion_numero = "120",
                Colonia = "Centro", Estado = "Nuevo Leon", Pais = "Mexico", CodigoPostal = "64000", Contacto = "Ana Ruiz",
                Telefono = "8181818181", Email = "ventas@aceros.mx", RFC = "ANO010101AA1", Condiciones = "30 dias",
                Dia_de_Pago = "Viernes", Referencias = "Obra Monterrey"
            });
        }

        [Fact]
        public async Task CreatedProviderIsListedAndFound()
        {
            string proveedor = Api.Unique("PR");
            string nombre = Api.Unique("Aceros del Norte ");
            await Crear(proveedor, nombre);

            // The start listing returns every provider, so the test picks its row by the unique
            // code; Single fails if that code were listed twice.
            var inicio = (await Api.Get("api/SelectInicioProv")).EnumerateArray().Single(p => p.GetProperty("Proveedor").GetString() == proveedor);
            Assert.Equal(nombre, inicio.GetProperty("Nombre").GetString());
            Assert.Equal("ventas@aceros.mx", inicio.GetProperty("Email").GetString());
            Assert.Equal("Obra Monterrey", inicio.GetProperty("Referencias").GetString());
            // A provider created through InsertProv is expected to come back with Estatus "Alta".
            Assert.Equal("Alta", inicio.GetProperty("Estatus").GetString());
            // The ID taken here is the only link to the ProveedoresCon listing, which exposes
            // lowercase id and nombre fields instead of the code.
            int id = inicio.GetProperty("ID").GetInt32();

            Assert.Contains((await Api.Get("api/ProveedoresCon")).EnumerateArray(),
                p => p.GetProperty("id").GetInt32() == id && p.GetProperty("nombre").GetString() == nombre);

            // The search is by name, page 1; since the name carries a unique suffix, exactly one
            // row is expected.
            var encontrado = (await Api.Post("api/SelectProv", new { parametro = nombre, pagina = 1 })).EnumerateArray().Single();
            Assert.Equal(proveedor, encontrado.GetProperty("Proveedor").GetString());
            Assert.Equal("30 dias", encontrado.GetProperty("Condiciones").GetString());
            // The count route, given the code, must agree with the search and report one match.
            Assert.Equal(1, (await Api.Get("api/NregistrosProv?Parametro=" + proveedor)).GetInt32());
        }

        [Fact]
        public async Task RetiredProviderLeavesTheSearchAndTheCount()
        {
            string proveedor = Api.Unique("PRB");
            await Crear(proveedor, "Cementos del Sur");
            // Confirms the provider is searchable before it is retired, so the empty result later
            // is caused by BorrarProv and not by a failed insert.
            Assert.Single((await Api.Post("api/SelectProv", new { parametro = proveedor, pagina = 1 })).EnumerateArray());

            // Retiring goes through a GET that takes the provider code; after it, both the search
            // and the count must drop to zero.
            await Api.Get("api/BorrarProv?Proveedor=" + proveedor);

            Assert.Empty((await Api.Post("api/SelectProv", new { parametro = proveedor, pagina = 1 })).EnumerateArray());
            Assert.Equal(0, (await Api.Get("api/NregistrosProv?Parametro=" + proveedor)).GetInt32());
        }
    }
}
