/*
 * Message flagging whether a conductivity calibration is running; the flag stays writable after
 * construction.
 */
using LorraVex.Common;

namespace LorraVex.Devices.Calibration.Conductivity
{
    public class ConductivityCalibrationMessage : LorraVexMessege
    {
        public bool IsCalibrating { get; set; }
        public ConductivityCalibrationMessage(bool isCalibrating)
        {
            IsCalibrating = isCalibrating;
        }
    }
}
