/*
 * Message type that carries a BLEState on top of the LorraVexMessege base.
 */
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Platform.Devices.BLE;

namespace LorraVex.Platform.BLE
{
    public class BLEStateChangeMessage : LorraVexMessege
    {
        public BLEState State { get; set; }
    }
}
