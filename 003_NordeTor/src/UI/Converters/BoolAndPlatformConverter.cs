/*
 * Turns a bound bool into a flag that the converter parameter can limit to a platform. The result
 * is true only when the value is true and the device platform matches the filter.
 */
using System.Globalization;
using Microsoft.Maui.Devices;

namespace NordeTor.UI.Converters;

public class BoolAndPlatformConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A null or non-bool value counts as false.
        bool boolValue = value is bool && (bool)value;

        string platformFilter = parameter as string;
        bool isIos = DeviceInfo.Current.Platform == DevicePlatform.iOS;

        // "iOS" needs an iOS device and "NotIos" needs any other platform, with case ignored. A
        // null or unknown parameter applies no filter.
        bool platformMatches =
            string.Equals(platformFilter, "iOS", StringComparison.OrdinalIgnoreCase) ? isIos :
            string.Equals(platformFilter, "NotIos", StringComparison.OrdinalIgnoreCase) ? !isIos :
            true;

        return boolValue && platformMatches;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
