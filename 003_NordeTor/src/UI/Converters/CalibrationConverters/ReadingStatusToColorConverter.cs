/*
 * Colors a live reading by its status: the ActionBGColor resource while stabilizing, red when
 * invalid, green when valid or calibrating, and orange for valid-unstable or any other value.
 */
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

            switch (readingStatus)
            {
                case ReadingStatus.READING_STABILIZING:
                    return Application.Current.Resources["ActionBGColor"];
                case ReadingStatus.READING_INVALID:
                    return Colors.Red;
                case ReadingStatus.READING_VALID:
                // READING_CALIBRATING falls through to the READING_VALID return and shares its
                // green.
                case ReadingStatus.READING_CALIBRATING:
                    return Colors.Green;
                case ReadingStatus.READING_VALID_UNSTABLE:
                // The default label sits with READING_VALID_UNSTABLE, so unlisted statuses look
                // unstable rather than invalid.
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
