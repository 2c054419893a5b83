/*
 * Decides from a device product ID whether the audible-alarm option applies. Only four IDs give
 * true: 0x2402, 0x2403, 0x1104 and 0x1105.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Converters.PIDConverters;

public class PIDToAudibleAlarms : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        bool result = false;
        // The value is turned to text and parsed as a decimal integer, so the hex case labels are
        // matched against their decimal values. For example, the number 9218 matches 0x2402. Null
        // throws NullReferenceException, and text such as "0x2402" throws FormatException.
        switch (int.Parse(value.ToString()))
        {
            // Every case listed as false gives the same result as the default branch. The explicit
            // labels only record which IDs are known.
            case 0x2504:
                result = false;
                break;
            // This is one of the four IDs that enable audible alarms.
            case 0x2402:
                result = true;
                break;
            case 0x2403:
                result = true;
                break;
            case 0x2406:
                result = false;
                break;
            case 0x2201:
                result = false;
                break;
            case 0x2202:
                result = false;
                break;
            case 0x2203:
                result = false;
                break;
            case 0x2204:
                result = false;
                break;
            case 0x2301:
            case 0x2306:
                result = false;
                break;
            case 0x2302:
            case 0x2307:
                result = false;
                break;
            case 0x2303:
                result = false;
                break;
            case 0x2304:
                result = false;
                break;
            case 0x2305:
                result = false;
                break;
            // This is the second pair that returns true.
            case 0x1104:
                result = true;
                break;
            case 0x1105:
                result = true;
                break;
            case 0x5001:
                result = false;
                break;
            case 0x2800:
                result = false;
                break;
            case 0x2801:
                result = false;
                break;
            case 0x2500:
                result = false;
                break;
            // Any ID not listed returns false.
            default:
                result = false;
                break;
        }
        return result;
    }

    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        // ConvertBack does not reverse the mapping and always returns 0.
        return 0;
    }
}
