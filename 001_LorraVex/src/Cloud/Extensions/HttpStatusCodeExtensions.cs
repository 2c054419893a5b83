/*
 * Maps an HTTP status code from a cloud response to a CloudConnectionStatus. The mapping is a
 * single switch with a fallback value.
 */
using System.Net;

namespace LorraVex.Cloud.Extensions;

internal static class HttpStatusCodeExtensions
{
    public static CloudConnectionStatus ToCloudConnectionStatus(this HttpStatusCode httpStatusCode)
    {
        // This is the fallback for any code not listed, so 302 Found or 409 Conflict both come
        // back as NetworkError.
        CloudConnectionStatus cloudConnectionStatus = CloudConnectionStatus.NetworkError;

        switch (httpStatusCode) {
            // 201 Created maps to NotActivated, while only 200 OK yields LoggedIn.
            case HttpStatusCode.Created: {
                    cloudConnectionStatus = CloudConnectionStatus.NotActivated;
                    break;
                }
            case HttpStatusCode.OK: {
                    cloudConnectionStatus = CloudConnectionStatus.LoggedIn;
                    break;
                }
            case HttpStatusCode.InternalServerError: {
                    cloudConnectionStatus = CloudConnectionStatus.ServerError;
                    break;
                }
            // Both 404 and 503 report the web service as unavailable.
            case HttpStatusCode.NotFound:
            case HttpStatusCode.ServiceUnavailable: {
                    cloudConnectionStatus = CloudConnectionStatus.WebServiceUnavailable;
                    break;
                }
            case HttpStatusCode.Forbidden: {
                    cloudConnectionStatus = CloudConnectionStatus.Forbidden;
                    break;
                }
            // 401 maps to Invalid_Credentials, while 403 keeps its own Forbidden status.
            case HttpStatusCode.Unauthorized: {
                    cloudConnectionStatus = CloudConnectionStatus.Invalid_Credentials;
                    break;
                }
           case HttpStatusCode.BadRequest: {
                    cloudConnectionStatus = CloudConnectionStatus.BadRequest;
                    break;
                }
        }
        return cloudConnectionStatus;
    }
}
