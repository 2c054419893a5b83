/*
 * Maps each of the four calibration point statuses to its own border color resource, named after
 * the status. PointStatusToBorderWidthConverter sets the width of the same border from the same
 * status.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;
using LorraVex.Devices.Calibration.pH;

namespace NordeTor.UI.Converters.CalibrationConverters
{
    /// <summary>
    /// buffer border
    /// </summary>
    public class PointStatusToBorderColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var pointStatus = (CalibrationPointStatus)value;

            // Each case returns directly, so no case needs a break.
            switch(pointStatus)
            {
                case CalibrationPointStatus.POINT_STATUS_PENDING:
                    return Application.Current.Resources["BufferPendingBorderColor"];
                case CalibrationPointStatus.POINT_STATUS_STABLE:
                    return Application.Current.Resources["BufferStableBorderColor"];
                case CalibrationPointStatus.POINT_STATUS_UNSTABLE:
                    return Application.Current.Resources["BufferUnstableBorderColor"];
                case CalibrationPointStatus.POINT_STATUS_SKIPPED: 
                    return Application.Current.Resources["BufferSkippedBorderColor"];
            }

            // Reached only by a value outside the four cases. The caller then receives an empty
            // string instead of a color resource.
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
