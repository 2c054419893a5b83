/*
 * Shared asynchronous calibration steps that the conductivity and DO calibration interfaces
 * extend.
 */
using System.Threading.Tasks;

namespace LorraVex.Devices.Calibration
{
    public interface ICalibrationProcess
    {
        Task Start();

        Task Stop();

        Task Cancel();

        Task CancelReading();

        Task Next();

        Task Back();
    }
}
