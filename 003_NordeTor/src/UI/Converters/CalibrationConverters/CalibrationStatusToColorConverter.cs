/*
 * Reduces a calibration point status to one of three fixed colors: green for stable, orange for
 * unstable, pending or skipped, and red for any other status.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;
using LorraVex.Devices.Calibration.pH;

namespace NordeTor.UI.Converters.CalibrationConverters
{
    /// <summary>
    /// Converter for determining the background for the calibration point
    /// </summary>
    public class CalibrationStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var pointStatus = (CalibrationPointStatus)value;

            if (pointStatus == CalibrationPointStatus.POINT_STATUS_STABLE)
            {
                return Colors.Green;
            }
            else if (pointStatus == CalibrationPointStatus.POINT_STATUS_UNSTABLE ||
                     pointStatus == CalibrationPointStatus.POINT_STATUS_PENDING ||
                     pointStatus == CalibrationPointStatus.POINT_STATUS_SKIPPED)
            {
                return Colors.Orange;
            }

            // Red is reached only by a CalibrationPointStatus that matches none of the four named
            // members above. These are Colors constants, not app resource entries.
            return Colors.Red;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
