// Stands in for the cloud service that the app signs in to and uploads to: the token endpoint and the
// sign-in page, the user's organisations and permissions, data plan activation (billing answers
// unpaid), readout and configuration upload, firmware versions and images. Readouts and
// configurations are kept under its data folder.

using System.IO.Compression;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace CloudServer
{
    public sealed class CloudService : IAsyncDisposable
    {
        /// <summary>
        /// The address that the app's sign-in popup waits for; the sign-in page sends the account there.
        /// </summary>
        public const string AppRedirectAddress = "https://redirect.example/";

        private readonly WebApplication _app;

        public string Url { get; }
        public string DataFolder { get; }
        public string ReadoutFolder => Path.Combine(DataFolder, "readouts");
        public string ConfigurationFolder => Path.Combine(DataFolder, "configurations");
        public CloudAccount Account { get; } = new CloudAccount();
        public FirmwareStore Firmware { get; }

        private CloudService(string url, string dataFolder)
        {
            Url = url.EndsWith("/") ? url : url + "/";
            DataFolder = dataFolder;
            Firmware = new FirmwareStore(Path.Combine(dataFolder, "firmware"));

            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls(Url);
            builder.Logging.ClearProviders();
            _app = builder.Build();
            MapRoutes();
        }

        /// <summary>
        /// Starts the stand-in at url (e.g. http://127.0.0.1:5080/), keeping its data under dataFolder.
        /// </summary>
        public static async Task<CloudService> StartAsync(string url, string dataFolder)
        {
            var service = new CloudService(url, dataFolder);
            await service._app.StartAsync();
            return service;
        }

        public Task WaitForShutdownAsync()
        {
            return _app.WaitForShutdownAsync();
        }

        public async ValueTask DisposeAsync()
        {
            await _app.StopAsync();
            await _app.DisposeAsync();
        }

        private void MapRoutes()
        {
            // The app probes the server's root to tell whether it is reachable.
            _app.MapMethods("/", new[] { "GET", "HEAD" }, () => Results.Text("cloud stand-in"));

            _app.MapPost("/oauth/token", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                if (form["grant_type"] != "password" || !Account.Accepts(form["username"], form["password"]))
                {
                    return Error(StatusCodes.Status401Unauthorized, "invalid_grant", "Bad credentials");
                }

                return Results.Json(new Dictionary<string, object>
                {
                    ["access_token"] = Account.IssueToken(Account.CurrentOrganisation),
                    ["user_id"] = CloudAccount.UserId,
                    ["passkey"] = CloudAccount.PassKey
                });
            });

            // The sign-in page signs the one account in at once and sends its fields to the app.
            _app.MapGet("/hc/{platform}", (string platform) =>
            {
                var organisation = Account.CurrentOrganisation;
                var fields = new Dictionary<string, string>
                {
                    ["userId"] = CloudAccount.Uuid.ToString(),
                    ["firstName"] = CloudAccount.FirstName,
                    ["lastName"] = CloudAccount.LastName,
                    ["org"] = organisation.Name,
                    ["access_token"] = Account.IssueToken(organisation),
                    ["orgUUID"] = organisation.Uuid.ToString(),
                    ["techSupportUser"] = "false"
                };
                return Results.Redirect(AppRedirectAddress + "?" + string.Join("&", fields.Select(f => f.Key + "=" + Uri.EscapeDataString(f.Value))));
            });

            _app.MapGet("/v1/user/organisations", (HttpRequest request) =>
                Authorized(request, _ => Results.Json(Account.Organisations.Select(ToJson).ToList())));

            _app.MapGet("/v1/user/organisation/{uuid}", (HttpRequest request, Guid uuid) => Authorized(request, _ =>
            {
                var organisation = Account.Find(uuid);
                return organisation == null ? Error(StatusCodes.Status404NotFound, "NOT-FOUND", "Organisation not found") : Results.Json(ToJson(organisation));
            }));

            _app.MapPost("/v1/user/switch-organisation", (HttpRequest request, JsonObject body) => Authorized(request, current =>
            {
                var next = Guid.TryParse((string)body["new_organisation"], out var uuid) ? Account.Find(uuid) : null;
                if (next == null || (string)body["current_organisation"] != current.Uuid.ToString())
                {
                    return Error(StatusCodes.Status400BadRequest, "VAL-001", "Organisation not found");
                }

                return Results.Json(new Dictionary<string, string> { ["token"] = Account.IssueToken(next) });
            }));

            _app.MapGet("/v1/user/permissions", (HttpRequest request) =>
                Authorized(request, _ => Results.Json(new Dictionary<string, object> { ["permissions"] = new[] { "configure_loggers", "upload_data", "activate_data_plans" } })));

            // Billing: a data plan is unpaid unless a test has marked it paid.
            _app.MapPost("/v1/logger/activate", (HttpRequest request, JsonObject body) => Authorized(request, organisation =>
            {
                var serialNumber = (string)body["serial_number"];
                var plan = Account.Activate(organisation, serialNumber);
                if (plan == null)
                {
                    return Error(StatusCodes.Status402PaymentRequired, "PAY-001", "The data plan has not been paid.");
                }

                return Results.Json(new Dictionary<string, object> { ["success"] = true, ["subscribedDataPlanInfo"] = ToJson(plan) });
            }));

            _app.MapPost("/v1/readouts/{serial}", (HttpRequest request, string serial) => Authorized(request, async _ =>
            {
                var json = await ReadBody(request);
                JsonNode readout;
                try
                {
                    readout = JsonNode.Parse(json);
                }
                catch (JsonException)
                {
                    return Error(StatusCodes.Status400BadRequest, "VAL-002", "The readout is not JSON");
                }

                var file = Keep(Path.Combine(ReadoutFolder, serial), json);
                return Results.Json(new Dictionary<string, object> { ["serial_number"] = serial, ["file"] = Path.GetFileName(file), ["channels"] = readout?["channels"]?.AsArray().Count ?? 0 }, statusCode: StatusCodes.Status201Created);
            }));

            _app.MapPost("/v1/readouts/{serial}/range", (HttpRequest request, string serial, JsonObject body) => Authorized(request, _ => Results.Json(Range(serial, (string)body["configuration_date"]))));

            _app.MapPost("/v1/configurations/user/{userId}", (HttpRequest request, long userId, JsonObject body) => Authorized(request, organisation =>
            {
                var serialNumber = ((string)body["serial_number"])?.Split('-')[0];
                if (serialNumber == null || !organisation.Devices.ContainsKey(serialNumber))
                {
                    return Error(StatusCodes.Status404NotFound, "DBM-026", "Logger not found");
                }

                Keep(Path.Combine(ConfigurationFolder, serialNumber), body.ToJsonString());
                return Results.NoContent();
            }));

            _app.MapPut("/v1/loggers", (HttpRequest request, JsonObject body) => Authorized(request, organisation =>
            {
                organisation.Devices.TryAdd((string)body["serial_number"], null);
                return Results.Ok(new Dictionary<string, object> { ["serial_number"] = (string)body["serial_number"] });
            }));

            _app.MapGet("/v1/firmware/versions", (HttpRequest request, string loggers, bool all) =>
                HasBearer(request) ? Results.Json(Firmware.Versions(loggers.Split(',', StringSplitOptions.RemoveEmptyEntries), all)) : Error(StatusCodes.Status401Unauthorized, "unauthorized", "No token"));

            _app.MapGet("/v1/firmware/{uuid}", (HttpRequest request, Guid uuid) =>
            {
                if (!HasBearer(request))
                {
                    return Error(StatusCodes.Status401Unauthorized, "unauthorized", "No token");
                }

                var image = Firmware.Find(uuid);
                return image == null ? Error(StatusCodes.Status404NotFound, "NOT-FOUND", "Firmware not found") : Results.File(File.ReadAllBytes(image.Path), "application/octet-stream");
            });
        }

        #region Requests

        private static string BearerOf(HttpRequest request)
        {
            var header = request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
        }

        private static bool HasBearer(HttpRequest request)
        {
            return !string.IsNullOrEmpty(BearerOf(request));
        }

        /// <summary>
        /// Answers only a token that this account issued, with the organisation it was issued for.
        /// </summary>
        private IResult Authorized(HttpRequest request, Func<CloudAccount.Organisation, IResult> answer)
        {
            var organisation = Account.OrganisationOf(BearerOf(request));
            return organisation == null ? Error(StatusCodes.Status401Unauthorized, "invalid_token", "Invalid access token") : answer(organisation);
        }

        private async Task<IResult> Authorized(HttpRequest request, Func<CloudAccount.Organisation, Task<IResult>> answer)
        {
            var organisation = Account.OrganisationOf(BearerOf(request));
            return organisation == null ? Error(StatusCodes.Status401Unauthorized, "invalid_token", "Invalid access token") : await answer(organisation);
        }

        private static IResult Error(int status, string error, string message)
        {
            return Results.Json(new Dictionary<string, string> { ["error"] = error, ["message"] = message, ["error_description"] = message }, statusCode: status);
        }

        /// <summary>
        /// The body as text, unzipped when it comes gzip-encoded.
        /// </summary>
        private static async Task<string> ReadBody(HttpRequest request)
        {
            var body = request.Headers.ContentEncoding.ToString().Contains("gzip", StringComparison.OrdinalIgnoreCase)
                ? new GZipStream(request.Body, CompressionMode.Decompress)
                : request.Body;
            using var reader = new StreamReader(body);
            return await reader.ReadToEndAsync();
        }

        #endregion Requests

        #region Kept data

        private static string Keep(string folder, string json)
        {
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, $"{DateTime.UtcNow:yyyyMMddTHHmmssfff}-{Guid.NewGuid():N}.json");
            File.WriteAllText(file, json);
            return file;
        }

        /// <summary>
        /// The first and last reading times of the readouts kept for the logger under its
        /// configuration date; a new logger when none are kept.
        /// </summary>
        private Dictionary<string, object> Range(string serial, string configurationDate)
        {
            var folder = Path.Combine(ReadoutFolder, serial);
            var times = new List<DateTime>();
            var kept = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json") : Array.Empty<string>();
            foreach (var file in kept)
            {
                var channels = JsonNode.Parse(File.ReadAllText(file))?["channels"]?.AsArray() ?? new JsonArray();
                foreach (var channel in channels.Where(c => (string)c?["configuration_date"] == configurationDate))
                {
                    foreach (var reading in channel["sensor_data"]?.AsArray() ?? new JsonArray())
                    {
                        if (DateTime.TryParse((string)reading?["datetime"], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var time))
                        {
                            times.Add(time);
                        }
                    }
                }
            }

            return new Dictionary<string, object>
            {
                ["new_logger"] = times.Count == 0,
                ["data_min_date"] = times.Count == 0 ? null : times.Min().ToString("yyyy-MM-ddTHH:mm:ss"),
                ["data_max_date"] = times.Count == 0 ? null : times.Max().ToString("yyyy-MM-ddTHH:mm:ss")
            };
        }

        private static Dictionary<string, object> ToJson(CloudAccount.Organisation organisation)
        {
            return new Dictionary<string, object>
            {
                ["UUID"] = organisation.Uuid,
                ["name"] = organisation.Name,
                ["gatewayToken"] = organisation.GatewayToken,
                ["passKey"] = organisation.PassKey,
                ["allowPurchaseFromHC"] = false,
                ["devices"] = organisation.Devices.Select(d => new Dictionary<string, object>
                {
                    ["serialNumber"] = d.Key,
                    ["dataPlan"] = d.Value == null ? null : ToJson(d.Value)
                }).ToList()
            };
        }

        private static Dictionary<string, object> ToJson(CloudAccount.DataPlan plan)
        {
            return new Dictionary<string, object>
            {
                ["dataPlanUuid"] = plan.Uuid,
                ["renewalPaid"] = true,
                ["productCode"] = plan.ProductCode,
                ["planStartDateMillis"] = plan.PlanStartDateMillis,
                ["planEndDateMillis"] = plan.PlanEndDateMillis,
                ["status"] = "ACTIVE"
            };
        }

        #endregion Kept data
    }
}
