/*
 * Sorts device statuses into three pictures, waiting, logging and stopped, and returns the file
 * name under an Assets folder. A status outside the three groups returns an empty string.
 */
using System.Globalization;
using LorraVex.Devices.States;

namespace NordeTor.UI.Converters.DeviceStatusConverters
{
    /// <summary>
    /// Converter for determining the status image
    /// </summary>
    public class DeviceStatusToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var status = (DeviceStatus)value;

            string imageName = "";
            if (status == DeviceStatus.TimeNotSet ||
                status == DeviceStatus.NONE ||
                status == DeviceStatus.Paused)
            {
                imageName = "waiting_3x.png";
            }
            else if (status == DeviceStatus.LOGGING ||
                status == DeviceStatus.LoggingOutOfMemory ||
                status == DeviceStatus.LoggingStopped)
            {
                imageName = "logging_v1.png";
            }
            else if (status == DeviceStatus.STOPPED || status == DeviceStatus.Stopping || status == DeviceStatus.Offloading || status == DeviceStatus.Offloaded)
            {
                imageName = "stopped_3x.png";
            }

            // This check keeps unmatched statuses as an empty string; Path.Combine("Assets", "")
            // would return just Assets.
            if (!string.IsNullOrEmpty(imageName))
            {
                // Path.Combine inserts the platform's directory separator, e.g.
                // Assets/logging_v1.png where that separator is a slash.
                return System.IO.Path.Combine("Assets", imageName);
            }

            return imageName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 0;
        }
    }
}
