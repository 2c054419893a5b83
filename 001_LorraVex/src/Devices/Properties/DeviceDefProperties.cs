/*
 * Loads and caches device property sets per model number, and builds channel properties for
 * sensors reported over MBUS. One lazily created shared instance holds the cache as a dictionary
 * keyed by model number string. PopulateDeviceProperties reads "<model>.json" once per model and
 * stores the result. GetDeviceProperties and GetDeviceChannelDetails index that cache directly, so
 * they need PopulateDeviceProperties to have run for the model first; an unknown model throws
 * KeyNotFoundException. GetDynamicChannelProperties does not use the cache: it joins channel
 * measurements with the model's dynamic sensor mapping and the SensorTable.
 */
using LorraVex.Devices.Connection;
using LorraVex.Logs;
using LorraVex.Models;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Channel = LorraVex.Sensors.Channel;

namespace LorraVex.Devices.Properties
{
    public sealed class DeviceDefProperties
    {
        private static DeviceDefProperties instance;
        /// <summary>
        /// The outer key is the model number string; the inner key is a property name such as
        /// "Channel3".
        /// </summary>
        public Dictionary<string, Dictionary<string, IDeviceProperty>> NewDeviceProperties { get; private set; } = [];
        private readonly ILogger _logger;

        private DeviceDefProperties()
        {
            _logger = NorsaFen.Current.GetInstance<ILogger>("");
        }

        public static DeviceDefProperties Instance
        {
            get
            {
                // Created on the first read and reused by every later call.
                instance ??= new DeviceDefProperties();
                return instance;
            }
        }

        public static Dictionary<string, IDeviceProperty> GetDeviceProperties(string model)
        {
            // Throws KeyNotFoundException when the model has not been populated.
            return Instance.NewDeviceProperties[model];
        }

        public List<IChannel> GetDeviceChannelDetails(string modelNumber)
        {
            // Keeps only channel-typed properties and sorts them by key string, so "Channel10"
            // comes before "Channel2"; the result is not in numeric order.
            var deviceChannels = NewDeviceProperties[modelNumber].Where(c => c.Value.PropertyValueType == PropertyValueType.Channel).OrderBy(c => c.Key).Select(c => (c.Value as IDeviceProperty<IChannel>).Value).ToList();
            return deviceChannels;
        }

        public void PopulateDeviceProperties(string modelNumber)
        {
            try
            {
                // Repeat calls for a loaded model return here, so each model file is read at most
                // once.
                if (NewDeviceProperties.ContainsKey(modelNumber))
                {
                    return;
                }
                var devicePropertiesOperation = new DevicePropertiesOperation(_logger);
                var modelProperties = devicePropertiesOperation.PopulateDeviceProperties(modelNumber + ".json", null);
                // The same dictionary object is cached here and edited below, so the replacements
                // for model "8709" land in the cached entry.
                NewDeviceProperties.Add(modelNumber, modelProperties);

                // Only for model "8709", each non-battery channel is rebuilt under its
                // "Channel<id>" key with a scaling range from UpdateScalingRangeByOrdinal. The
                // list is already materialized, so the dictionary can be written during the loop.
                if (modelNumber == ((short)8709).ToString())
                {
                    var channels = GetDeviceChannelDetails(modelNumber);
                    foreach (var channel in channels)
                    {
                        if (channel.SensorSpec.MeasurementType == MeasurementType.Battery) continue;
                        (modelProperties)["Channel" + channel.ChannelId] = DevicePropertyBuilder.Build("Channel" + channel.ChannelId, UtilityMethods.UpdateScalingRangeByOrdinal(channel), PropertyType.Configurable, false, false);
                    }
                }
                _logger.Information($"Number Of Populated Properties For Logger {modelNumber} are {modelProperties.Count}");
            }
            catch (Exception ex)
            {
                // Failures are swallowed. If the failure came after the Add, the model stays
                // cached. If it came before, the model is absent and a later call retries.
                _logger?.Debug("PopulateDeviceProperties: Caught exception " + ex.Message + " when populating device in file " + modelNumber + ".yml");
            }
        }

        /// <summary>
        /// Returns an empty list when nothing matches, and null when an unexpected exception is
        /// caught.
        /// </summary>
        public List<IDeviceProperty> GetDynamicChannelProperties(short modelNumber, uint sensorSN, List<MBUSChannelMeasurement> channelMeasurements)
        {
            try
            {
                var deviceProperties = new List<IDeviceProperty>();
                var dynmicSensorMappings = new JsonPropertyParser(_logger).ParseDynamicSensorMappingJsonFile(modelNumber.ToString());
                // For PAR Logger channels are populated based on SN of sensors connected, where as rest of the sensors in closed environment eg MX1102, 
                // MX2201 are bundled with SN so channels will always be with SN = 0, in such cases it can directly process SN = 0.
                var channelMeasurementsMBSs = channelMeasurements.Where(x => sensorSN == 0 ? x.GroupType == 0 : x.SerialNumber == sensorSN);
                foreach (var mbusChannel in channelMeasurementsMBSs)
                {
                    // A measurement is skipped when no mapping has its SID or the mapped name is
                    // empty.
                    var sensorNameMapping = dynmicSensorMappings.FirstOrDefault(x => x.SID == mbusChannel.ChannelSID);
                    var sensorName = sensorNameMapping?.SensorName ?? string.Empty;
                    if (sensorNameMapping == null || string.IsNullOrEmpty(sensorName)) continue;
                    var (sensorSpec, ioInformation, xfers) = SensorTable.Instance[(modelNumber, sensorName)];

                    var channel = UtilityMethods.CreateChannel(sensorName, modelNumber) as Channel;
                    channel.IsLoggingEnabled = channel.ChannelEnabled = sensorNameMapping.IsLoggingEnabled;
                    channel.DefaultVisible = true;
                    channel.Ordinal = mbusChannel.ChannelOrdinal;
                    channel.ChannelId = mbusChannel.ChannelOrdinal;
                    // Order -1 in the mapping means use the ordinal; for example, order -1 with
                    // ordinal 4 gives Order 4.
                    channel.Order = sensorNameMapping.Order == -1 ? mbusChannel.ChannelOrdinal : sensorNameMapping.Order;
                    channel.Type = string.Empty;
                    channel.Xfer = xfers;

                    channel.SensorSpec = sensorSpec;
                    channel.ChannelSpec = ioInformation;
                    channel.IsAdvertised = true;
                    channel.IsDerived = sensorNameMapping.IsDerived;

                    // For these models, temperature, conductivity and soil temperature channels
                    // get a scaling range of 1, whatever CreateChannel set.
                    if (UtilityMethods.IsNewSoilMoistureLogger(modelNumber))
                    {
                        switch (channel.SensorSpec.MeasurementType)
                        {
                            case MeasurementType.Temperature:
                            case MeasurementType.Conductivity:
                            case MeasurementType.SoilTemperature:
                                channel.ScalingRange = 1;
                                break;
                        }
                    }

                    if (sensorNameMapping.DependsOn == null || sensorNameMapping.DependsOn.Count == 0)
                    {
                        channel.DependentOn = [];
                    }
                    else
                    {
                        var dependentChannelIds = new List<int>();
                        try
                        {
                            foreach (var depend in sensorNameMapping.DependsOn)
                            {
                                // Dependencies resolve only against properties already built in
                                // this loop, matched by sensor type name. A dependency must
                                // therefore come from an earlier measurement. If any one is
                                // missing, the error is logged and this whole channel is left out.
                                var dependentChannel = deviceProperties.FirstOrDefault(x => (x as IDeviceProperty<IChannel>).Value.SensorSpec.SensorType.ToString() == depend);
                                if (dependentChannel == null) throw new InvalidDataException($"Invalid DependsOn Data passed in SensorMapping. => {depend}");
                                dependentChannelIds.Add((dependentChannel as IDeviceProperty<IChannel>).Value.ChannelId);
                            }
                        }
                        catch (InvalidDataException ex)
                        {
                            _logger.Error("GetMBUSLoggerChannelProperties: " + ex.Message);
                            continue;
                        }

                        channel.DependentOn = dependentChannelIds.ToArray();
                        // Channels that depend on other channels always have both alarms turned
                        // off.
                        channel.HighAlarmEnabled = channel.LowAlarmEnabled = false;
                    }

                    if (sensorSpec.SensorType == SensorType.Battery)
                    {
                        // Battery channels are never logged or configurable, whatever the mapping
                        // says.
                        channel.IsLoggingEnabled = channel.IsConfigurable = false;
                    }
                    else
                    {
                        channel.IsConfigurable = sensorNameMapping.IsConfigurable;
                    }

                    // Group 0 maps to "SensorPort1"; otherwise the serial number is used, for
                    // example serial 12345 gives "SensorPort12345".
                    channel.SensorPort = mbusChannel.GroupType == 0 ? "SensorPort1" : $"SensorPort{mbusChannel.SerialNumber}";
                    if (sensorSpec != null) channel.ConfiguredSensorId = sensorSpec.SID;

                    // For example, channel id 2 from serial 12345 is named "Channel2-12345", and
                    // group 0 gives "Channel2". The suffix keeps names apart when several sensors
                    // report the same ordinal.
                    var deviceProperty = DevicePropertyBuilder.Build($"Channel{channel.ChannelId}{(mbusChannel.GroupType != 0 ? $"-{mbusChannel.SerialNumber}" : "")}", (IChannel)channel, PropertyType.Configurable, false, false);
                    deviceProperties.Add(deviceProperty);
                }
                return deviceProperties;
            }
            catch (Exception ex)
            {
                // After logging, control falls through to return null.
                _logger?.Debug("GetMBUSLoggerSensorNameMapping: Caught exception " + ex.Message + " when populating device in file " + modelNumber + ".json");
            }
            return null;
        }
    }
}
