/*
 * Returns a bool for visibility bindings: true when the value's text contains any non-whitespace
 * character. Null and blank text give false.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Converters;

public class StringToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
        {
            return false;
        }

        // Any object is accepted through ToString, so a number such as 0 gives true, and a string
        // of only spaces gives false.
        return !string.IsNullOrWhiteSpace(value.ToString());
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return false;
    }
}
