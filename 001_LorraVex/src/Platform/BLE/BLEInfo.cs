/*
 * Mutable holder for the current BLE state, exposed through IBLEInfo.
 */
using LorraVex.Platform.Devices;
using LorraVex.Platform.Devices.BLE;

namespace LorraVex.Platform.BLE
{
    internal class BLEInfo : IBLEInfo
    {
        public BLEState CurrentState { get; set; }
    }
}
