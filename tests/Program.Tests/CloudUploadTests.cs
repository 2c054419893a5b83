using System.Net;
using LorraVex;
using LorraVex.Cloud;
using LorraVex.Cloud.Upload;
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
        public async Task SignedInAccountUploadsAReadoutWithItsToken()
        {
            await AppStart.MainPageAsync();
            using var cloud = new FakeCloud((request, body) => request.Url.AbsolutePath.EndsWith("oauth/token")
                ? (200, "{\"access_token\":\"token-1\",\"user_id\":5,\"passkey\":1234}")
                : (201, "{}"));
            NorsaFen.Current.ChangeTelnotroEnvironmentAsync(CloudEnvironment.CustomURL, cloud.Url);
            var account = NorsaFen.Current.CloudManager.HOBOlink;

            var login = await account.Login("user@example.org", "secret");
            Assert.Equal(CloudConnectionStatus.LoggedIn, login.Result);

            var upload = await NorsaFen.Current.GetInstance<IHttpUploadReadoutService>().Upload(
                new ReadoutUploadPostRequest { LoggerId = "21000123", channels = new(), events = new() }, account, false);

            Assert.True(upload.Item1);
            var posted = Assert.Single(cloud.Requests, r => r.Path.Contains("21000123"));
            Assert.Equal(("POST", "Bearer token-1"), (posted.Method, posted.Authorization));
            Assert.Contains("\"data_source_name\":\"HOBOconnect\"", posted.Body);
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
