/*
 * Exception that carries an HTTP status code and the response body, which defaults to empty.
 */
using System;
using System.Net;

namespace LorraVex.Platform.Network
{
    public class ServerErrorException : Exception
	{
		public string Content { get; set; }

		public HttpStatusCode StatusCode { get; }

		public ServerErrorException(HttpStatusCode status, string content = "")
		{
			StatusCode = status;
			Content = content;
		}
	}
}
