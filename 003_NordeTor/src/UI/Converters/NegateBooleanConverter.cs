using System.Globalization;

namespace NordeTor.UI.Converters;

/// <summary>
/// Turns true into false and false into true, both ways. A value that is not a bool counts as
/// false, so it yields true.
/// </summary>
public class NegateBooleanConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !(value is bool boolVal && boolVal);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !(value is bool boolVal && boolVal);
    }
}
