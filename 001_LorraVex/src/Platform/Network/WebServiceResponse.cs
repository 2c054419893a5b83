/*
 * Immutable result of a web service call, holding a message, the raw content, the HTTP status and
 * the content parsed as T.
 */
using System.Net;

namespace LorraVex.Platform.Network
{
	public class WebServiceResponse<T>
	{
		public string Message { get; }
		public string Content { get; }
		public HttpStatusCode Status { get; }
		public T ParsedObject { get; }

		public WebServiceResponse(string message, string content, HttpStatusCode status, T parsedObject)
		{
			Message = message;
			Content = content;
			Status = status;
			ParsedObject = parsedObject;
		}
	}
}
