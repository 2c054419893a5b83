/*
 * Picks the localized title for a pH buffer from AppResources, testing in the same order as
 * BufferToColorConverter: pH7, then pH4, then TitleBuffer10 for anything else.
 */
using System.Globalization;
using NordeTor.UI.Resources;
using LorraVex.Devices.Calibration.pH;

namespace NordeTor.UI.Converters.CalibrationConverters
{
    /// <summary>
    /// BufferToTitleConverter
    /// </summary>
    public class BufferToTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var buffer = (pHSolution)value;

            if (buffer == pHSolution.pH7)
                return AppResources.TitleBuffer7;
            else if (buffer == pHSolution.pH4)
                return AppResources.TitleBuffer4;

            // This is the fallback for every value that is neither pH7 nor pH4.
            return AppResources.TitleBuffer10;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
