/*
 * Buckets a signal strength number into one of four icon-font glyph strings using thresholds at
 * 20, 40 and 60. A static helper offers the same mapping for code outside bindings.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Converters;

public class SignalToImageConverter : IValueConverter
{
    public object Convert(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        // Convert.ToInt16 accepts any convertible value. Null gives 0, values outside the short
        // range throw OverflowException, and fractional values are rounded.
        short number = System.Convert.ToInt16(value);
        // Every branch below overwrites this value, so it is never returned.
        string convertedValue = "\ue008";
        if (number <= 20)
        {
            // The upper bounds are inclusive. For example, 20 and all negative numbers get the
            // first glyph, 35 gets the second, and 61 gets the last.
            convertedValue = "\ue004";
        }
        else if ( number <= 40)
        {
            convertedValue = "\ue005";
        }
        else if (number <= 60)
        {
            convertedValue = "\ue006";
        }
        else
        {
            convertedValue = "\ue007";
        }
        return convertedValue;
    }

    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        return 0;
    }

    /// <summary>
    /// This static overload boxes the short and passes null for the arguments Convert does not use.
    /// </summary>
    public static string Convert(short rssi)
    {
        return (string)new SignalToImageConverter().Convert(rssi, null, null, null);
    }
}
