/*
 * Picks an icon-font glyph string for a GatewayNetworkType, with separate glyphs for Ethernet and
 * WIFI. ConvertBack always returns 0.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.Converters.NetworkConverters;

public class NetworkTypeToImageConverter : IValueConverter
{
    public object Convert(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        GatewayNetworkType gatewayNetworkType = (GatewayNetworkType)value;
        // The starting glyph is the same as the Modem branch, so Modem and any unlisted type look
        // the same.
        string convertedValue = "\ue028";
        if (gatewayNetworkType == GatewayNetworkType.Ethernet)
        {
            convertedValue = "\ue011";
        }
        else if (gatewayNetworkType == GatewayNetworkType.WIFI)
        {
            convertedValue = "\ue031";
        }
        else if (gatewayNetworkType == GatewayNetworkType.Modem)
        {
            // This branch reassigns the default value and so does not change the result.
            convertedValue = "\ue028";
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
}
