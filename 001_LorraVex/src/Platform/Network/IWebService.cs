/*
 * Sends HTTP requests and returns a WebServiceResponse typed to the expected result, with T
 * limited to reference types. The string overloads take a method, a content type and parameter
 * text, plus optional extra headers. ReceiveData returns the body as raw bytes, and ReceiveAsync
 * also accepts Newtonsoft.Json serializer settings. The HttpContent overloads send a prebuilt
 * body, and one of them can be cancelled by token.
 */
namespace LorraVex.Platform.Network;

using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Newtonsoft.Json;
using LorraVex.Platform.Devices.BLE;

public interface IWebService
{
    Task<WebServiceResponse<T>> ReceiveAsync<T>(string requestURL, RequestMethod method, string contentType, string parameters, Dictionary<string, string> headerKeyValuePairs = null, JsonSerializerSettings jsonSerializerSettings = null) where T : class;

    Task<WebServiceResponse<T>> Receive<T>(string requestURL, RequestMethod method, string contentType, string parameters, Dictionary<string, string> headerKeyValuePairs = null) where T : class;

    Task<WebServiceResponse<byte[]>> ReceiveData(string requestURL, RequestMethod method, string contentType, string parameters, Dictionary<string, string> headerKeyValuePairs = null);

    Task<WebServiceResponse<T>> Receive<T>(string requestURL, RequestMethod method, HttpContent content, Dictionary<string, string> headerKeyValuePairs = null) where T : class;
    Task<WebServiceResponse<T>> Receive<T>(string requestURL, RequestMethod method, HttpContent content, CancellationToken cancellationToken, Dictionary<string, string> headerKeyValuePairs = null) where T : class;
}
