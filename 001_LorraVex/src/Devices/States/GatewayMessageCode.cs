/*
 * Gateway message codes; Ok is 0 and Unknown, the last member, is 7.
 */
namespace LorraVex.Devices.States;

public enum GatewayMessageCode
{
    Ok,
    ConnectionFailure,
    AdvertisingStopped,
    NoUpload,
    LoggerError,
    InvalidDateTime,
    Stopped,
    Unknown
}
