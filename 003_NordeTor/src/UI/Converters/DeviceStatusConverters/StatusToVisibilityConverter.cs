/*
 * Gives true while a CloudResult reports Validating and false for any other status, matching the
 * one state in which StatusToMessageConverter produces text.
 */
using System.Globalization;
using LorraVex.Cloud;

namespace NordeTor.UI.Converters.DeviceStatusConverters
{
    /// <summary>
    /// Calibration status widget visibility converter
    /// </summary>
    public class StatusToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cloudResult = (CloudResult)value;
            if (value == null)
                return "";

            // Only the Result member is compared; the rest of the CloudResult plays no part.
            if (cloudResult.Result == CloudConnectionStatus.Validating)
                return true;
            else return false;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
