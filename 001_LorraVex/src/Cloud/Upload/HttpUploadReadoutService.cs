/*
 * Builds readout requests from the account service's Urls table and the signed-in account's token,
 * and sends them through IWebService. Upload serializes the request, gzips it with Compress unless
 * told not to, and posts it to the readout URL of the logger. GetDateRangeForDataUpload posts a
 * serial number and a configuration date, and reads the reply as a MinMaxPostResponse. Both
 * methods turn a ServerErrorException into its status code and an HttpRequestException into 503,
 * so the caller gets a number back for those failures. The account service needs Urls set and
 * Account non-null before either method is called.
 */
using Newtonsoft.Json;
using LorraVex.Cloud.Services;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.Network;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace LorraVex.Cloud.Upload
{
    /// <summary>
    /// Posts readouts to the cloud and asks it which readings of a logger it already holds. The
    /// results carry the HTTP status code, so callers decide on retries and token refreshes.
    /// </summary>
    public class HttpUploadReadoutService : IHttpUploadReadoutService
    {
        private readonly IWebService _webService;
        private readonly ILogger _logger;

        public HttpUploadReadoutService(IWebService webService, ILogger logger)
        {
            _webService = webService;
            _logger = logger;
        }

        /// <summary>
        /// Posts the readout as JSON, gzip-compressed unless shouldCompress is false. Item1 is true
        /// for a 2xx reply; Item2 is the status code, also for server errors, and 503 when the
        /// server could not be reached.
        /// </summary>
        public async Task<Tuple<bool, int>> Upload(ReadoutUploadPostRequest request, IAccountService accountService, bool shouldCompress = true)
        {
            // UPLOAD_READOUT holds "{0}" for the logger, so logger id 42 gives
            // ".../v1/readouts/42".
            var url = string.Format(accountService.Urls[Definitions.UPLOAD_READOUT], request.LoggerId);
            // NullValueHandling.Ignore leaves null properties out of the JSON instead of sending
            // them as null.
            var json = JsonConvert.SerializeObject(request, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

            HttpContent content;
            if (shouldCompress)
            {
                // The compressed body is raw bytes, so the JSON content type and the gzip encoding
                // are set by hand; StringContent in the other branch sets the type itself.
                content = new ByteArrayContent(Compress(json));
                content.Headers.ContentType = new MediaTypeHeaderValue(Definitions.Content_Type_Application_Json);
                content.Headers.ContentEncoding.Add(Definitions.ContentEncodingGZip);
            }
            else
            {
                content = new StringContent(json, Encoding.UTF8, Definitions.Content_Type_Application_Json);
            }

            _logger.Verbose("HttpUploadReadoutService.Upload: URL : " + url);

            try
            {
                // The token goes in the header dictionary under the key "Bearer". It is read from
                // Account at call time, so a token replaced by RefreshToken is used on the next
                // upload.
                var response = await _webService.Receive<object>(url, RequestMethod.POST, content, new Dictionary<string, string>()
                {
                    { "Bearer", accountService.Account.AuthToken }
                });

                _logger.Information($"Readout Upload result {request.LoggerId}: {response.Status}");

                // Any 2xx counts as success: 201 gives (true, 201), while 401 gives (false, 401).
                return new Tuple<bool, int>((int)response.Status >= 200 && (int)response.Status <= 299, (int)response.Status);
            }
            catch (ServerErrorException ex)
            {
                _logger.Error($"HttpUploadReadoutService.Upload: {request.LoggerId} failed with {ex.StatusCode} {ex.Content}");
                return new Tuple<bool, int>(false, (int)ex.StatusCode);
            }
            catch (HttpRequestException ex)
            {
                _logger.Error("HttpUploadReadoutService.Upload: " + ex.Message);
                // A request that reaches no server has no status code, so it is reported as 503
                // (ServiceUnavailable), the same code a 503 reply gives.
                return new Tuple<bool, int>(false, (int)HttpStatusCode.ServiceUnavailable);
            }
        }

        /// <summary>
        /// Asks for the range of readings the server holds for the logger launched at
        /// configurationDate. Item3 is set only for a 200 reply whose body parses; otherwise it
        /// holds the defaults.
        /// </summary>
        public async Task<Tuple<bool, int, MinMaxPostResponse>> GetDateRangeForDataUpload(string configurationDate, int serialNumber, IAccountService accountService)
        {
            // The serial number fills the "{0}" of ".../v1/readouts/{0}/range" and is also sent in
            // the body.
            var url = string.Format(accountService.Urls[Definitions.DATE_RANGE_UPLOAD_READOUT], serialNumber);
            var json = JsonConvert.SerializeObject(new Dictionary<string, object>()
            {
                { "serial_number", serialNumber },
                { "configuration_date", configurationDate }
            });

            _logger.Verbose("HttpUploadReadoutService.GetDateRangeForDataUpload: URL : " + url + " JSON : " + json);

            try
            {
                var response = await _webService.Receive<object>(url, RequestMethod.POST, Definitions.Content_Type_Application_Json, json, new Dictionary<string, string>()
                {
                    { "Bearer", accountService.Account.AuthToken }
                });

                // A 200 whose body does not parse, or parses to null, falls through to the
                // defaults below.
                if (response.Status == HttpStatusCode.OK && JsonExtensions.TryDeserializeObject(response.Content, out MinMaxPostResponse range) && range != null)
                {
                    return new Tuple<bool, int, MinMaxPostResponse>(true, (int)response.Status, range);
                }

                // Any other reply, for example 204, gives false with the defaults: NewLogger true
                // and null dates.
                return new Tuple<bool, int, MinMaxPostResponse>(false, (int)response.Status, MinMaxPostResponse.GetDefaults());
            }
            catch (ServerErrorException ex)
            {
                _logger.Error($"HttpUploadReadoutService.GetDateRangeForDataUpload: {serialNumber} failed with {ex.StatusCode} {ex.Content}");
                return new Tuple<bool, int, MinMaxPostResponse>(false, (int)ex.StatusCode, MinMaxPostResponse.GetDefaults());
            }
            catch (HttpRequestException ex)
            {
                _logger.Error("HttpUploadReadoutService.GetDateRangeForDataUpload: " + ex.Message);
                return new Tuple<bool, int, MinMaxPostResponse>(false, (int)HttpStatusCode.ServiceUnavailable, MinMaxPostResponse.GetDefaults());
            }
        }

        /// <summary>
        /// Gzip of the UTF-8 text.
        /// </summary>
        private static byte[] Compress(string text)
        {
            using (var output = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray so that it writes its last block
                // and footer; ToArray still works on the MemoryStream after the gzip stream closes
                // it.
                using (var gzip = new GZipStream(output, CompressionLevel.Optimal))
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    gzip.Write(bytes, 0, bytes.Length);
                }
                return output.ToArray();
            }
        }
    }
}
