/*
 * Converts a GatewayNetworkStatus into a localized status label from AppResources. ConvertBack
 * always returns an empty string.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using NordeTor.UI.Resources;
using LorraVex.Devices.States;

namespace NordeTor.UI.Converters.NetworkConverters;

public class NetworkStatusToStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        GatewayNetworkStatus gatewayNetworkStatus = (GatewayNetworkStatus)value;
        // Stays empty for any status the switch does not list, so an unlisted enum value shows no
        // text.
        string convertedValue = string.Empty;
        // Two different statuses map to different labels even though NetworkStatusToColorConverter
        // paints both of them red.
        switch (gatewayNetworkStatus)
        {
            case GatewayNetworkStatus.Stable:
                convertedValue = AppResources.LabelStatusInternetStable;
                break;
            case GatewayNetworkStatus.Unstable:
                convertedValue = AppResources.LabelStatusInternetUnstable;
                break;
            case GatewayNetworkStatus.NoInternet:
                convertedValue = AppResources.LabelStatusNoInternet;
                break;
            case GatewayNetworkStatus.InvalidAuth:
                convertedValue = AppResources.LabelStatusInvalidCredentials;
                break;
        }
        return convertedValue;

    }

    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        // ConvertBack does not reverse the mapping, whatever value it is given.
        return string.Empty;
    }
}
