/*
 * Maps a device product ID to the text of a product web page on a single host. The result is
 * returned as a string, not a Uri. Unknown IDs get the host's root address, and null input gives
 * null.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Converters.PIDConverters;

internal class PIDToUriConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null returns null. As in the other PID converters, non-numeric text throws when parsed.
        if (value == null)
        {
            return null;
        }

        string url = "";
        // The ID is parsed from the value's decimal text, so the hex labels are matched by their
        // numeric value. For example, the number 9472 selects the 0x2500 branch.
        switch (int.Parse(value.ToString()))
        {
            case 0x2504:
                url = "https://www.loggers.example/products/data-loggers/mx100";
                break;
            case 0x2402:
                url = "https://www.loggers.example/products/data-loggers/mx1101";
                break;
            case 0x2403:
                url = "https://www.loggers.example/products/data-loggers/mx1102a";
                break;
            case 0x2500:
                url = "https://www.loggers.example/products/data-loggers/mx2501";
                break;
            case 0x1104:
                url = "https://www.loggers.example/products/data-loggers/mx1104";
                break;
            case 0x1105:
                url = "https://www.loggers.example/products/data-loggers/mx1105";
                break;
            case 0x2201:
                url = "https://www.loggers.example/products/data-loggers/mx2201";
                break;
            case 0x2202:
                url = "https://www.loggers.example/products/data-loggers/mx2202";
                break;
            case 0x2203:
                url = "https://www.loggers.example/products/data-loggers/mx2203";
                break;
            case 0x2204:
                url = "https://www.loggers.example/products/data-loggers/mx2204";
                break;
            case 0x2205:
                url = "https://www.loggers.example/products/data-loggers/mx2205";
                break;
            // Paired IDs share one page here. This happens for 0x2301/0x2306, 0x2302/0x2307,
            // 0x2308/0x2309 and 0x2800/0x2801, even where the model labels differ.
            case 0x2301:
            case 0x2306:
                url = "https://www.loggers.example/products/data-loggers/mx2301a";
                break;
            case 0x2302:
            case 0x2307:
                url = "https://www.loggers.example/products/data-loggers/mx2302a";
                break;
            case 0x2303:
                url = "https://www.loggers.example/products/data-loggers/mx2303";
                break;
            case 0x2304:
                url = "https://www.loggers.example/products/data-loggers/mx2304";
                break;
            case 0x2305:
                url = "https://www.loggers.example/products/data-loggers/mx2305";
                break;
            case 0x2308:
            case 0x2309:
                url = "https://www.loggers.example/products/data-loggers/mx230x";
                break;
            // Unlike the other entries, this one is not under the products path on the host.
            case 0x5001:
                url = "https://www.loggers.example/mx-gateway";
                break;
            case 0x2406:
                url = "https://www.loggers.example/products/data-loggers/mx2001";
                break;
            case 0x304:
                url = "https://www.loggers.example/products/data-loggers/rx2100";
                break;
            case 0x302:
                url = "https://www.loggers.example/products/data-loggers/rx3000";
                break;
            case 0xA04:
                url = "https://www.loggers.example/products/communications/u-dtw-1";
                break;
            case 0x2800:
            case 0x2801:
                url = "https://www.loggers.example/products/data-loggers/mx80x";
                break;
            case 0x2419:
                url = "https://www.loggers.example/products/data-loggers/mx20l";
                break;
            case 0x90A:
                url = "https://www.loggers.example/products/data-loggers/u20-001-01";
                break;
            case 0x92A:
                url = "https://www.loggers.example/products/data-loggers/u20l-0x";
                break;
            case 0x90D:
                url = "https://www.loggers.example/products/data-loggers/u22-001";
                break;
            case 0x925:
                url = "https://www.loggers.example/products/data-loggers/utbi-001";
                break;
            case 0x929:
                url = "https://www.loggers.example/products/data-loggers/u26-001";
                break;
            case 0x926:
                url = "https://www.loggers.example/products/data-loggers/u24-001";
                break;
            case 0x230A:
                url = "https://www.loggers.example/products/data-loggers/mx2308";
                break;
            case 0x230B:
                url = "https://www.loggers.example/products/data-loggers/mx2309";
                break;
            // Only the base IDs of the 0x1107, 0x1108, 0x1109 and 0x1003 family are listed. Their
            // 0x20-bit partners, such as 0x1127, fall through to the default even though
            // PIDToImageConverter groups them together.
            case 0x1107:
                url = "https://www.loggers.example/products/data-loggers/ux90-001";
                break;
            case 0x1108:
                url = "https://www.loggers.example/products/data-loggers/ux90-002";
                break;
            case 0x1109:
                url = "https://www.loggers.example/products/data-loggers/ux90-004";
                break;
            case 0x1003:
                url = "https://www.loggers.example/products/data-loggers/ux90-006";
                break;
            case 0x9C6:
                url = "https://www.loggers.example/products/data-loggers/mx2502";
                break;
            case 0x1006:
                url = "https://www.loggers.example/products/data-loggers/ux120-018";
                break;
            case 0x241A:
                url = "https://www.loggers.example/products/data-loggers/mx20";
                break;
            case 0x230E:
                url = "https://www.loggers.example/products/data-loggers/mx2307a";
                break;
            case 0x230C:
                url = "https://www.loggers.example/products/data-loggers/mx2310";
                break;
            case 0x230D:
                url = "https://www.loggers.example/products/data-loggers/mx2311";
                break;
            case 0x150:
                url = "https://www.loggers.example/products/data-loggers/u12-015";
                break;
            // The fallback is the host root, so an unknown ID still produces a usable address
            // instead of an empty string.
            default:
                url = "https://www.loggers.example";
                break;
        }
        // Every non-null path sets url, so the initial empty string is never returned.
        return url;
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
