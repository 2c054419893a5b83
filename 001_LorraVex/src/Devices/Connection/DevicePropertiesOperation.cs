using LightInject;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Common.APIExceptions;
using LorraVex.Common.HOBO;
using LorraVex.Commands.USBCommands;
using LorraVex.Logs;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using System;
using System.Linq;
using LorraVex.HOBO;
using LorraVex.Utilities;
using System.Collections.Generic;
using LorraVex.Devices.States;
using System.Threading;

namespace LorraVex.Devices.Connection
{
    /// <summary>
    /// Loads a logger's property definitions, reads or reuses its header memory, turns the header
    /// tags into properties, and works out the start time in the logger's time zone.
    /// </summary>
    public class DevicePropertiesOperation : Operation
    {
        private readonly ILogger _logger;
        private readonly bool debug = true;

        public DevicePropertiesOperation(ILogger logger)
        {
            _logger = logger;
        }

        public void PopulateDeviceWithPropertiesAndHeaderTags(Device onsetDevice, CancellationToken token)
        {
            PopulateDeviceWithPropertiesAndHeaderTags(onsetDevice, null, token);
        }

        /// <summary>
        /// Serial loggers are checked first, so a serial model is never parsed as USB even if other
        /// USB checks would match it.
        /// </summary>
        private HOBOHeaderTag CreateHeaderTagParser(Device onsetDevice)
        {
            short modelNumber = onsetDevice.Properties.ModelNumber.Value;
            DeviceType devType = onsetDevice.Properties.DeviceType.Value;

            if (UtilityMethods.IsSerialLogger(modelNumber))
            {
                _logger.Debug("CreateHeaderTagParser: Serial logger (H21-USB) detected → SerialHOBOHeaderTag");
                return new SerialHOBOHeaderTag();
            }

            // Any device that is not serial and not USB or Shuttle falls through to the BLE
            // parser.
            if (devType == DeviceType.USB || devType == DeviceType.Shuttle || UtilityMethods.IsUSBLogger(modelNumber))
            {
                _logger.Debug($"CreateHeaderTagParser: USB logger (model {modelNumber}) detected → USBHOBOHeaderTag");
                return new USBHOBOHeaderTag();
            }

            _logger.Debug($"CreateHeaderTagParser: BLE logger (model {modelNumber}) detected → BLEHOBOHeaderTag");
            return new BLEHOBOHeaderTag();
        }

        /// <summary>
        /// When raw is given, header bytes come from it instead of the logger; at most 4096 bytes
        /// of raw are used.
        /// </summary>
        public void PopulateDeviceWithPropertiesAndHeaderTags(Device onsetDevice, byte[] raw, CancellationToken token)
        {
            DateTime startTime = DateTime.Now;
            DateTime afterProcessYamlTime = DateTime.Now;

            JsonPropertyParser jsonParser = new JsonPropertyParser(_logger);

            // Development devices use a dedicated model file that is meant for testing only
            // and should not be used for devices from production

            bool useDevelopmentType = UtilityMethods.IsDevelopmentDevice(onsetDevice.Properties.ModelNumber.Value);
            // The model file name comes from the model number unless this is a development device.
            String jsonFilename = useDevelopmentType ? "DevLogger" : UtilityMethods.GetModelNumberFromPID(onsetDevice.Properties.ModelNumber.Value);

            // The definitions must be merged first because StartOfData, which sets the header
            // length, comes from them.
            onsetDevice.MergeNewProperties(jsonParser.ParseLoggerJsonFile(jsonFilename, true, false));

            // Development devices only need the property definitions loaded above
            if (useDevelopmentType == true)
            {
                return;       // All done here
            }

            // In order to determine if any errors occurs when properties are converted and new properties are added, we need to 
            // retrieve the StartOfData value and use it to detemine if the data retrieved from the logger is long enough
            // when processing the HOBOHeaderTag
            token.ThrowIfCancellationRequested();

            DateTime beforeProcessHeaderTagsTime = DateTime.Now;
            int origCount = onsetDevice.GetPropertyCount();

            // We need to get the Tag parser that corresponds to this particular type of device
            HOBOHeaderTag headerTagParser = CreateHeaderTagParser(onsetDevice);

            // We only need to retrieve and process the header tags if we have not done this before. If the device object already
            // has the data retrieved from the device, then go ahead and extract the properties from those tags. 
            if (onsetDevice.DeviceMemory.GetDeviceData() == null)
            {
                // Now retrieve the data from the logger, that is bring in the number of bytes indicated by
                // the StartOfData property
                int startOfData = onsetDevice.Properties.StartOfData.Value;
                // The buffer is exactly StartOfData bytes, so every copy below is limited to that
                // length.
                byte[] data = new byte[startOfData];

                if (raw != null)
                {
                    // Use the raw data already available, up to the first 2048 bytes
                    int rawBytesToCopy = Math.Min(raw.Length < 2048 ? raw.Length : 2048, startOfData);
                    Array.ConstrainedCopy(raw, 0, data, 0, rawBytesToCopy);
                }
                else
                {
                    if (onsetDevice.Properties.DeviceType.Value == DeviceType.RX)
                    {
                        // RX devices are marked valid without reading a header and skip property
                        // conversion and the start time work.
                        onsetDevice.Properties.SetValue<HeaderState>("HeaderState", HeaderState.Valid);
                        return;
                    }

                    if (onsetDevice.Properties.DeviceConnectionType.Value == DeviceConnectionType.USB &&
                        onsetDevice.Properties.DeviceType.Value != DeviceType.RX)
                    {
                        data = new byte[startOfData];
                        int index = 0;
                        // Phoenix USB loggers are read 512 bytes per command, others 64 bytes per
                        // command.
                        int max = UtilityMethods.IsUSBPhoenixLogger(onsetDevice.Properties.ModelNumber.Value) ? 512 : 64;

                        // A response that is null or not good ends the read, and whatever has been
                        // read so far is kept.
                        while (index < startOfData)
                        {
                            DeviceCommand cmd;
                            if (!UtilityMethods.IsUSBPhoenixLogger(onsetDevice.Properties.ModelNumber.Value))
                            {
                                cmd = new CommandREAD(_logger, index);
                            }
                            else
                            {
                                cmd = new CommandREAD512(_logger, index);
                            }
                            CommandResponse response = onsetDevice.ExecuteCommand(cmd, token).Result;
                            if (response != null && response.CommandStatus == STATUS_CODES.STATUS_OK)
                            {
                                try
                                {
                                    // This statement caused a potentially invalid header piece error on some XLE loggers when the result was
                                    // only 30 bytes and not 64. Also, it threw an exception when there were 0 bytes returned at the end of the header. 
                                    // Now we are just copying the bytes returned. Lastly, MobileX had this same issue. It was 30 bytes instead of 64 and no exceptions occurred.

                                    // Copy the response to the data array. Make sure not to overflow the destination array during the last copy.
                                    int bytesToCopy = (index + max) > startOfData ? startOfData - index : max;
                                    int tmp = 0;
                                    int lastBytesCopied = Math.Min(bytesToCopy, response.ResponseData.Length);
                                    // A reply shorter than bytesToCopy is copied as far as it
                                    // goes.
                                    Array.ConstrainedCopy(response.ResponseData, tmp, data, index, lastBytesCopied);
                                }
                                catch (Exception ex)
                                {
                                    _logger.Error("CommandREAD: failed " + ex.Message + ", read abandoned");
                                    break;
                                }
                                // index moves by the full block size even when the last copy was
                                // shorter.
                                index += max;
                            }
                            else
                            {
                                _logger.Error("CommandREAD: no good response, read abandoned");
                                break;
                            }
                        }
                    }
                    else
                    {
                        // now bring in up to inital 2048 bytes
                        CommandDATAREAD command = new CommandDATAREAD(_logger, 0, 2048);
                        CommandResponse response = onsetDevice.ExecuteCommand(command, token).Result;

                        // If there is a communication error return to caller
                        if (response != null && response.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            _logger.Error("PopulateDeviceWithPropertiesAndHeaderTags: Throwing exception on first DATAREAD");
                            throw new COMMAND_EXCEPTION(1, $"DATAREAD command failed with code {response.CommandStatus}");
                        }

                        // Now copy as much the data that is appropriate, up to 2048 bytes into 
                        int bytesToCopy = (response.ResponseData.Length < 2048) ? response.ResponseData.Length : 2048;
                        bytesToCopy = bytesToCopy > startOfData ? startOfData : bytesToCopy;
                        var tmp = 0;
                        Array.ConstrainedCopy(response.ResponseData, tmp, data, tmp, bytesToCopy);
                    }
                }

                // Determine the header state we have just received here, peform tasks based on what we find there If we got back a piece of the header
                // during the manual read process or at any other point in time, then we should not use the contents of this object, just return
                switch (UtilityMethods.IsValidHeader(data, 512))
                {
                    case HeaderState.Corrupt:
                        onsetDevice.HeaderState = HeaderState.Corrupt;
                        onsetDevice.Properties.SetValue<HeaderState>("HeaderState", HeaderState.Corrupt);
                        Messenger.Current.Publish(new HeaderStateMessage { State = HeaderState.Corrupt });
                        break;

                    case HeaderState.Partial:
                        onsetDevice.HeaderState = HeaderState.Partial;
                        onsetDevice.Properties.SetValue<HeaderState>("HeaderState", HeaderState.Partial);
                        Messenger.Current.Publish(new HeaderStateMessage { State = HeaderState.Partial });
                        break;

                    case HeaderState.MFG:
                        onsetDevice.HeaderState = HeaderState.MFG;
                        onsetDevice.Properties.SetValue<HeaderState>("HeaderState", HeaderState.MFG);
                        Messenger.Current.Publish(new HeaderStateMessage { State = HeaderState.MFG });
                        break;

                    case HeaderState.FWUpdate:
                        onsetDevice.HeaderState = HeaderState.FWUpdate;
                        onsetDevice.Properties.SetValue<HeaderState>("HeaderState", HeaderState.FWUpdate);
                        Messenger.Current.Publish(new HeaderStateMessage { State = HeaderState.FWUpdate });
                        break;

                    default:
                        // USB headers are complete after the read loop, so they are stored without
                        // a second read; raw data past the first 2048 bytes fills the rest.
                        if (onsetDevice.Properties.DeviceConnectionType.Value == DeviceConnectionType.USB)
                        {
                            if (raw != null && raw.Length > 2048 && startOfData > 2048)
                            {
                                Array.ConstrainedCopy(raw, 2048, data, 2048, Math.Min(raw.Length, startOfData) - 2048);
                            }
                            onsetDevice.DeviceMemory.StoreNewHeader(data);
                        }
                        else
                        {
                            // If byte count retrieved by the first CommandDATAREAD is not enough, bring in the next 2048 bytes and
                            // add them to the data variable.
                            if (raw == null)
                            {
                                // Non-USB headers longer than 2048 bytes need a second DATAREAD at
                                // offset 2048.
                                if (startOfData > 2048)
                                {
                                    CommandDATAREAD command2 = new CommandDATAREAD(_logger, 2048, 2048);
                                    CommandResponse response2 = onsetDevice.ExecuteCommand(command2, token).Result;

                                    // If there is a communication error return to caller
                                    if (response2.CommandStatus != STATUS_CODES.STATUS_OK)
                                    {
                                        _logger.Error("PopulateDeviceWithPropertiesAndHeaderTags: Throwing exception on second DATAREAD");
                                        throw new COMMAND_EXCEPTION(2, $"DATAREAD command failed with code {response2.CommandStatus}");
                                    }
                                    // The copy length is ResponseLength, limited to the space
                                    // left in data.
                                    Array.ConstrainedCopy(response2.ResponseData, 0, data, 2048, Math.Min(response2.ResponseLength, startOfData - 2048));
                                }

                                // Process the header information just retrieved
                                onsetDevice.DeviceMemory.StoreNewHeader(data);
                            }
                            else
                            {
                                if (raw.Length > 2048)
                                {
                                    // Fill the second part of data with the available raw data
                                    if (startOfData > 2048)
                                    {
                                        // Example: raw at 3000 bytes copies 952 bytes to offset
                                        // 2048; raw at 4096 or more copies 2048 bytes; both are
                                        // limited to the space left in data.
                                        int bytesAvailable = Math.Min(raw.Length < 4096 ? raw.Length - 2048 : 2048, startOfData - 2048);
                                        Array.ConstrainedCopy(raw, 2048, data, 2048, bytesAvailable);
                                    }
                                }
                                onsetDevice.DeviceMemory.StoreNewHeader(data);
                            }
                        }
                        _logger.Debug("PopulateDeviceWithPropertiesAndHeaderTags: Data returned = " + UtilityMethods.ByteArrayToHexString(onsetDevice.DeviceMemory.GetHeaderData()));

                        // Pass the header tag object the data read from the header. The below class will take care of updating the
                        // device object with properties found in the tags
                        try
                        {
                            // The parser reads the stored header back from DeviceMemory instead of
                            // data, so the header must be stored first.
                            headerTagParser.GetHeaderPropertyList(onsetDevice.DeviceMemory.GetHeaderData(), onsetDevice, _logger);
                            _logger.Debug($"PopulateDeviceWithPropertiesAndHeaderTags: Property entry counts: before call to get properties from header tags = {origCount}, after call = {onsetDevice.GetPropertyCount()}");
                        }
                        catch (Exception ex)
                        {
                            _logger.Error("PopulateDeviceWithPropertiesAndHeaderTags: HOBOHeaderTag threw exception " + ex.Message);
                            // Any parser failure is rethrown as HEADER_TAG_EXCEPTION, so the
                            // header is not marked valid.
                            throw new HEADER_TAG_EXCEPTION((short)4, "HOBOHeaderTag.GetHeaderPropertyList failed with message " + ex.Message);
                        }

                        // Update header property
                        onsetDevice.Properties.SetValue<HeaderState>("HeaderState", HeaderState.Valid);
                        // The state is set only after the tags parse without error.
                        onsetDevice.HeaderState = HeaderState.Valid;

                        // Send the header state to the VM
                        Messenger.Current.Publish(new HeaderStateMessage { State = HeaderState.Valid });
                        break;
                }
            }
            else
            {
                try
                {
                    // Pass the header tag object the data read from the header. The below class will take care of updating the
                    // device object with properties found in the tags
                    headerTagParser.GetHeaderPropertyList(onsetDevice.DeviceMemory.GetHeaderData(), onsetDevice, _logger);
                    _logger.Debug($"PopulateDeviceWithPropertiesAndHeaderTags: Property entry counts: before call to get properties from header tags = {origCount}, after call = {onsetDevice.GetPropertyCount()}");
                }
                catch (Exception ex)
                {
                    _logger.Error("PopulateDeviceWithPropertiesAndHeaderTags: HOBOHeaderTag threw exception " + ex.Message);
                    throw new HEADER_TAG_EXCEPTION((short)4, "HOBOHeaderTag.GetHeaderPropertyList failed with message " + ex.Message);
                }
            }


            // Indicate that any value conversions that need to be performed are done so here

            DateTime afterProcessHeaderTagsTime = DateTime.Now;
            TimeSpan totalHeaderProcessTime = afterProcessHeaderTagsTime - beforeProcessHeaderTagsTime;
            _logger.Verbose($"PopulateDeviceWithPropertiesAndHeaderTags: Time to parse read and process header tags was {totalHeaderProcessTime} seconds");

            // Now that the device has been populated with all of the property values, we need to update all of the properties so that they refer back to the
            // device object and not the static property that was created in the property list above
            PropertyConversions propertyConversions = new PropertyConversions(onsetDevice, _logger);
            // For Corrupt, Partial, MFG or FWUpdate headers, properties get the invalid-header
            // conversion before post-processing.
            if (onsetDevice.HeaderState != HeaderState.Valid)
            {
                propertyConversions.ConvertInboundInvalidHeaderProperties(onsetDevice);
            }

            // Perform any necessary conversions to the properties before presenting them to the user
            try
            {
                // Post-processing failures are logged and do not stop the commit or start time
                // work.
                propertyConversions.PostProcessInboundProperties();
            }
            catch (Exception ex)
            {
                _logger.Error("PopulateDeviceWithPropertiesAndHeaderTags: PropertyConversions.PostProcessProperties threw exception " + ex.Message);
            }

            DateTime afterPostProcessPropertiesTime = DateTime.Now;
            totalHeaderProcessTime = afterPostProcessPropertiesTime - afterProcessHeaderTagsTime;
            _logger.Verbose($"PopulateDeviceWithPropertiesAndHeaderTags: Time to post-process properties was {totalHeaderProcessTime} seconds");

            totalHeaderProcessTime = afterPostProcessPropertiesTime - startTime;
            _logger.Verbose($"PopulateDeviceWithPropertiesAndHeaderTags: Total time to process YAML and header tags was {totalHeaderProcessTime} seconds");

            // Changes are committed before StartTime is read, so the value below reflects the
            // header tags.
            onsetDevice.Properties.Commit();

            DateTime startTimeDT = onsetDevice.Property<DateTime>("StartTime").Value;
            var timezone = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(onsetDevice.Properties.StartTimezoneId.Value);

            if (UtilityMethods.IsUSBLogger(onsetDevice.Properties.ModelNumber.Value))
            {
                // Only USB loggers store the resolved time zone id in StartTZString.
                onsetDevice.Properties.SetValue<string>("StartTZString", timezone.Id);
            }

            var loc = UtilityMethods.GetAbbrevationForTimeZone(onsetDevice.Properties.StartTimezoneId.Value);

            // Pick the abbreviation that matches the daylight saving state at the start time
            string locTimeZone = timezone.IsDaylightSavingTime(startTimeDT) ? loc.Item1 : loc.Item2;

            // Compute the StartTimeInTZ value 
            DateTime locTime = DateTime.SpecifyKind(startTimeDT, DateTimeKind.Unspecified);
            // StartTime is treated as UTC and converted to the logger's time zone; the SpecifyKind
            // result above is overwritten.
            locTime = TimeZoneInfo.ConvertTime(startTimeDT, TimeZoneInfo.Utc, timezone);

            onsetDevice.Properties.SetValue<DateTime>("StartTimeInTZ", locTime);
            // Example: 03/14/2024 09:05:00 followed by the time zone abbreviation.
            onsetDevice.Properties.SetValue<string>("StartTimeTZ", locTime.ToString("MM/dd/yyyy HH:mm:ss") + " " + locTimeZone);

            _logger.Debug($"DevicePropertiesOperation.PopulateDeviceWithPropertiesAndHeaderTags : properties found {onsetDevice.Properties.Count}");
        }

        /// <summary>
        /// Returns the parsed definitions without merging them into onsetDevice.
        /// </summary>
        public Dictionary<string, IDeviceProperty> PopulateDeviceProperties(string jsonFileName, Device onsetDevice)
        {
            JsonPropertyParser jsonParser = new JsonPropertyParser(_logger);
            return jsonParser.ParseLoggerJsonFile(jsonFileName, true, true);
        }

        // Use this if it's a sensor
        public Dictionary<string, IDeviceProperty> PopulateSensorProperties (string jsonFileName, Device onsetDevice)
        {
            JsonPropertyParser jsonParser = new JsonPropertyParser(_logger);
            // Sensor files are read with the sensor parser, not the logger parser.
            return jsonParser.ParseSensorJsonFile(jsonFileName, true, false);
        }
    }
}
