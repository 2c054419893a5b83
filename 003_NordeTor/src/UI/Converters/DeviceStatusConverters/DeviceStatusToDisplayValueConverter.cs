/*
 * Builds a resource key by prefixing the bound value's text with Label_ and returns the string
 * looked up for it, or an empty string when the lookup gives null. The static overload runs the
 * same path for a DeviceStatus outside bindings.
 */
using System.Globalization;
using LorraVex.Devices.States;

namespace NordeTor.UI.Converters.DeviceStatusConverters
{
    /// <summary>
    /// Converter for determining the device status
    /// </summary>
    public class DeviceStatusToDisplayValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //Create the key name
            var resKey = $"Label_{value}";
            // For a bound DeviceStatus.LOGGING, interpolation calls ToString and the key becomes
            // Label_LOGGING.
            var statusText = Utilities.ResourceLoader.GetResource(resKey);

            return statusText ?? "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }

        public static string Convert(LorraVex.Devices.States.DeviceStatus status)
        {
            // Passing the name string builds the same key that binding the status itself would;
            // the null type, parameter and culture are not read by the instance Convert.
            return (string)new DeviceStatusToDisplayValueConverter().Convert(status.ToString(), null, null, null);
        }
    }
}
