/*
 * Shows the localized validating message while a CloudResult reports
 * CloudConnectionStatus.Validating, and an empty string for any other result.
 */
using System.Globalization;
using NordeTor.UI.Resources;
using LorraVex.Cloud;

namespace NordeTor.UI.Converters.DeviceStatusConverters
{
    /// <summary>
    /// Converter for determining the message for the cloud status
    /// </summary>
    public class StatusToMessageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cloudResult = (CloudResult)value;

            if (value == null)
                return "";

            // Only Validating has text; every other connection status gives an empty string.
            // StatusToVisibilityConverter gives true for the same single status.
            switch (cloudResult.Result)
            {
                case CloudConnectionStatus.Validating:
                    return AppResources.MessageValidating;
                default:
                    return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
