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

            // Each of the four known statuses maps to its own resource colour key.
            switch(pointStatus)
            {
                case CalibrationPointStatus.None:
                    return Application.Current.Resources["BufferPendingBorderColor"];
                case CalibrationPointStatus.ReadingStable:
                    return Application.Current.Resources["BufferStableBorderColor"];
                case CalibrationPointStatus.ReadingUnstable:
                    return Application.Current.Resources["BufferUnstableBorderColor"];
                case CalibrationPointStatus.Skipped: 
                    return Application.Current.Resources["BufferSkippedBorderColor"];
            }

            // A status outside these four returns an empty string, not a colour.
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
