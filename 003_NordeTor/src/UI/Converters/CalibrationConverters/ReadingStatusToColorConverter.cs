using System.Globalization;
using Microsoft.Maui.Graphics;
using LorraVex.Devices.Calibration;

namespace NordeTor.UI.Converters.CalibrationConverters
{
    /// <summary>
    /// Color of buffer
    /// </summary>
    public class ReadingStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var readingStatus = (ReadingStatus)value;

            // Stabilizing uses the app's action colour instead of a fixed colour.
            switch (readingStatus)
            {
                case ReadingStatus.Stabilizing:
                    return Application.Current.Resources["ActionBGColor"];
                case ReadingStatus.Invalid:
                    return Colors.Red;
                // Calibrating shares green with Stable.
                case ReadingStatus.Stable:
                case ReadingStatus.Calibrating:
                    return Colors.Green;
                // Unstable and any status not listed are shown in orange.
                case ReadingStatus.Unstable:
                default:
                    return Colors.Orange;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
