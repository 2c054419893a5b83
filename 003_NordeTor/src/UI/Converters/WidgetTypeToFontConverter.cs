/*
 * Maps a WidgetType to an icon-font glyph. Gauge and Odometer each get their own glyph, and every
 * other widget type shares a third. Converting back is not supported.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using NordeTor.UI.Enums;

namespace NordeTor.UI.Converters;

public class WidgetTypeToFontConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The value must be a boxed WidgetType. Null throws on unboxing.
        WidgetType widgetType = (WidgetType) value;
        if (widgetType == WidgetType.Gauge)
            return "\ue034";

        if (widgetType == WidgetType.Odometer)
            return "\ue03a";

        // This covers every other widget type, including any added to the enum later.
        return "\ue033";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
