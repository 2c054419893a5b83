/*
 * Maps a battery percentage to one of seven escaped character strings, chosen by which range the
 * number falls in. When NorsaFen.UseMockBleImplementation is set, the bound value is ignored and
 * 50 is used instead.
 */
using System.Globalization;
using LorraVex;

namespace NordeTor.UI.Converters.BatteryConverters
{
    /// <summary>
    /// Battery image converter
    /// </summary>
    public class BatteryToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string imageName = "";

            var percentage = NorsaFen.UseMockBleImplementation ? 50 :  System.Convert.ToDouble(value);
            // Each range includes its upper bound: 20 picks the second string and 20.5 the third.
            // NaN fails every test and reaches the final else.
            if (percentage <= 5)
            {
                imageName = "\xE049";
            }
            else if (percentage > 5 && percentage <= 20)
            {
                imageName = "\xE04A";
            }
            else if (percentage > 20 && percentage <= 50)
            {
                imageName = "\xE04B";
            }
            else if (percentage > 50 && percentage <= 70)
            {
                imageName = "\xE04C";
            }
            else if (percentage > 70 && percentage <= 90)
            {
                imageName = "\xE04D";
            }
            else if (percentage > 90 && percentage <= 95)
            {
                imageName = "\xE04E";
            }
            else
            {
                imageName = "\xE04F";
            }

            return imageName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 0;
        }
    }
}
