/*
 * Maps a GatewayNetworkStatus to a display string through an indexer over a dictionary filled in
 * the constructor. A shared static instance is exposed. Statuses that are not in the dictionary
 * get the same string as NoReceptionNoData.
 */
using LorraVex.Devices.States;

namespace NordeTor.UI.Utilities;

public class NetworkStatusToImageHelper
{
    public Dictionary<GatewayNetworkStatus, string> NetworkStatusDictionary;
    public static NetworkStatusToImageHelper NetworkHelperInstance = new NetworkStatusToImageHelper();

    public NetworkStatusToImageHelper()
    {
        NetworkStatusDictionary = new Dictionary<GatewayNetworkStatus, string>();
        NetworkStatusDictionary.Add(GatewayNetworkStatus.FullReceptionNoData, "\ue00c");
        NetworkStatusDictionary.Add(GatewayNetworkStatus.FullReceptionData, "\ue00c");
        NetworkStatusDictionary.Add(GatewayNetworkStatus.PartReceptionData, "\ue00c");
        NetworkStatusDictionary.Add(GatewayNetworkStatus.NoReceptionNoData, "\ue00d");
    }

    public string this[GatewayNetworkStatus status]
    {
        get {
            // This is the fallback for any status with no entry, and it equals the
            // NoReceptionNoData value, so the result is always one of the two strings added in the
            // constructor.
            string value = "\ue00d";
            if (NetworkStatusDictionary.ContainsKey(status))
            {
                NetworkStatusDictionary.TryGetValue(status, out value);
            }
            return value;
        }
    }
}
