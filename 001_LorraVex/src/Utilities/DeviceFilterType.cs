/*
 * Names the device fields a filter can match, with latitude and longitude kept apart.
 */
namespace LorraVex.Utilities
{
    public enum DeviceFilterType
    {
        NAME,
        SERIAL_NUMBER,
        MODEL_NUMBER,
        GROUP,
        FAVORITE,
        LAT_LOCATION,
        LONG_LOCATION,
        DEPLOYMENT_NUMBER,
        LOGGING_INTERVAL
    }
}
