/*
 * Message carrying a device serial number, a data plan detail and an activation flag.
 */
using NordeTor.UI.Models.Database;

namespace NordeTor.BL.Messages
{
    public class DataPlanActivatedMessage
    {
        public bool IsDeviceActivation { get; set; }
        public string DeviceSerialNumber { get; set; }
        public DataPlanDetailModel DataPlan { get; set; }

        public DataPlanActivatedMessage(bool isActivated, string serialNumber, DataPlanDetailModel dataPlan)
        {
            // The isActivated argument is stored as IsDeviceActivation.
            this.IsDeviceActivation = isActivated;
            this.DeviceSerialNumber = serialNumber;
            this.DataPlan = dataPlan;
        }
    }
}
