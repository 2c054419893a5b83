/*
 * Returns a bool that is true only for stable and unstable calibration points, and false for
 * pending, skipped and any other status.
 */
using System.Globalization;
using LorraVex.Devices.Calibration.pH;

namespace NordeTor.UI.Converters.CalibrationConverters
{
    /// <summary>
    /// Converter for determining whether the result should display the stable/unstable icon
    /// </summary>
    public class CalibrationStatusToVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var pointStatus = (CalibrationPointStatus)value;

            // This is the same pair of statuses that PointStatusToBorderWidthConverter widens to
            // 3, so the icon and the thicker border go together.
            if (pointStatus == CalibrationPointStatus.POINT_STATUS_STABLE
                || pointStatus == CalibrationPointStatus.POINT_STATUS_UNSTABLE)
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
