/*
 * Maps each gateway network status to a display color through a dictionary filled in the
 * constructor, and exposes the lookup as an indexer on one shared static instance.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using LorraVex.Devices.States;

namespace NordeTor.UI.Helpers
{
    public class NetworkStatusToColorHelper
    {
        public NetworkStatusToColorHelper()
        {
            NetworkStatusDictionary = new Dictionary<GatewayNetworkStatus, Color>();
            NetworkStatusDictionary.Add(GatewayNetworkStatus.NoInternet, Colors.Red);
            NetworkStatusDictionary.Add(GatewayNetworkStatus.Stable, Colors.Green);
            // NoInternet and NotExist both map to red, so the color alone does not tell these two
            // states apart.
            NetworkStatusDictionary.Add(GatewayNetworkStatus.NotExist, Colors.Red);
            NetworkStatusDictionary.Add(GatewayNetworkStatus.Unstable, Colors.Orange);
        }
        public Dictionary<GatewayNetworkStatus, Color> NetworkStatusDictionary;
        /// <summary>
        /// Returns object rather than Color. A status missing from the dictionary keeps the orange
        /// set before the lookup, so it looks the same as Unstable.
        /// </summary>
        public object this[GatewayNetworkStatus status]
        {
            get
            {
                Color color = Colors.Orange;
                if (NetworkStatusDictionary.ContainsKey(status))
                {
                    NetworkStatusDictionary.TryGetValue(status, out color);
                }                
                return color;
            }
        }
        public static NetworkStatusToColorHelper NetworkHelperInstance = new NetworkStatusToColorHelper();
    }
}
