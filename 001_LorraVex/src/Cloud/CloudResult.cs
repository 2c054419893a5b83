/*
 * Holds the outcome of a cloud call: connection status, cloud type, an optional message and an
 * optional parsed object. Only CloudType can change after construction.
 */
namespace LorraVex.Cloud;

public class CloudResult
{
    public CloudConnectionStatus Result { get; }
    public CloudType CloudType { get; set; }
    public string? Message { get; }
    public object? ParsedObject { get; }

    public CloudResult(CloudConnectionStatus result, CloudType cloudType, string? message, object? parsedObj = null)
    {
        Result = result;
        Message = message;
        CloudType = cloudType;
        ParsedObject = parsedObj;
    }
}
