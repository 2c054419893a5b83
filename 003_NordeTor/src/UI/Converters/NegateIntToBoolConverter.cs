using System.Globalization;

namespace NordeTor.UI.Converters;

/// <summary>
/// True only for zero: the negation of reading a number as a bool (any non-zero is true), used
/// to show an element while the first segment (index 0) is selected.
/// </summary>
public class NegateIntToBoolConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null or a non-number counts as zero.
        if (value == null)
        {
            return true;
        }

        return System.Convert.ToInt32(value, culture) == 0;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is bool boolVal && boolVal ? 0 : 1;
    }
}
