/*
 * Maps a device product ID to the file name of a bundled product image and returns it as a plain
 * string. Unknown IDs get a generic image, and null input gives null. It covers the same ID family
 * as PIDToModelNumberConverter, PIDToUriConverter and the other PID converters, but each switch
 * lists its own set of IDs, so a new ID has to be added to each converter separately.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Converters.PIDConverters;

internal class PIDToImageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A null value returns null instead of the default image. This is the only input that
        // gives no file name.
        if (value == null)
        {
            return null;
        }

        string imageLocation;

        // As in the other PID converters, the value's text is parsed as a decimal integer.
        // Non-numeric text throws FormatException.
        switch (int.Parse(value.ToString()))
        {
            case 0x2504:
                imageLocation = "mx100.png";
                break;
            case 0x2402:
                imageLocation = "mx1101.png";
                break;
            case 0x2403:
                imageLocation = "mx1102.png";
                break;
            case 0x2406:
                imageLocation = "mx2001.png";
                break;
            case 0x2500:
                imageLocation = "mx2501.png";
                break;
            case 0x2201:
                imageLocation = "mx2201.png";
                break;
            case 0x2202:
                imageLocation = "mx2202.png";
                break;
            case 0x2203:
                imageLocation = "mx2203.png";
                break;
            case 0x2204:
                imageLocation = "mx2204.png";
                break;
            // These two IDs share one image file. In PIDToModelNumberConverter the second ID of
            // the pair gets its own model label.
            case 0x2301:
            case 0x2306:
                imageLocation = "mx2301.png";
                break;
            case 0x2302:
            case 0x2307:
                imageLocation = "mx2302.png";
                break;
            case 0x2303:
                imageLocation = "mx2303.png";
                break;
            case 0x2304:
                imageLocation = "mx2304.png";
                break;
            case 0x2305:
                imageLocation = "mx2305.png";
                break;
            // The file names do not follow the ID digits. For example, 0x2308 maps to a file
            // numbered 2306 and 0x2309 to one numbered 2307. Check the model-number switch before
            // renaming a file.
            case 0x2308:
                imageLocation = "mx2306.png";
                break;
            case 0x2309:
                imageLocation = "mx2307.png";
                break;
            case 0x5001:
                imageLocation = "mxgateway.png";
                break;
            case 0x1104:
                imageLocation = "mx1104.png";
                break;
            case 0x1105:
                imageLocation = "mx1105.png";
                break;
            case 0x2801:
                imageLocation = "mx801.png";
                break;
            case 0x2800:
                imageLocation = "mx802.png";
                break;
            case 0x2205:
                imageLocation = "mx2205.png";
                break;
            // These low-numbered IDs map to images from a different product family.
            case 0x304:
                imageLocation = "rx2100.png";
                break;
            case 0x302:
                imageLocation = "rx3000.png";
                break;
            case 0xA04:
                imageLocation = "waterproofshuttle.png";
                break;
            case 0x2419:
                imageLocation = "mx20l.png";
                break;
            case 0x90A:
                imageLocation = "u20_001_01.png";
                break;
            case 0x92A:
                imageLocation = "u20l_01.png";
                break;
            case 0x925:
                imageLocation = "utbi_001.png";
                break;
            case 0x90D:
                imageLocation = "u22_001.png";
                break;
            case 0x926:
                imageLocation = "u24_001.png";
                break;
            case 0x929:
                imageLocation = "u26_001.png";
                break;
            // Each pair here differs only in the 0x20 bit, for example 0x1107 and 0x1127. Both IDs
            // of a pair share an image, although the model labels tell them apart.
            case 0x1107:
            case 0x1127:
                imageLocation = "ux90_001.png";
                break;
            case 0x1108:
            case 0x1128:
                imageLocation = "ux90_002.png";
                break;
            case 0x1109:
            case 0x1129:
                imageLocation = "ux90_004.png";
                break;
            case 0x1003:
            case 0x1023:
                imageLocation = "ux90_006.png";
                break;
            case 0x230A:
                imageLocation = "mx2308.png";
                break;
            case 0x230B:
                imageLocation = "mx2309.png";
                break;
            case 0x9C6:
                imageLocation = "mx2502.png";
                break;
            case 0x1006:
                imageLocation = "ux120_018.png";
                break;
            case 0x241A:
                imageLocation = "mx20.png";
                break;
            case 0x230E:
                imageLocation = "mx2307a.png";
                break;
            case 0x230C:
                imageLocation = "mx2310.png";
                break;
            case 0x230D:
                imageLocation = "mx2311.png";
                break;
            // This entry is the only one in the table that returns a .jpg file instead of a .png.
            case 0x150:
                imageLocation = "u12_015.jpg";
                break;
            // The fallback covers every ID missing from this switch. That includes IDs that
            // PIDToModelNumberConverter does name, such as 0x90B, 0x2001 and 0x1110.
            default:
                imageLocation = "onset_100.png";
                break;
        }
        return imageLocation;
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
