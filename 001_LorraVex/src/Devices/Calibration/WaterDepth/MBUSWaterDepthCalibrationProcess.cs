/*
 * Runs a reference water-depth calibration for the sensor on one port by handing the work to an
 * MBUSRefWaterDepthOperation. Setting SensorPortName resolves that port's water-depth and
 * temperature channel ordinals and passes the water-depth one to the operation, so it must be set
 * before Start. Start publishes STARTED, runs the calibration, publishes COMPLETED or ERROR from
 * its result, and then turns channel control off.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Sensors;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace LorraVex.Devices.Calibration.WaterDepth
{
    public class MBUSWaterDepthCalibrationProcess : ICalibrationProcess
    {
        /// <summary>
        /// Stays 0 until SensorPortName finds a water-depth channel on the port; a port without one
        /// keeps the previous value.
        /// </summary>
        public Byte k_SENSOR_ORD_WTR_DEPTH;
        public Byte k_SENSOR_ORD_TEMP;

        private string _sensorPortName;

        private readonly MBUSRefWaterDepthOperation _refWaterDepthOperation;
        private readonly IDevice _onsetDevice;
        public string SensorPortName
        {
            get { return _sensorPortName; }
            set
            {
                _sensorPortName = value;
                // The ordinals must be resolved before they are passed on, otherwise the operation
                // would receive the previous port's channel.
                SetChannelOrdinals();
                _refWaterDepthOperation.SetWaterDepthOrdinal(k_SENSOR_ORD_WTR_DEPTH);
            }
        }

        public MBUSWaterDepthCalibrationProcess(IDevice onsetDevice, ILogger logger)
        {
            _onsetDevice = onsetDevice;
            // A device that is not a Device reaches the operation as null.
            _refWaterDepthOperation = new MBUSRefWaterDepthOperation(onsetDevice as Device, logger);
        }

        public void LockChannels()
        {
            // Runs without being awaited, so the caller gets neither completion nor failure from
            // the channel-control command.
            _ = Task.Run(_refWaterDepthOperation.StartCalibration);
        }

        public void UnlockChannels()
        {
            _ = Task.Run(_refWaterDepthOperation.StopCalibration);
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

        public async Task Start()
        {
            Common.Messenger.Current.Publish(new WaterLevelCalibrationOperationMessage { CalibrationStatus = WaterLevelCalibrationStatus.STARTED });

            bool response = await _refWaterDepthOperation.SetCalibration();

            Common.Messenger.Current.Publish(new WaterLevelCalibrationOperationMessage { CalibrationStatus = response ? WaterLevelCalibrationStatus.COMPLETED : WaterLevelCalibrationStatus.ERROR });

            // Channel control is switched off after both COMPLETED and ERROR.
            await _refWaterDepthOperation.StopCalibration();
        }

        public Task Stop()
        {
            throw new NotImplementedException();
        }

        private void SetChannelOrdinals()
        {
            // Takes the first channel on the port with a matching sensor type; the temperature
            // ordinal is found the same way but is only stored here.
            var waterDepthChannel = _onsetDevice.Properties.ChannelsFor(SensorPortName).FirstOrDefault(x => x.Value.SensorSpec.SensorType == SensorType.WaterDepth);
            if (waterDepthChannel != null)
            {
                k_SENSOR_ORD_WTR_DEPTH = waterDepthChannel.Value.Ordinal;
            }

            var tempChannel = _onsetDevice.Properties.ChannelsFor(SensorPortName).FirstOrDefault(x => x.Value.SensorSpec.SensorType == SensorType.Temperature);
            if (tempChannel != null)
            {
                k_SENSOR_ORD_TEMP = tempChannel.Value.Ordinal;
            }
        }
    }
}
