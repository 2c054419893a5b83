/*
 * A data-less message; its type is the entire signal.
 */
namespace NordeTor.BL.Messages
{
    public class UpdateWaterLevelCalibrationMessage : NordeTorMessage
    {
        public UpdateWaterLevelCalibrationMessage()
        {
        }

    }
}
