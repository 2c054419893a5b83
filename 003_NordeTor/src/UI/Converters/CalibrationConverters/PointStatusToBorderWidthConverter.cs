/*
 * Sets the calibration point border width: 3 for stable and unstable, and 2 for pending, skipped
 * or anything else.
 */
using System.Globalization;
using LorraVex.Devices.Calibration.pH;

namespace NordeTor.UI.Converters.CalibrationConverters
{
    /// <summary>
    /// buffer border
    /// </summary>
    public class PointStatusToBorderWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var pointStatus = (CalibrationPointStatus)value;

            if (pointStatus == CalibrationPointStatus.POINT_STATUS_STABLE ||
                pointStatus == CalibrationPointStatus.POINT_STATUS_UNSTABLE)
            {
                // The width is returned as a boxed int, not a double.
                return 3;
            }

            return 2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
