using NordeTor.BL.Interfaces;
using LorraVex.Devices;

namespace NordeTor.BL.Helpers
{
    public class PreProcessor
    {
        /// <summary>
        /// Deliberately does nothing before device processing.
        /// </summary>
        public static void Preprocess(IDevice device, IDeviceService deviceService)
        {
            /* No need to do anything */
        }
    }
}
