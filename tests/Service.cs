/*
 * Test fixture that recreates the database from schema.sql plus one user row, starts ZenleVik.exe
 * under mono, polls a health endpoint until it answers, then logs in and keeps the returned token
 * as the bearer header on the shared HttpClient. Get and Post call paths relative to Url, assert
 * status 200 and parse the body as JSON. The Sql helpers open a new Npgsql connection for each
 * call. Dispose kills the process and the client.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Dapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;

namespace ZenleVik.Tests
{
    /// <summary>
    /// Loads the schema into the service's database, starts the service with Mono and logs in as user test.
    /// </summary>
    public class Service : IDisposable
    {
        public const string Url = "http://localhost:8080/ZenleVik/";
        /// <summary>
        /// Read once, from the add element named Torrinix in the config file beside the test
        /// binaries; First throws if no such element exists.
        /// </summary>
        private static readonly string ConnectionString = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "ZenleVik.exe.config"))
            .Descendants("add").First(a => (string)a.Attribute("name") == "Torrinix").Attribute("connectionString").Value;
        private readonly Process _process;
        public readonly HttpClient Http = new HttpClient();

        public Service()
        {
            Sql(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")) + "insert into us values ('test', 'pw', 'Test', 1);");
            _process = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppContext.BaseDirectory, "ZenleVik.exe")) { UseShellExecute = false });
            // Polls at most 100 times with a 300 ms pause, about 30 seconds in all; if the service
            // never answers, the loop still ends and the login below fails its status assertion.
            for (var i = 0; i < 100 && !Up(); i++)
            {
                Thread.Sleep(300);
            }
            Http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)Get("getUserMobile?user=test&password=pw")["token"]);
        }

        private bool Up()
        {
            try
            {
                // A refused connection surfaces through Result as an AggregateException and counts
                // as not up, just as a non-success status does.
                return Http.GetAsync(Url + "health").Result.IsSuccessStatusCode;
            }
            catch (AggregateException)
            {
                return false;
            }
        }

        public JToken Get(string path) => Read(Http.GetAsync(Url + path).Result);

        public JToken Post(string path, object body) =>
            Read(Http.PostAsync(Url + path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")).Result);

        private static JToken Read(HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Throws if the body is not valid JSON.
            return JToken.Parse(response.Content.ReadAsStringAsync().Result);
        }

        public static T Sql<T>(string sql, object param = null)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                // Returns the first column of the first row; for a script with no result set, such
                // as the schema load, the value is ignored.
                return connection.ExecuteScalar<T>(sql, param);
            }
        }

        public static void Sql(string sql) => Sql<object>(sql);

        /// <summary>
        /// Stock in hand of a ref in a bin (null = the dock), on a pallet (null = loose).
        /// </summary>
        public static decimal Stock(string @ref, int armazem, string alvstamp, string identificacao = null) => Sql<decimal>(
            "select coalesce(sum(qtt), 0) from sl where ref = @ref and armazem = @armazem and coalesce(alvstamp, '') = @alvstamp and coalesce(identificacao, '') = @identificacao",
            new { @ref, armazem, alvstamp = alvstamp ?? "", identificacao = identificacao ?? "" });

        public static int Estado(string bostamp) => Sql<int>("select estado from bo where bostamp = @bostamp", new { bostamp });

        public void Dispose()
        {
            // Stops the mono process started in the constructor.
            _process.Kill();
            Http.Dispose();
        }
    }
}
