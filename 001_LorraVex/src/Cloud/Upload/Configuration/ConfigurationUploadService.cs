/*
 * Uploads a device configuration to the cloud and registers the device when the backend asks for
 * it. The public UploadConfiguration POSTs the configuration. If it gets a 404, or a
 * ServerErrorException with status 500, and the error body carries the checked error code, it
 * registers the device with a PUT through RegisterDevice. When registration reports LoggedIn, the
 * upload is retried once through the private overload, which never registers again. RegisterDevice
 * turns every outcome into a CloudResult instead of throwing.
 */
using Newtonsoft.Json;
using LorraVex.Cloud.Extensions;
using LorraVex.Cloud.Services;
using LorraVex.Logs;
using LorraVex.Platform.Network;
using LorraVex.Utilities;
using PubSub;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace LorraVex.Cloud.Upload.Configuration
{
    public class ConfigurationUploadService : IConfigurationUploadService
    {
        private readonly IWebService _webService;
        private readonly ILogger _logger;

        public ConfigurationUploadService(IWebService webService, ILogger logger)
        {
            _webService = webService;
            _logger = logger;
        }

        #region private methods
        
        /// <summary>
        /// Registration happens only when the body parses as ConfigError and its error code equals
        /// the one checked; any other body is ignored.
        /// </summary>
        private async Task RegisterDeviceWithBackEnd(ConfigurationPostRequest configuration, string modelNumber, IAccountService accountService, string content)
        {
            if (JsonExtensions.TryDeserializeObject(content, out ConfigError validation) && validation?.Error == "DBM-026")
            {
                await PutLoggerDetails(configuration, modelNumber, accountService);
            }
        }

        private async Task<WebServiceResponse<ConfigSuccess>> UploadConfiguration(ConfigurationPostRequest configuration, IAccountService accountService)
        {
            var url = accountService.Urls["UPLOAD_CONFIGURATION"];
            // The user id is appended with no separator, so the configured URL must already end
            // with one.
            url += accountService.Account.UserId;

            // Null properties are left out of the JSON, whereas RegisterDevice serializes with
            // default settings.
            var json = JsonConvert.SerializeObject(configuration, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

            _logger.Verbose("ConfigurationUploadService.UploadConfiguration: URL : " + url);
            _logger.Verbose("ConfigurationUploadService.UploadConfiguration: JSON : " + json);

            var response = await _webService.Receive<ConfigSuccess>(
                url,
                RequestMethod.POST,
                "application/json",
                json,
                new Dictionary<string, string>()
                {
                    { "Bearer", accountService.Account.AuthToken }
                });

            _logger.Information($"Configuration Upload result {configuration.serial_number}: {response.Status}");

            return response;
        }

        /// <summary>
        /// Calls the two-argument UploadConfiguration, so a second failure cannot trigger another
        /// registration.
        /// </summary>
        private async Task PutLoggerDetails(ConfigurationPostRequest configuration, string modelNumber, IAccountService accountService)
        {
            var putCloudResult = await RegisterDevice(configuration.serial_number, modelNumber, configuration.firmware_version, accountService);
            if (putCloudResult.Result == CloudConnectionStatus.LoggedIn)
            {
                await UploadConfiguration(configuration, accountService);
            }
        }

        #endregion private methods

        #region Public Methods

        /// <summary>
        /// This method uploads configuration to the cloud.
        /// </summary>
        public async Task UploadConfiguration(ConfigurationPostRequest configuration, string modelNumber, IAccountService accountService)
        {
            try
            {
                var response = await UploadConfiguration(configuration, accountService);

                // A 404 returns right after the registration attempt, without the failure log
                // below, whatever the registration outcome.
                if (response.Status == HttpStatusCode.NotFound)
                {
                    await RegisterDeviceWithBackEnd(configuration, modelNumber, accountService, response.Content);
                    return;
                }

                _logger.Information($"Configuration Upload result {configuration.serial_number}: {response.Status}");

                if (response.Status == HttpStatusCode.NoContent)
                {
                    // This is actually the status we see when our upload request is successfull
                    return;
                }

            }
            catch (ServerErrorException ex)
            {
                // Only status 500 leads to registration. Other ServerErrorException codes just
                // fall through to the failure log, and other exception types propagate to the
                // caller.
                if (ex.StatusCode == HttpStatusCode.InternalServerError)
                {
                    _logger.Information($"Upload Configuration API Exception {configuration.serial_number}: {ex.StatusCode}");
                    await RegisterDeviceWithBackEnd(configuration, modelNumber, accountService, ex.Content);
                }
            }

            // Reached for any status other than 404 and 204, and after the registration attempt
            // for a 500.
            _logger.Error("Failed to upload configuration for device: " + configuration.serial_number);
        }

        /// <summary>
        /// Returns LoggedIn or another status mapped from the HTTP response. A ServerErrorException
        /// becomes ServerError, with the parsed ServiceError when the body deserializes. Any other
        /// exception, such as short.Parse failing on a non-numeric model number, becomes Unknown.
        /// </summary>
        public async Task<CloudResult> RegisterDevice(string serialNumber, string modelNumber, string firmwareVersion, IAccountService accountService)
        {
            CloudResult cloudResult;
            var account = accountService.Account;

            try
            {
                var url = accountService.Urls["PUT_CONFIGURATION"];

                var put = new PutLoggerRequest
                {
                    firmware_version = firmwareVersion,
                    hardware_version = "1.0",
                    is_active = true,
                    is_internal = true,
                    memory = 0,
                    needs_host_ip_change = true,
                    needs_relaunch = 0,
                    product_code = UtilityMethods.ModelNameFromNumber(short.Parse(modelNumber)),
                    serial_number = serialNumber
                };

                var json = JsonConvert.SerializeObject(put);

                _logger.Debug("ConfigurationUploadService.RegisterDevice: " + url);
                _logger.Debug("ConfigurationUploadService.RegisterDevice: post json: " + json);

                var result = await _webService.Receive<object>(
                    url,
                    RequestMethod.PUT,
                    "application/json",
                    json,
                    new Dictionary<string, string>()
                    {
                        { "Bearer", account.AuthToken }
                    });

                _logger.Information($"ConfigurationUploadService.RegisterDevice: API response: {result?.Status}");

                // The cloud type is chosen by IsNghlEnvironment; the same choice is repeated in
                // each catch below.
                cloudResult = new CloudResult(result.Status.ToCloudConnectionStatus(), 
                    NorsaFen.Current.IsNghlEnvironment() ? CloudType.NGHLHOBOlink : CloudType.HOBOlink, string.Empty, null);
            }
            catch (ServerErrorException exception)
            {
                _logger.Error($"ConfigurationUploadService.RegisterDevice: ServerErrorException occured while registering device {serialNumber}. Exception {exception.Message} with stacktrace {exception.StackTrace}");

                if (!string.IsNullOrWhiteSpace(exception.Content))
                {
                    var succeeded = JsonExtensions.TryDeserializeObject(exception.Content, out ServiceError responseError);

                    cloudResult = new CloudResult(CloudConnectionStatus.ServerError, 
                        NorsaFen.Current.IsNghlEnvironment() ? CloudType.NGHLHOBOlink : CloudType.HOBOlink, exception.Message, succeeded ? responseError : null);
                }
                else
                {
                    cloudResult = new CloudResult(CloudConnectionStatus.ServerError , 
                        NorsaFen.Current.IsNghlEnvironment() ? CloudType.NGHLHOBOlink : CloudType.HOBOlink, string.Empty, null);
                }
            }
            catch (Exception ex)
            {
                cloudResult = new CloudResult(CloudConnectionStatus.Unknown, 
                    NorsaFen.Current.IsNghlEnvironment() ? CloudType.NGHLHOBOlink : CloudType.HOBOlink, string.Empty, null);
                _logger.Error("ConfigurationUploadService.RegisterDevice: Failed to register logger details with serial number " + serialNumber);
                _logger.Verbose(ex.ToString());
            }

            return cloudResult;
        }

        #endregion Public Methods

        #region private classes

        /// <summary>
        /// Maps the "uuid" field of a successful upload response.
        /// </summary>
        private sealed class ConfigSuccess
        {
            [JsonProperty("uuid")]
            public string UUID { get; set; }
        }

        /// <summary>
        /// Only Error is read, to decide whether to register the device.
        /// </summary>
        private sealed class ConfigError
        {
            [JsonProperty("error")]
            public string Error { get; set; }

            [JsonProperty("message")]
            public string Message { get; set; }

            [JsonProperty("error_description")]
            public string ErrorDescription { get; set; }
        }
        #endregion private classes
    }
}
