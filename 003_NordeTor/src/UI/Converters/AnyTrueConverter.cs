/*
 * Reduces a multi-binding's values to true when at least one of them is a boolean true. Non-bool
 * values are skipped, and converting back throws.
 */
using System.Globalization;

namespace NordeTor.UI.Converters
{
    public class AnyTrueConverter :  IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty array yields false.
            foreach (var val in values)
            {
                if (val is Boolean boolVal && boolVal)
                {
                    return true;
                }
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
