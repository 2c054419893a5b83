/*
 * Chooses the background resource for a calibration point: skipped points get
 * BufferSkippedBackgroundColor, and every other status, including stable, unstable and pending,
 * gets BufferBackgroundColor.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;
using LorraVex.Devices.Calibration.pH;

namespace NordeTor.UI.Converters.CalibrationConverters
{
    /// <summary>
    /// buffer background
    /// </summary>
    public class PointStatusToBackgroundColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var pointStatus = (CalibrationPointStatus)value;
            // Only skipped is tested, so any other status value takes the normal background.
            if (pointStatus == CalibrationPointStatus.POINT_STATUS_SKIPPED)
            {
                return Application.Current.Resources["BufferSkippedBackgroundColor"];
            }

            return Application.Current.Resources["BufferBackgroundColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
