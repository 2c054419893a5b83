/*
 * Decides from a device product ID whether the device gets its own detail page, returning a boxed
 * bool. Null input returns null instead of false.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Converters.PIDConverters;

internal class PIDToPageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Every path below assigns result, so this initial value is only a placeholder.
        bool result = false;
        // This returns null, not false, so a binding target that expects a bool gets null when the
        // ID is missing.
        if (value == null)
            return null;
        // Non-numeric text throws here.
        switch (int.Parse(value.ToString()))
        {
            // The IDs that return true here are exactly the ones that get a non-empty glyph from
            // PIDToPageImageConverter. Keep the two lists in step.
            case 0x2504:
                result = true;
                break;
            case 0x2402:
                result = true;
                break;
            case 0x2403:
                result = true;
                break;
            // This ID is known to the other PID converters but has no page.
            case 0x2406:
                result = false;
                break;
            case 0x2500:
                result = true;
                break;
            case 0x2201:
                result = true;
                break;
            case 0x2202:
                result = true;
                break;
            case 0x2203:
                result = true;
                break;
            case 0x2204:
                result = true;
                break;
            case 0x2301:
            case 0x2306:
                result = true;
                break;
            case 0x2302:
            case 0x2307:
                result = true;
                break;
            case 0x2303:
                result = true;
                break;
            case 0x2304:
                result = true;
                break;
            // These three IDs share one branch, while PIDToImageConverter and
            // PIDToModelNumberConverter tell 0x2308 and 0x2309 apart.
            case 0x2305:
            case 0x2308:
            case 0x2309:
                result = true;
                break;
            case 0x1104:
                result = true;
                break;
            case 0x1105:
                result = true;
                break;
            // This ID has no page either, matching its empty glyph in PIDToPageImageConverter.
            case 0x5001:
                result = false;
                break;
            case 0x2800:
                result = true;
                break;
            case 0x2801:
                result = true;
                break;
            // Any other ID, including 0x2205, which other PID converters list, gets no page.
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
        return 0;
    }
}
