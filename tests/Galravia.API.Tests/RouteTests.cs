/*
 * Posts JSON bodies through an in-process host to routes that name a class and a method, and
 * checks three things: body properties bind to method parameters, results and exceptions come back
 * as JSON, and unknown names answer 404.
 */
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;

namespace Galravia.API.Tests
{
    /// <summary>
    /// The class fixture builds one host that every test in the class shares, and each test builds
    /// its own client of that host.
    /// </summary>
    public class RouteTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly HttpClient client;

        public RouteTests(WebApplicationFactory<Program> factory)
        {
            client = factory.CreateClient();
        }

        /// <summary>
        /// The body is parsed as JSON whatever the status, so error answers must be JSON too, and
        /// the error tests rely on this.
        /// </summary>
        private async Task<(HttpStatusCode Status, JToken Body)> Post(string path, string json)
        {
            HttpResponseMessage response = await client.PostAsync(path, new StringContent(json, Encoding.UTF8, "application/json"));
            return (response.StatusCode, JToken.Parse(await response.Content.ReadAsStringAsync()));
        }

        [Fact]
        public async Task BindsBodyPropertiesByNameAndAnswersTheResultAsJson()
        {
            // The "length" property binds to the method's parameter by name, and the bare JSON
            // string result must be exactly eight upper-case letters or digits.
            var random = await Post("/api/Common/ClsCommon/RandomString", "{\"length\": 8}");
            Assert.Equal(HttpStatusCode.OK, random.Status);
            Assert.Equal(JTokenType.String, random.Body.Type);
            Assert.Matches("^[A-Z0-9]{8}$", (string)random.Body);

            // "a?b" holds a "?", which is expected to count as special, so the answer is a JSON
            // true.
            var special = await Post("/api/Common/ClsCommon/IsContainSpecialString", "{\"StringValue\":\"a?b\"}");
            Assert.Equal(HttpStatusCode.OK, special.Status);
            Assert.True((bool)special.Body);
        }

        [Fact]
        public async Task AnExceptionOfTheMethodAnswers500WithItsMessage()
        {
            // A length of -1 makes the method throw, and the route answers 500 with a JSON object
            // whose error field carries the exception's message.
            var answer = await Post("/api/Common/ClsCommon/RandomString", "{\"length\": -1}");
            Assert.Equal(HttpStatusCode.InternalServerError, answer.Status);
            Assert.Contains("out of the range", (string)answer.Body["error"]);
        }

        /// <summary>
        /// A wrong class name and a wrong method name each give 404 with a non-empty error text.
        /// </summary>
        [Theory]
        [InlineData("/api/Common/NoSuchClass/RandomString")]
        [InlineData("/api/Common/ClsCommon/NoSuchMethod")]
        public async Task UnknownClassOrMethodAnswers404WithAnError(string path)
        {
            var answer = await Post(path, "{}");
            Assert.Equal(HttpStatusCode.NotFound, answer.Status);
            Assert.False(string.IsNullOrEmpty((string)answer.Body["error"]));
        }
    }
}
