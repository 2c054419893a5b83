using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using System.Threading.Tasks;

namespace LorraVex.Devices.Calibration.WaterDepth
{
    /// <summary>
    /// Class for managing a water depth calibration process.
    /// </summary>
    public class RefWaterLevelCalibrationProcess : ICalibrationProcess
    {
        /// <summary>
        /// Holds the single operation reused for each Start call.
        /// </summary>
        private readonly ReferenceWaterLevelOperation refWaterLevelOperation;
        private readonly Device onsetDevice;

        /// <summary>
        /// Constructor for water depth calibration process. 
        /// </summary>
        /// <param name="onsetDevice">In LorraVex, the process operates on the physical device directly (i.e. The MX device).</param>
        public RefWaterLevelCalibrationProcess(Device onsetDevice, ILogger logger)
        {
            refWaterLevelOperation = new ReferenceWaterLevelOperation(logger);
            this.onsetDevice = onsetDevice;
        }

        public Task Back()
        {
            throw new NotImplementedException();
        }

        public Task Cancel()
        {
            throw new NotImplementedException();
        }

        public Task CancelReading()
        {
            throw new NotImplementedException();
        }

        public Task Next()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Performs the operation to start the water depth calibration: Sets reference depth.
        /// </summary>
        /// <returns>A task that completes when the operation has finished.</returns>
        public Task Start()
        {
            // Start completes when the whole reference-level write finishes; the returned status
            // is discarded and reported only through the messenger.
            return Task.Run(async () =>
            {
                await refWaterLevelOperation.SetReferenceWaterLevel(onsetDevice);
            });
        }

        public Task Stop()
        {
            throw new NotImplementedException();
        }
    }
}
