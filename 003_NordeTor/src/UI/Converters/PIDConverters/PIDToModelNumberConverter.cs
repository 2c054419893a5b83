/*
 * Maps a device product ID to its model-number label, falling back to "Dev 0x" plus the hex ID. A
 * static helper runs the same lookup without a binding. This is the broadest of the PID tables,
 * and other converters reuse it through that static helper.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Converters.PIDConverters;

public class PIDToModelNumberConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null returns null. Other non-numeric input throws when it is parsed on the next line.
        if (value == null)
        {
            return null;
        }

        // The value is parsed from its text as a decimal integer, as in the other PID converters.
        // For example, a boxed 9476 is the same as 0x2504.
        int pid = int.Parse(value.ToString());
        switch (pid)
        {
            case 0x2504:
                return "MX100";
            case 0x2402:
                return "MX1101";
            case 0x2403:
                return "MX1102";
            case 0x2406:
                return "MX2001";
            case 0x2500:
                return "MX2501";
            case 0x2201:
                return "MX2201";
            case 0x2202:
                return "MX2202";
            case 0x2203:
                return "MX2203";
            case 0x2204:
                return "MX2204";
            case 0x2205:
                return "MX2205";
            case 0x2301:
                return "MX2301";
            case 0x2302:
                return "MX2302";
            case 0x2303:
                return "MX2303";
            case 0x2304:
                return "MX2304";
            case 0x2305:
                return "MX2305";
            // Unlike the image and URL converters, this table gives 0x2306 and 0x2307 their own
            // labels instead of folding them into 0x2301 and 0x2302.
            case 0x2306:
                return "MX2301A";
            case 0x2307:
                return "MX2302A";
            case 0x1104:
                return "MX1104";
            case 0x1105:
                return "MX1105";
            case 0x5001:
                return "MX Gateway";
            case 0x2801:
                return "MX801";
            case 0x2800:
                return "MX802";
            case 0x2308:
                return "MX2306";
            case 0x2309:
                return "MX2307";
            case 0x302:
                return "RX3000";
            case 0x304:
                return "RX2100";
            case 0xA04:
                return "U-DTW-1";
            case 0x2419:
                return "MX20L";
            // Several IDs share a label here, and some of them, such as 0x90B and 0x90E, appear in
            // no other PID converter.
            case 0x90A:
            case 0x90B:
            case 0x90E:
                return "U20-001";
            case 0x90D:
                return "U22-001";
            case 0x925:
                return "UTBI-001";
            case 0x92A:
            case 0x92B:
            case 0x92C:
                return "U20L";
            case 0x926:
            case 0x928:
                return "U24";
            case 0x929:
                return "U26-001";
            case 0x1107:
                return "UX90-001";
            // The IDs with the 0x20 bit set get a label with an "M" suffix. The image converter
            // does not make this distinction.
            case 0x1127:
                return "UX90-001M";
            case 0x1108:
                return "UX90-002";
            case 0x1128:
                return "UX90-002M";
            case 0x230A:
                return "MX2308";
            case 0x230B:
                return "MX2309";
            case 0x1109:
                return "UX90-004";
            case 0x1129:
                return "UX90-004M";
            case 0x1003:
                return "UX90-006";
            case 0x1023:
                return "UX90-006M";
            case 0x9C6:
                return "MX2502";
            case 0x230C:
                return "MX2310";
            case 0x230D:
                return "MX2311";
            case 0x230E:
                return "MX2307A";
            case 0x1006:
                return "UX120-018";
            case 0x241A:
                return "MX20";
            case 0x2001:
                return "HOBO Wiper";
            case 0x150:
                return "U12-015";
            case 0x1110:
                return "UX100-001";
            case 0x1133:
                return "UX100-014M";
            // The fallback is the uppercase hex form of the parsed ID without zero padding. For
            // example, 4660 gives "Dev 0x1234", and 0x9C gives "Dev 0x9C".
            default:
                return "Dev 0x" + pid.ToString("X");
        }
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
    /// This is a static shortcut for code outside bindings. It boxes the int and passes null for
    /// the other arguments, which Convert does not use. Because an int is never null, the result is
    /// always a label string, either a known model or the hex fallback.
    /// </summary>
    public static string Convert(int modelNumber)
    {
        return (string)new PIDToModelNumberConverter().Convert(modelNumber, null, null, null);
    }
}
