/*
 * Defines the status message carrying a firmware type, update status and progress percentage.
 */
using LorraVex.Common;

namespace LorraVex.Firmware;

public class FirmwareUpdateStatusMessage:LorraVexMessege
{
    public string FirmwareType { get; set; }
    public FIRMWARE_UPDATE_STATUS FirmwareUpdateStatus { get; set; }
    public float Percentage { get; set; }
}
