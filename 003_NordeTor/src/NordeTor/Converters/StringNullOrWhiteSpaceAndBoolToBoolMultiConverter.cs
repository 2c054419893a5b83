/*
 * Multi-binding converter that returns true only when the first two values are both boolean true
 * and the third is null, empty or whitespace; fewer than three values gives false, and converting
 * back throws.
 */
using System.Globalization;

namespace NordeTor.UI.Converters;

public class StringNullOrWhiteSpaceAndBoolToBoolMultiConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values.Length < 3)
        {
            return false;
        }

        if (values[0] is bool retryVisible1 && retryVisible1 &&
            values[1] is bool retryVisible2 && retryVisible2)
        {
            // A third value that is not a string becomes null here, so it counts as empty.
            return string.IsNullOrWhiteSpace(values[2] as string);
        }
        return false;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
