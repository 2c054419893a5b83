/*
 * Maps a GatewayNetworkStatus to a display Color through a dictionary built in the constructor,
 * with orange as the fallback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LorraVex.Devices.States;

namespace NordeTor.UI.Converters.NetworkConverters;

public class NetworkStatusToColorConverter : IValueConverter
{
    /// <summary>
    /// The field is public and mutable, so a caller can add or replace status colors after
    /// construction. Each converter instance has its own copy.
    /// </summary>
    public Dictionary<GatewayNetworkStatus, Color> NetworkStatusDictionary;

    public NetworkStatusToColorConverter()
    {
        NetworkStatusDictionary = new Dictionary<GatewayNetworkStatus, Color>()
        {
            {GatewayNetworkStatus.NoInternet, Colors.Red },
            {GatewayNetworkStatus.Stable, Colors.Green },
            {GatewayNetworkStatus.InvalidAuth, Colors.Red },
            {GatewayNetworkStatus.Unstable, Colors.Orange }
        };
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        GatewayNetworkStatus status = (GatewayNetworkStatus)value;
        // Orange is the fallback for any status that has no entry.
        Color color = Colors.Orange;
        // The ContainsKey guard matters: on a miss, TryGetValue would set color to default(Color),
        // which is null, and the orange fallback would be lost.
        if (NetworkStatusDictionary.ContainsKey(status))
        {
            NetworkStatusDictionary.TryGetValue(status, out color);
        }
        return color;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // ConvertBack does not reverse the mapping and always returns 0.
        return 0;
    }
}
