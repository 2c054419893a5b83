/*
 * Finds or creates a device's sensor port for a sensor serial number, and adds channel properties
 * for that sensor's measurements. New ports and channels are registered on the device through
 * UtilityMethods.AddToProperties. The port that BuildSensorPort returns is what
 * BuildDynamicChannelProperties takes, and it hands back that port's connected sensor. Both
 * methods log through one static logger.
 */
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Models;
using LorraVex.Sensors;
using System.Collections.Generic;
using System.Linq;


namespace LorraVex.Utilities
{
    internal static class DeviceUtilities
    {
        static ILogger _logger = NorsaFen.Current.Logger;

        /// <summary>
        /// A serial number of 0 looks the port up under the key SensorPort1. Any other number takes
        /// the first sensor port whose connected sensor has that serial. When nothing matches, a
        /// new port is built, added to the device and returned.
        /// </summary>
        public static ISensorPort BuildSensorPort(IDevice device, uint serialNumber)
        {
            IDeviceProperty<ISensorPort>? sensorPortProperty;

            //for HX temp only devices serial number = 0 , check for sensor1 port and add in
            if (serialNumber == 0 && device.Properties.ContainsKey("SensorPort1"))
                sensorPortProperty = (IDeviceProperty<ISensorPort>?)device.Properties["SensorPort1"];
            else
                sensorPortProperty = (from sp in device.Properties.SensorPorts
                                      where sp.Value.ConnectedSensor != null && sp.Value.ConnectedSensor.SerialNumber == serialNumber
                                      select sp).FirstOrDefault();

            ISensorPort sensorPort = null!;

            if (sensorPortProperty == null)
            {

                // A nonzero serial with no matching port gets an interchangeable MBUS port keyed
                // by that serial, e.g. serial 1234 gives the key SensorPort1234.
                if (serialNumber > 0)
                {
                    sensorPort = new SensorPort
                    {
                        IsInterchangeable = true,
                        PortType = SensorPortType.MBUS,
                        IsPluggedIn = true,
                        ConnectedSensor = new Sensor
                        {
                            SerialNumber = serialNumber
                        }
                    };

                    _logger.Debug($"Adding new Sensor Port Serial Number {serialNumber}");


                    sensorPortProperty = DevicePropertyBuilder.Build($"SensorPort{serialNumber}", sensorPort, PropertyType.Configurable, false);
                }
                else//If an 8pendant does not fetch 'Device state' at the time of download
                {
                    // Serial 0 with no SensorPort1 entry gets an on-board, non-interchangeable
                    // port stored under SensorPort1, the same key the lookup above checks.
                    sensorPort = new SensorPort
                    {
                        IsInterchangeable = false,
                        PortType = SensorPortType.OnBoard,
                        IsPluggedIn = true,
                        ConnectedSensor = new Sensor
                        {
                            SerialNumber = serialNumber
                        }
                    };

                    _logger.Debug($"Adding new Sensor Port Serial Number {serialNumber}");


                    sensorPortProperty = DevicePropertyBuilder.Build($"SensorPort1", sensorPort, PropertyType.Configurable, false);
                }

                UtilityMethods.AddToProperties(device, sensorPortProperty);
            }
            else
            {
                // An existing port is returned as found; its plug state and connected sensor are
                // not changed.
                sensorPort = sensorPortProperty.Value;
            }

            return sensorPort;
        }

        /// <summary>
        /// Adds to the device the channels that its dynamic sensor mapping gives for the measurements
        /// of the sensor with this serial number (0 for the bundled sensor), and returns the sensor
        /// connected to the port.
        /// </summary>
        public static ISensor BuildDynamicChannelProperties(IDevice device, ISensorPort sensorPort, uint serialNumber, List<MBUSChannelMeasurement> channelMeasurements)
        {
            var channelProperties = DeviceDefProperties.Instance.GetDynamicChannelProperties(device.Properties.ModelNumber.Value, serialNumber, channelMeasurements);
            // With no channel mapping for this model and serial, nothing is added to the device,
            // but the connected sensor is still returned.
            if (channelProperties == null)
            {
                _logger.Debug($"BuildDynamicChannelProperties: no channels for sensor serial number {serialNumber}");
                return sensorPort?.ConnectedSensor;
            }

            foreach (var channelProperty in channelProperties)
            {
                UtilityMethods.AddToProperties(device, channelProperty);
            }

            // Gives null when sensorPort is null, since the null-conditional access skips
            // ConnectedSensor.
            return sensorPort?.ConnectedSensor;
        }
    }
}
