/*
 * Decodes a gateway status packet. UpdateStatus reads fixed-offset fields from the byte array,
 * turns the two stored times into local DateTime values and splits one status byte into
 * configured, running and network-status flags. NetworkType does not come from the packet and is
 * set on its own through UpdateNetwoktype.
 */
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using LorraVex.Utilities;

namespace LorraVex.Devices.Connection;

internal class MXGatewayStatus
{
    /// <summary>
    /// Bit 0 is the configured flag, bit 1 the running flag, and bits 2-3 hold a two-bit network
    /// status.
    /// </summary>
    private const byte GATEWAY_CONFIGURED_MASK = 0x01;
    private const byte GATEWAY_RUNNING_MASK = 0x02;
    private const byte GATEWAY_NETWORK_MASK = 0x0C;

    public bool IsGatewayConfigured { get; private set; }

    public bool IsGatewayRunning { get; private set; }
    public GatewayNetworkStatus NetworkStatus { get; private set; }
    public GatewayNetworkType NetworkType { get; private set; }
    public DateTime LastConnectedTime { get; private set; }
    public DateTime LastTimeConnectedToItc { get; private set; }
    public int NumbersOfLoggersInRange { get; private set; }
    public string GatewayVersion { get; private set; }
    public GatewayMessageCode MessageCode { get; private set; }

    /// <summary>
    /// Reads byte 4 as status flags, bytes 5-8 and 9-12 as times, 13-14 as the logger count, 15-16
    /// as the message code and 17 onward as an ASCII version; bytes 0-3 are not read.
    /// </summary>
    public void UpdateStatus(byte[] statusData)
    {
        DateTime tempDate;
        uint networkVal;

        byte gatewayStatus = statusData[4];
        uint lastConnectedTime = UtilityMethods.ConvertBytesToUInt32(statusData.Skip(5).Take(4).ToArray(), 0);
        uint latsTimeConnectedToITC = UtilityMethods.ConvertBytesToUInt32(statusData.Skip(9).Take(4).ToArray(), 0);
        ushort numberOfLoggerInRange = UtilityMethods.ConvertBytesToUInt16(statusData.Skip(13).Take(2).ToArray(), 0);
        MessageCode = (GatewayMessageCode)UtilityMethods.ConvertBytesToUInt16(statusData.Skip(15).Take(2).ToArray(), 0);

        tempDate = UtilityMethods.DateForIntervalSinceIOSReferenceForInTemp((uint)latsTimeConnectedToITC);
        LastTimeConnectedToItc = tempDate.ToLocalTime();

        tempDate = UtilityMethods.DateForIntervalSinceIOSReferenceForInTemp((uint)lastConnectedTime);
        // A decoded time of exactly 2000-01-01 00:00 leaves LastConnectedTime as default(DateTime)
        // rather than a local time.
        if (tempDate == new DateTime(2000, 1, 1, 0, 0, 0, 0))
        {
            LastConnectedTime = default;
        }
        else
        {
            LastConnectedTime = tempDate.ToLocalTime();
        }

        // With 17 bytes or fewer, GatewayVersion keeps its previous value.
        if (statusData.Length > 17)
        {
            GatewayVersion = UtilityMethods.ConvertBytesToString(statusData.Skip(17).ToArray(), System.Text.Encoding.ASCII);
        }

        IsGatewayConfigured = (gatewayStatus & GATEWAY_CONFIGURED_MASK) != 0;
        IsGatewayRunning = (gatewayStatus & GATEWAY_RUNNING_MASK) != 0;
        // Example: status 0x0B gives configured and running true, and (0x0B & 0x0C) >> 2 = 2,
        // which the switch maps to Stable.
        networkVal = ((uint)gatewayStatus & GATEWAY_NETWORK_MASK) >> 2;
        switch (networkVal)
        {
            case 0:
                NetworkStatus = GatewayNetworkStatus.NoInternet;
                break;
            case 1:
                NetworkStatus = GatewayNetworkStatus.Unstable;
                break;
            case 2:
                NetworkStatus = GatewayNetworkStatus.Stable;
                break;
            case 3:
                NetworkStatus = GatewayNetworkStatus.InvalidAuth;
                break;
        }

        NumbersOfLoggersInRange = numberOfLoggerInRange;
    }

    public void UpdateNetwoktype(GatewayNetworkType networkType)
    {
        NetworkType = networkType;
    }
}
