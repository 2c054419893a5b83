using System;
using System.Collections.Generic;
using System.Linq;
using LorraVex.Common;
using LorraVex.Devices.Metadata;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// NEWREAD command with a size of 64 bytes. Used by the Hobo MX devices.
    /// </summary>
    public class CommandNEWREAD64 : BleCommand
    {
        private byte[] _sensorBits;
        private readonly List<IChannel> _channelList;
        private readonly short _modelNumber;

        /// <summary>
        /// Details of the result of the operation. The index of sensor refers to the physical motherboard sensor port, and the double refers to the sensor data.
        /// </summary>
        public Dictionary<int, double> SensorReadingDictionary
        {
            get;
            private set;
        }

        public bool IsWaterDetect
        {
            get;
            private set;
        }
        /// <summary>
        /// Constructor of the Command for new read with 64 bytes of data.
        /// </summary>
        /// <param name="logger">logger</param>
        /// <param name="channelList">channel list</param>
        /// <param name="modelNumber">model number</param>
        public CommandNEWREAD64(ILogger logger, List<IChannel> channelList, short modelNumber)
        : base(logger, 4, 4)
        {
            CommandName = "CommandNEWREAD64";
            _dataSizeNeeded = CommandValues._typeNewRead64DataMemorySize;
            _channelList = channelList;
            _modelNumber = modelNumber;
            int numberOfDataBytes = 8;
            CommandBytes = InitializeCommandBytes(numberOfDataBytes);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }

        /// <summary>
        /// Process the results from the device.
        /// </summary>
        /// <param name="commandResponse"></param>
        /// <returns></returns>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            CommandResponse commandResultResponse = (CommandResponse)(object)commandResponse;

            if (commandResultResponse.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                // Readings start after the first two response bytes; every later byte is kept as
                // sensor data.
                int sensorByteCount = commandResultResponse.ResponseData.Length - 2;// skip command result byte and sensor state byte
                _sensorBits = new byte[sensorByteCount];
                Array.ConstrainedCopy(commandResultResponse.ResponseData, 2, _sensorBits, 0, sensorByteCount);
                int raw; // holds the current sensor reading
                int index = 0;// used to keep track of where we are in the sensorBits array

                //Start by putting the selected devices into the Dictionary.
                SensorReadingDictionary = new Dictionary<int, double>();

                //Some devices can send Ordinals in an order we didn't predict.
                int[] currentReadlist = LoggerCatalogue.Loggers.First(l => _modelNumber == l.LoggerPID).NEWREADMap;
                // For these two models, the read order comes from the configured channel order
                // rather than the catalogue map.
                if (_modelNumber == 10241 || _modelNumber == 10240)
                {
                    currentReadlist = _channelList.OrderBy(x => x.Order).Select(x => (int)x.Ordinal).ToArray();
                }

                foreach (var ordinal in currentReadlist)
                {
                    // First throws if an ordinal in the read list has no matching channel.
                    IChannel channel = _channelList.First(s => ordinal == s.Ordinal);

                    // A channel without a transfer function still takes up 4 bytes, so index
                    // advances to keep the later readings in line.
                    if (channel.Xfer != null)
                    {
                        try
                        {
                            if (channel.SensorSpec.SensorType == SensorType.Battery)
                            {
                                // For these models, the battery slot begins with a 4-byte
                                // water-detect word (1 means detected) followed by a 1-byte
                                // battery value, 5 bytes in all.
                                if (_modelNumber == 8707 || _modelNumber == 8708 || _modelNumber == 9472)
                                {
                                    raw = (int)_sensorBits.ConvertBytesToUInt32(index);
                                    IsWaterDetect = raw == 1;
                                    index += 4;
                                    raw = _sensorBits.ConvertBytesToUInt8(index);
                                    index++;
                                }
                                else if (_modelNumber == 9222)
                                {
                                    raw = _sensorBits.ConvertBytesToUInt8(index);
                                    // For this model, the battery value is one byte inside a
                                    // 2-byte slot.
                                    index += 2;
                                }
                                else
                                {
                                    raw = _sensorBits.ConvertBytesToUInt8(index);
                                    index++;
                                }

                                //raw = Unsigned Sensor Data if plugged in
                                //    Min Voltage at Sensor Value (Default 11)
                                //    Max Voltage at Sensor Value (Default 55 or &B110111)
                                if (raw > channel.ChannelSpec.SensorRangeHighRaw)
                                {
                                    raw = channel.ChannelSpec.SensorRangeHighRaw;
                                }
                                else if (raw < channel.ChannelSpec.SensorRangeLowRaw)
                                {
                                    raw = channel.ChannelSpec.SensorRangeLowRaw;
                                }
                            }
                            else
                            {
                                raw = (int)_sensorBits.ConvertBytesToUInt32(index);
                                index += 4;
                            }

                            double value = 0;
                            // An MX2001 velocity channel goes through Hold instead of the normal
                            // raw-to-real conversion.
                            if (channel.ConfiguredSensorId == SensorId.VelocityInches && UtilityMethods.IsMX2001(_modelNumber))
                            {
                                value = channel.Xfer.Hold(raw);
                            }
                            else
                            {
                                value = channel.Xfer.DataRawToReal(raw);
                            }
                            // Add throws on a repeated ordinal, and the catch only logs it.
                            // Because index has already advanced, later readings stay aligned.
                            SensorReadingDictionary.Add((int)channel.Ordinal, value);
                        }
                        catch (Exception e)
                        {
                            _logger?.Error($"NEWREAD64: Caught exception \"{e.Message}\" while setting up sensor report");
                        }
                    }
                    else
                    {
                        index += 4;
                    }
                }
                return true;
            }

            return false;
        }
    }
}
