using System.Net;
using LorraVex.Logs;
using LorraVex.Platform.Network;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Cloud upload: the SDK's web service posts JSON to the account's server and turns the
    /// server's answers into results or errors (against a local fake server).
    /// </summary>
    public class CloudUploadTests
    {
        public class Accepted
        {
            public int Id { get; set; }
        }

        [Fact]
        public async Task PostSendsBodyAndTokenAndReadsTheReply()
        {
            using var cloud = new FakeCloud((request, body) => (200, "{\"Id\":7}"));
            var web = new WebService(NullLogger.Create<ILogger>());

            var response = await web.Receive<Accepted>(cloud.Url + "upload", RequestMethod.POST, "application/json", "{\"sn\":\"123\"}",
                new Dictionary<string, string> { { "Bearer", "token-1" } });

            Assert.Equal(HttpStatusCode.OK, response.Status);
            Assert.Equal(7, response.ParsedObject.Id);
            var request = Assert.Single(cloud.Requests);
            Assert.Equal(("POST", "/upload", "Bearer token-1", "{\"sn\":\"123\"}"), request);
        }

        [Fact]
        public async Task ServerErrorThrowsWithTheServersTextAndRefusalReturnsItsReason()
        {
            using var cloud = new FakeCloud((request, body) => request.Url.AbsolutePath == "/busy" ? (503, "try later") : (401, "expired"));
            var web = new WebService(NullLogger.Create<ILogger>());

            var error = await Assert.ThrowsAsync<ServerErrorException>(() =>
                web.Receive<Accepted>(cloud.Url + "busy", RequestMethod.PUT, "application/json", "{}"));
            Assert.Equal(HttpStatusCode.ServiceUnavailable, error.StatusCode);
            Assert.Equal("try later", error.Content);

            var refused = await web.Receive<Accepted>(cloud.Url + "upload", RequestMethod.POST, "application/json", "{}");
            Assert.Equal(HttpStatusCode.Unauthorized, refused.Status);
            Assert.Equal("expired", refused.Content);
            Assert.Null(refused.ParsedObject);
        }
    }
}
