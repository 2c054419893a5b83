/*
 * Chooses a page icon glyph from a device product ID. One glyph is used for the 0x1104, 0x1105,
 * 0x2402 and 0x2403 group, a second for the 0x22xx, 0x23xx, 0x25xx and 0x28xx group, and an empty
 * string for everything else.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Converters.PIDConverters;

public class PIDToPageImageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        string result = "";
        // There is no null check here, unlike most PID converters, so a null value throws
        // NullReferenceException. Non-numeric text throws FormatException.
        switch (int.Parse(value.ToString()))
        {
            case 0x1104:
            case 0x1105:
            case 0x2402:
            case 0x2403:
                result = "\ue02c";
                break;
            // These two IDs are listed explicitly but produce the same empty string as the default
            // branch.
            case 0x2406:
            case 0x5001:
                result = "";
                break;
            case 0x2201:
            case 0x2202:
            case 0x2203:
            case 0x2204:
            case 0x2301:
            case 0x2302:
            case 0x2303:
            case 0x2304:
            case 0x2305:
            case 0x2306:
            case 0x2307:
            case 0x2308:
            case 0x2309:
            case 0x2500:
            case 0x2504:
            case 0x2800:
            case 0x2801:
                // Only IDs listed in this group, and in the one above, return a visible glyph.
                // PIDToPageConverter returns true for exactly the same set.
                result = "\ue01d";
                break;
            default:
                result = "";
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
        // ConvertBack returns null, where most converters in this folder return 0.
        return null;
    }
}
