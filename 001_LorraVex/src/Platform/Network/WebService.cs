/*
 * Sends HTTP requests and wraps each reply in a WebServiceResponse, which holds a message, the
 * reply text or bytes, the status code and an optional result object. Each public method builds
 * and disposes its own HttpClient, applies the header pairs through AddHeaders and dispatches on
 * the RequestMethod name, handling GET, POST and PUT. IsServerError sorts the replies: 400 and 500
 * to 505 raise ServerErrorException, and the typed methods deserialize 2xx POST and PUT bodies
 * with Newtonsoft.Json. Other statuses come back as text with a null object. Failures are logged
 * at Debug and rethrown, except that the cancellable overload turns them into
 * OperationCanceledException once its token is cancelled.
 */
using System.Net;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Logs;

namespace LorraVex.Platform.Network
{
	public class WebService : IWebService
	{
		/// <summary>
		/// Receives the Debug entries for every rethrown failure and for every server error body
		/// read by ThrowServerErrorException.
		/// </summary>
		readonly ILogger _logger;

		public WebService(ILogger logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// Checks if a response code is a server error request.
		/// </summary>
		/// <param name="response"></param>
		/// <returns></returns>
		private bool IsServerError(HttpResponseMessage response)
        {        
			// Only 400 and the 500 to 505 range count, so 503 is an error here, while 401 or 404
			// is not and comes back to the caller inside a response.
			if ((response.StatusCode == HttpStatusCode.BadRequest) || (response.StatusCode >= HttpStatusCode.InternalServerError && response.StatusCode <= HttpStatusCode.HttpVersionNotSupported))
			{ 
				return true;
			}
			return false;
        }

        /// <summary>
        /// Parses the deserialized objects and throws a server exception from it.
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private async Task ThrowServerErrorException(HttpResponseMessage response)
        {
			// Reads the reply body so the exception carries it; the method always ends in a throw,
			// so callers that await it never continue past it.
			var message = await response.Content?.ReadAsStringAsync();
			_logger.Debug($"Error Message: {message}");
            throw new ServerErrorException(response.StatusCode, message);
        }

        /// <summary>
        /// Adds a key value pair to the http headers.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="keyValuePairs"></param>
        private void AddHeaders(HttpClient client, Dictionary<string,string> keyValuePairs)
        {
            // A null dictionary means no headers, and an empty one adds nothing.
            if (keyValuePairs == null) 
				return;

			foreach (KeyValuePair<string, string> keyValuePair in keyValuePairs)
				AddHeader(client, keyValuePair.Key, keyValuePair.Value);
        }

        /// <summary>
        /// Adds the key value pair to the http headers.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        private void AddHeader(HttpClient client, string key, string value)
        {
			// A pair with an empty key or an empty value is skipped without notice.
			if (String.IsNullOrEmpty(key) || String.IsNullOrEmpty(value))
				return;

			// Any default header already named by the key is removed first.
			if (client.DefaultRequestHeaders.Contains(key))
				client.DefaultRequestHeaders.Remove(key);

			// The key becomes the Authorization scheme and the value its parameter, so the pair
			// Bearer and abc sends Authorization: Bearer abc; with several pairs, each one
			// replaces the Authorization set by the one before.
			client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(key, value);
        }

        /// <summary>
        /// Sends a request message asynchronously.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestURL"></param>
        /// <param name="method"></param>
        /// <param name="contentType"></param>
        /// <param name="parameters"></param>
        /// <param name="headerKeyValuePairs"></param>
        /// <returns></returns>
		public Task<WebServiceResponse<T>> Receive<T>(string requestURL, RequestMethod method, string contentType, string parameters, Dictionary<string, string> headerKeyValuePairs = null) where T : class
		{
			// The whole exchange runs on a thread-pool thread through Task.Run, and each call has
			// its own HttpClient, so headers never carry over between calls.
			return Task.Run(async () =>
			{
				// An empty URL returns a NotAcceptable response without sending any request.
				if (string.IsNullOrEmpty(requestURL))
					return new WebServiceResponse<T>("Request Empty", "", System.Net.HttpStatusCode.NotAcceptable, default(T));

				using (var client = new HttpClient())
				{
					try
					{
                        AddHeaders(client, headerKeyValuePairs);

                        var content = "";
						HttpResponseMessage response;
                        // The method is matched by its enum name, so only GET, POST and PUT reach
                        // the network; any other value falls to default.
                        switch (method.ToString())
						{
							case "GET":
								// When parameters are given, GET sends them as a request body
								// through SendAsync, with the caller's content type.
								if (!string.IsNullOrEmpty(parameters))
								{
									var requestMessage = new HttpRequestMessage
									{
										Method = HttpMethod.Get,
										RequestUri = new Uri(requestURL),
										Content = new StringContent(parameters, System.Text.Encoding.UTF8, contentType), //CONTENT-TYPE header
									};

									var sendResponse = await client.SendAsync(requestMessage);
                                    // Server errors on GET throw with an empty message, unlike
                                    // POST and PUT, which carry the reply body.
                                    if (IsServerError(sendResponse))
                                        throw new ServerErrorException(sendResponse.StatusCode, "");

									var result = await sendResponse.Content.ReadAsStringAsync();
                                    // On success the body is deserialized into T; a non-success
                                    // status returns the raw text with a null object.
                                    if (sendResponse.IsSuccessStatusCode)
                                        return new WebServiceResponse<T>(requestURL + " Completed", result, sendResponse.StatusCode, JsonConvert.DeserializeObject<T>(result));
									else
                                        return new WebServiceResponse<T>(requestURL + " No Completed", result, sendResponse.StatusCode, default(T));
								}
								// Without parameters, the body is returned only as text and the
								// object is default(T) whatever the status.
								response = await client.GetAsync(requestURL);
								if (IsServerError(response))
									throw new ServerErrorException(response.StatusCode, "");

								content = await response.Content.ReadAsStringAsync();
								return new WebServiceResponse<T>(requestURL + " Completed", content, response.StatusCode, default(T));
							case "POST":
							case "PUT":
                                // POST and PUT both send the parameters as UTF-8 text with the
                                // caller's content type.
                                var requestContent = new StringContent(parameters, System.Text.Encoding.UTF8, contentType);
                                if (method == RequestMethod.POST)
								{     
									response = await client.PostAsync(requestURL, requestContent);
								}
								else
								{
                                     response = await client.PutAsync(requestURL, requestContent);
								}

								if (IsServerError(response))
								{
                                    // This call never returns normally, so the success check below
                                    // runs only for statuses that are not errors.
                                    await ThrowServerErrorException(response);
								}
                                      
								// Only 2xx replies are deserialized into T, using Newtonsoft's
								// default settings.
								if (response.IsSuccessStatusCode)
								{
									content = await response.Content.ReadAsStringAsync();
									return new WebServiceResponse<T>(requestURL + " Completed", content, response.StatusCode, JsonConvert.DeserializeObject<T>(content));
								}

								// Other statuses, such as 401 or 404, return their body text with
								// default(T) under the message Unsupported Method.
								var refusedReason = await response.Content.ReadAsStringAsync();
								return new WebServiceResponse<T>("Unsupported Method", refusedReason, response.StatusCode, default(T));

							default:
                                // Methods other than GET, POST and PUT get a NotAcceptable
                                // response without a request.
                                return new WebServiceResponse<T>("Unsupported Method", "", System.Net.HttpStatusCode.NotAcceptable, default(T));
						}
					}
					catch (Exception e)
					{
						// Every exception, ServerErrorException included, is logged at Debug and
						// rethrown unchanged, so the returned task faults.
						_logger.Debug("WebService: Receive " + requestURL + " failed \n " + e.ToString());
						throw;
					}
				}

			});

		}
        /// <summary>
        /// Sends a request message asynchronously.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestURL"></param>
        /// <param name="method"></param>
        /// <param name="content"></param>
        /// <param name="headerKeyValuePairs"></param>
        /// <returns></returns>
        public Task<WebServiceResponse<T>> Receive<T>(string requestURL, RequestMethod method, HttpContent content, Dictionary<string, string> headerKeyValuePairs = null) where T : class
		{
			// Sends a prepared HttpContent body instead of a string, and unlike the string
			// overload it has no empty-URL check.
			return Task.Run(async () =>
			{
    
                using (var client = new HttpClient())
				{
					try
					{
                        // TimeSpan(0, 0, 500) is 500 seconds, about 8 minutes 20 seconds; only
                        // this overload sets a timeout.
                        client.Timeout = new TimeSpan(0, 0, 500);
                        AddHeaders(client, headerKeyValuePairs);

                        string httpContent = "";
						switch (method.ToString())
						{
							case "GET":                
								// GET ignores the content argument and never deserializes the
								// body.
								var getResponse = await client.GetAsync(requestURL);
                                if (IsServerError(getResponse))
                                    throw new ServerErrorException(getResponse.StatusCode, "");
                                
                                httpContent = await getResponse.Content.ReadAsStringAsync();
								// Every non-server-error GET reply reaches this line, including 401
								// or 404, and is reported with its own status.
								return new WebServiceResponse<T>(requestURL + " Completed", httpContent, getResponse.StatusCode, default(T));
                            case "POST":
							case "PUT":
								HttpResponseMessage response;
                                if (method == RequestMethod.POST)
								{
									response = await client.PostAsync(requestURL, content);
								}
								else
								{
									response = await client.PutAsync(requestURL, content);
								}

								// A server error throws with the body, a 2xx reply is deserialized
								// into T, and anything else falls through to the text reply below.
								if (IsServerError(response))							
									await ThrowServerErrorException(response);
								else if (response.IsSuccessStatusCode)
								{
									httpContent = await response.Content.ReadAsStringAsync();
									return new WebServiceResponse<T>(requestURL + " Completed", httpContent, response.StatusCode, JsonConvert.DeserializeObject<T>(httpContent));
								}

								var refusedReason = await response.Content.ReadAsStringAsync();
								return new WebServiceResponse<T>("Unsupported Method", refusedReason, response.StatusCode, default(T));

							default:
                                return new WebServiceResponse<T>("Unsupported Method", "", System.Net.HttpStatusCode.NotAcceptable, default(T));
						}
					}
					catch (Exception e)
					{
						_logger.Debug("WebService: Receive " + requestURL + " failed \n " + e.ToString());
						throw;
					}
				}

			});
		}

        /// <summary>
        /// Sends a request message asynchronously with a cancellation token. (Used in instances where you are tasked to cancel the request in the running process)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestURL"></param>
        /// <param name="method"></param>
        /// <param name="content"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="headerKeyValuePairs"></param>
        /// <returns></returns>
        public Task<WebServiceResponse<T>> Receive<T>(string requestURL, RequestMethod method, HttpContent content, CancellationToken cancellationToken, Dictionary<string, string> headerKeyValuePairs = null) where T : class
        {
            // Follows the same flow as the HttpContent overload, with the token passed to each
            // send; no timeout is set, so HttpClient's default applies.
            return Task.Run(async () =>
            {

                using (var client = new HttpClient())
                {
                    try
                    {
                        AddHeaders(client, headerKeyValuePairs);

                        string httpContent = "";
                        switch (method.ToString())
                        {
                            case "GET":
                                var getResponse = await client.GetAsync(requestURL, cancellationToken);
                                if (IsServerError(getResponse))
                                    throw new ServerErrorException(getResponse.StatusCode, "");

                                httpContent = await getResponse.Content.ReadAsStringAsync();
                                return new WebServiceResponse<T>(requestURL + " Completed", httpContent, getResponse.StatusCode, default(T));
                            case "POST":
                            case "PUT":
                                HttpResponseMessage response;
                                if (method == RequestMethod.POST)
                                {
                                    response = await client.PostAsync(requestURL, content, cancellationToken);
                                }
                                else
                                {
                                    response = await client.PutAsync(requestURL, content, cancellationToken);
                                }

                                if (IsServerError(response))
                                    await ThrowServerErrorException(response);
                                else if (response.IsSuccessStatusCode)
                                {
                                    httpContent = await response.Content.ReadAsStringAsync();
                                    return new WebServiceResponse<T>(requestURL + " Completed", httpContent, response.StatusCode, JsonConvert.DeserializeObject<T>(httpContent));
                                }

                                var refusedReason = await response.Content.ReadAsStringAsync();
                                return new WebServiceResponse<T>("Unsupported Method", refusedReason, response.StatusCode, default(T));

                            default:
                                return new WebServiceResponse<T>("Unsupported Method", "", System.Net.HttpStatusCode.NotAcceptable, default(T));
                        }
                    }
                    catch (Exception e)
                    {
                        // Once the token is cancelled, any failure, not only a cancelled send, is
                        // replaced by a new OperationCanceledException and is not logged.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            throw new OperationCanceledException();
                        }

						_logger.Debug("WebService: Receive " + requestURL + " failed \n " + e.ToString());
						throw;
                    }
                }

            });
        }


        /// <summary>
        /// Sends a request message asynchronously and returns byte data as a response.
        /// </summary>
        /// <param name="requestURL"></param>
        /// <param name="method"></param>
        /// <param name="contentType"></param>
        /// <param name="parameters"></param>
        /// <param name="headerKeyValuePairs"></param>
        /// <returns></returns>
        public async Task<WebServiceResponse<byte[]>> ReceiveData(string requestURL, RequestMethod method, string contentType, string parameters, Dictionary<string,string> headerKeyValuePairs = null)
        {
            // Unlike the Receive overloads, this runs on the caller's context without Task.Run,
            // but it still uses its own HttpClient that is disposed at the end.
            using (var client = new HttpClient())
            {
                try
                {
                    AddHeaders(client, headerKeyValuePairs);

                    switch (method.ToString())
                    {
                        case "GET":
                            var getResponse = await client.GetAsync(requestURL);
                            if (IsServerError(getResponse))
                                throw new ServerErrorException(getResponse.StatusCode, "");

                            // The GET reply body is returned as raw bytes, with the reply's own
                            // status for any reply that is not a server error.
                            var data = await getResponse.Content.ReadAsByteArrayAsync();
                            return new WebServiceResponse<byte[]>($"{requestURL} Completed", "", getResponse.StatusCode, data);
                        case "POST":
                        case "PUT":
                            // The body is always sent as UTF-8 with the application/json content
                            // type.
                            HttpContent content = new StringContent(parameters, System.Text.Encoding.UTF8, "application/json");
                            HttpResponseMessage response;
                            if (method == RequestMethod.POST)
                            {
                                response = await client.PostAsync(requestURL, content);
                            }
                            else
                            {
                                response = await client.PutAsync(requestURL, content);
                            }

                            // Only an exact 200 returns the bytes; another success code such as
                            // 201 or 204 returns null data with a not completed message.
                            if (IsServerError(response))
                                await ThrowServerErrorException(response);                       
                            else if (response.StatusCode == HttpStatusCode.OK)
                                return new WebServiceResponse<byte[]>($"{requestURL} Completed", "", response.StatusCode, await response.Content.ReadAsByteArrayAsync());
                            else
                                return new WebServiceResponse<byte[]>($"{requestURL} not completed", "", response.StatusCode, null);
                            break;
                    }
                    // Reached only for methods other than GET, POST and PUT, which get null
                    // instead of a response object.
                    return null;
                }
				catch (Exception e)
				{
					_logger.Debug("WebService: ReceiveData " + requestURL + " failed \n " + e.ToString());
					throw;
				}
			}
        }


		/// <summary>
		/// Sends a request message asynchronously and deserializes the response with the given serializer settings.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="requestURL"></param>
		/// <param name="method"></param>
		/// <param name="contentType"></param>
		/// <param name="parameters"></param>
		/// <param name="headerKeyValuePairs"></param>
		/// <param name="jsonSerializerSettings"></param>
		/// <returns></returns>
		public Task<WebServiceResponse<T>> ReceiveAsync<T>(string requestURL, RequestMethod method, string contentType, string parameters, Dictionary<string, string> headerKeyValuePairs = null, JsonSerializerSettings jsonSerializerSettings = null) where T : class
        {
            // Has the same shape as the first Receive, but each deserialization uses the given
            // settings, and null settings leave Newtonsoft's defaults; there is no empty-URL check
            // here.
            return Task.Run(async () =>
            {
                using (var client = new HttpClient())
                {
                    try
                    {
                        var data = string.Empty;
                        var dataFormatted = default(T);

                        
                        AddHeaders(client, headerKeyValuePairs);
                        var content = "";

                        switch (method.ToString())
                        {
                            case "GET":
                                // GET with parameters works as in the first Receive: the body goes
                                // through SendAsync, 2xx replies are deserialized, and other
                                // statuses come back as text.
                                if (!string.IsNullOrEmpty(parameters))
                                {
                                    var requestMessage = new HttpRequestMessage
                                    {
                                        Method = HttpMethod.Get,
                                        RequestUri = new Uri(requestURL),
                                        Content = new StringContent(parameters, System.Text.Encoding.UTF8, contentType), //CONTENT-TYPE header
                                    };

                                    var responseMessage = await client.SendAsync(requestMessage);
                                    if (IsServerError(responseMessage))
                                        throw new ServerErrorException(responseMessage.StatusCode, "");

                                    data = await (responseMessage.Content.ReadAsStringAsync());
                                    if (responseMessage.IsSuccessStatusCode)
                                        return new WebServiceResponse<T>(requestURL + " Completed", data, responseMessage.StatusCode, JsonConvert.DeserializeObject<T>(data, jsonSerializerSettings));
                                    else
                                        return new WebServiceResponse<T>(requestURL + " No Completed", data, responseMessage.StatusCode, default(T));
                                }

                                var response = await client.GetAsync(requestURL);

                                if (IsServerError(response))
                                    throw new ServerErrorException(response.StatusCode, "");

                                data = await (response.Content.ReadAsStringAsync());
                                // Unlike the other overloads, a plain GET here deserializes the
                                // body into T for every status that is not a server error.
                                dataFormatted = JsonConvert.DeserializeObject<T>(data, jsonSerializerSettings);

                                return new WebServiceResponse<T>(requestURL + " Completed", content, response.StatusCode, dataFormatted);
                            case "POST":
                            case "PUT":
                                var requestContent = new StringContent(parameters, System.Text.Encoding.UTF8, contentType);
                                HttpResponseMessage responseMessageForPostAndPut;
                                if (method == RequestMethod.POST)
                                {
                                    responseMessageForPostAndPut = await client.PostAsync(requestURL, requestContent);
                                }
                                else
                                {
                                    responseMessageForPostAndPut = await client.PutAsync(requestURL, requestContent);
                                }

                                // Server errors throw with the body, 2xx replies are deserialized
                                // with the settings, and other statuses fall through to the text
                                // reply.
                                if (IsServerError(responseMessageForPostAndPut))
                                    await ThrowServerErrorException(responseMessageForPostAndPut);
                                else  if (responseMessageForPostAndPut.IsSuccessStatusCode)
                                {
                                    data = await (responseMessageForPostAndPut.Content.ReadAsStringAsync());
                                    content = data;
                                    return new WebServiceResponse<T>(requestURL + " Completed", content, responseMessageForPostAndPut.StatusCode, JsonConvert.DeserializeObject<T>(content, jsonSerializerSettings));
                                }
                                        
                                // Replies that are neither errors nor successes return their body
                                // text with default(T).
                                var refusedReason = await responseMessageForPostAndPut.Content.ReadAsStringAsync();
                                return new WebServiceResponse<T>("Unsupported Method", refusedReason, responseMessageForPostAndPut.StatusCode, default(T));

                            default:
                                return new WebServiceResponse<T>("Unsupported Method", "", System.Net.HttpStatusCode.NotAcceptable, default(T));
                        }
                    }
					catch (Exception e)
					{
						// Failures, thrown server errors included, are logged at Debug and
						// rethrown, so the returned task faults.
						_logger.Debug("WebService: Receive " + requestURL + " failed \n " + e.ToString());
						throw;
					}
				}

            });
        }
	}
}
