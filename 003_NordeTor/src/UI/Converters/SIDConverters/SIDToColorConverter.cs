/*
 * Colors a sensor connection status: red for error or disconnected, orange for mismatch, and green
 * for everything else.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using NordeTor.UI.Enums;

namespace NordeTor.UI.Converters.SIDConverters;

internal class SIDToColorConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The value must be a boxed ConnectedStatusType. Null or a boxed int of a different type
        // throws on unboxing.
        var status = (ConnectedStatusType)value;

        if (status == ConnectedStatusType.SensorError || status == ConnectedStatusType.Disconnected)
        {
            return Colors.Red;
        }
        if (status == ConnectedStatusType.SensorMismatch)
        {
            return Colors.Orange;
        }
        // Every other status, including any added to the enum later, shows green.
        return Colors.Green;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return 0;
    }
}
