/*
 * Turns a GatewayNetworkStatus into an icon string by looking it up in the shared
 * NetworkStatusToImageHelper instance. Converting back is not supported.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using NordeTor.UI.Utilities;
using LorraVex.Devices.States;

namespace NordeTor.UI.Converters.NetworkConverters;

public class NetworkStatusToCloudIconConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        GatewayNetworkStatus status = (GatewayNetworkStatus)value;
        // The indexer result is cast to string. A null entry passes through, but a non-string
        // entry throws InvalidCastException.
        return (string)NetworkStatusToImageHelper.NetworkHelperInstance[status];
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
