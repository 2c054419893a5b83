/*
 * Reads logger dumps from serial smart-sensor HOBO devices, which hold a tagged header followed by
 * a bit-packed circular sample area. ParseSerialHeader runs first and fixes the data start offset
 * and the initial bit position. ParseHeaderAndPopulateDevice then builds a Device from the header.
 * ParseData builds the parsed channels, adding a derived dew point channel for each temperature/RH
 * pair, and moves the read position to the oldest sample when the log has wrapped. It then loops
 * sample by sample, reading each channel's bits until an EOF flag or the sample limit. All methods
 * share CurrentBitOfArray, CurrentByteOfArray, StartOfDataForSerialLogger and IsSerialEof.
 */
using LorraVex.Abstractions.Sensors;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfer;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Common.Sensors;

namespace LorraVex.Common.HOBO
{
    /// <summary>
    /// Serial HOBO (ie "Smart sensor") Parser
    /// Reads hobo records from serial HOBO devices.
    /// </summary>
    public class SerialHOBOParser : LorraVex.HOBO.HOBOParser
    {
        /// <summary>
        /// Ordinal of the last serial channel whose property string contains "temp", or -1 when no
        /// temperature channel is waiting for an RH partner.
        /// </summary>
        int tempIndex = -1;
        int rhIndex = -1;
        /// <summary>
        /// Number of dew point channels created so far; it is added to the last logging-enabled
        /// ordinal so that each derived channel gets a distinct ordinal.
        /// </summary>
        int countOfDependentChannel;
        /// <summary>
        /// Set by UpdateEOFStatusAfterReading and checked at the top of each ParseData loop pass to
        /// stop reading samples.
        /// </summary>
        private bool IsSerialEof;

        // index where serial data starts within the parsed logger data
        private int StartOfDataForSerialLogger;

        /// <summary>
        /// The base is given null, and the header tag parser is replaced with the serial variant
        /// that ParseSerialHeader uses to read the tag list.
        /// </summary>
        public SerialHOBOParser()
            : base(null)
        {
            HeaderTagParser = new SerialHOBOHeaderTag();
        }

        /// <summary>
        /// Get channel specific name and bit size
        /// </summary>
        /// <param name="channel">IChannel</param>
        /// <param name="channelType">ChannelDataCategory</param>
        /// <returns>Name, bit size</returns>
        protected override (string, int) GetChannelSpecificNameAndBitSize(IChannel channel, ChannelDataCategory channelType)
        {
            // The cast throws InvalidCastException for any channel that is not a SerialChannel;
            // the name comes from PropertyString and the width from SampleBits.
            SerialChannel serialChannel = (SerialChannel)channel;
            return (serialChannel.PropertyString, serialChannel.SampleBits);
        }

        /// <summary>
        /// Gets event flag bit size
        /// </summary>
        /// <param name="channel">IChannel</param>
        /// <returns>Event flag bit size</returns>
        protected override int GetEventFlagBitSize(IChannel channel)
        {
            // The event flag is read with the same width as the channel's own samples.
            return ((SerialChannel)channel).SampleBits;
        }

        /// <summary>
        /// Adjust data to account for wrapped mode
        /// </summary>
        /// <remarks>
        /// This entire method is mostly a hack. A better way might be to adjust the
        /// data start and end and the count of samples when building the parsed file
        /// structure: ie before any reading happens.
        /// </remarks>
        private void AdjustForSerialWrapMode(byte[] hoboData)
        {
            // bail out if log has not wrapped
            if (hoboDevice.Property<short>("WrapCount").Value == 0)
            {
                // Unwrapped logs keep the start position and StartTime set by ParseSerialHeader
                // and GetSerialData.
                return;
            }

            //get bits per sample
            int iBitsPerSampleSerial = 0;
            // Needs ParsedChannels already built, which is why ParseData calls this after
            // BuildParsedChannels; the sum is the width of one full sample row.
            ParsedChannels.ForEach(x => iBitsPerSampleSerial += x.BitSize);

            // device size and header size
            int DeviceSize = hoboDevice.Properties.DeviceSize.Value;
            // The header ends where the serial data starts, so everything from here to DeviceSize
            // is the circular sample area.
            int HeaderSize = StartOfDataForSerialLogger;

            // find sync point
            int oldestSyncBit = CurrentBitOfArray + iBitsPerSampleSerial - ((hoboDevice.Property<short>("WrapCount").Value * ((DeviceSize - HeaderSize) * 8)) % iBitsPerSampleSerial);

            // now back off bit by bit until we hit eof marker
            int checkForTimeOfEof = oldestSyncBit;
            // Steps one whole sample at a time from the estimated sync bit toward the end of the
            // device, looking for the EOF flag. A read exception also ends the search at the
            // current position. Example: DeviceSize 1001 and header 100 give 7208 data bits; with
            // 24-bit samples, WrapCount 1 and CurrentBitOfArray 800, 7208 % 24 = 8, so the search
            // starts at bit 816.
            while (checkForTimeOfEof < (DeviceSize * 8))
            {
                try
                {
                    if (UtilityMethods.GetXBitsWrap(hoboData, checkForTimeOfEof, HeaderSize, DeviceSize, EventFlagSize) == EventFlag)
                    {
                        break;
                    }

                }
                catch (Exception)
                {
                    break;
                }
                checkForTimeOfEof += iBitsPerSampleSerial;
            }

            //point at 1st sample after EOF
            int dataStartPoint = checkForTimeOfEof + EventFlagSize;
            // now move back toward begingin of data sample by sample

            //convert sample to bits
            int dataBit = HeaderSize * 8;
            // Reduces the EOF position by whole samples until it lies within the first sample slot
            // after the header, which gives the sample phase of the data relative to the header.
            while (checkForTimeOfEof >= dataBit + iBitsPerSampleSerial)
            {
                checkForTimeOfEof -= iBitsPerSampleSerial;
            }

            // now back off
            if ((DeviceSize * 8) - (iBitsPerSampleSerial - checkForTimeOfEof) > dataStartPoint)
            {
                // Maps that phase to the last aligned slot before the end of the device, then
                // steps back a sample at a time while staying at or after the bit that follows the
                // EOF flag, so reading begins at the oldest surviving sample.
                checkForTimeOfEof = (DeviceSize * 8) - (iBitsPerSampleSerial - (checkForTimeOfEof - dataBit));
                while (checkForTimeOfEof - iBitsPerSampleSerial >= dataStartPoint)
                {
                    checkForTimeOfEof = checkForTimeOfEof - iBitsPerSampleSerial;
                }
            }

            //adjust begin time back
            var dataSizeInBytes = (double)(DeviceSize - HeaderSize); // device size
            var sampleByteSize = (double)((double)iBitsPerSampleSerial / 8.0);
            // Despite the names, these values count samples, not bytes or seconds: the number of
            // samples in one full pass of the data area, and the samples written in all completed
            // passes except the current one.
            var byteCountSoFar = dataSizeInBytes / sampleByteSize;
            var timeSoFarInSeconds = byteCountSoFar * (hoboDevice.Property<short>("WrapCount").Value - 1);
            // Index of the chosen start sample within the data area, which can be fractional.
            var fractionalSampleOffset = (checkForTimeOfEof / 8.0d - HeaderSize) / sampleByteSize;
            var seconds = (double)(timeSoFarInSeconds + fractionalSampleOffset);

            int hours, mins;
            TimeSpan loggingInterval = hoboDevice.Properties.LoggingInterval.Value;
            // Converts the sample count to seconds using the logging interval. Example: 5000
            // samples at 60 s give 300000 s, which is 83 hours with 1200 s left over.
            long s = (long)(seconds * loggingInterval.TotalSeconds);
            hours = (int)s / 3600;
            s = s % 3600;
            // Despite its name, mins holds the leftover seconds, and they are added with
            // AddSeconds below.
            mins = (int)s;

            ConfigurationTime = StartTime = StartTime.AddHours(hours).AddSeconds(mins);

            // Reading resumes at the computed oldest sample in both the bit and the byte cursor.
            CurrentBitOfArray = checkForTimeOfEof;
            CurrentByteOfArray = checkForTimeOfEof/8;
        }

        /// <summary>
        /// Builds a derived dew point channel from a temperature channel and the RH channel that
        /// follows it. The clone of the temperature channel supplies the units and bit width.
        /// DependentOn lists the temperature ordinal first and the RH ordinal second.
        /// dataChannelOrdinalNumber is a value copy, so the pre-increment only sets this channel's
        /// ordinal, one above the value passed in. IsDerived makes ProcessBaseChannels skip it and
        /// makes GetDependentChannels return its dependencies.
        /// </summary>
        private void ConstructDewPointChannelFromTempAndRH(List<IParsedChannel> parsedChannels, IChannel channel, string typeLabel, int dataChannelOrdinalNumber, ChannelDataCategory channelType, SerialChannel tempChannel)
        {
            var unitString = tempChannel.UnitString;
            var channelName = GetResourceString(ResourceKey.MeasurementTypeDewPoint);
            var measurementType = (short)96;
            var sensorType = SensorType.DewPoint;

            var parsedChannel = tempChannel.Clone() as SerialChannel;
            // Falls back to a generated name when the resource lookup returns an empty string.
            channelName = string.IsNullOrEmpty(channelName) ? GetChannelName(measurementType, sensorType) : channelName;

            var dataOrdinal = ++dataChannelOrdinalNumber;
            parsedChannel.Order = dataOrdinal;

            ParsedChannel pChannel = new ParsedChannel(parsedChannel);
            pChannel.DataOrdinal = dataOrdinal;
            pChannel.BitSize = tempChannel.SampleBits;
            pChannel.DataCatagory = channelType;
            pChannel.ReadingType = typeLabel;
            pChannel.SetChannelUnits(unitString);
            pChannel.IsDerived = true;
            pChannel.ChannelName = channelName;
            ((Channel)pChannel.AssociatedChannel).DependentOn = new int[] { tempChannel.Ordinal, channel.Ordinal };
            ((Channel)pChannel.AssociatedChannel).Xfer = new DewPointXfer1();
            parsedChannels.Add(pChannel);
        }


        /// <summary>
        /// Parse hoboware header and populate device: Task based implementation
        /// </summary>
        /// <param name="loggerData">entire logger data</param>
        /// <returns>serial device</returns>
        public override Task<Device> ParseHeaderAndPopulateDevice(byte[] loggerData)
        {
            // Runs on the thread pool. ParseSerialHeader must come first because it fills
            // LoggerName, LoggerPID, LoggerSerialNumber and StartOfDataForSerialLogger, which the
            // property builds below use.
            return Task.Run(() =>
            {
                _logger = NorsaFen.Current.GetInstance<ILogger>("");
                ParseSerialHeader(loggerData);
                DevicePropertiesOperation devicePropertiesOperation = new DevicePropertiesOperation(_logger);
                Device device = new Device(_logger, true);
                ((DeviceProperties)device.Properties).Description = DevicePropertyBuilder.Build<string>(nameof(device.Properties.Description), LoggerName, PropertyType.Configurable, false, false);
                ((DeviceProperties)device.Properties).ModelNumber = DevicePropertyBuilder.Build<short>(nameof(device.Properties.ModelNumber), (short)LoggerPID, PropertyType.Configurable, false, false);
                ((DeviceProperties)device.Properties).SerialNumber = DevicePropertyBuilder.Build<string>(nameof(device.Properties.SerialNumber), LoggerSerialNumber.ToString(), PropertyType.Configurable, false, false);
                ((DeviceProperties)device.Properties).DeviceType = DevicePropertyBuilder.Build<DeviceType>(nameof(device.Properties.DeviceType), UtilityMethods.GetDeviceType(device.Properties.ModelNumber.Value), PropertyType.Configurable, false, false);
                ((DeviceProperties)device.Properties).StartOfData = DevicePropertyBuilder.Build<int>(nameof(device.Properties.StartOfData), StartOfDataForSerialLogger, PropertyType.Configurable, false, false);

                // DeviceType is derived from the ModelNumber built just above, so those two builds
                // must stay in that order.
                devicePropertiesOperation.PopulateDeviceWithPropertiesAndHeaderTags(device, loggerData, CancellationToken.None);
                ((DeviceProperties)device.Properties).RadioFirmwareVersion = DevicePropertyBuilder.Build<short>("Version", (short)RadioFirmwareVersion, PropertyType.Configurable, false, false);

                // GetSerialData reads the LoggingTime, LoggingInterval, WrapCount and Delay
                // properties, none of which the explicit builds set, so it must run after the
                // properties are populated.
                GetSerialData(device);
                return device;
            });
        }

        /// <summary>
        /// Get application specific data
        /// </summary>
        public void GetSerialData(Device device)
        {
            // ConfigurationTime and StartTime both start at the device logging time;
            // AdjustForSerialWrapMode later moves them forward when the log has wrapped.
            ConfigurationTime = StartTime = device.Properties.LoggingTime.Value;
            // The interval is truncated to whole seconds, so 90.5 s is stored as 90.
            LoggingInterval = (uint)device.Properties.LoggingInterval.Value.TotalSeconds;
            // LoggerHasWrapped controls whether ShouldSkipFirstChannelSample drops the first pulse
            // or rain reading.
            LoggerHasWrapped = device.Property<short>("WrapCount").Value != 0;
            HeaderStartDelay = device.Property<int>("Delay").Value;
        }

        /// <summary>
        /// Process connection specific channels: derived channels etc
        /// </summary>
        /// <param name="ParsedChannels"></param>
        /// <param name="channels"></param>
        /// <param name="channel"></param>
        /// <param name="dataChannelOrdinal"></param>
        protected override void ProcessConnectionSpecificChannels(List<IParsedChannel> ParsedChannels, List<IChannel> channels, IChannel channel, ref int dataChannelOrdinal)
        {
            // Non-serial channels return without touching tempIndex, so they do not break a
            // pending temperature/RH pair.
            if (channel is not SerialChannel serialChan) return;

            // The RH test comes before the temperature test, so when a temperature channel is
            // pending, a property string containing both "rh" and "temp" is treated as RH.
            if (tempIndex > -1 && !string.IsNullOrEmpty(serialChan.PropertyString) && serialChan.PropertyString.Contains("rh", StringComparison.OrdinalIgnoreCase))
            {
                SerialChannel tempChannel = (SerialChannel)channels.FirstOrDefault(x => x.Ordinal == tempIndex);
                if (tempChannel != null)
                {
                    // A dew point channel is created only when the RH channel's serial number
                    // matches the pending temperature channel's, meaning both come from the same
                    // sensor.
                    if (tempChannel.SerialNumber.Equals(serialChan.SerialNumber))
                    {
                        rhIndex = serialChan.Ordinal;
                        SerialChannel chanLast = (SerialChannel)channels.LastOrDefault(x => x.IsLoggingEnabled);
                        // Example: if the last logging-enabled channel has ordinal 6, the first
                        // dew point channel gets ordinal 7 and the second gets 8.
                        ConstructDewPointChannelFromTempAndRH(ParsedChannels, channel, "", chanLast.Ordinal + countOfDependentChannel, ChannelDataCategory.Normal, tempChannel);
                        tempIndex = -1;
                        rhIndex = -1;
                        countOfDependentChannel++;
                        return;
                    }
                }
                // An unmatched RH channel, or a pending ordinal with no channel found, clears the
                // pending temperature channel without creating a dew point channel.
                tempIndex = -1;
            }
            else if (!string.IsNullOrEmpty(serialChan.PropertyString) && serialChan.PropertyString.Contains("temp", StringComparison.OrdinalIgnoreCase))
            {
                tempIndex = serialChan.Ordinal;
                rhIndex = -1;
            }
            else
            {
                // Any other serial channel clears the pending state, so a temperature channel
                // pairs only with an RH channel that comes directly after it.
                tempIndex = -1;
                rhIndex = -1;
            }
        }

        /// <summary>
        /// Get dependent channels
        /// </summary>
        /// <param name="chanData">IParsedChannel</param>
        protected override int[] GetDependentChannels(IParsedChannel chanData)
        {
            // Non-derived channels return null.
            int[] ords = null;
            if (chanData.IsDerived)
            {
                ords = ((Channel)chanData.AssociatedChannel).DependentOn;
            }
            return ords;
        }

        /// <summary>
        /// Parse data: Task based implementation
        /// </summary>
        /// <param name="hoboData">entire logger data</param>
        /// <param name="mesurementSystem">measurement system</param>
        /// <param name="tzConversionParams">timezone conversion parameters</param>
        /// <param name="fileName">file name</param>
        /// <returns>parsed file, or null on failure</returns>
        public override async Task<IHOBOParsedFile> ParseData(byte[] hoboData, MeasurementSystem mesurementSystem = MeasurementSystem.SI, ITimezoneConversionParameters tzConversionParams = null, string fileName = "")
        {
            Timer timer = null;

            try
            {
                InitializeParsingContext(hoboData, fileName, mesurementSystem);

                hoboDevice = await ParseHeaderAndPopulateDevice(hoboData);

                var (channels, connectionSpecificTimezoneInfo, deviceTimezoneId) = GetChannelsAndTimezone();
                // Starting the ordinals at 1 also sets the base for the ordinals of derived
                // channels.
                int dataChannelOrdinal = 1; // always start 1

                BuildParsedChannels(channels, ref dataChannelOrdinal);

                // Fills derivedChannelMapping, which ProcessBaseChannels uses to decide whether a
                // reading is published straight away.
                GetDerivedChannelMapping(ParsedChannels);

                // get bits per sample
                int iBitsPerSampleSerial = 0;
                ParsedChannels.ForEach(x => iBitsPerSampleSerial += x.BitSize);

                int DeviceSize = hoboDevice.Properties.DeviceSize.Value;

                // Wrapped and non-wrapped mode setup
                AdjustForSerialWrapMode(hoboData);
                // The wrap adjustment runs before InitializeNonWrapModeSettings, so it sees the
                // start position set by ParseSerialHeader.
                InitializeNonWrapModeSettings(hoboData, connectionSpecificTimezoneInfo);

                int loggedData = 0;

                // Initialize the parsing loop context using the base class method
                InitializeParsingLoopContext(tzConversionParams, connectionSpecificTimezoneInfo, deviceTimezoneId, ref timer,
                    out TimeZoneInfo desiredTimezoneInfo, out bool isDaylightSavingAdjusted, out bool CalculateHealth, out double percentage);

                bool firstDataPoint = true;
                bool sendAllData = false;

                // These counts set how many first readings ShouldSkipFirstChannelSample may drop
                // in total.
                var pulseChannelCount = ParsedChannels.Count(x => x.AssociatedChannel is SerialChannel plsChan && plsChan.SerialChannelType.Equals(SerialChannelType.Pulse) && !x.IsDerived);
                var rainChannelCount = ParsedChannels.Count(x => x.AssociatedChannel is SerialChannel plsChan && plsChan.SerialChannelType.Equals(SerialChannelType.Rain) && !x.IsDerived);
                int serialSampleCount = 0;
                var additionalTime = 0;
                var totalSecondsForSerial = hoboDevice.Properties.LoggingInterval.Value.TotalSeconds;
                if (iBitsPerSampleSerial > 0)
                {
                    // Integer division gives the number of whole samples that fit in the data
                    // area. Example: (1001 - 100) * 8 = 7208 bits at 24 bits per sample gives 300
                    // samples; at 60 s that is 18000 s, so SampleCount is 300.
                    additionalTime = (int)((((DeviceSize - StartOfDataForSerialLogger) * 8 / iBitsPerSampleSerial) * totalSecondsForSerial));
                    SampleCount = (int)(additionalTime / totalSecondsForSerial);
                }
                else
                {
                    additionalTime = (int)(((DeviceSize - StartOfDataForSerialLogger) * 8) * totalSecondsForSerial);
                    // When there are zero bits per sample, the last factor is zero, so SampleCount
                    // is 0 unless the remainder check below adds one.
                    SampleCount = (int)((additionalTime / totalSecondsForSerial) * (iBitsPerSampleSerial / 8));
                }
                // if no seconds to add.. its a whole minute
                if ((additionalTime % totalSecondsForSerial) > 0)
                    SampleCount += 1;

                // Each pass handles one sample row, and the pass ends at LastByteOfArray, at the
                // EOF flag or on a progress update that requests a stop.
                while (CurrentByteOfArray < (LastByteOfArray))
                {
                    if (IsSerialEof)
                        break;

                    // data sample processing
                    ProcessDataSample(ref firstDataPoint,ref loggedData, desiredTimezoneInfo, ref isDaylightSavingAdjusted, ref CalculateHealth, fileName);
                    // loggedData is reset so that ProcessBaseChannels counts only the bits read
                    // for the current row.
                    loggedData = 0;

                    // The count is incremented before the row is read, so the EOF check compares
                    // SampleCount against a count that includes the current row.
                    serialSampleCount++;
                    // number of samples 
                    ProcessBaseChannels(hoboData, ref loggedData, ref serialSampleCount, ref pulseChannelCount, ref rainChannelCount, ref isDaylightSavingAdjusted);

                    // finish off ProcessBaseChannel 
                    ProcessDerivedChannels(ref CalculateHealth);

                    // percentage
                    if (UpdateParsingPositionAndProgress(ref sendAllData))
                        break;
                }

                PublishReadFileStatusMessage(_readFilestatus, CurrentPercentage);
                // Also reached after a wrap or EOF stop, so the returned file holds every reading
                // collected so far.
                return new HOBOParsedFile(hoboDevice, ParsedChannels);
            }
            catch (Exception p)
            {
                // Any failure in header parsing, device population or sample reading is logged
                // here and turned into a null result.
                _logger.Debug("Error parsing serial HOBO data: Parsing failed with exception " + (p?.Message ?? "Unknown Exception") + " stacktrace : " + (p?.StackTrace ?? "Stacktrace not found."));
                return null;
            }
            finally
            {
                // The timer may have been created by InitializeParsingLoopContext, so it is
                // disposed on both success and failure.
                timer?.Dispose();
            }
        }

        #region Parsing

        /// <summary>
        /// Get raw bit data from buffer
        /// </summary>
        /// <param name="hoboData">entire logger data</param>
        /// <param name="bitSize">number of bits to read</param>
        /// <param name="currentBitOfArray">bit position to read from</param>
        /// <returns>raw bits</returns>
        protected uint GetRawBitsFromChannel(byte[] hoboData, int bitSize, int currentBitOfArray)
        {
            // Passes the data start offset and the device size to GetXBitsWrap as the bounds of
            // the circular area the bits are read from.
            return (uint)UtilityMethods.GetXBitsWrap(hoboData, currentBitOfArray, StartOfDataForSerialLogger, hoboDevice.Properties.DeviceSize.Value, bitSize);
        }

        /// <summary>
        /// Advance bit pointer based on bit size
        /// </summary>
        /// <param name="bitSize">number of bits to advance</param>
        public void AdvanceBitPointer(int bitSize)
        {
            int DeviceSize = hoboDevice.Properties.DeviceSize.Value;
            if (CurrentBitOfArray + bitSize < (DeviceSize * 8))
            {
                CurrentBitOfArray += bitSize;
            }
            else
            {
                // Wraps into the data area past the header. Example: with 8008 device bits and a
                // start at bit 800, a pointer at 8000 advanced by 16 becomes 800 + (16 - 8) = 808.
                // Landing exactly on 8008 gives 800.
                CurrentBitOfArray = StartOfDataForSerialLogger * 8 + (bitSize - ((DeviceSize * 8) - CurrentBitOfArray));
            }
        }

        /// <summary>
        /// Updates parsing state: tracks eof etc
        /// </summary>
        /// <param name="hoboData">entire logger data</param>
        /// <param name="iBitsPerSample">bits per sample</param>
        /// <param name="serialSampleCount">serial sample count</param>
        public void UpdateEOFStatusAfterReading(byte[] hoboData, int iBitsPerSample, int serialSampleCount)
        {
            // end of log at end of file
            var eodb = hoboDevice.Property<int>("EndOfDataBits").Value;
            // The flag is read at the position after the channel just consumed; a match truncates
            // the last byte unless this is the bit recorded in the EndOfDataBits property.
            if (UtilityMethods.GetXBitsWrap(hoboData, CurrentBitOfArray, StartOfDataForSerialLogger, hoboDevice.Properties.DeviceSize.Value, EventFlagSize) == EventFlag)
            {
                if (eodb != CurrentBitOfArray)
                    LastByteOfArray = CurrentBitOfArray / 8;

                IsSerialEof = true;
            }

            // If at the last byte and not wrapped..  
            if (CurrentBitOfArray < (hoboData.Length - 1) * 8 && CurrentBitOfArray + iBitsPerSample >= ((hoboData.Length - 1) * 8) &&
                 hoboDevice.Property<short>("WrapCount").Value == 0 || serialSampleCount >= SampleCount)
            {
                IsSerialEof = true;
            }
        }

        /// <summary>
        /// Should skip first channel sample
        /// </summary>
        /// <param name="chanData">parsed channel</param>
        /// <param name="pulseChannelCount">pulse channels still to skip</param>
        /// <param name="rainChannelCount">rain channels still to skip</param>
        public bool ShouldSkipFirstChannelSample(ParsedChannel chanData, ref int pulseChannelCount, ref int rainChannelCount)
        {
            //Remove first Pulse/rain if not wrapped
            if (chanData.AssociatedChannel is SerialChannel associatedChannel
                && (associatedChannel.SerialChannelType == SerialChannelType.Pulse
                || associatedChannel.SerialChannelType == SerialChannelType.Rain)
                && !LoggerHasWrapped)
            {
                // Only a pulse or rain channel's very first reading is dropped, when it is Normal
                // and logging-enabled. The shared counter is reduced on each drop, so no more
                // readings are dropped than there are such channels.
                if (chanData.AssociatedChannel is SerialChannel serialChannel && chanData.DataCatagory == ChannelDataCategory.Normal && chanData.AssociatedChannel.IsLoggingEnabled && chanData.Readings.Count == 0)
                {
                    if (serialChannel.SerialChannelType.Equals(SerialChannelType.Pulse))
                    {
                        if (pulseChannelCount > 0)
                        {
                            pulseChannelCount--;
                            return true;
                        }
                    }
                    else if (serialChannel.SerialChannelType.Equals(SerialChannelType.Rain))
                    {
                        if (rainChannelCount > 0)
                        {
                            rainChannelCount--;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Process base channels - pressure, temp etc
        /// </summary>
        /// <param name="hoboData">entire logger data</param>
        protected void ProcessBaseChannels(byte[] hoboData, ref int iBitsPerSample, ref int serialSampleCount, ref int pulseChannelCount, ref int rainChannelCount, ref bool isDaylightSavingAdjusted)
        {
            // get data from logger
            bool isEvent = false;

            // Channels are read in ordinal order because that is the order in which their bits are
            // packed within a row; derived and event channels take no bits here.
            foreach (ParsedChannel chanData in (from c in ParsedChannels where c.AssociatedChannel != null && c.SensorType != SensorType.Event && !c.IsDerived select c).OrderBy(x => x.AssociatedChannel.Ordinal))
            {
                // Battery channels take bits only when logging is enabled; every other channel is
                // read regardless.
                if (chanData.AssociatedChannel != null && (chanData.SensorType != SensorType.Battery || chanData.AssociatedChannel.IsLoggingEnabled))
                {
                    var realReading = 0.0;
                    // determines if we post derived datapoints immediately or not
                    bool dependencyNotSatisfied = !derivedChannelMapping.ContainsKey(chanData.Ordinal);

                    var sampleBits = chanData.BitSize;

                    // get converted data
                    uint rawBits = GetRawBitsFromChannel(hoboData, sampleBits, CurrentBitOfArray);
                    // The pointer advances even for readings that are later skipped, which keeps
                    // the following channels aligned.
                    AdvanceBitPointer(sampleBits);
                    iBitsPerSample += sampleBits;

                    // set latest raw value
                    chanData.LastRawReading = (int)rawBits;

                    // check for EOF
                    UpdateEOFStatusAfterReading(hoboData, iBitsPerSample, serialSampleCount);

                    // check if we skip this
                    if (!ShouldSkipFirstChannelSample(chanData, ref pulseChannelCount, ref rainChannelCount))
                    {
                        // convert
                        if (chanData.IsProbeConnected)
                        {
                            realReading = chanData.AssociatedChannel.Xfer.DataRawToReal((int)rawBits, chanData.AssociatedChannel);
                        }
                        else
                        {
                            // A disconnected probe stores NaN rather than a converted value.
                            realReading = Double.NaN;
                        }

                        // add string to sensor readings
                        if ((!chanData.Readings.Any() || chanData.Readings.Last().Time != CurrentTime) ||
                            isDaylightSavingAdjusted)
                        {
                            var dataReading = new DataReading(CurrentTime, realReading, isEvent);
                            chanData.Readings.Add(dataReading);

                            if (dependencyNotSatisfied)
                            {
                                // Only channels without an entry in derivedChannelMapping are
                                // published here as they are read.
                                _dataPointAdded?.Invoke(chanData.DataOrdinal, dataReading);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Private method to parse serial header
        /// </summary>
        /// <param name="raw">entire logger data</param>
        private void ParseSerialHeader(byte[] raw)
        {
            try
            {
                // The tag list is read starting at offset 4 of the dump.
                TagList = HeaderTagParser.GetHeaderTagList(raw, 4);
                HOBOHeaderTag tagLoggerProductPart = HOBOHeaderTag.FindTagInList("TAG_PRODUCT_PART", TagList, 0);
                LoggerProductPart = tagLoggerProductPart.GetBytesAsString();
                // LoggerPID is set to 21 only for "H21" product parts; for any other part it keeps
                // its previous value.
                if (LoggerProductPart.StartsWith("H21")) LoggerPID = 21;
                HOBOHeaderTag tagLoggerProductName = HOBOHeaderTag.FindTagInList("TAG_PRODUCT_NAME", TagList, 0);
                LoggerName = tagLoggerProductName.GetBytesAsString();
                HOBOHeaderTag tagLoggerSerialNumber = HOBOHeaderTag.FindTagInList("TAG_SERIAL_NUMBER", TagList, 0);
                LoggerSerialNumber = tagLoggerSerialNumber.GetBytesAsSignedInt32();
                HOBOHeaderTag tagStartOfData = HOBOHeaderTag.FindTagInList("TAG_DATA_START", TagList, 0);
                // The tag's bytes from first to last are combined into the data start offset,
                // which sets both the serial data start and the byte cursor. The bit cursor below
                // is the same position in bits.
                StartOfDataForSerialLogger = CurrentByteOfArray = UtilityMethods.ConvertToInteger(tagStartOfData.GetAllDataBytes(), 0, ((int)tagStartOfData.GetTagLength()) - 1);
                CurrentBitOfArray = CurrentByteOfArray * 8;
                HOBOHeaderTag tagRadioFirmwareVersion = HOBOHeaderTag.FindTagInList("TAG_FIRMVERS", TagList, 0);
                // The firmware version tag is the only one that may be absent; the tags read
                // earlier are used without a null check.
                if (tagRadioFirmwareVersion != null)
                {
                    RadioFirmwareVersion = tagRadioFirmwareVersion.GetBytesAsUnsignedInt16();
                }

            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so ParseData's catch logs the header
                // failure.
                throw;
            }
        }
    }
}
