/*
 * Requests the device's dynamic measurements and decodes the reply into a flat list of channel
 * readings. Each reading is grouped under a group type and a serial number. The model number
 * passed at construction selects the sensor-name mapping file. Together with each channel's SID,
 * it picks the SensorTable entry that turns the raw value into a real value.
 */
using LorraVex.Logs;
using LorraVex.Models;
using LorraVex.Utilities;
using LorraVex.Sensors;
using static LorraVex.Utilities.UtilityMethods;
using LorraVex.Devices.Properties;

namespace LorraVex.Commands
{
    public class CommandDYNAMICREAD : BleCommand
    {
        /// <summary>
        /// Kept for the lookups at parse time: the mapping file name and the SensorTable key.
        /// </summary>
        private readonly short _modelNumber;
        /// <summary>
        /// Holds only the readings from the last successful parse. It is replaced on every OK
        /// reply, before the failure check.
        /// </summary>
        public List<MBUSChannelMeasurement> ChannelMeasurements { get; private set; }

        public CommandDYNAMICREAD(ILogger logger, short modelNumber) : base(logger, 0x90, 0x0C)
        {
            _modelNumber = modelNumber;
            // Response size requested for this command.
            _dataSizeNeeded = 100;

            CommandName = "CommandDYNAMICREAD";
            CommandBytes = InitializeCommandBytes(0x08, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                // Loaded on every reply. A null result is tolerated further down, where the sensor
                // name falls back to an empty string.
                List<ChannelSensorNameMapping> sensorNameMappings = new JsonPropertyParser(_logger).ParseDynamicSensorMappingJsonFile(_modelNumber.ToString());
                ChannelMeasurements = new List<MBUSChannelMeasurement>();

                var responseData = commandResponse.ResponseData.Length;
                byte[] dynamicMeasurementReadData = new byte[responseData];
                Array.ConstrainedCopy(commandResponse.ResponseData, 0, dynamicMeasurementReadData, 0, responseData);

                // Byte 3 set to 0x01 marks a device-side failure. A reply too short to hold bytes
                // 3 and 4 also fails, and the status is rewritten.
                if (dynamicMeasurementReadData.Length < 4 || dynamicMeasurementReadData[3] == 0x01)
                {
                    commandResponse.CommandStatus = Common.STATUS_CODES.STATUS_COMMAND_FAILED;
                    return false;
                }

                // parsing starts from 6th Index.
                int index = 6;
                // Byte 4 caps the total number of channels. The cap is checked only before each
                // group, so the channels of the group being read are all added.
                while ((index < dynamicMeasurementReadData.Length) && (ChannelMeasurements.Count < dynamicMeasurementReadData[4]))
                {
                    // Group record layout: type (1 byte), serial (4), channel count (1), then 7
                    // bytes per channel. For example, a group at index 6 has its count at 11, its
                    // first channel at 12–18 and its second at 19.
                    byte groupType = dynamicMeasurementReadData[index];

                    index++;
                    uint serialnumber = dynamicMeasurementReadData.ConvertBytesToUInt32(index);

                    index += 4;
                    byte numberOfChannelMeasurements = dynamicMeasurementReadData[index];

                    index++;
                    for (int i = 0; i < numberOfChannelMeasurements; i++)
                    {
                        byte channelOrdinal = dynamicMeasurementReadData[index];

                        index++;
                        // The 16-bit SID is used to find a sensor name in the mapping list.
                        short channelSID = (short)dynamicMeasurementReadData.ConvertBytesToUInt16(index);
                        
                        index += 2;
                        uint rawMeasurement = dynamicMeasurementReadData.ConvertBytesToUInt32(index);

                        // The key is (model, sensor name). When no mapping matches the SID, the
                        // name is an empty string. The raw value is cast to int before conversion,
                        // so values above int.MaxValue arrive negative.
                        double dblchannelMeasurement = SensorTable.Instance[(_modelNumber, sensorNameMappings?.FirstOrDefault(x => x.SID == channelSID)?.SensorName ?? "")].Item3.DataRawToReal((int)rawMeasurement);

                        index += 4;
                        ChannelMeasurements.Add(new MBUSChannelMeasurement()
                        {
                            GroupType = groupType,
                            SerialNumber = serialnumber,
                            ChannelOrdinal = (byte)(channelOrdinal + 1),
                            ChannelSID = channelSID,
                            ChannelMeasurement = dblchannelMeasurement
                        });
                    }
                }

                var measurementsStringBuilder = new System.Text.StringBuilder();
                measurementsStringBuilder.AppendLine("CommandDYNAMICREAD response :");
                foreach (var measurement in ChannelMeasurements)
                {
                    // Append measurement information to the StringBuilder
                    measurementsStringBuilder.AppendLine($"Group Type = {measurement.GroupType}, Serial Number = {measurement.SerialNumber}, Channel Ordinal = {measurement.ChannelOrdinal}, Channel SID = 0x{measurement.ChannelSID.ToString("X2")}, Channel Measurement = {measurement.ChannelMeasurement}");
                }
                // The whole list is logged at debug level as one multi-line message.
                _logger.Debug(measurementsStringBuilder.ToString());

                return true;
            }

            // A non-OK status returns false and leaves CommandStatus unchanged.
            return false;
        }

        /// <summary>
        /// Describes the constructor's model number parameter as UInt16 for callers that build
        /// commands from text.
        /// </summary>
        public static string ParameterInfo() => "modelNumber: [" + PropertyValueType.UInt16.GetParameterTypeInfo() + "]";
    }
}
