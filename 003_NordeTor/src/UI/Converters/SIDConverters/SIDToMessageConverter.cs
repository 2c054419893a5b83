/*
 * Turns a sensor ID into a localized connection message. 0xFE means not connected, 0xFF means
 * error, and every other value counts as connected.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using NordeTor.UI.Resources;

namespace NordeTor.UI.Converters.SIDConverters;

internal class SIDToMessageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The value must be a boxed int. A boxed byte or short throws InvalidCastException, even
        // though 0xFE and 0xFF would fit in those types.
        int SID = (int)value;

        if (SID == 0xFE)
        {
            return AppResources.LabelSensorNotConnected;
        }
        if (SID == 0xFF)
        {
            return AppResources.LabelSensorError;
        }

        // Any other ID, including 0 or a negative number, shows the connected message.
        return AppResources.LabelSensorConnected;
    }

    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        return 0;
    }
}
