using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Converters;

/// <summary>
/// Allows chaining multiple IValueConverters one after the other together.
/// </summary>
public class ValueConverterGroup : List<IValueConverter>, IValueConverter
{
    /// <summary>
    /// Every converter gets the same target type, parameter and culture; an empty group returns the
    /// input unchanged.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // pass the output of a converter as the input to the next converter recursively,
        // and then return the output of the last converter
        return this.Aggregate(value, (current, converter) => converter.Convert(current, targetType, parameter, culture));
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
