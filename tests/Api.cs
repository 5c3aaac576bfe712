using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Npgsql;
using Xunit;

// The tests share one started back end and one database: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace calnenix.Tests
{
    // Calls the started back end over HTTP as the front end does (scripts/start.sh; CALNENIX_URL moves it).
    static class Api
    {
        public static readonly HttpClient Http = new HttpClient
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("CALNENIX_URL") ?? "http://127.0.0.1:8080/")
        };

        public static async Task<JsonElement> Get(string url)
        {
            HttpResponseMessage response = await Http.GetAsync(url);
            return await Read(response);
        }

        public static async Task<JsonElement> Post(string url, object body)
        {
            HttpResponseMessage response = await Http.PostAsync(url, Json(body));
            return await Read(response);
        }

        public static StringContent Json(object body)
        {
            return new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
        }

        static async Task<JsonElement> Read(HttpResponseMessage response)
        {
            string text = await response.Content.ReadAsStringAsync();
            Assert.True(response.IsSuccessStatusCode, $"{(int)response.StatusCode} {text}");
            return JsonDocument.Parse(text).RootElement;
        }

        // A value no other test or run has used, so that searches find only what a test put in.
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        // The database, for what no endpoint inserts or shows.
        public static NpgsqlConnection Database()
        {
            var connection = new NpgsqlConnection(Environment.GetEnvironmentVariable("CALNENIX_DB")
                ?? "Host=127.0.0.1;Database=calnenix;Username=calnenix;Password=calnenix");
            connection.Open();
            return connection;
        }
    }
}
