/*
 * Picks the app resource color for a pH buffer: pH7 and pH4 each have their own key, and every
 * other pHSolution value falls through to Buffer10Color.
 */
using System.Globalization;
using LorraVex.Devices.Calibration.pH;

namespace NordeTor.UI.Converters.CalibrationConverters
{
    /// <summary>
    /// BufferToColorConverter
    /// </summary>
    public class BufferToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var buffer = (pHSolution)value;

            if (buffer == pHSolution.pH7)
                return Application.Current.Resources["Buffer7Color"];
            else if (buffer == pHSolution.pH4)
                return Application.Current.Resources["Buffer4Color"];

            // Any pHSolution other than pH7 or pH4 gets this entry, including values added later.
            return Application.Current.Resources["Buffer10Color"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
