/*
 * Returns the main page's binding context when the bound value is true. False, a non-bool value,
 * or a missing application or page gives null.
 */
using System.Globalization;

namespace NordeTor.UI.Converters;

public class BoolToSelfConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool boolVal && boolVal)
            return Application.Current?.MainPage?.BindingContext;
        
        else
            return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
