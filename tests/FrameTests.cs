/*
 * Sets up the shared fixture for the partial ServiceTests class and tests the service's outer
 * frame. It covers the health and teste answers, CORS headers on preflight and ordinary responses,
 * and login. The login token must be sent as a Bearer header to reach a protected operation.
 * Anonymous HttpClient instances carry no Authorization header, unlike requests made through
 * _service, which reach getBO where an anonymous client gets 401.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZenleVik.Tests
{
    public partial class ServiceTests : IClassFixture<Service>
    {
        /// <summary>
        /// xUnit builds one Service per test class. Because ServiceTests is partial, every test in
        /// all these files shares this instance and its database.
        /// </summary>
        private readonly Service _service;

        public ServiceTests(Service service)
        {
            _service = service;
        }

        [Fact]
        public void HealthTesteAndPreflightWithCorsHeaders()
        {
            Assert.True((bool)_service.Get("health"));
            Assert.Equal("ZenleVik", (string)_service.Get("teste"));
            using (var anonymous = new HttpClient())
            {
                // The OPTIONS preflight succeeds without any credentials.
                var preflight = anonymous.SendAsync(new HttpRequestMessage(HttpMethod.Options, Service.Url + "health")).Result;
                Assert.Equal(HttpStatusCode.OK, preflight.StatusCode);
                Assert.Equal("*", preflight.Headers.GetValues("Access-Control-Allow-Origin").Single());
                Assert.Contains("OPTIONS", preflight.Headers.GetValues("Access-Control-Allow-Methods").Single());
                Assert.Contains("Authorization", preflight.Headers.GetValues("Access-Control-Allow-Headers").Single());
                Assert.True(anonymous.GetAsync(Service.Url + "teste").Result.Headers.Contains("Access-Control-Allow-Origin"));
                // A preflight for a protected POST operation still gets the CORS header, so
                // browsers can send the real request with a token.
                Assert.True(anonymous.SendAsync(new HttpRequestMessage(HttpMethod.Options, Service.Url + "saveOrderRecepcao")).Result.Headers.Contains("Access-Control-Allow-Origin"));
            }
        }

        [Fact]
        public void LoginGivesTokenThatProtectedOperationsNeed()
        {
            Service.Sql("insert into us values ('login', 'secret', 'Login', 7); insert into bo (bostamp, ndos, obrano, armazem, nome) values ('AUTH1', 1, 700, 7, 'Supplier')");
            var user = _service.Get("getUserMobile?user=login&password=secret");
            Assert.Equal(7, (int)user["armazem"]);
            // A wrong password gives a JSON null body rather than an error status.
            Assert.Equal(JTokenType.Null, _service.Get("getUserMobile?user=login&password=wrong").Type);
            using (var anonymous = new HttpClient())
            {
                Assert.Equal(HttpStatusCode.Unauthorized, anonymous.GetAsync(Service.Url + "getBO?bostamp=AUTH1").Result.StatusCode);
                // The token returned by getUserMobile is what unlocks the same request that just
                // got 401.
                anonymous.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)user["token"]);
                Assert.Equal("Supplier", (string)JToken.Parse(anonymous.GetStringAsync(Service.Url + "getBO?bostamp=AUTH1").Result)["nome"]);
            }
            // An unknown bostamp gives JSON null rather than an error.
            Assert.Equal(JTokenType.Null, _service.Get("getBO?bostamp=NONE").Type);
        }
    }
}
