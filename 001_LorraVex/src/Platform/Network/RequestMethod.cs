/*
 * Wraps an HTTP method name in a type; GET, POST and PUT are shared static instances, and ToString
 * returns the name.
 */
namespace LorraVex.Platform.Network
{
	public class RequestMethod
	{
		readonly string Method;

		public RequestMethod(string method)
		{
			Method = method;
		}

		public override string ToString()
		{
			return Method;
		}

		public static RequestMethod GET = new RequestMethod("GET");
		public static RequestMethod POST = new RequestMethod("POST");
		public static RequestMethod PUT = new RequestMethod("PUT");
	}
}
