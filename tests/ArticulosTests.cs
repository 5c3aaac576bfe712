using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace calnenix.Tests
{
    public class ArticulosTests
    {
        // Creates an article through api/InsertArt and finds its ID through the search.
        static async Task<int> Crear(string articulo, string descripcion)
        {
            await Api.Post("api/InsertArt", new
            {
                Articulo = articulo, Descripcion1 = descripcion, MonedaPrecio = "MXN", MonedaCosto = "USD",
                Categoria = "Plomeria", Impuesto1 = 16, Unidad = "pza", Proveedor = "PR01", Precio2 = 12345.67
            });
            var encontrados = await Api.Post("api/SelectARt", new { parametro = articulo, pagina = 1 });
            return encontrados.EnumerateArray().Single().GetProperty("ID").GetInt32();
        }

        static async Task<JsonElement> PorId(int id)
        {
            return (await Api.Get("api/BusquedaID?id=" + id)).EnumerateArray().Single();
        }

        [Fact]
        public async Task CreatedArticleIsReadBackByIdAndInTheFirstList()
        {
            string articulo = Api.Unique("PVC");
            int id = await Crear(articulo, "Tubo PVC 2 pulgadas");

            var leido = await PorId(id);
            Assert.Equal(articulo, leido.GetProperty("Articulo").GetString());
            Assert.Equal("Tubo PVC 2 pulgadas", leido.GetProperty("Descripcion1").GetString());
            Assert.Equal("USD", leido.GetProperty("MonedaCosto").GetString());
            Assert.Equal("16", leido.GetProperty("Impuesto1").GetString());
            Assert.Equal("pza", leido.GetProperty("Unidad").GetString());
            Assert.Equal("12345.67", leido.GetProperty("Precio2").GetString());
            Assert.Equal("Alta", leido.GetProperty("Estatus").GetString());
            Assert.NotEqual("", leido.GetProperty("Alta").GetString());

            var lista = await Api.Get("api/inicioselect");
            Assert.Contains(lista.EnumerateArray(), a => a.GetProperty("ID").GetInt32() == id && a.GetProperty("Articulo").GetString() == articulo);
        }

        [Theory]
        [InlineData("api/InsertArt")]
        [InlineData("api/cambiart")]
        [InlineData("api/InsertProv")]
        [InlineData("api/SelectARt")]
        [InlineData("api/insumos")]
        [InlineData("api/IS_SElectRequisPG")]
        [InlineData("api/COmpraSelect")]
        [InlineData("api/InsertObraNueva")]
        [InlineData("api/Recepcion_insert")]
        [InlineData("api/RecepcionInsert")]
        [InlineData("api/InsertCompranueva")]
        [InlineData("api/InsertaDetalleDecompra")]
        [InlineData("api/REQUISISIONINSERT")]
        [InlineData("api/REQUISISIONINSERTD")]
        [InlineData("api/InsertDataBiis")]
        [InlineData("api/selevObra")]
        [InlineData("api/Insert_RecepcionDatos")]
        [InlineData("api/Busqalmacen")]
        [InlineData("api/SelectProv")]
        [InlineData("api/Movimientos_Almacen")]
        [InlineData("api/PreciosInsumos")]
        public async Task EmptyBodyIsRefused(string ruta)
        {
            HttpResponseMessage response = await Api.Http.PostAsync(ruta, new StringContent("", Encoding.UTF8, "application/json"));
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Equal("\"Error:\"", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task RetiredArticleLeavesTheListTheSearchAndTheCount()
        {
            string articulo = Api.Unique("BAJA");
            int id = await Crear(articulo, "Codo galvanizado");
            Assert.Equal(1, (await Api.Get("api/Nregistros?Parametro=" + articulo)).GetInt32());

            await Api.Get("api/BorrarArt?articulo=" + articulo);

            Assert.DoesNotContain((await Api.Get("api/inicioselect")).EnumerateArray(), a => a.GetProperty("ID").GetInt32() == id);
            Assert.Empty((await Api.Post("api/SelectARt", new { parametro = articulo, pagina = 1 })).EnumerateArray());
            Assert.Equal(0, (await Api.Get("api/Nregistros?Parametro=" + articulo)).GetInt32());
        }

        [Fact]
        public async Task ArticleIsChangedThroughBothRoutes()
        {
            int id = await Crear(Api.Unique("CAMBIO"), "Valvula");

            await Api.Post("api/cambiart", new { id, descripcion1 = "Valvula de bola", unidad = "jgo", precio = 30.5, categoria = "Hidraulica" });
            var cambiado = await PorId(id);
            Assert.Equal("Valvula de bola", cambiado.GetProperty("Descripcion1").GetString());
            Assert.Equal("jgo", cambiado.GetProperty("Unidad").GetString());
            Assert.Equal("30.5", cambiado.GetProperty("Precio2").GetString());
            Assert.Equal("Hidraulica", cambiado.GetProperty("Categoria").GetString());
            Assert.NotEqual("", cambiado.GetProperty("ultimoCambio").GetString());

            await Api.Get($"api/ModificacionRegistros?id={id}&descripcion1=Valvula check&unidad=pza&precio=41.75&categoria=Riego");
            cambiado = await PorId(id);
            Assert.Equal("Valvula check", cambiado.GetProperty("Descripcion1").GetString());
            Assert.Equal("pza", cambiado.GetProperty("Unidad").GetString());
            Assert.Equal("41.75", cambiado.GetProperty("Precio2").GetString());
            Assert.Equal("Riego", cambiado.GetProperty("Categoria").GetString());
        }

        [Fact]
        public async Task SearchPagesByFifteenAndCountsEveryMatch()
        {
            string marca = Api.Unique("PAG");
            var creados = new List<string>();
            for (int i = 0; i < 16; i++)
            {
                creados.Add($"{marca}-{i:00}");
                await Api.Post("api/InsertArt", new { Articulo = creados[i], Descripcion1 = "Cable" });
            }
            try
            {
                var pagina1 = (await Api.Post("api/SelectARt", new { parametro = marca, pagina = 1 })).EnumerateArray().ToList();
                var pagina2 = (await Api.Post("api/SelectARt", new { parametro = marca, pagina = 2 })).EnumerateArray().ToList();
                Assert.Equal(15, pagina1.Count);
                Assert.Single(pagina2);
                Assert.Equal(creados.OrderBy(a => a), pagina1.Concat(pagina2).Select(a => a.GetProperty("Articulo").GetString()).OrderBy(a => a));
                Assert.Equal(16, (await Api.Get("api/Nregistros?Parametro=" + marca.ToLowerInvariant())).GetInt32());
            }
            finally
            {
                // Retired, they leave room in api/inicioselect's first fifteen for the other tests.
                foreach (string articulo in creados)
                    await Api.Get("api/BorrarArt?articulo=" + articulo);
            }
        }
    }
}
