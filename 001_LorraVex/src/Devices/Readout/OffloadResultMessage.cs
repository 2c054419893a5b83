/*
 * Carries the result of a device readout: serial number, READOUT_STATUS, percentage and the device
 * itself.
 */
using LorraVex;
using LorraVex.Common;
using LorraVex.Devices;

namespace LorraVex.Devices.Readout
{
    /// <summary>
    /// The debugger shows the readout status for each instance.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("ReadoutStatus: {ReadoutStatus}")]
    public class OffloadResultMessage : LorraVexMessege
    {
        public string SerialNumber { get; set; }
        public READOUT_STATUS ReadoutStatus { get; set; }
        public float Percentage { get; set; }
        public IDevice Device { get; set; }
    }
}
