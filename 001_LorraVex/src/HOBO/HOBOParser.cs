/*
 * Turns a logger's raw datafile bytes into parsed channels holding data readings and event
 * readings, and can also merge two parsed files or rewrite header values. ParseHeader reads the
 * header tags into fields (identity, start time, interval, delay, start-of-data offset, wrap flag,
 * statistics flags), and ParseHeaderAndPopulateDevice wraps those fields in a Device. The
 * protected steps share mutable state and depend on call order: InitializeParsingContext,
 * GetChannelsAndTimezone, BuildParsedChannels and GetDerivedChannelMapping, then the wrap or
 * non-wrap setup, then InitializeParsingLoopContext, followed by repeated event and sample
 * handling. That state includes the bit cursor, CurrentTime/EventTime, ParsedChannels,
 * CurrentEvent/LastEvent and the ordered wrap block list, so one instance parses one file at a
 * time. Progress goes out through a static percentage and a static status message.
 */
using LorraVex.Abstractions.Sensors;
using LorraVex.Common;
using LorraVex.Common.Sensors;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Platform;
using LorraVex.Sensors;
using LorraVex.Utilities;
using static LorraVex.Utilities.Units;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Parses a datafile from a HOBO logger and produces a ParsedFile
    /// </summary>
    public class HOBOParser : IHOBOParser
    {
        /// <summary>
        /// Chosen per file in InitializeParsingContext; event text formatting reads it to decide
        /// between SI values and US-converted values with their matching unit labels.
        /// </summary>
        protected MeasurementSystem outputMeasurementSystem;
        /// <summary>
        /// Replaced as a whole by BuildParsedChannels, after which CreateParsedChannel appends
        /// event channels as new event codes appear. Most lookups select from it by Ordinal, and
        /// several use First, which throws when no entry has the requested ordinal.
        /// </summary>
        protected List<IParsedChannel> ParsedChannels;

        #region header setup constants

        /// <summary>
        /// Period of the progress timer created in InitializeParsingLoopContext. The timer first
        /// fires after 1 ms and then every 3000 ms, publishing the current phase and percentage
        /// each time.
        /// </summary>
        protected const int
            NEXT_RUN_DELAY_MILLIS = 3000; // affects how fast HandleTimerFired will occur

        /// <summary>
        /// Upper bound of the parsing share of the progress value. UpdateParsingPositionAndProgress
        /// scales the byte position into 0..30; for example byte 5000 of 10000 gives 15.
        /// </summary>
        protected const int MAX_PERCENTAGE = 30;

        public const int
            EventCodeSize = 4, EventSubCodeSize = 8, EventTemporalLength = 4, EventDataLength = 4;

        /// <summary>
        /// Wrap-mode block stride of 4096 bytes. InitializeForWrap starts at the second block
        /// (offset 4096) and steps through the data in these strides, checking the first 8 bytes of
        /// each block.
        /// </summary>
        const int
            BLOCK_SIZE = 0x1000;

        /// <summary>
        /// Values compared with the TAG_START_TYPE header value held in StartType;
        /// HasDelayAddedForCo2Logger tests the immediate and on-interval values.
        /// </summary>
        const int
            START_TYPE_IMMEDIATE = 0,
            START_TYPE_ON_INTERVAL = 1;

        /// <summary>
        /// Protected so derived parsers can test it; CalculateWrapModeStartTime keeps the header
        /// start time for a button-push wrap logger that has not yet wrapped.
        /// </summary>
        protected const int START_TYPE_BUTTON_PUSH = 2;

        const int
            START_TYPE_AFTER_ELAPSED_TIME = 3,
            START_TYPE_ON_DATE_TIME = 4,
            START_TYPE_BUTTON_PUSH_AFTER_DELAY = 5,
            START_TYPE_START_OVERRIDE_NOW = 6;

        #endregion header setup constants

        /// <summary>
        /// Filled by ParseHeader. LoggerPID comes from the USB PID tag through a model-number
        /// conversion, and it is passed on to event parsing and block header parsing.
        /// </summary>
        protected int LoggerPID, LoggerSerialNumber;
        protected string LoggerName;
        private int LoggerSensorCount;
        /// <summary>
        /// ConfigurationTime is the header start time. StartTime starts as that value plus
        /// HeaderStartDelay, can be replaced in wrap mode, and can move by one hour in
        /// AdjustStartTimeBasedOnDaylight.
        /// </summary>
        protected DateTime ConfigurationTime, StartTime;
        protected int HeaderStartDelay;
        protected int StartType;
        /// <summary>
        /// Seconds between samples. It comes from TAG_INTERVAL, and a wrap block header or an
        /// interval-change event (0xE/0x10) can replace it, after which ProcessDataSample spaces
        /// later samples by the new value.
        /// </summary>
        protected uint LoggingInterval;
        /// <summary>
        /// LoggerSetForWrap comes from TAG_WRAP and selects block-by-block end handling in
        /// IsTrueEOF and IsEndOfDatafile. InitializeForWrap sets LoggerHasWrapped when the earliest
        /// block in time order is not block 1.
        /// </summary>
        protected bool LoggerSetForWrap, LoggerHasWrapped;

        /// <summary>
        /// Taken from the bits of TAG_MIN_MAX_AVG_STDDEV. BuildParsedChannels uses them to decide
        /// which statistics channels to create for each channel.
        /// </summary>
        private bool LogChannelMin, LogChannelMax, LogChannelAvg, LogChannelStdDev;
        /// <summary>
        /// When set, logging channels get only statistics channels and no Normal channel.
        /// </summary>
        private bool LogChannelStatsOnly;

        protected List<HOBOHeaderTag> TagList;
        /// <summary>
        /// Set by GetSensorInformation to an all-ones value of EventFlagSize bits; IsEvent compares
        /// the next EventFlagSize bits of the data against it.
        /// </summary>
        protected uint EventFlag; //if we encounter this flag, data is an event
        protected int EventFlagSize;
        /// <summary>
        /// Moved forward by LoggingInterval for each sample, and set to EventTime by events that
        /// carry their time over to samples.
        /// </summary>
        protected DateTime CurrentTime; //a datetime of every reading from every channel starting at logger start time
        protected DateTime EventTime; //a datetime of every event (same as current time but updated if there is an additional file time field)
        /// <summary>
        /// CurrentBitOfArray is the read cursor and CurrentByteOfArray is always recomputed as that
        /// cursor divided by 8. LastByteOfArray is the exclusive end of the region being read: the
        /// whole data area in non-wrap mode, or the current block's data end in wrap mode.
        /// </summary>
        protected int CurrentByteOfArray, CurrentBitOfArray, LastByteOfArray;
        /// <summary>
        /// CurrentWrapBlockIndex indexes behHeaderList and is advanced by both IsTrueEOF and
        /// IsEndOfDatafile. LastBlockToParse holds the block count of the last header in time
        /// order.
        /// </summary>
        private int CurrentWrapBlockIndex, LastBlockToParse;
        /// <summary>
        /// CurrentEvent is the event just read at the cursor. LastEvent is refreshed only for
        /// ignored events, and the host-alarm-clear handling reads it to learn which alarm was
        /// cleared.
        /// </summary>
        protected HOBOEvent CurrentEvent, LastEvent;
        /// <summary>
        /// Valid block event headers, rotated by InitializeForWrap into ascending block-count
        /// order.
        /// </summary>
        protected List<BlockEventHeader> behHeaderList;
        private bool DataHasWrapped;

        //helper
        private ushort PICFirmwareVersion;
        protected ushort RadioFirmwareVersion;
        protected string LoggerProductPart;
        /// <summary>
        /// StartTime after daylight-saving correction. InitializeParsingLoopContext converts it and
        /// uses it as the first CurrentTime.
        /// </summary>
        protected DateTime LoggingStartTime;
        protected int SampleCount;
        protected HOBOHeaderTag HeaderTagParser;

        /// <summary>
        /// A single static message object reused for every publish, so all parser instances write
        /// the same object's status and percentage before each publish.
        /// </summary>
        private static ReadFileStatusMessage _readFileStatusMessage = new ReadFileStatusMessage();

        // Status of current read file OR export
        public static float CurrentPercentage = 0;

        /// <summary>
        /// Resolved in InitializeParsingContext and in ParseHeaderAndPopulateDevice; event handling
        /// and sample handling log through it, so one of these must run first.
        /// </summary>
        protected ILogger _logger;
        /// <summary>
        /// Optional callback invoked with the channel's DataOrdinal and the new reading each time a
        /// burst or derived data reading is appended.
        /// </summary>
        protected Action<int, IReading> _dataPointAdded;
        /// <summary>
        /// Used only by AdjustDaylightSavingTime, which probes for ambiguous time differently on
        /// UWP.
        /// </summary>
        private readonly IPlatformInfo _platformInfo;

        /// <summary>
        /// Current parsing phase, which the timer callback reports; it switches between
        /// PARSINGEVENT and PARSINGCHANNEL as events and samples alternate.
        /// </summary>
        protected ReadoutFileStatus _readFilestatus;
        /// <summary>
        /// Device whose channels and properties drive channel building, dependency lookup, alarm
        /// channel lookup and water level properties. It must be assigned before
        /// GetChannelsAndTimezone, which reads its channels and StartTZString property.
        /// </summary>
        protected Device hoboDevice;
        protected string _fileName;
        private List<TimeZoneInfo.AdjustmentRule> _timezoneAdjustmentRules;

        /// <summary>
        /// List<integer> is defined for deriving channel map.  First integer represents
        /// derived channel ordinal and List has the dependent parent channel's ordinal.
        /// </summary>
        protected Dictionary<int, List<IParsedChannel>> derivedChannelMapping;

        /// <summary>
        /// Stores the optional per-reading callback, resolves platform info from NorsaFen.Current
        /// for the daylight-saving checks, and creates the header tag parser that ParseHeader uses.
        /// </summary>
        public HOBOParser(Action<int, IReading> dataPointAdded = null)
        {
            _dataPointAdded = dataPointAdded;
            _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>();
            HeaderTagParser = new HOBOHeaderTag();
        }

        public async Task<IHOBOParsedFile> Parse(FileStream f)
        {
            // Convert.ToInt32 throws OverflowException when the stream is longer than int.MaxValue
            // bytes, so the whole file must fit in one array.
            var fl = Convert.ToInt32(f.Length);
            var bytes = new byte[fl];
            f.Read(bytes, 0, fl);
            // Parses with the defaults: SI units, no timezone conversion and an empty file name.
            var parsedFile = await ParseData(bytes);
            return parsedFile;
        }

        /// <summary>
        /// Picks a reading-type label for a channel. A nonzero sid is mapped first: four SIDs map
        /// straight to humidity, temperature, dew point and DTemperature, and any other sid is
        /// looked up in SensorSpec.SensorSpecs. A sid of 0 uses the passed sensor type instead.
        /// </summary>
        protected string GetChannelName(short sid, SensorType Stype)
        {
            string readingTypeLabel;
            if (sid != 0)
            {
                switch (sid)
                {
                    case 0x2A: //cont RH
                        readingTypeLabel = SensorLabels.STRING[(int)SensorType.Humidity];
                        break;
                    case 0x2B: //cont temp
                        readingTypeLabel = SensorLabels.STRING[(int)SensorType.Temperature];
                        break;
                    case 0x2E: //cont dew
                        readingTypeLabel = SensorLabels.STRING[(int)SensorType.DewPoint];
                        break;
                    case 0x2C: //continuous d temp
                        readingTypeLabel = SensorLabels.STRING[(int)SensorType.DTemperature];
                        break;
                    default:
                        // First throws InvalidOperationException when no spec has this SID, so
                        // every nonzero configured sensor id outside the four direct cases must
                        // exist in SensorSpecs.
                        var sensorType =
                            (from e in SensorSpec.SensorSpecs
                                where e.SID == sid
                                select e).First().SensorType;
                        readingTypeLabel = SensorLabels.STRING[(int)sensorType];
                        break;
                }
            }
            else
            {
                readingTypeLabel = SensorLabels.STRING[(int)Stype];
            }

            return readingTypeLabel;
        }

        /// <summary>
        /// Returns the channel's name, with null becoming an empty string, and the bit size that
        /// matches the category: DataBitSize for Normal and StatsBitSize for Max, Min, Avg and
        /// StdDev. Derived parsers can override it to supply their own naming.
        /// </summary>
        protected virtual (string name, int bitSize) GetChannelSpecificNameAndBitSize(IChannel channel,
            ChannelDataCategory channelType)
        {
            var chanName = channel.ChannelName ?? "";
            var bitSize = channelType == ChannelDataCategory.Normal
                ? channel.ChannelSpec.DataBitSize
                : channel.ChannelSpec.StatsBitSize;
            return (chanName, bitSize);
        }

        /// <summary>
        /// Builds one parsed channel for a device channel and category. The name comes from
        /// GetChannelSpecificNameAndBitSize, falls back to GetChannelName when empty, and then
        /// passes through ApplyChannelSpecificLabel. Units are the SI unit string, or empty when
        /// the channel has no unit.
        /// </summary>
        protected IParsedChannel ConstructParsedChannel(
            IChannel channel, string typeLabel, int dataChannelOrdinalNumber, ChannelDataCategory channelType)
        {
            var units = channel.Unit != null ? channel.Unit.SIUnit : "";

            var aChannel = new ParsedChannel(channel);
            string reportingName;
            var bitSize = 0;

            (reportingName, bitSize) = GetChannelSpecificNameAndBitSize(channel, channelType);

            var sensorType = channel.SensorSpec.SensorType;
            // Soil temperature channels use sid 0, so their fallback label comes from the sensor
            // type and not from the configured sensor id.
            var sid = sensorType == SensorType.SoilTemperature ? (short)0 : channel.ConfiguredSensorId;

            reportingName = string.IsNullOrEmpty(reportingName) ? GetChannelName(sid, sensorType) : reportingName;

            // Runs after the fallback, so an override sees and can decorate the final base name.
            reportingName = ApplyChannelSpecificLabel(channel, reportingName);

            //set the aChannel properties:
            aChannel.DataOrdinal = dataChannelOrdinalNumber;
            aChannel.BitSize = bitSize;
            aChannel.ChannelName = reportingName;
            aChannel.DataCatagory = channelType;
            aChannel.ReadingType = typeLabel;

            aChannel.SetChannelUnits(units);
            // Statistics channels are never marked derived, so ProcessDerivedChannels and the
            // burst-done pass recompute only the Normal entry of a derived channel.
            aChannel.IsDerived = channelType == ChannelDataCategory.Normal ? channel.IsDerived : false;

            return aChannel;
        }

        protected virtual string ApplyChannelSpecificLabel(IChannel channel, string channelName)
        {
            return channelName;
        }

        /// <summary>
        /// Hook called right after a logging channel's Normal entry is added. An override that adds
        /// channels must take their ordinals from dataChannelOrdinal and advance it, or later
        /// channels would reuse the same ordinals.
        /// </summary>
        protected virtual void ProcessConnectionSpecificChannels(
            List<IParsedChannel> parsedChannels, List<IChannel> channels, IChannel channel,
            ref int dataChannelOrdinal)
        {
        }

        /// <summary>
        /// Hook that lets a derived parser leave a derived channel out entirely; it is checked
        /// before the fixed-interval and configurable branches.
        /// </summary>
        protected virtual bool ShouldSkipDerivedChannelDuringBuild(IChannel channel)
        {
            return false;
        }

        /// <summary>
        /// Hook checked only on the non-soil-water-depth path; returning true skips the derived
        /// channel along with its statistics.
        /// </summary>
        protected virtual bool ShouldSkipDerivedChannelBasedOnDependencies(IChannel channel)
        {
            return false;
        }

        /// <summary>
        /// By default a derived, non-configurable channel that is logging gets no statistics
        /// channels, even when the statistics flags are set.
        /// </summary>
        protected virtual bool ShouldSkipStatisticsOfDerivedChannel(IChannel channel)
        {
            return channel.IsDerived && !channel.IsConfigurable;
        }

        /// <summary>
        /// Runs on the thread pool. It parses the header into fields, creates a device with
        /// description, model number, serial number and device type from those fields, and then
        /// lets DevicePropertiesOperation fill the remaining properties from the raw header. The
        /// two firmware versions are assigned after that call, so the values taken from the header
        /// tags are the ones left on the device.
        /// </summary>
        public virtual Task<Device> ParseHeaderAndPopulateDevice(
            byte[] loggerData)
        {
            return Task.Run<Device>(() =>
            {
                // Resolved here because this can be called without InitializeParsingContext, and
                // ParseHeader's callers log through it.
                _logger = NorsaFen.Current.GetInstance<ILogger>();
                ParseHeader(loggerData);

                var parser = new DevicePropertiesOperation(_logger);
                var device = new Device(_logger, true);

                (device.Properties as DeviceProperties).Description = DevicePropertyBuilder.Build("Description", LoggerName);
                (device.Properties as DeviceProperties).ModelNumber = DevicePropertyBuilder.Build("ModelNumber", (short)LoggerPID);
                (device.Properties as DeviceProperties).SerialNumber = DevicePropertyBuilder.Build("SerialNumber",
                    LoggerSerialNumber.ToString());
                (device.Properties as DeviceProperties).DeviceType = DevicePropertyBuilder.Build("DeviceType",
                    UtilityMethods.GetDeviceType(device.Properties.ModelNumber.Value));

                // Needs the device's model number and type already set, since they are assigned
                // just above from the parsed header.
                parser.PopulateDeviceWithPropertiesAndHeaderTags(device, loggerData, CancellationToken.None);

                (device.Properties as DeviceProperties).RadioFirmwareVersion =
                    DevicePropertyBuilder.Build("Version", (short)RadioFirmwareVersion);
                (device.Properties as DeviceProperties).PICFirmwareVersion =
                    DevicePropertyBuilder.Build("InterfaceFirmwareVersion", (short)PICFirmwareVersion);
                return device;
            });
        }

        /// <summary>
        /// Resets the per-file state: file name, output unit system, progress and a fresh
        /// derived-channel map. It must run before GetDerivedChannelMapping, which adds to the map,
        /// and before any step that logs.
        /// </summary>
        protected void InitializeParsingContext(byte[] hoboData, string fileName,
            MeasurementSystem measurementSystem)
        {
            _fileName = fileName;
            outputMeasurementSystem = measurementSystem;
            CurrentPercentage = 0;
            derivedChannelMapping = new Dictionary<int, List<IParsedChannel>>();
            _logger = NorsaFen.Current.GetInstance<ILogger>();
        }

        /// <summary>
        /// Returns the device channels ordered by ordinal together with the start timezone. As a
        /// side effect it sets EventFlag and EventFlagSize, which event parsing and the wrap block
        /// scan both depend on.
        /// </summary>
        protected (List<IChannel> channels, TimeZoneInfo sourceTimezoneInfo, string sourceTimeZone) GetChannelsAndTimezone()
        {
            var channels = UtilityMethods.GetOrderedChannelsByOrdinal(hoboDevice.Properties.Channels);

            // Must precede InitializeWrapModeSettings and any event parsing, which read
            // EventFlagSize.
            GetSensorInformation(channels);
            string sourceTimeZone = hoboDevice.Property<string>("StartTZString").Value;
            var sourceTimezoneInfo = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(sourceTimeZone);

            return (channels, sourceTimezoneInfo, sourceTimeZone);
        }

        /// <summary>
        /// Builds the data channel list and numbers it through dataChannelOrdinal in a fixed order.
        /// A logging channel gets Normal (unless stats-only), then Max, Min, Avg and StdDev as
        /// their flags allow. Example with two logging channels, Max and Avg flags set and the
        /// counter starting at 1: channel A gets Normal 1, Max 2, Avg 3, and channel B gets Normal
        /// 4, Max 5, Avg 6.
        /// </summary>
        protected void BuildParsedChannels(List<IChannel> channels, ref int dataChannelOrdinal)
        {
            ParsedChannels = new List<IParsedChannel>();
            // code to create all the data 'channels'
            foreach (var channel in channels.OrderBy(x => x.Order))
            {
                // Disabled channels and channels without a sensor spec are skipped and consume no
                // ordinal.
                if (channel.ChannelEnabled && channel.SensorSpec != null)
                {
                    if (channel.IsLoggingEnabled)
                    {
                        if (!LogChannelStatsOnly)
                        {
                            // The counter is post-incremented, so the next channel built gets the
                            // following number.
                            ParsedChannels.Add(ConstructParsedChannel(channel, "", dataChannelOrdinal++, ChannelDataCategory.Normal));
                            ProcessConnectionSpecificChannels(ParsedChannels, channels, channel, ref dataChannelOrdinal);
                        }

                        // Statistics are built even in stats-only mode; only the Normal entry
                        // above is suppressed there.
                        if (!ShouldSkipStatisticsOfDerivedChannel(channel))
                        {
                            if (LogChannelMax)
                            {
                                ParsedChannels.Add(ConstructParsedChannel(channel, "Max", dataChannelOrdinal++,
                                    ChannelDataCategory.Max));
                            }

                            if (LogChannelMin)
                            {
                                ParsedChannels.Add(ConstructParsedChannel(channel, "Min", dataChannelOrdinal++,
                                    ChannelDataCategory.Min));
                            }

                            if (LogChannelAvg)
                            {
                                ParsedChannels.Add(ConstructParsedChannel(channel, "Avg", dataChannelOrdinal++,
                                    ChannelDataCategory.Avg));
                            }

                            if (LogChannelStdDev)
                            {
                                ParsedChannels.Add(ConstructParsedChannel(channel, "Std Dev", dataChannelOrdinal++,
                                    ChannelDataCategory.StdDev));
                            }
                        }
                    }
                    //generate derived channel 
                    else if (channel.IsDerived && !ShouldSkipDerivedChannelDuringBuild(channel))
                    {
                        // A derived channel gets its Normal entry only when the device's
                        // fixed-interval normal logging mode property is true.
                        if (hoboDevice.Property<bool>("LoggingMode.FixedInterval.Normal").Value)
                        {
                            int[] dependantOnSensors = channel.DependentOn;
                            //soil water depth hack
                            if (channel.ConfiguredSensorId == (short)SensorId.ConSoilWaterDepth)
                            {
                                // A soil water depth channel is kept only if one of its
                                // dependencies is a ConSoilWaterPress channel with logging
                                // disabled. Otherwise continue skips it, including the
                                // configurable statistics below.
                                if (!channels.Any(d =>
                                    dependantOnSensors.Contains(d.Ordinal) && d.IsLoggingEnabled == false &&
                                    d.ConfiguredSensorId == (short)SensorId.ConSoilWaterPress))
                                    continue;
                            }
                            else if (ShouldSkipDerivedChannelBasedOnDependencies(channel) ||
                                     channels.Any(d =>
                                         dependantOnSensors.Contains(d.Ordinal) && d.IsLoggingEnabled == false))
                                continue;

                            ParsedChannels.Add(ConstructParsedChannel(channel, "", dataChannelOrdinal++,
                                ChannelDataCategory.Normal));
                        }

                        // Configurable derived channels get statistics channels whether or not the
                        // fixed-interval Normal entry was added.
                        if (channel.IsConfigurable)
                        {
                            if (LogChannelMax)
                            {
                                ParsedChannels.Add(ConstructParsedChannel(channel, "Max", dataChannelOrdinal++,
                                    ChannelDataCategory.Max));
                            }

                            if (LogChannelMin)
                            {
                                ParsedChannels.Add(ConstructParsedChannel(channel, "Min", dataChannelOrdinal++,
                                    ChannelDataCategory.Min));
                            }

                            if (LogChannelAvg)
                            {
                                ParsedChannels.Add(ConstructParsedChannel(channel, "Avg", dataChannelOrdinal++,
                                    ChannelDataCategory.Avg));
                            }

                            if (LogChannelStdDev)
                            {
                                ParsedChannels.Add(ConstructParsedChannel(channel, "Std Dev", dataChannelOrdinal++,
                                    ChannelDataCategory.StdDev));
                            }
                        }
                    }
                }
            }
        }

        protected virtual void HandlePHCalibrationFromBEH()
        {
            // default: no-op for loggers without pH calibration
        }

        /// <summary>
        /// Looks up the device channel with the parsed channel's Ordinal and returns the ordinals
        /// it depends on; these may be null or empty.
        /// </summary>
        protected virtual int[] GetDependentChannels(IParsedChannel chanData)
        {
            return hoboDevice.Properties.ChannelBy((byte)chanData.Ordinal).Value.DependentOn;
        }

        /// <summary>
        /// Maps each derived parsed channel's Ordinal to the Normal parsed channels it depends on.
        /// The first parsed entry per Ordinal wins, because statistics entries share the Normal
        /// entry's Ordinal and a second Add would throw. Dependencies with no Normal entry are left
        /// out, so a list can be shorter than DependentOn. This must run before
        /// ProcessDerivedChannels and burst-done handling, which index the map directly and throw
        /// KeyNotFoundException for unmapped ordinals.
        /// </summary>
        protected virtual void GetDerivedChannelMapping(List<IParsedChannel> ParsedChannels)
        {
            foreach (var parsedChannel in ParsedChannels)
            {
                var dependentOns = GetDependentChannels(parsedChannel);

                if (dependentOns == null || !dependentOns.Any())
                    continue;

                if (derivedChannelMapping.ContainsKey(parsedChannel.Ordinal))
                    continue;

                var dependentChannels = new List<IParsedChannel>();
                foreach (var dependentOnOrdinal in dependentOns)
                {
                    // Only Normal entries count as dependency sources, so derived values are
                    // computed from raw readings and not from statistics.
                    var dependent = ParsedChannels.FirstOrDefault(c =>
                        c.Ordinal == dependentOnOrdinal && c.DataCatagory == ChannelDataCategory.Normal);
                    if (dependent != null)
                        dependentChannels.Add(dependent);
                }
                derivedChannelMapping.Add(parsedChannel.Ordinal, dependentChannels);
            }
        }

        /// <summary>
        /// Sets the read limit for non-wrap mode and fixes the start time. With DeviceSize 65536
        /// and a 70000-byte array the limit is 65536; with no DeviceSize it is the array length.
        /// The cursor itself stays where ParseHeader put it from TAG_START_OF_DATA.
        /// </summary>
        protected void InitializeNonWrapModeSettings(byte[] hoboData, TimeZoneInfo sourceTimezoneInfo)
        {
            if (hoboDevice.Properties.DeviceSize != null)
            {
                LastByteOfArray = Math.Min(hoboDevice.Properties.DeviceSize.Value, hoboData.Length);
            }
            else
            {
                LastByteOfArray = hoboData.Length;
            }

            // Must run before LoggingStartTime is copied, so the loop starts from the corrected
            // start time.
            AdjustStartTimeBasedOnDaylight(sourceTimezoneInfo);

            LoggingStartTime = StartTime;
        }

        /// <summary>
        /// Replaces StartTime with ConfigurationTime plus the block's offset in seconds. Example:
        /// configured at 10:00:00 with an offset of 3600 gives 11:00:00, and the header delay is
        /// discarded. The only exception is a button-push logger set for wrap that has not wrapped;
        /// it keeps the header start time plus delay.
        /// </summary>
        protected virtual void CalculateWrapModeStartTime(long blockStartTimeOffsetFromLaunch)
        {
            if (StartType != START_TYPE_BUTTON_PUSH || !LoggerSetForWrap || LoggerHasWrapped)
            {
                StartTime = ConfigurationTime.AddSeconds(blockStartTimeOffsetFromLaunch);
            }
        }

        protected virtual void ProcessPHCalibrationEvents(TimeZoneInfo targetTimezoneInfo, ref bool isDaylightSaving,
            HOBOEvent lastEvent)
        {
            // Default: no-op — loggers without pH calibration do not override this
        }

        protected virtual void ExportPreLoggingEvents()
        {
            // Default: no-op for loggers that do not support pre-logging buffering
        }

        /// <summary>
        /// Sets up wrap-mode reading. It returns false when InitializeForWrap found no valid block
        /// header, and in that case leaves the cursor and times as ParseHeader set them. Otherwise
        /// it places the cursor at the earliest block, takes the start time and possibly the
        /// interval from that block, runs the pre-logging and pH hooks, and returns true.
        /// </summary>
        protected bool InitializeWrapModeSettings(byte[] hoboData, TimeZoneInfo sourceTimezoneInfo,
            bool isCxStyleLogger)
        {
            if (InitializeForWrap(hoboData, EventFlagSize, isCxStyleLogger))
            {
                return false;
            }

            // Wrap mode ignores the header's start-of-data offset and begins at the first block in
            // time order. This indexes behHeaderList[0]; an empty list has already returned above.
            CurrentBitOfArray = behHeaderList[0].GetStartOfDataBit();
            // Keeps the byte cursor in step with the bit cursor, as everywhere else.
            CurrentByteOfArray = CurrentBitOfArray / 8;
            // The limit is this block's data end, not the file end; IsTrueEOF and IsEndOfDatafile
            // move it block by block.
            LastByteOfArray = behHeaderList[0].GetEndOfDataByte();
            CurrentWrapBlockIndex = 0;
            LastBlockToParse = behHeaderList[behHeaderList.Count - 1].GetBlockCount();

            var uBEHEarlyLaunchButtonStartOffset = behHeaderList[0].GetButtonStartOffset();
            var uBEHEarlyLaunchBurstSampleCorrection = behHeaderList[0].GetBurstSampleCorrection();
            var uBufferStartTimeOffsetFromLaunch = behHeaderList[0].GetTimeOffset();
            var uBufferSampleInterval = behHeaderList[0].GetSampleInterval();

            //if wrap is on, i do not use the header but set it from ideal buffer ref header
            CalculateWrapModeStartTime(uBufferStartTimeOffsetFromLaunch);

            //then i would need to see if the block header has another interval, it should be used instead
            bool hasBlockHaveAdditionalEvent =
                behHeaderList[0].ContainedEventList.Any(x => x.GetSubCode() == 16);

            // Subcode 16 (0x10) is the subcode ProcessEvents treats as an interval change. When
            // the first block holds one, the block header's sample interval replaces the header
            // interval before sampling starts.
            if (hasBlockHaveAdditionalEvent)
            {
                LoggingInterval = (uint)behHeaderList[0].GetSampleInterval();
            }

            // Order matters: the pre-logging hook runs with the wrap start time before the
            // daylight-saving correction, and the pH hook runs after LoggingStartTime is fixed.
            ExportPreLoggingEvents();
            AdjustStartTimeBasedOnDaylight(sourceTimezoneInfo);

            LoggingStartTime = StartTime;
            HandlePHCalibrationFromBEH();
            return true;
        }

        /// <summary>
        /// Prepares the sample and event clocks for the main loop. CurrentTime is LoggingStartTime,
        /// converted from the source zone to the target zone when conversion parameters are given.
        /// A progress timer is started and returned through the ref, so the caller must dispose it.
        /// The out values give the target zone, the starting daylight-saving state, an initial
        /// adjustment flag and the bit length of the current read region.
        /// </summary>
        protected void InitializeParsingLoopContext(ITimezoneConversionParameters tzConversionParams, TimeZoneInfo sourceTimezoneInfo,
            string sourceTimeZone, ref Timer timer, out TimeZoneInfo targetTimezoneInfo, out bool isDaylightSaving,
            out bool isDaylightSavingAdjusted, out double totalBits)
        {
            CurrentTime = tzConversionParams == null
                ? LoggingStartTime
                : UtilityMethods.ConvertFromSourceToTarget(LoggingStartTime, sourceTimeZone,
                    tzConversionParams.TargetTimeZone);
            // Drops sub-second ticks so sample times land on whole seconds; 10:15:30.750 becomes
            // 10:15:30.
            CurrentTime = CurrentTime.AddTicks(-CurrentTime.Ticks % TimeSpan.TicksPerSecond);
            // Events measure their temporal offsets from this base until the first sample moves
            // it.
            EventTime = CurrentTime;

            //set up the progress updater
            timer = new Timer(HandleTimerFired, 0, 1,
                NEXT_RUN_DELAY_MILLIS); //could start too late in the now situation...but in backgroundworker stuff, stop doesn't work...

            // Without conversion parameters, daylight-saving checks use the source timezone.
            targetTimezoneInfo = tzConversionParams == null ? sourceTimezoneInfo : tzConversionParams.TargetTimeZoneInfo;

            isDaylightSaving = targetTimezoneInfo.IsDaylightSavingTime(CurrentTime);
            // Starts as the opposite of the start's state. The first ProcessDataSample clears it
            // when the start state differs, which allows AdjustDaylightSavingTime to shift.
            isDaylightSavingAdjusted = !isDaylightSaving;
            // Example: LastByteOfArray 4096 gives 32768 bits. In wrap mode this covers only the
            // first block's end.
            totalBits = LastByteOfArray * 8;
        }

        /// <summary>
        /// Reads the event at the bit cursor and moves the cursor past it, so the next read starts
        /// right after the event. If EventTime plus the event's temporal offset is later than now
        /// in the target zone, it logs the fact and publishes FutureDateLoggedMessage with its last
        /// argument true.
        /// </summary>
        protected void ProcessCommonEventInitialization(byte[] hoboData, TimeZoneInfo targetTimezoneInfo,
            string fileName)
        {
            _readFilestatus = ReadoutFileStatus.PARSINGEVENT;

            // The new instance is used only to call ParseHOBOEvent, whose result replaces it.
            CurrentEvent = new HOBOEvent();
            CurrentEvent = CurrentEvent.ParseHOBOEvent(hoboData, EventFlagSize, CurrentBitOfArray, LoggerPID);
            CurrentBitOfArray += CurrentEvent.GetEventBitLength();

            //if due to daylight saving that event time is greater than current system clock time.
            if (EventTime.AddSeconds(CurrentEvent.GetTemporalOffset()) >
                TimeZoneInfo.ConvertTime(DateTime.Now, targetTimezoneInfo))
            {
                _logger.Information($"Event time for future date: {EventTime} and System Time is :{DateTime.Now}");
                Messenger.Current.Publish(new FutureDateLoggedMessage(hoboDevice, EventTime, fileName, true));
            }
        }

        /// <summary>
        /// Handles alarm trip and clear events with code 0xE and returns true when one was handled.
        /// Subcodes 24/26/28/30 trip alarms 1-4 and 25/27/29/31 clear them, while 79 and 80 trip
        /// and clear the channel whose ordinal the event carries. Example: subcode 26 adds 2 to
        /// alarmedChannels and marks the last DataReading of Normal channel 2 as alarmed.
        /// </summary>
        protected bool ProcessAlarmEvents(List<int> alarmedChannels)
        {
            if (CurrentEvent.GetEventCode() != 0xE) // event code is alarmtype
            {
                return false;
            }

            int? alarmCount = null;
            bool isAlarm = false;

            switch (CurrentEvent.GetSubCode())
            {
                case 79:
                    alarmCount = CurrentEvent.GetOrdinal();
                    isAlarm = true;
                    break;
                case 24:
                    alarmCount = 1; //alarm 1
                    isAlarm = true;
                    break;
                case 26:
                    alarmCount = 2; //alarm 2
                    isAlarm = true;
                    break;
                case 28:
                    alarmCount = 3; //alarm 3
                    isAlarm = true;
                    break;
                case 30:
                    alarmCount = 4; //alarm 4
                    isAlarm = true;
                    break;
                case 80:
                    alarmCount = CurrentEvent.GetOrdinal();
                    isAlarm = false;
                    break;
                case 25:
                    alarmCount = 1; //alarm 1
                    isAlarm = false;
                    break;
                case 27:
                    alarmCount = 2; //alarm 2
                    isAlarm = false;
                    break;
                case 29:
                    alarmCount = 3; //alarm 3
                    isAlarm = false;
                    break;
                case 31:
                    alarmCount = 4; //alarm 4
                    isAlarm = false;
                    break;
                default:
                    return false;
            }

            if (alarmCount != null)
            {
                if (isAlarm)
                {
                    // List allows duplicates, and Remove below takes out one occurrence only, so
                    // an alarm tripped twice must be cleared twice to leave the list.
                    alarmedChannels.Add((int)alarmCount);
                }
                else
                {
                    alarmedChannels.Remove((int)alarmCount);
                }

                SetLastReadingAlarmState((int)alarmCount, isAlarm);
            }

            return true;
        }

        /// <summary>
        /// Records the end-of-data event at EventTime with the "logged" text. The event channel is
        /// created first because AddEventReading only adds to existing event channels and drops
        /// readings that have no match.
        /// </summary>
        protected virtual void HandleEndOfFileEvent()
        {
            var eventReading = new EventReading(EventTime, 0,
                GetResourceString(ResourceKey.EventNameLogged),
                CurrentEvent.GetEventCode(), CurrentEvent.GetSubCode());

            CreateParsedChannel(CurrentEvent);
            AddEventReading(eventReading);
        }

        protected virtual bool ShouldProcessSafeShutdown()
        {
            return true;
        }

        /// <summary>
        /// Hook that can rewrite the text and value of a manual output event before it is stored.
        /// </summary>
        protected virtual (string stringValue, ulong dataValue) GetEventNameAndValue(string stringValue, ulong dataValue)
        {
            return (stringValue, dataValue);
        }

        protected virtual void ProcessUserEvent(TimeZoneInfo sourceTimezoneInfo,
            ITimezoneConversionParameters tzConversionParams)
        {
            // Default: no-op for loggers that do not support user events
        }

        protected virtual bool ShouldProcessStartedExtendedEvent()
        {
            return false;
        }

        protected virtual bool ProcessDliLoggedEvents(TimeZoneInfo targetTimezoneInfo, ref bool isDaylightSaving)
        {
            return false;
        }

        /// <summary>
        /// Dispatches CurrentEvent by code and subcode and returns true only when parsing should
        /// stop: a true end of data, or the 0xE/7 shutdown when ShouldProcessSafeShutdown allows
        /// it. The order of checks matters. Subcodes 40/41 and 0x20/0x52 are matched under any
        /// event code, and the final catch-all records every event that IsIgnoredEvent does not
        /// reject. Handlers that pass true to AdjustEventTimeBasedOnDaylight also copy EventTime
        /// into CurrentTime, so later samples continue from the event.
        /// </summary>
        protected bool ProcessEvents(byte[] hoboData, TimeZoneInfo targetTimezoneInfo, TimeZoneInfo sourceTimezoneInfo,
            ref bool isDaylightSaving, ITimezoneConversionParameters tzConversionParams, List<int> alarmedChannels, ref HOBOEvent thisEvent)
        {
            // In wrap mode IsTrueEOF may move the cursor to the next block and return false; the
            // 0xF event then falls through to the ignored branch.
            if (IsTrueEOF()) //end of file
            {
                HandleEndOfFileEvent();
                return true;
            }

            // The 0xE/7 shutdown writes three readings at the same EventTime: the shutdown itself,
            // then synthetic events 0xE/2 and 0xF/0, and then stops parsing. If the hook declines,
            // the event is dropped and parsing continues.
            if (CurrentEvent.GetEventCode() == 0xE && CurrentEvent.GetSubCode() == 7) //Safe shutdown
            {
                EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving, true);
                CurrentTime = EventTime;
                if (ShouldProcessSafeShutdown())
                {
                    var eventReading = new EventReading(EventTime, 0,
                        GetResourceString(ResourceKey.EventNameLogged),
                        CurrentEvent.GetEventCode(), CurrentEvent.GetSubCode());

                    CreateParsedChannel(CurrentEvent);
                    AddEventReading(eventReading);

                    // CurrentEvent is replaced so CreateParsedChannel and the reading use the
                    // synthetic codes; the real shutdown event is not kept.
                    CurrentEvent = new HOBOEvent(0xE, 2);

                    eventReading = new EventReading(EventTime, 0,
                        GetResourceString(ResourceKey.EventNameLogged),
                        CurrentEvent.GetEventCode(), CurrentEvent.GetSubCode());

                    CreateParsedChannel(CurrentEvent);
                    AddEventReading(eventReading);

                    CurrentEvent = new HOBOEvent(0xF, 0);
                    eventReading = new EventReading(EventTime, 0,
                        GetResourceString(ResourceKey.EventNameLogged),
                        CurrentEvent.GetEventCode(), CurrentEvent.GetSubCode());

                    CreateParsedChannel(CurrentEvent);
                    AddEventReading(eventReading);
                    return true;
                }
            }
            else if (CurrentEvent.GetEventCode() == 0xE && CurrentEvent.GetSubCode() == 238)
            {
                // Returns false because user events are handled only by the hook.
                ProcessUserEvent(sourceTimezoneInfo, tzConversionParams);
                return false;
            }
            else if (CurrentEvent.GetSubCode() == 40 || CurrentEvent.GetSubCode() == 41)
            {
                //temporary mod of sensor value, still used in some devices
                //keep this first for waterleveldepth stuff
                if (ParsedChannels.Any(c => (c.AssociatedChannel?.SensorSpec?.MeasurementType == MeasurementType.WaterLevel)))
                {
                    // Recorded only when a water-level channel exists, and attached to the first
                    // one. Subcodes 40 and 41 are 0x28 and 0x29, which CreateEventReading decodes
                    // as a reference water level and a water density, and those branches need a
                    // non-null channel.
                    CreateParsedChannel(CurrentEvent);

                    var parsedChannel = ParsedChannels.FirstOrDefault(c => (c.AssociatedChannel?.SensorSpec?.MeasurementType == MeasurementType.WaterLevel));
                    AddEventReading(CreateEventReading(parsedChannel, CurrentEvent, LastEvent));
                }
                return false;
            }
            else if (CurrentEvent.GetEventCode() == 0xE && CurrentEvent.GetSubCode() == 1) //smart sensor attached
            {
                // By default the 0xE/1 event is consumed without any record.
                if (ShouldProcessStartedExtendedEvent())
                {
                    EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving, true);
                    CurrentTime = EventTime;
                    CreateParsedChannel(CurrentEvent);
                    AddEventReading(CreateEventReading(null, CurrentEvent, LastEvent));
                }
                return false;
            }
            else if (ProcessDliLoggedEvents(targetTimezoneInfo, ref isDaylightSaving))
            {
                // A derived parser's hook handles the event and claims it by returning true.
                return false;
            }
            else if (CurrentEvent.GetEventCode() == 0x02 && CurrentEvent.GetSubCode() == 0x00) //Button Up Alone Event (Stop)
            {
                // The 0x02/0x00 event is recorded, and its time becomes the new sample base.
                EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving, true);
                CurrentTime = EventTime;
                CreateParsedChannel(CurrentEvent);
                AddEventReading(CreateEventReading(null, CurrentEvent, LastEvent));
                return false;
            }
            else if (CurrentEvent.GetEventCode() == 0xE && CurrentEvent.GetSubCode() == 0x10) //interval change
            {
                // The new interval in seconds comes from the event's data value. With a value of
                // 300, samples after this event are 5 minutes apart.
                EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving, true);
                LoggingInterval = (uint)CurrentEvent.GetDataValue();
                CurrentTime = EventTime;
                CreateParsedChannel(CurrentEvent);
                var eventReading = new EventReading(EventTime, 0,
                    GetResourceString(ResourceKey.EventNameLogged),
                    CurrentEvent.GetEventCode(), CurrentEvent.GetSubCode());

                AddEventReading(eventReading);
                return false;
            }
            else if (CurrentEvent.GetEventCode() == 0xE && CurrentEvent.GetSubCode() == 0x23) //host alarm clear
            {
                // Host alarm clear (0xE/0x23). Alarm clear events are ignored events, so the
                // ignored branch left the cleared alarm in LastEvent. Subcodes 0x19, 0x1b, 0x1d
                // and 0x1f pick parsed channels 1-4, and 0x50 uses LastEvent's ordinal. The event
                // channel is created from LastEvent, and First throws if no parsed channel has the
                // chosen ordinal. Nothing is recorded when LastEvent is anything else.
                EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving);

                //check the event before to determine which alarm was cleared
                if (LastEvent?.GetSubCode() == 0x19) //alarm type 1 TRIPPED CLEARED
                {
                    CreateParsedChannel(LastEvent);

                    var parsedChannel = ParsedChannels.First(c => c.Ordinal == 1);
                    AddEventReading(CreateEventReading(parsedChannel, CurrentEvent, LastEvent));
                }
                else if (LastEvent?.GetSubCode() == 0x1b) //alarm type 2
                {
                    CreateParsedChannel(LastEvent);

                    var parsedChannel = ParsedChannels.First(c => c.Ordinal == 2);
                    AddEventReading(CreateEventReading(parsedChannel, CurrentEvent, LastEvent));
                }
                else if (LastEvent?.GetSubCode() == 0x1d) //alarm type 3
                {
                    CreateParsedChannel(LastEvent);

                    var parsedChannel = ParsedChannels.First(c => c.Ordinal == 3);
                    AddEventReading(CreateEventReading(parsedChannel, CurrentEvent, LastEvent));
                }
                else if (LastEvent?.GetSubCode() == 0x1f) //alarm type 4
                {
                    CreateParsedChannel(LastEvent);

                    var parsedChannel = ParsedChannels.First(c => c.Ordinal == 4);
                    AddEventReading(CreateEventReading(parsedChannel, CurrentEvent, LastEvent));
                }
                else if (LastEvent?.GetSubCode() == 0x50) //alarm type 5 and above
                {
                    CreateParsedChannel(LastEvent);

                    var ordinal = LastEvent.GetOrdinal();
                    var parsedChannel = ParsedChannels.First(c => c.Ordinal == ordinal);
                    AddEventReading(CreateEventReading(parsedChannel, CurrentEvent, LastEvent));
                }
                return false;
            }
            else if (CurrentEvent.GetEventCode() == 0xE && CurrentEvent.GetSubCode() == 0x4c) //digital inputs to 0
            {
                // Digital input events record value 0 with the data value's decimal text as the
                // label, and they leave CurrentTime unchanged.
                EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving);

                CreateParsedChannel(CurrentEvent);

                _logger.Information(
                    $"Event Information: {CurrentEvent.GetEventName()}, {CurrentEvent.GetEventCode()}, {CurrentEvent.GetSubCode()} {CurrentEvent.GetDataValue()}");
                var eventReading = new EventReading(EventTime, 0,
                    CurrentEvent.GetDataValue().ToString(),
                    CurrentEvent.GetEventCode(), CurrentEvent.GetSubCode());

                AddEventReading(eventReading);
                return false;
            }
            else if (CurrentEvent.GetEventCode() == 0xE && CurrentEvent.GetSubCode() == 0x4d) //digital inputs to 1
            {
                EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving);

                CreateParsedChannel(CurrentEvent);
                _logger.Information(
                    $"Event Information: {CurrentEvent.GetEventName()}, {CurrentEvent.GetEventCode()}, {CurrentEvent.GetSubCode()} {CurrentEvent.GetDataValue()}");
                var eventReading = new EventReading(EventTime, 0,
                    CurrentEvent.GetDataValue().ToString(),
                    CurrentEvent.GetEventCode(), CurrentEvent.GetSubCode());

                AddEventReading(eventReading);
                return false;
            }
            else if (IsCurrentEventBurst())
            {
                // Burst subcodes 0x35-0x38 fill parsed channels 1-4, 0x51 fills the channel whose
                // ordinal the event carries, and 0x39 marks the end of a burst. The event time
                // also becomes CurrentTime.
                EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving, true);

                if (CurrentEvent.GetSubCode() == 0x35)
                {
                    ParseBurstEvent(1);
                }
                else if (CurrentEvent.GetSubCode() == 0x36)
                {
                    ParseBurstEvent(2);
                }
                else if (CurrentEvent.GetSubCode() == 0x37)
                {
                    ParseBurstEvent(3);
                }
                else if (CurrentEvent.GetSubCode() == 0x38)
                {
                    ParseBurstEvent(4);
                }
                else if (CurrentEvent.GetSubCode() == 0x51)
                {
                    var ordinal = CurrentEvent.GetOrdinal();
                    ParseBurstEvent(ordinal); //old xbee Burst
                }
                else if (CurrentEvent.GetSubCode() == 0x39) //bursts done
                {
                    //generate derived channels
                    //check regular channels against their derived counterparts
                    foreach (ParsedChannel channel in ParsedChannels)
                    {
                        // At the end of a burst, each derived channel gets one reading computed
                        // from the newest reading of every mapped dependency. The EventTime check
                        // stops a second value at the same time.
                        if (channel.AssociatedChannel != null)
                        {
                            double convertedReading = 0;
                            if (channel.IsDerived)
                            {
                                // so we don't add multiple derived readings
                                if (!channel.Readings.Any() || channel.Readings.Last().Time != EventTime)
                                {
                                    CurrentTime = EventTime;
                                    List<double> realReadings =
                                        derivedChannelMapping[channel.Ordinal].Where(c => c.Readings.Any())
                                            .Select(c => c.Readings.Last().Value)
                                            .ToList();
                                    // Skips the channel when none of its dependencies has a
                                    // reading yet.
                                    if (realReadings.Count == 0)
                                        continue;
                                    convertedReading = CalculateDerivedChannelValue(channel, realReadings);

                                    DataReading reading = new DataReading(CurrentTime, convertedReading, false);

                                    channel.Readings.Add(reading);
                                    _dataPointAdded?.Invoke(channel.DataOrdinal, reading);
                                }
                            }
                        }
                    }
                }

                return false;
            }
            else if (isCurrentEventPHCalibration())
            {
                // Events that the pH hook recognizes go to ProcessPHCalibrationEvents with
                // LastEvent.
                ProcessPHCalibrationEvents(targetTimezoneInfo, ref isDaylightSaving, LastEvent);
                return false;
            }
            else if (CurrentEvent.GetEventCode() == 0xE && CurrentEvent.GetSubCode() == 0x2e)
                //freshwater salt water routine event
            {
                // Data value 0 records the WaterDetectOut text and any other value records
                // WaterDetectIn. The raw value is stored as the reading value.
                EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving);

                CreateParsedChannel(CurrentEvent);

                var extraInfo = CurrentEvent.GetDataValue() == 0x00
                    ? GetResourceString(ResourceKey.WaterDetectOut)
                    : GetResourceString(ResourceKey.WaterDetectIn);


                _logger.Information(
                    $"Event Information: {CurrentEvent.GetEventName()}, {CurrentEvent.GetEventCode()}, {CurrentEvent.GetSubCode()} {extraInfo}");

                var eventReading = new EventReading(EventTime, CurrentEvent.GetDataValue(),
                    extraInfo,
                    CurrentEvent.GetEventCode(), CurrentEvent.GetSubCode());

                AddEventReading(eventReading);
                return false;
            }
            else if (CurrentEvent.GetSubCode() == 0x20) //you've found a manual output logged event...include
            {
                // Data value 0 gives the "logged" text and any other value gives its decimal
                // string; GetEventNameAndValue may then replace both the text and the stored
                // value.
                EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving);
                CreateParsedChannel(CurrentEvent);
                const ulong manualOutputEventFlagEventLog = 0x00;
                string eventMessage = CurrentEvent.GetDataValue() == manualOutputEventFlagEventLog
                    ? GetResourceString(ResourceKey.EventNameLogged)
                    : CurrentEvent.GetDataValue().ToString();

                ulong eventValue;
                (eventMessage, eventValue) =
                    GetEventNameAndValue(eventMessage, CurrentEvent.GetDataValue());

                var eventReading = new EventReading(EventTime, eventValue, eventMessage,
                    CurrentEvent.GetEventCode(), CurrentEvent.GetSubCode());

                AddEventReading(eventReading);
                return false;
            }
            else if (CurrentEvent.GetSubCode() == 0x52) //you've found a power data chunk logged event...include
            {
                EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving);
                CreateParsedChannel(CurrentEvent);

                var eventValue = CurrentEvent.GetDataValue();
                // The label is the SNText resource followed by the first four bytes of the event's
                // user data read as a 32-bit integer; the reading value is the event's data value.
                var rtcSeconds = UtilityMethods.ConvertBytesToInt32(CurrentEvent.GetUserData(), 0).ToString();

                string stringData = GetResourceString(ResourceKey.SNText) + rtcSeconds;

                var eventReading = new EventReading(EventTime, eventValue, stringData,
                    CurrentEvent.GetEventCode(), CurrentEvent.GetSubCode());

                AddEventReading(eventReading);
                return false;
            }
            else if (!IsIgnoredEvent())
            {
                // Catch-all for every event not matched above and not ignored. It gets a generic
                // reading through CreateEventReading with no parsed channel.
                EventTime = AdjustEventTimeBasedOnDaylight(targetTimezoneInfo, ref isDaylightSaving);

                CreateParsedChannel(CurrentEvent);

                AddEventReading(CreateEventReading(null, CurrentEvent, LastEvent));
                return false;
            }
            else
            {
                // Ignored events (end codes 0xF, code 0x2A and alarm clears) are read again from
                // their start, the cursor minus their bit length, into LastEvent with PID 0. The
                // next host-alarm-clear event relies on this.
                LastEvent =
                    thisEvent.ParseHOBOEvent(hoboData, EventFlagSize, CurrentBitOfArray - CurrentEvent.GetEventBitLength(), 0);
            }

            return false;
        }

        /// <summary>
        /// Passes the dependency values and the pH calibration (null in this class) to the
        /// channel's transfer function with -1 as the first argument, and returns its result.
        /// </summary>
        protected virtual double CalculateDerivedChannelValue(ParsedChannel chanData, List<double> realReadings)
        {
            var calibrationInfo = GetPHCalibrationLastValue();
            return chanData.AssociatedChannel.Xfer.KeepAliveDataRawToReal(-1, realReadings.ToArray(), calibrationInfo);
        }

        /// <summary>
        /// This implementation ignores its arguments and only wraps the current device and
        /// ParsedChannels in a HOBOParsedFile.
        /// </summary>
        public virtual async Task<IHOBOParsedFile> ParseData(byte[] hoboData,
            MeasurementSystem mesurementSystem = MeasurementSystem.SI,
            ITimezoneConversionParameters tzConversionParams = null, string fileName = "")

        {
            var fParsedFile = new HOBOParsedFile(hoboDevice, ParsedChannels);
            return fParsedFile;
        }

        /// <summary>
        /// Syncs the byte cursor and updates the progress percentage, then returns true when the
        /// data is exhausted. IsEndOfDatafile may move to the next wrap block and return false. The
        /// ref flag makes the status message publish only once per caller-held flag.
        /// </summary>
        protected bool UpdateParsingPositionAndProgress(ref bool isFirstOccurrence)
        {
            CurrentByteOfArray = CurrentBitOfArray / 8;
            // The multiplication is done before the division; at byte 2048 of a 4096-byte limit
            // the result is 30 × 2048 / 4096 = 15. In wrap mode the limit is the current block's
            // end.
            CurrentPercentage = (float)(MAX_PERCENTAGE * CurrentByteOfArray) / LastByteOfArray;
            if (IsEndOfDatafile())
            {
                return true;
            }

            if (!isFirstOccurrence)
            {
                isFirstOccurrence = true;
                PublishReadFileStatusMessage(_readFilestatus, CurrentPercentage);
            }

            return false;
        }

        protected virtual bool ShouldSkipDerivedChannel(ParsedChannel chanData)
        {
            return false;
        }

        protected virtual IpHCalibration GetPHCalibrationLastValue()
        {
            return null;
        }

        /// <summary>
        /// Appends one computed reading at CurrentTime to each derived data channel, ignoring event
        /// and battery channels. Inputs are the newest reading of each mapped dependency, and
        /// dependencies without readings are left out; if none remain, the channel gets nothing
        /// this round. Water level depth channels also receive the device's WaterDensity and a
        /// reference offset, and all other channels use CalculateDerivedChannelValue.
        /// </summary>
        protected void ProcessDerivedChannels(ref bool isDaylightSavingAdjusted)
        {
            foreach (ParsedChannel chanData in ParsedChannels.Where(s =>
                         s.SensorType != SensorType.Event && s.SensorType != SensorType.Battery && s.IsDerived))
            {
                if (chanData.AssociatedChannel == null || ShouldSkipDerivedChannel(chanData))
                    continue;

                double currentRealValue = 0;
                object pHCalibrationLastValue = null;
                pHCalibrationLastValue = GetPHCalibrationLastValue();
                // Throws KeyNotFoundException when GetDerivedChannelMapping did not register this
                // channel's Ordinal.
                var realreadings = derivedChannelMapping[chanData.Ordinal]
                    .Select(c => c.Readings.LastOrDefault()?.Value)
                    .Where(v => v != null)
                    .Select(v => v.Value)
                    .ToList();

                if (realreadings.Count == 0)
                    continue;

                if (chanData.SID == (byte)SensorId.WaterLevelDepth)
                {
                    // The density is appended after the dependency values, so the transfer
                    // function receives it as the last element.
                    realreadings.Add(hoboDevice.Property<float>("WaterDensity").Value);
                    currentRealValue =
                        chanData.AssociatedChannel.Xfer.KeepAliveDataRawToReal(-1, realreadings.ToArray(),
                            pHCalibrationLastValue);
                    // A -888.888 result keeps its value and gets no reference offset.
                    if (currentRealValue == -888.888)
                        currentRealValue = -888.888;
                    else
                    {
                        //baro compensate with logger property, also should update property as this has been calculated
                        double refLevel = hoboDevice.Properties.ReferenceWaterLevel.Value;
                        double calcLevel = hoboDevice.Properties.CalculatedReferenceWaterLevel.Value;
                        // float.MaxValue means no level has been calculated yet. The first
                        // computed level becomes the base and is written to the device's
                        // CalculateWaterLevel property.
                        if (calcLevel == float.MaxValue)
                        {
                            calcLevel = currentRealValue;
                            hoboDevice.Properties.SetValue("CalculateWaterLevel", (float)currentRealValue);
                        }

                        // Example: reference 1.5 and first computed level 2.0 give an offset of
                        // -0.5, so the reading is 1.5; a later computed 2.3 with the same base
                        // becomes 1.8.
                        var dCalculateWaterLevelOffset = refLevel - calcLevel;
                        currentRealValue = currentRealValue + dCalculateWaterLevelOffset;
                    }
                }
                else
                {
                    currentRealValue = CalculateDerivedChannelValue(chanData, realreadings);
                }

                // Adds a reading unless the channel already has one at CurrentTime. After a
                // daylight-saving shift the reading is added even when the time repeats.
                if (!(chanData.Readings.Any() && chanData.Readings.Last().Time == CurrentTime) ||
                    isDaylightSavingAdjusted)
                {
                    DataReading reading = new DataReading(CurrentTime, currentRealValue, false);
                    chanData.Readings.Add(reading);
                    _dataPointAdded?.Invoke(chanData.DataOrdinal, reading);
                }
            }
        }

        /// <summary>
        /// Moves the sample clock for the next data sample. The first sample keeps the start time
        /// and only runs the daylight-saving check. Later samples add LoggingInterval, for example
        /// 10:00:00 plus 60 s gives 10:01:00, then apply any daylight-saving shift and copy the
        /// result into EventTime. A sample later than now in the target zone is logged and reported
        /// with FutureDateLoggedMessage.
        /// </summary>
        protected void ProcessDataSample(ref bool firstSample, ref int iBitsPerSample, TimeZoneInfo targetTimezoneInfo,
            ref bool isDaylightSaving, ref bool isDaylightSavingAdjusted, string fileName)
        {
            _readFilestatus = ReadoutFileStatus.PARSINGCHANNEL;

            if (firstSample)
            {
                firstSample = false;
                // If the start time's daylight-saving state differs from the state recorded at
                // loop setup, the adjustment flag is cleared so AdjustDaylightSavingTime may
                // shift.
                if (targetTimezoneInfo.IsDaylightSavingTime(CurrentTime) != isDaylightSaving)
                {
                    isDaylightSavingAdjusted = false;
                }

                AdjustDaylightSavingTime(targetTimezoneInfo, ref isDaylightSaving, ref isDaylightSavingAdjusted);
            }
            else
            {
                CurrentTime = CurrentTime.AddSeconds(LoggingInterval);
                AdjustDaylightSavingTime(targetTimezoneInfo, ref isDaylightSaving, ref isDaylightSavingAdjusted);
                // Later events measure their temporal offsets from the latest sample time.
                EventTime = CurrentTime;
            }

            if (CurrentTime > TimeZoneInfo.ConvertTime(DateTime.Now, targetTimezoneInfo))
            {
                //if due to daylight saving that current time is greater than current system clock time.
                _logger.Information($"Current time for future date: {CurrentTime} and System Time is :{DateTime.Now}");
                Messenger.Current.Publish(new FutureDateLoggedMessage(hoboDevice, CurrentTime, fileName));
            }
        }

        /// <summary>
        /// By default an event with subcode 0x21 keeps EventTime unchanged, but only while no event
        /// channel exists yet.
        /// </summary>
        protected virtual bool ShouldUseEventTimeDirectly()
        {
            return CurrentEvent?.GetSubCode() == 0x21;
        }

        /// <summary>
        /// Example: EventTime 12:00:00 and a temporal offset of 45 give 12:00:45.
        /// </summary>
        protected virtual DateTime CalculateEventTimeWithDelay()
        {
            return EventTime.AddSeconds(CurrentEvent.GetTemporalOffset());
        }

        /// <summary>
        /// Computes an event's time and corrects it across daylight-saving changes. It first picks
        /// a base (EventTime itself, EventTime plus one interval, or EventTime plus the event's
        /// offset). If EventTime and that result fall on different sides of a change, counting
        /// invalid times as daylight time, it shifts the result by one hour. The flag also stores
        /// the new state in isDaylightSaving.
        /// </summary>
        protected DateTime AdjustEventTimeBasedOnDaylight(TimeZoneInfo targetTimezoneInfo, ref bool isDaylightSaving,
            bool isSavingTimeToCurrentTime = false)
        {
            DateTime adjustedEventTime;
            if (ParsedChannels.Count(x => x.SensorType == SensorType.Event) == 0 && ShouldUseEventTimeDirectly())
            {
                adjustedEventTime = EventTime;
            }
            else if (ParsedChannels.Count(x => x.SensorType == SensorType.Event) == 1)
            {
                // With exactly one event channel, more than one non-derived channel with a
                // positive DataOrdinal, an event code from 0x6 to 0x9 and fewer than two UX90
                // state or runtime channels, the event is placed one logging interval after
                // EventTime and its own offset is ignored.
                if (ParsedChannels.Count(x => !x.IsDerived && x.DataOrdinal > 0) > 1 &&
                    (CurrentEvent?.GetEventCode() == 0x6 || CurrentEvent?.GetEventCode() == 0x7 ||
                     CurrentEvent?.GetEventCode() == 0x8 || CurrentEvent?.GetEventCode() == 0x9) &&
                    ParsedChannels.Count(c =>
                        c.AssociatedChannel is UX90Channel ux90Channel &&
                        (ux90Channel.UX90ChannelType == UX90ChannelType.State ||
                         ux90Channel.UX90ChannelType == UX90ChannelType.Runtime)) < 2)
                {
                    adjustedEventTime = EventTime.AddSeconds(LoggingInterval);
                }
                else
                {
                    adjustedEventTime = CalculateEventTimeWithDelay();
                }
            }
            else
            {
                adjustedEventTime = CalculateEventTimeWithDelay();
            }

            // Despite its name, this first flag describes EventTime and the second describes the
            // computed time.
            bool isAdjustedEventInDSTOrinvalid = targetTimezoneInfo.IsInvalidTime(EventTime) ||
                                                 targetTimezoneInfo.IsDaylightSavingTime(EventTime);
            bool isEventTimeInDSTOrinvalid = targetTimezoneInfo.IsInvalidTime(adjustedEventTime) ||
                                             targetTimezoneInfo.IsDaylightSavingTime(adjustedEventTime);
            // Example: EventTime is in standard time and the computed time lands after the spring
            // change in daylight time, so an hour is added. Going from daylight time back to
            // standard subtracts an hour.
            if (isAdjustedEventInDSTOrinvalid != isEventTimeInDSTOrinvalid)
            {
                if (isAdjustedEventInDSTOrinvalid)
                {
                    adjustedEventTime = adjustedEventTime.AddMinutes(-60);
                }
                else
                {
                    adjustedEventTime = adjustedEventTime.AddMinutes(60);
                }
            }

            if (isSavingTimeToCurrentTime)
            {
                isDaylightSaving = isEventTimeInDSTOrinvalid;
            }

            return adjustedEventTime;
        }

        /// <summary>
        /// If the start delay or wrap offset carried StartTime across a daylight-saving change
        /// relative to ConfigurationTime in the source zone, StartTime moves by an hour. Example:
        /// configured in standard time with a start after the spring change gives a start one hour
        /// later.
        /// </summary>
        private void AdjustStartTimeBasedOnDaylight(TimeZoneInfo sourceTimezoneInfo)
        {
            bool isStartTimeInDSTOrinvalid = sourceTimezoneInfo.IsInvalidTime(ConfigurationTime) ||
                                             sourceTimezoneInfo.IsDaylightSavingTime(ConfigurationTime);
            bool isAdjustedStartTimeInDSTOrinvalid = sourceTimezoneInfo.IsInvalidTime(StartTime) ||
                                                     sourceTimezoneInfo.IsDaylightSavingTime(StartTime);
            if (isStartTimeInDSTOrinvalid != isAdjustedStartTimeInDSTOrinvalid)
            {
                if (isStartTimeInDSTOrinvalid)
                {
                    StartTime = StartTime.AddMinutes(-60);
                }
                else
                {
                    StartTime = StartTime.AddMinutes(60);
                }
            }
        }

        /// <summary>
        /// Shifts CurrentTime by one hour when the target zone's daylight-saving state has changed
        /// and no shift has been made yet, or whenever CurrentTime is an invalid local time.
        /// Ambiguous times are never shifted. Example with a 1800 s interval across a spring
        /// change: 01:30 then 02:00, which is invalid, so the state becomes daylight time and the
        /// sample moves to 03:00.
        /// </summary>
        private void AdjustDaylightSavingTime(TimeZoneInfo targetTimezoneInfo, ref bool isDaylightSaving,
            ref bool isDaylightSavingAdjusted)
        {
            bool isCurrentTimeAmbiguous;

            if (_platformInfo.CurrentPlatform == Platform.Platform.UWP)
            {
                isCurrentTimeAmbiguous =
                    targetTimezoneInfo.IsAmbiguousTime(CurrentTime); //return ambiguous time for 0:00
            }
            else
            {
                isCurrentTimeAmbiguous =
                    targetTimezoneInfo.IsAmbiguousTime(CurrentTime.AddMilliseconds(1)); //return ambiguous time
            }

            // && binds tighter than ||, so an invalid time triggers a shift even when a shift was
            // already made.
            if (targetTimezoneInfo.IsDaylightSavingTime(CurrentTime) != isDaylightSaving &&
                !isDaylightSavingAdjusted || targetTimezoneInfo.IsInvalidTime(CurrentTime))
            {
                if (!isCurrentTimeAmbiguous)
                {
                    isDaylightSaving = targetTimezoneInfo.IsInvalidTime(CurrentTime) ||
                                       targetTimezoneInfo.IsDaylightSavingTime(CurrentTime);
                    if (isDaylightSaving)
                    {
                        CurrentTime = CurrentTime.AddHours(1);
                        isDaylightSavingAdjusted = true;
                    }
                    else
                    {
                        // Leaving daylight time pulls the sample back an hour, which lines it up
                        // with the repeated local hour.
                        CurrentTime = CurrentTime.Subtract(TimeSpan.FromHours(1));
                        isDaylightSavingAdjusted = true;
                    }
                }
                else
                {
                    // An ambiguous time clears the flag, so the next sample outside the overlap
                    // can still shift.
                    isDaylightSavingAdjusted = false;
                }
            }
            else
            {
                isDaylightSavingAdjusted = false;
            }
        }


        #region merge functions

        /// <summary>
        /// Finds the supplementary readings around the reference time, scanning forward from
        /// nextPointer. It returns null when the pointer is past the end or the reference is
        /// outside the range from supplData[nextPointer] to the last reading. Otherwise "after" is
        /// the first reading at or after the reference, "before" is the one just ahead of it, and
        /// the third item is the index after "after". Example: times 0, 10, 20 and reference 15
        /// give before 10, after 20 and index 3.
        /// </summary>
        private Tuple<IReading, IReading, int> GetPointsBeforeAfter(
            IReading reference, ObservableCollection<IReading> supplData, int nextPointer)
        {
            if (nextPointer >= supplData.Count || reference.Time < supplData[nextPointer].Time ||
                reference.Time > supplData.Last().Time)
            {
                return null;
            }

            int i = nextPointer;
            IReading before = null;
            IReading after;
            // The loop always stops inside the collection because the range check guarantees the
            // last reading is not before the reference.
            do
            {
                after = supplData[i++];
            } while (after.Time < reference.Time);

            int index = i - 2;
            // When the first scanned reading is already at or after the reference, index is -1 and
            // "before" stays null.
            if (index >= 0)
            {
                before = supplData[index];
            }

            return new Tuple<IReading, IReading, int>(before, after, i);
        }


        /// <summary>
        /// Returns the linear interpolation of the two neighbours at the reference time, or NaN
        /// when they cannot bracket it. A single neighbour counts only when its time equals the
        /// reference. Example: before (0 s, 10) and after (10 s, 20) at 4 s give 10 + 10 × 4000 /
        /// 10000 = 14.
        /// </summary>
        private double InterpolateData(IReading reference, IReading before, IReading after)
        {
            if (before == null && after == null)
            {
                return double.NaN;
            }

            if (before == null)
            {
                if (!after.Time.Equals(reference.Time))
                {
                    return double.NaN;
                }

                return after.Value;
            }

            if (after == null)
            {
                if (!before.Time.Equals(reference.Time))
                {
                    return double.NaN;
                }

                return before.Value;
            }

            if (before.Time > after.Time)
            {
                return double.NaN;
            }

            if (reference.Time < before.Time || reference.Time > after.Time)
            {
                return double.NaN;
            }

            // Equal values return early, and equal times return the average; both happen before
            // the division, so timeSpan below is never zero.
            if (before.Value == after.Value)
            {
                return before.Value;
            }

            if (before.Time.Equals(after.Time))
            {
                return (before.Value + after.Value) / 2.0;
            }

            if (reference.Time.Equals(before.Time))
            {
                return before.Value;
            }

            if (reference.Time.Equals(after.Time))
            {
                return after.Value;
            }

            double timeSpan = (after.Time - before.Time).TotalMilliseconds;
            double offset = (reference.Time - before.Time).TotalMilliseconds;
            double span = (after.Value - before.Value) * offset / timeSpan;
            double ret = before.Value + span;
            return ret;
        }

        /// <summary>
        /// Returns one reading for each source reading, holding the supplementary value
        /// interpolated at that time, or NaN outside the supplementary range. It returns null when
        /// the two time ranges do not overlap. Both collections must be non-empty because First and
        /// Last throw otherwise, and each lookup scans from index 0.
        /// </summary>
        private ObservableCollection<IReading> CreateInterpolatedData(ObservableCollection<IReading> data,
            ObservableCollection<IReading> supplementalData)
        {
            DateTime t1 = data.First().Time, t2 = data.Last().Time;
            DateTime t1Supp = supplementalData.First().Time, t2Supp = supplementalData.Last().Time;

            if (t2 < t1Supp || t1 > t2Supp)
            {
                return null;
            }

            var dataInterpolated = new ObservableCollection<IReading>();
            foreach (var reading in data)
            {
                var res = GetPointsBeforeAfter(reading, supplementalData, 0);
                if (res == null)
                {
                    dataInterpolated.Add(new DataReading(reading.Time, double.NaN, false));
                    continue;
                }

                var before = res.Item1;
                var after = res.Item2;

                var supplRef = InterpolateData(reading, before, after);
                dataInterpolated.Add(new DataReading(reading.Time, supplRef, false));
            }

            return dataInterpolated;
        }

        /// <summary>
        /// Computes a water depth series from matching pressure and temperature series indexed
        /// alike, so temp must have at least as many readings as diffPressure. NaN pressure passes
        /// through as NaN. Otherwise the transfer function gets pressure, temperature and the
        /// passed device's WaterDensity, and the result gets the reference offset unless it is
        /// -888.888. The parameter hides the hoboDevice field, so all property reads and writes
        /// here go to the passed device.
        /// </summary>
        private ObservableRangeCollection<IReading> CalculateWaterDepth(IChannel channel, IDevice hoboDevice,
            ObservableCollection<IReading> diffPressure, ObservableCollection<IReading> temp)
        {
            var waterDepth = new ObservableRangeCollection<IReading>();
            for (int i = 0; i < diffPressure.Count; i++)
            {
                if (double.IsNaN(diffPressure[i].Value))
                {
                    waterDepth.Add(new DataReading(diffPressure[i].Time, double.NaN, false));
                    continue;
                }

                double[] xferRefData = new double[3] { diffPressure[i].Value, temp[i].Value, hoboDevice.Property<double>("WaterDensity").Value };

                var wd = channel.Xfer.DataRawToReal(-1, xferRefData.ToArray(), null);
                if (wd != -888.888)
                {
                    //baro compensate with logger property....SHOULD UPDATE PROPERTY
                    var refLevel = hoboDevice.Property<double>("ReferenceWaterLevel").Value;
                    var calcLevel = hoboDevice.Property<double>("CalculateWaterLevel").Value;
                    // First use stores the computed depth as the base, so the first offset equals
                    // ReferenceWaterLevel minus that depth.
                    if (calcLevel == float.MaxValue)
                    {
                        calcLevel = wd;
                        hoboDevice.Properties.SetValue("CalculateWaterLevel", wd);
                    }

                    var dCalculateWaterLevelOffset = refLevel - calcLevel;
                    wd = wd + dCalculateWaterLevelOffset;
                }

                waterDepth.Add(new DataReading(diffPressure[i].Time, wd, false));
            }

            return waterDepth;
        }

        /// <summary>
        /// Combines a source file with an external file on the thread pool and returns the source
        /// file with two channels added, or null when the time ranges do not overlap. External
        /// channel 6 is interpolated onto source channel 2's times, then channel 3's value minus
        /// the interpolated value × 0.1 is taken, e.g. 12 − 101.3 × 0.1 = 1.87. That series and
        /// channel 2 feed CalculateWaterDepth with channel 7's transfer function. The lookups use
        /// First, so missing ordinals throw.
        /// </summary>
        public Task<IHOBOParsedFile> MergeFiles(IHOBOParsedFile sourceFile, IHOBOParsedFile externalFile)
        {
            return Task.Run(() =>
            {
                //generate external sensor data
                var interpolatedData =
                    CreateInterpolatedData(sourceFile.Channels.First(c => c.Ordinal == 2).Readings,
                        externalFile.Channels.First(c => c.Ordinal == 6).Readings);
                if (interpolatedData == null)
                {
                    return null;
                }

                //generate water depth=ch3 value -  interpolated external transducer k_pascal * 0.1 m (ch2)
                //m*kpascal/1000 = atm[14.7psi]
                var temperature = sourceFile.Channels.First(c => c.Ordinal == 3).Readings;
                ObservableRangeCollection<IReading> newTemp = new ObservableRangeCollection<IReading>();
                // Indexes interpolatedData by channel 3's index, so channel 3 needs no more
                // readings than channel 2.
                for (int i = 0; i < temperature.Count; i++)
                {
                    if (double.IsNaN(interpolatedData[i].Value))
                    {
                        newTemp.Add(new DataReading(temperature[i].Time, double.NaN, false));
                        continue;
                    }

                    double tempDouble = temperature[i].Value - interpolatedData[i].Value * 0.1;
                    newTemp.Add(new DataReading(temperature[i].Time, tempDouble, false));
                }

                var waterDepthValue = CalculateWaterDepth(
                    sourceFile.Channels.First(c => c.Ordinal == 7).AssociatedChannel, sourceFile.Device, newTemp,
                    sourceFile.Channels.First(c => c.Ordinal == 2).Readings);
                //create two new channels
                //get channel by sid
                var pa =
                    hoboDevice.Properties.Channels.FirstOrDefault(s => s.Value.SensorSpec.SID == (byte)SensorId.Pa);

                // The ordinal is taken from the count before this channel is added. With 8
                // channels it is 9, and the second channel then gets 9 + 2 = 11.
                var temporary = ConstructParsedChannel(pa.Value, "External", sourceFile.Channels.Count() + 1,
                    ChannelDataCategory.Normal);

                (temporary as ParsedChannel).Readings = newTemp;
                sourceFile.Channels.Add(temporary);

                pa = hoboDevice.Properties.Channels.FirstOrDefault(s => s.Value.SensorSpec.SID == (byte)SensorId.WaterLevelDepth);
                temporary = ConstructParsedChannel(pa.Value, "External", sourceFile.Channels.Count() + 2,
                    ChannelDataCategory.Normal);


                (temporary as ParsedChannel).Readings = waterDepthValue;
                sourceFile.Channels.Add(temporary);
                return sourceFile;
            });
        }

        #endregion

        /// <summary>
        /// By default, 32-bit burst values are raw float bits and not transfer-function input.
        /// </summary>
        protected virtual bool ShouldConvertBurstDataToFloat(int bitSize)
        {
            return bitSize == 32;
        }

        /// <summary>
        /// Adds one burst value to the parsed channel with the given ordinal at EventTime and makes
        /// that time CurrentTime. Nothing happens when no channel has the ordinal or when the
        /// channel already has a reading at EventTime. A 32-bit value is read as float bits, so
        /// 0x3F800000 gives 1.0 on a little-endian machine. Other sizes go through the channel's
        /// transfer function after a cast to int.
        /// </summary>
        private void ParseBurstEvent(int ordinal)
        {
            if (!ParsedChannels.Any(c => c.Ordinal == ordinal))
                return;

            var parsedChannel = ParsedChannels.First(c => c.Ordinal == ordinal);
            if (!parsedChannel.Readings.Any() || parsedChannel.Readings.Last().Time != EventTime)
            {
                double dataReading = 0;
                var dataValue = CurrentEvent.GetDataValue();
                var bitSize = parsedChannel.BitSize;

                if (ShouldConvertBurstDataToFloat(bitSize))
                {
                    dataReading = BitConverter.ToSingle(BitConverter.GetBytes(dataValue), 0);
                }
                else
                {
                    dataReading = parsedChannel.AssociatedChannel.Xfer.DataRawToReal((int)dataValue);
                }

                CurrentTime = EventTime;
                DataReading reading = new DataReading(CurrentTime, dataReading, false);
                parsedChannel.Readings.Add(reading);
                _dataPointAdded?.Invoke(parsedChannel.DataOrdinal, reading);
            }
        }

        /// <summary>
        /// Timer callback on a thread-pool thread; it reports whatever phase and percentage the
        /// parsing thread last wrote.
        /// </summary>
        protected void HandleTimerFired(object data)
        {
            _logger.Information($"HOBOBufferParser.HandleTimerFired: {_readFilestatus}, {CurrentPercentage}");
            PublishReadFileStatusMessage(_readFilestatus, CurrentPercentage);
        }

        /// <summary>
        /// Converts the value for display and formats the "logged" text plus the value and unit. SI
        /// output keeps the value and US output converts it with the channel unit. displayValue
        /// returns the shown value, and the unit is appended with no space.
        /// </summary>
        protected virtual string FormatAlarmClearEventInfo(IParsedChannel parsedChannel, double value, ref double displayValue, out string unitsInSi, out string unitsInUs)
        {
            unitsInSi = parsedChannel.AssociatedChannel.Unit.SIUnit;
            unitsInUs = parsedChannel.AssociatedChannel.Unit.USUnit;
            displayValue = outputMeasurementSystem == MeasurementSystem.SI ? value : parsedChannel.AssociatedChannel.Unit.ToUS(value);
            string displayUnit = outputMeasurementSystem == MeasurementSystem.SI ? unitsInSi : unitsInUs;
            return $"{GetResourceString(ResourceKey.EventNameLogged)}, " + DeviceSensors.FormatReading(displayValue, parsedChannel.AssociatedChannel.DisplayPattern(outputMeasurementSystem)) + displayUnit;
        }

        protected virtual bool IsHostCalibrationEventMatched(HOBOEvent currentEvent)
        {
            return currentEvent.GetSubCode() == 0x21;
        }

        /// <summary>
        /// Builds the event reading for an event, choosing by subcode in a fixed order: 0x28
        /// reference level, 0x29 density, alarm trips, host alarm clear, the pH hook, host
        /// calibration, battery voltage, and otherwise a plain "logged" reading. Every reading
        /// carries EventTime. The 0x28, 0x29 and alarm-clear cases dereference parsedChannel, so
        /// callers must pass one for them.
        /// </summary>
        protected IEventReading CreateEventReading(IParsedChannel parsedChannel, HOBOEvent currentEvent,
            HOBOEvent lastEvent, object? metaData = null)
        {
            double value = 0;
            string decodedValue = "";
            if (currentEvent.GetSubCode() == 0x28) //ext reference water level
            {
                // The low 32 bits of the data value are reinterpreted as a float.
                value = (float)BitConverter.ToSingle(BitConverter.GetBytes((uint)currentEvent.GetDataValue()), 0);
                var referenceUnit = hoboDevice.Property<byte>("ReferenceWaterLevelUnits").Value;
                Units.WaterDepth.ToUS(value);
                // In US output the stored value is converted with the water depth unit, and the
                // label uses the channel's own unit for that system.
                value = outputMeasurementSystem == MeasurementSystem.SI ? value : Units.WaterDepth.ToUS(value);
                var siUnit = Units.WaterDepth.SIUnit;
                var usUnit = Units.WaterDepth.USUnit;
                var currentUnit = outputMeasurementSystem == MeasurementSystem.SI ? parsedChannel.AssociatedChannel.Unit.SIUnit : parsedChannel.AssociatedChannel.Unit.USUnit; //Water level depth
                decodedValue = DeviceSensors.FormatReading(value, parsedChannel.AssociatedChannel.DisplayPattern(outputMeasurementSystem)) + " " + currentUnit;
                return new EventReading(EventTime, value, decodedValue,
                    currentEvent.GetEventCode(), currentEvent.GetSubCode(), parsedChannel?.AssociatedChannel);
            }
            else if (currentEvent.GetSubCode() == 0x29) //water density
            {
                value = (float)BitConverter.ToSingle(BitConverter.GetBytes((uint)currentEvent.GetDataValue()), 0);
                // True when the device's WaterDensityUnits property is 0. This choice of units
                // depends on that property, not on outputMeasurementSystem.
                var densityUnit = hoboDevice.Property<byte>("WaterDensityUnits").Value == (byte)0;
                var siUnit = "";
                var usUnit = "";
                string currentUnit;

                if (value == 0)
                {
                    // A density of zero is shown as a fixed text and stored as 0.
                    decodedValue = "Fresh Water adjusted for Temp";
                }
                else
                {
                    Units.WaterDensity.ToUS(value);
                    value = densityUnit?value:Units.WaterDensity.ToUS(value);
                    siUnit = Units.WaterDensity.SIUnit;
                    usUnit = Units.WaterDensity.USUnit;
                    currentUnit = densityUnit  ? Units.WaterDensity.SIUnit : Units.WaterDensity.USUnit;
                    decodedValue = DeviceSensors.FormatReading(value, parsedChannel.AssociatedChannel.DisplayPattern(outputMeasurementSystem)) + " " + currentUnit;
                }

                return new EventReading(EventTime, value, decodedValue,
                    currentEvent.GetEventCode(), currentEvent.GetSubCode(), parsedChannel?.AssociatedChannel);
            }
            else if (UtilityMethods.IsEqualsToAny<uint>(currentEvent.GetSubCode(), 0x18, 0x1A, 0x1C, 0x1E, 0x4F))
            {
                // Trip subcodes 0x18, 0x1A, 0x1C and 0x1E map to alarm channels 1-4, and 0x4F uses
                // the ordinal carried by the event. The reading attaches parsedChannel's channel
                // if given, otherwise the device channel with that ordinal, and records the alarm
                // number.
                int dAlarmType = 0;
                if (CurrentEvent.GetSubCode() == 0x18)
                {
                    dAlarmType = 1;
                }
                else if (CurrentEvent.GetSubCode() == 0x1A)
                {
                    dAlarmType = 2;
                }
                else if (CurrentEvent.GetSubCode() == 0x1C)
                {
                    dAlarmType = 3;
                }
                else if (CurrentEvent.GetSubCode() == 0x1E)
                {
                    dAlarmType = 4;
                }
                else if (CurrentEvent.GetSubCode() == 0x4F)
                {
                    dAlarmType = CurrentEvent.GetOrdinal();
                }

                var aChannel = hoboDevice.Properties.ChannelBy((byte)dAlarmType).Value;

                var chanTypeHPA = aChannel.Type;
                if (!string.IsNullOrEmpty(chanTypeHPA))
                {
                    chanTypeHPA = GetResourceString("Label" + chanTypeHPA);
                }

                decodedValue = GetResourceString(ResourceKey.EventNameLogged);
                return new EventReading(EventTime, 0, decodedValue,
                    currentEvent.GetEventCode(), currentEvent.GetSubCode(), parsedChannel?.AssociatedChannel ?? aChannel,
                    dAlarmType);
            }
            //for the lga alarms, try and grab the data
            else if (currentEvent.GetSubCode() == (uint)EventSubCode.HostAndSmartSensorAlarmClearEvent)
            {
                //get channel  
                var bIsChannelSensorSpecAlarmValuesInRealUnits =
                    hoboDevice.Properties.ChannelBy((byte)parsedChannel.Ordinal).Value.ChannelSpec.IsAlarmsUseReal;

                int dAlarmType = 0;
                double dataValue = 0, displayValue = 0;
                string unitsInSi = string.Empty, unitsInUs = string.Empty;

                if (bIsChannelSensorSpecAlarmValuesInRealUnits)
                {
                    value = (float)BitConverter.ToSingle(BitConverter.GetBytes((uint)CurrentEvent.GetDataValue()), 0);
                    displayValue = value;
                    // Derived parsers can override the formatting, and the displayValue they
                    // return becomes the stored value.
                    decodedValue = FormatAlarmClearEventInfo(parsedChannel, value, ref displayValue,
                        out unitsInSi, out unitsInUs);
                    value = displayValue;

                    // The alarm number comes from the cleared alarm in LastEvent, which must be
                    // non-null here.
                    if (LastEvent.GetSubCode() == (uint)EventSubCode.HostAlarm1TrippedCleared)
                    {
                        dAlarmType = 1;
                    }
                    else if (LastEvent.GetSubCode() == (uint)EventSubCode.HostAlarm2TrippedCleared)
                    {
                        dAlarmType = 2;
                    }
                    else if (LastEvent.GetSubCode() == (uint)EventSubCode.HostAlarm3TrippedCleared)
                    {
                        dAlarmType = 3;
                    }
                    else if (LastEvent.GetSubCode() == (uint)EventSubCode.HostAlarm4TrippedCleared)
                    {
                        dAlarmType = 4;
                    }
                    else if (LastEvent.GetSubCode() == (uint)EventSubCode.HostAlarm5TrippedCleared)
                    {
                        dAlarmType = LastEvent.GetOrdinal();
                    }

                    var chanTypeHPA = hoboDevice.Properties.ChannelBy((byte)dAlarmType).Value.Type;
                    if (!string.IsNullOrEmpty(chanTypeHPA))
                    {
                        chanTypeHPA = GetResourceString("Label" + chanTypeHPA);
                    }
                }
                else
                {
                    // The raw count is converted with the channel's transfer function and then to
                    // US units when the output system needs it.
                    value = parsedChannel.AssociatedChannel.Xfer.DataRawToReal((int)currentEvent.GetDataValue());
                    dataValue = parsedChannel.AssociatedChannel.Unit.ToUS(value);
                    value = outputMeasurementSystem == MeasurementSystem.SI ? value : dataValue;
                    unitsInSi = parsedChannel.AssociatedChannel.Unit.SIUnit;
                    unitsInUs = parsedChannel.AssociatedChannel.Unit.USUnit;
                    var displayUnit = outputMeasurementSystem == MeasurementSystem.SI ? unitsInSi : unitsInUs;

                    if (LastEvent.GetSubCode() == (uint)EventSubCode.HostAlarm1TrippedCleared)
                    {
                        dAlarmType = 1;
                    }
                    else if (LastEvent.GetSubCode() == (uint)EventSubCode.HostAlarm2TrippedCleared)
                    {
                        dAlarmType = 2;
                    }
                    else if (LastEvent.GetSubCode() == (uint)EventSubCode.HostAlarm3TrippedCleared)
                    {
                        dAlarmType = 3;
                    }
                    else if (LastEvent.GetSubCode() == (uint)EventSubCode.HostAlarm4TrippedCleared)
                    {
                        dAlarmType = 4;
                    }
                    else if (LastEvent.GetSubCode() == (uint)EventSubCode.HostAlarm5TrippedCleared)
                    {
                        dAlarmType = LastEvent.GetOrdinal();
                    }

                    var chanTypeHPA = hoboDevice.Properties.ChannelBy((byte)dAlarmType).Value.Type;
                    if (!string.IsNullOrEmpty(chanTypeHPA))
                    {
                        chanTypeHPA = GetResourceString("Label" + chanTypeHPA);
                    }

                    decodedValue =
                        $"{GetResourceString(ResourceKey.EventNameLogged)}, {DeviceSensors.FormatReading(value, parsedChannel?.AssociatedChannel.DisplayPattern(outputMeasurementSystem)) + displayUnit}";
                }

                // Takes its codes from lastEvent, so AddEventReading files it under the cleared
                // alarm's event channel, the one ProcessEvents created from LastEvent.
                return new EventReading(EventTime, value,
                    decodedValue,
                    lastEvent.GetEventCode(), lastEvent.GetSubCode(), parsedChannel.AssociatedChannel, dAlarmType);
            }

            // A non-null result from the pH hook takes precedence over the remaining cases.
            var phCalibrationReading =
                CreatePHCalibrationEventReading(parsedChannel, currentEvent, lastEvent, metaData);
            if (phCalibrationReading != null)
            {
                return phCalibrationReading;
            }

            if (IsHostCalibrationEventMatched(currentEvent)) //host calibration event, dissolved gas sensors
            {
                decodedValue =
                    $"{GetResourceString(ResourceKey.EventNameLogged)}, {currentEvent.GetDataValue()}ppm";
                return new EventReading(EventTime, currentEvent.GetDataValue(), decodedValue,
                    currentEvent.GetEventCode(), currentEvent.GetSubCode(),
                    parsedChannel?.AssociatedChannel);
            }

            if (currentEvent.GetSubCode() == (uint)EventSubCode.BatteryVoltageLogged)
            {
                // Only the low 8 bits are used; a low byte of 141 gives 141 / 35.41 ≈ 3.982, shown
                // rounded to three places.
                double batteryVoltage = (int)(currentEvent.GetDataValue() & 0x0000FF) / 35.41;
                decodedValue =
                    $"{GetResourceString(ResourceKey.EventNameLogged)}, {Math.Round(batteryVoltage, 3)} v";
                return new EventReading(EventTime, batteryVoltage, decodedValue,
                    currentEvent.GetEventCode(), currentEvent.GetSubCode(),
                    parsedChannel?.AssociatedChannel);
            }

            string por = GetResourceString(ResourceKey.EventNameLogged);
            var eventReading = new EventReading(EventTime, 0, por,
                currentEvent.GetEventCode(), currentEvent.GetSubCode(), parsedChannel?.AssociatedChannel);
            return eventReading;
        }

        protected virtual IEventReading? CreatePHCalibrationEventReading(IParsedChannel parsedChannel, HOBOEvent currentEvent, HOBOEvent lastEvent, object? metaData)
        {
            return null;
        }

        #region File operations

        /// <summary>
        /// Checks for the end code 0xF. In non-wrap mode that always ends parsing. In wrap mode it
        /// ends only the current block: the cursor and limit move to the next header in time order,
        /// and true comes back only after the last block. It shares CurrentWrapBlockIndex with
        /// IsEndOfDatafile, so either one can advance the block.
        /// </summary>
        protected bool IsTrueEOF()
        {
            if (CurrentEvent.GetEventCode() == 0xF)
            {
                // for wrap datasets this only ends the block
                if (LoggerSetForWrap)
                {
                    CurrentWrapBlockIndex++;
                    if (CurrentWrapBlockIndex < behHeaderList.Count)
                    {
                        CurrentBitOfArray = behHeaderList[CurrentWrapBlockIndex].GetStartOfDataBit();
                        CurrentByteOfArray = CurrentBitOfArray / 8;
                        LastByteOfArray = behHeaderList[CurrentWrapBlockIndex].GetEndOfDataByte();
                        return false;
                    }

                    return true; //eof
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false while the byte cursor is before the limit. At the limit, wrap mode moves
        /// to the next block in time order the same way IsTrueEOF does and returns true only when
        /// no block is left; non-wrap mode returns true.
        /// </summary>
        protected bool IsEndOfDatafile()
        {
            if (CurrentByteOfArray < LastByteOfArray)
            {
                return false;
            }

            //if due to wrap then read the next block
            if (LoggerSetForWrap)
            {
                CurrentWrapBlockIndex++;
                if (CurrentWrapBlockIndex < behHeaderList.Count)
                {
                    CurrentBitOfArray = behHeaderList[CurrentWrapBlockIndex].GetStartOfDataBit();
                    CurrentByteOfArray = CurrentBitOfArray / 8;
                    LastByteOfArray = behHeaderList[CurrentWrapBlockIndex].GetEndOfDataByte();
                    return false;
                }

                return true; //eof
            }

            return true;
        }

        protected virtual bool TryAddLoggerSpecificEventReading(IParsedChannel chan, IEventReading eventReading)
        {
            return false;
        }

        /// <summary>
        /// Files the reading in the event channel with the same code and subcode; if none matches,
        /// the reading is silently dropped. The hook can claim it first. Custom alarm subcodes 0x4f
        /// and 0x50 can have several channels with the same codes, so the search continues and
        /// matches by the reading's associated channel ordinal. All other codes stop at the first
        /// match. Either way, a second reading at the same time is not added.
        /// </summary>
        protected void AddEventReading(IEventReading eventReading)
        {
            var events = ParsedChannels.Where(x => x.SensorType == SensorType.Event);
            foreach (var chan in events)
            {
                if (chan.EventCode == eventReading.EventCode && chan.SubEventCode == eventReading.SubCode)
                {
                    if (TryAddLoggerSpecificEventReading(chan, eventReading))
                    {
                        return;
                    }

                    if (UtilityMethods.IsEqualsToAny<uint>(chan.SubEventCode, 0x4f, 0x50))
                    {
                        if (chan.Ordinal == eventReading.AssociatedChannel.Ordinal)
                        {
                            if (!chan.Readings.Any(c => c.Time == eventReading.Time))
                                chan.Readings.Add(eventReading);
                        }
                    }
                    else
                    {
                        //don't get more than one of each event
                        if (!chan.Readings.Any(c => c.Time == eventReading.Time))
                            chan.Readings.Add(eventReading); //add
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the display info for the event's code and subcode, passing false for all three
        /// flags.
        /// </summary>
        protected virtual HOBOEventTable GetEventInfo(HOBOEvent currentEvent)
        {
            return HOBOEventTable.FindEventInfo(currentEvent.GetEventCode(), currentEvent.GetSubCode(),
                    false, false, false);
        }

        /// <summary>
        /// Creates the event channel for an event once, with its icon type, plot position and
        /// reading-type label. It skips creation when a channel already has the same codes and an
        /// Ordinal equal to the key, which is -1 except for custom subcodes 0x4F-0x51, where it is
        /// the event's ordinal. It also skips when the event table has no entry. Alarm subcodes are
        /// labelled with the alarm channel's name plus the tripped or cleared text, and everything
        /// else uses the table description.
        /// </summary>
        protected void CreateParsedChannel(HOBOEvent currentEvent)
        {
            int dChannelOrdinalAlarmID;
            try
            {
                dChannelOrdinalAlarmID = -1;
                if (UtilityMethods.IsEqualsToAny<uint>(currentEvent.GetSubCode(), 0x4F, 0x50, 0x51))
                {
                    //For the custom alarm events (0x4F, 0x50, ond 0x51), includes the Custom Channel Ordinal
                    dChannelOrdinalAlarmID = currentEvent.GetOrdinal();
                }

                //if we have already made this parsed channel, then we don't want to make it again!!!!!!
                if (ParsedChannels.Any(pc =>
                        pc.EventCode == currentEvent.GetEventCode() && pc.SubEventCode == currentEvent.GetSubCode() &&
                        pc.Ordinal == dChannelOrdinalAlarmID))
                    return;

                ParsedChannel ParsedChannelEvent = new ParsedChannel(SensorType.Event)
                {
                    EventCode = currentEvent.GetEventCode(),
                    SubEventCode = currentEvent.GetSubCode()
                };

                var eventInfo = GetEventInfo(currentEvent);

                if (eventInfo == null)
                    return;

                if (UtilityMethods.IsEqualsToAny<uint>(currentEvent.GetSubCode(), 0x4F, 0x50, 0x51))
                {
                    //sets the channel of the parsedchannel to the proper 1-5
                    ParsedChannelEvent.AssociatedChannel = ParsedChannels
                        .FirstOrDefault(x => x.Ordinal == dChannelOrdinalAlarmID)?.AssociatedChannel;
                }

                ParsedChannelEvent.EventIconType = eventInfo.GetEventType();
                ParsedChannelEvent.EventIconPosition = (int)eventInfo.GetEventPlotPercent();

                // This switch sets the ordinal used for the label lookup below; the duplicate
                // check above already ran with the earlier key.
                switch (currentEvent.GetSubCode())
                {
                    case 0x18: //alarm 1 tripped
                    case 0x19: //alarm 1 cleared
                        dChannelOrdinalAlarmID = 1; //alarm 1
                        break;
                    case 0x1A: //2
                    case 0x1B: //2
                        dChannelOrdinalAlarmID = 2; //alarm 2
                        break;
                    case 0x1C: //3
                    case 0x1D: //3
                        dChannelOrdinalAlarmID = 3; //alarm 3
                        break;
                    case 0x1E: //4
                    case 0x1F: //4
                        dChannelOrdinalAlarmID = 4; //alarm 4
                        break;
                    case 0x4f: //custom
                    case 0x50: //custom
                        break;
                    default:
                        ParsedChannelEvent.ReadingType = eventInfo.GetEventDescription();
                        break;
                }

                if (string.IsNullOrWhiteSpace(ParsedChannelEvent.ReadingType))
                {
                    // First throws InvalidOperationException when no parsed channel has the alarm
                    // ordinal. Example: subcode 0x1B looks up channel 2 and gets that channel's
                    // name plus the "EventAlarmCleared" resource text.
                    var associatedChannel = ParsedChannels.First(x => x.Ordinal == dChannelOrdinalAlarmID);
                    var associatedChannelName = associatedChannel.SensorType != SensorType.Event
                        ? UtilityMethods.GetChannelAsName(hoboDevice, associatedChannel)
                        : associatedChannel.ReadingType;
                    switch (currentEvent.GetSubCode())
                    {
                        case 0x18: //alarm 1 tripped
                        case 0x1A: //2
                        case 0x1C: //3
                        case 0x1E: //4
                        case 0x4f: //custom
                            ParsedChannelEvent.ReadingType =
                                associatedChannelName + @" " + GetResourceString("EventAlarmTripped");
                            break;
                        case 0x19: //alarm 1 cleared
                        case 0x1b:
                        case 0x1d:
                        case 0x1f:
                        case 0x50:
                            ParsedChannelEvent.ReadingType =
                                associatedChannelName + @" " + GetResourceString("EventAlarmCleared");
                            break;
                    }
                }

                ParsedChannels.Add(ParsedChannelEvent);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the header tags, starting at byte offset 4, into the identity, timing, cursor,
        /// wrap, statistics and firmware fields. Tags tested for null are optional; the others are
        /// dereferenced directly, so a header without them throws. int.Parse throws FormatException
        /// when the serial number tag is not numeric.
        /// </summary>
        private void ParseHeader(byte[] raw)
        {
            try
            {
                TagList = HeaderTagParser.GetHeaderTagList(raw, 4);

                var nameEntity = HOBOHeaderTag.FindTagInList("TAG_USB_PRODUCT", TagList);
                LoggerName = nameEntity.GetBytesAsString();

                var pid = HOBOHeaderTag.FindTagInList("TAG_USB_PID", TagList);
                LoggerPID = UtilityMethods.GetModelNumberFromPIDInt(pid.GetBytesAsUnsignedInt16());

                var serialEntity = HOBOHeaderTag.FindTagInList("TAG_USB_SERIAL", TagList);
                LoggerSerialNumber = int.Parse(serialEntity.GetBytesAsString());

                // Shuttle loggers take their start time, interval and delay from the override and
                // not from these tags.
                if (IsShuttleLogger())
                {
                    ProcessShuttleInfo();
                }
                else
                {
                    var startTimeEntity = HOBOHeaderTag.FindTagInList("TAG_START_TIME", TagList);
                    ConfigurationTime = startTimeEntity.GetBytesAsDateTime();
                    StartTime = ConfigurationTime;

                    var configlogInterval = HOBOHeaderTag.FindTagInList("TAG_INTERVAL", TagList);
                    LoggingInterval = configlogInterval.GetBytesAsUnsignedInt32();

                    var headerDelay = HOBOHeaderTag.FindTagInList("TAG_DELAY", TagList);
                    HeaderStartDelay = (int)headerDelay.GetBytesAsUnsignedInt32();
                }

                // The delay is added whichever branch ran; a start of 08:00:00 with a delay of 600
                // becomes 08:10:00.
                StartTime = StartTime.AddSeconds(HeaderStartDelay); //offset by logger start delay

                var startType = HOBOHeaderTag.FindTagInList("TAG_START_TYPE", TagList);
                if (startType != null)
                {
                    StartType = startType.GetBytesAsSignedInt32();
                }

                var startOfData = HOBOHeaderTag.FindTagInList("TAG_START_OF_DATA", TagList);
                // The header offset is in bytes; 512 puts the bit cursor at 4096.
                CurrentByteOfArray = (int)startOfData.GetBytesAsUnsignedInt32();
                CurrentBitOfArray = CurrentByteOfArray * 8;

                var loggerSetForWrap = HOBOHeaderTag.FindTagInList("TAG_WRAP", TagList);
                LoggerSetForWrap = loggerSetForWrap.GetBytesAsBoolean();

                var statsType = HOBOHeaderTag.FindTagInList("TAG_MIN_MAX_AVG_STDDEV", TagList);
                if (statsType != null)
                {
                    // Bits 0x8, 0x4, 0x2 and 0x1 select Min, Max, Avg and StdDev; a value of 0x0A
                    // turns on Min and Avg only.
                    var tempItemToInterpret = statsType.GetBytesAsUnsignedInt8();
                    LogChannelMin = (tempItemToInterpret & 0x8) != 0;
                    LogChannelMax = (tempItemToInterpret & 0x4) != 0;
                    LogChannelAvg = (tempItemToInterpret & 0x2) != 0;
                    LogChannelStdDev = (tempItemToInterpret & 0x1) != 0;
                }
                else
                {
                    LogChannelMin = false;
                    LogChannelMax = false;
                    LogChannelAvg = false;
                    LogChannelStdDev = false;
                    LogChannelStatsOnly = false;
                }

                var statsOnly = HOBOHeaderTag.FindTagInList("TAG_LOG_STATS_ONLY", TagList);
                if (statsOnly != null)
                {
                    LogChannelStatsOnly = statsOnly.GetBytesAsBoolean();
                }
                else
                {
                    LogChannelStatsOnly = false;
                }

                // Both firmware tags are optional, and the fields keep their earlier values when a
                // tag is missing.
                var pictagEntity = HOBOHeaderTag.FindTagInList("TAG_INTERFACE_FW_VERSION", TagList);
                if (pictagEntity != null)
                {
                    PICFirmwareVersion = pictagEntity.GetBytesAsUnsignedInt16();
                }

                var radioTagEntity = HOBOHeaderTag.FindTagInList("TAG_USB_VERSION", TagList);
                if (radioTagEntity != null)
                {
                    RadioFirmwareVersion = radioTagEntity.GetBytesAsUnsignedInt16();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected virtual bool IsShuttleLogger()
        {
            return false;
        }

        protected virtual void ProcessShuttleInfo()
        {
            // Default: no-op for buffer loggers; shuttle loggers override this
        }

        protected virtual int GetChannelEventFlagBitSize(IChannel channel)
        {
            return channel.ChannelSpec.DataBitSize;
        }

        protected virtual bool ShouldSkipChannelForEventFlag(IChannel channel)
        {
            return false;
        }

        protected virtual int GetEventFlagBitSize(IChannel channel)
        {
            return channel.ChannelSpec.DataBitSize;
        }

        /// <summary>
        /// All ones in the low bitsize bits: 12 bits give 4095. In an unchecked context 31 gives
        /// 0x7FFFFFFF, and 32 gives 0xFFFFFFFF because 2^32 wraps to 0 before the subtraction.
        /// </summary>
        protected virtual uint CalculateEventFlag(IChannel channel, int bitsize)
        {
            return (uint)IntPower(2, bitsize) - 1;
        }

        /// <summary>
        /// Takes the event flag size and value from the first logging channel the hook does not
        /// skip, then stops. With no such channel, EventFlag and EventFlagSize keep their previous
        /// values.
        /// </summary>
        private void GetSensorInformation(List<IChannel> channels)
        {
            var flagsSet = false;
            foreach (var channel in channels)
            {
                int bitsize = channel.ChannelSpec.DataBitSize;
                var logging = channel.IsLoggingEnabled;

                if (!flagsSet && logging && !ShouldSkipChannelForEventFlag(channel))
                {
                    bitsize = EventFlagSize = GetEventFlagBitSize(channel);
                    flagsSet = true;
                    EventFlag = CalculateEventFlag(channel, bitsize);
                    return;
                }
            }
        }

        /// <summary>
        /// Multiplies power times; a power of zero or less gives 1.
        /// </summary>
        protected int IntPower(int value, int power)
        {
            int result = 1;
            while (power-- > 0)
            {
                result *= value;
            }

            return result;
        }

        /// <summary>
        /// An event is marked by the next EventFlagSize bits being all ones; the totalBits argument
        /// is not used here.
        /// </summary>
        protected virtual bool IsEvent(byte[] data, int currentBitIndex, double totalBits)
        {
            return GetXBits(EventFlagSize, data, currentBitIndex) == EventFlag;
        }

        /// <summary>
        /// Reads bitCount bits starting at bitIndex, most significant bit first, and returns 0 when
        /// the field runs past the end of data.
        /// </summary>
        protected uint GetXBits(int bitCount, byte[] data, int bitIndex)
        {
            try
            {
                var mask = ((ulong)1 << bitCount) - 1;
                // Number of bytes the field touches. Example: bitIndex 13, bitCount 12:
                // (5+12+7)/8 = 3 bytes starting at byte 1.
                int numOfBytesForIndex = (bitIndex % 8 + bitCount + 7) / 8;
                int byteIndex = bitIndex / 8;
                // Bits left over after the field in its last byte. In the example, 3 × 8 − (5 +
                // 12) = 7, so bytes 1-3 holding 0xAB 0xCD 0xEF read as 0xABCDEF; shifting right by
                // 7 and masking 12 bits gives 0x79B.
                int bitsToRoll = numOfBytesForIndex * 8 - (bitIndex % 8 + bitCount);
                ulong multiplier = 1;
                ulong acquiredNumber = 0x00;

                // Walks from the last touched byte back to the first, multiplying by 256 per step,
                // so the first byte ends up most significant.
                for (int i = byteIndex + numOfBytesForIndex - 1; i >= byteIndex; --i)
                {
                    if (i >= data.Count())
                        return 0;

                    acquiredNumber += (ulong)(data[i] * multiplier);
                    multiplier *= 0x100;
                }

                acquiredNumber >>= bitsToRoll;
                acquiredNumber &= mask;
                return (uint)acquiredNumber;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Scans every 4 KB block after the first and collects the valid block event headers in
        /// wrap order. It returns true only when no header is found, so InitializeWrapModeSettings
        /// stops at its early-return check in that case.
        /// </summary>
        private bool InitializeForWrap(byte[] datafile, int eventFlagSize, bool cxStyleLogger)
        {
            // Clears any list from an earlier call.
            behHeaderList = new List<BlockEventHeader>();
            BlockEventHeader highestBeh = null; //init
            // Scanning starts at the second 4096-byte block, which is numbered 1.
            int index = BLOCK_SIZE;
            int blockCount = 1;

            for (; index < datafile.Length; index += BLOCK_SIZE, blockCount++)
            {
                var checkBlockForUse = new byte[8];
                Array.Copy(datafile, index, checkBlockForUse, 0, 8);
                // A block is used when any of its first eight bytes differs from 0xFF.
                if (BlockIsUsed(checkBlockForUse))
                {
                    var thisBeh = new BlockEventHeader(datafile, index, eventFlagSize, blockCount, cxStyleLogger, LoggerPID);
                    //if erasedd or in progress, or bad count it will fail this.
                    if (!thisBeh.isValid())
                    {
                        continue;
                    }

                    // Before any unused block has been seen, every valid header is kept. After an
                    // unused block, highestBeh is the last header kept, and a later used block is
                    // kept only if its count is lower. An equal count is skipped and a higher
                    // count ends the scan.
                    if (highestBeh == null ||
                        thisBeh.GetBlockCount() < highestBeh.GetBlockCount())
                    {
                        behHeaderList.Add(thisBeh);
                    }
                    else if (thisBeh.GetBlockCount() == highestBeh.GetBlockCount())
                    {
                        continue; //this is irregular and should probably be a data error
                    }
                    else
                    {
                        break; //done parsing blocks
                    }
                }
                else
                {
                    // Each unused block updates the comparison point to the last header kept.
                    highestBeh = behHeaderList.LastOrDefault();
                }
            }

            // True here means no header was found.
            if (behHeaderList.Count == 0)
            {
                return true;
            }

            // A first header with block count 1 means the data never wrapped, so the physical
            // order is already the time order.
            if (behHeaderList[0].GetBlockCount() == 1)
            {
                LoggerHasWrapped = false;
            }
            else
            {
                LoggerHasWrapped = true;
                var x = behHeaderList.Count - 1;
                int z = 0;

                // Rotates the list until its first count is no longer greater than the last.
                // Physical counts 5, 6, 7, 2, 3, 4 become 2, 3, 4, 5, 6, 7 after three moves; x
                // stays the last index because the count does not change.
                while (behHeaderList[0].GetBlockCount() > behHeaderList[x].GetBlockCount())
                {
                    behHeaderList.Add(behHeaderList[0]);
                    behHeaderList.RemoveAt(0);
                    z++;
                }
            }

            return false;
        }

        private bool BlockIsUsed(byte[] checkBlockUsed)
        {
            // block is unused if all are of type 0xFF
            for (int i = 0; i < 8; i++)
            {
                if (checkBlockUsed[i] != 0xFF)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// End codes 0xF and 0x2A and alarm-clear events get no reading of their own; ProcessEvents
        /// only keeps them as LastEvent.
        /// </summary>
        private bool IsIgnoredEvent()
        {
            if (UtilityMethods.IsEqualsToAny<uint>(CurrentEvent.GetEventCode(), 0xF, 0x2A) || IsCurrentEventAlarmClear())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// These are the cleared subcodes the host-alarm-clear handling expects to find in
        /// LastEvent.
        /// </summary>
        private bool IsCurrentEventAlarmClear()
        {
            if (CurrentEvent.GetEventCode() == 0xE &&
                UtilityMethods.IsEqualsToAny<uint>(CurrentEvent.GetSubCode(), 0x19, 0x1b, 0x1d, 0x1f, 0x50))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Subcodes 0x35-0x38 and 0x51 carry burst values and 0x39 ends a burst; all need event
        /// code 0xE.
        /// </summary>
        private bool IsCurrentEventBurst()
        {
            if (CurrentEvent.GetEventCode() == 0xE && UtilityMethods.IsEqualsToAny<uint>(CurrentEvent.GetSubCode(),
                    0x35, 0x36, 0x37, 0x38, 0x39, 0x51))
            {
                return true;
            }

            return false;
        }

        protected virtual bool isCurrentEventPHCalibration()
        {
            // Base implementation - no pH calibration events
            return false;
        }

        /// <summary>
        /// Overwrites the shared static message's phase and percentage before each publish.
        /// </summary>
        public static void PublishReadFileStatusMessage(ReadoutFileStatus exportStatus, float percentage)
        {
            _readFileStatusMessage.ReadFilestatus = exportStatus;
            _readFileStatusMessage.Percentage = percentage;
            Messenger.Current.Publish(_readFileStatusMessage);
        }

        #endregion

        /// <summary>
        /// True for immediate and on-interval starts on a logger that has not wrapped; StartType 1
        /// without wrap gives true, and button-push starts give false.
        /// </summary>
        protected bool HasDelayAddedForCo2Logger(int startType, bool hasLoggerWrapped)
        {
            return (startType == START_TYPE_IMMEDIATE || startType == START_TYPE_ON_INTERVAL) && !hasLoggerWrapped;
        }

        /// <summary>
        /// Runs on the thread pool and writes the updated device's water level and density settings
        /// into their header tags, then returns the byte array. The first channel with the ExtPress
        /// sensor id must exist, since First throws otherwise. Its high and low alarm deltas are
        /// written as floats only when the matching alarm is enabled.
        /// </summary>
        public Task<byte[]> EditHOBOFile(IDevice updatedDevice, byte[] loggerData)
        {
            return Task.Run(async () =>
            {
                // store the ref levels as bits

                // updated referenceleveldepth
                byte[] referenceLevelBytes = UtilityMethods.ConvertFloatToBytes(updatedDevice.Property<float>("ReferenceWaterLevel").Value);
                HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, Definitions.kTAG_REF_WATER_LEVEL, referenceLevelBytes);

                //reference water level units
                byte[] referenceLevelUnitsBytes = new[] { updatedDevice.Property<byte>("ReferenceWaterLevelUnits").Value };
                HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, Definitions.kTAG_REF_WATER_LEVEL_UNITS, referenceLevelUnitsBytes);

                //reference water level time
                byte[] rwlt = UtilityMethods.ConvertIntegerToBytes(updatedDevice.Property<int>("ReferenceWaterLevelTime").Value);
                HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, Definitions.kTAG_REF_WATER_LEVEL_TIME, rwlt);

                //water density
                byte[] rdl = UtilityMethods.ConvertFloatToBytes(updatedDevice.Property<float>("WaterDensity").Value);
                HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, Definitions.kTAG_WATER_DENSITY, rdl);

                //water density units
                byte[] wb = new[] { updatedDevice.Property<byte>("WaterDensityUnits").Value };
                HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, Definitions.kTAG_WATER_DENSITY_UNITS, wb);

                //calculated water level
                byte[] calculatedLevelBytes =
                    UtilityMethods.ConvertFloatToBytes(updatedDevice.Property<float>("CalculateWaterLevel").Value);
                HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, Definitions.kTAG_CALC_WATER_LEVEL, calculatedLevelBytes);

                var sensor =
                    updatedDevice.Properties.Channels.First(s => s.Value.ConfiguredSensorId == (byte)SensorId.ExtPress).Value;

                if (sensor.HighAlarmEnabled)
                {
                    byte[] highPa = UtilityMethods.ConvertFloatToBytes((float)sensor.HighAlarmDelta.Value);
                    HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, 0x882E, highPa);
                }

                if (sensor.LowAlarmEnabled)
                {
                    byte[] lowPa = UtilityMethods.ConvertFloatToBytes((float)sensor.LowAlarmDelta.Value);
                    HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, 0x882D, lowPa);
                }

                return loggerData;
            });
        }

        /// <summary>
        /// Looks up a resource by the enum member's name.
        /// </summary>
        protected string GetResourceString(ResourceKey resourceKey)
        {
            return NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(resourceKey.ToString());
        }

        /// <summary>
        /// Looks up a raw key; alarm event labels build keys such as "Label" plus the channel type.
        /// </summary>
        protected string GetResourceString(string resource)
        {
            return NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(resource);
        }

        /// <summary>
        /// Converts an ambiguous local time to UTC using the larger of its two offsets. With
        /// offsets of −4 h and −5 h, 01:30 becomes 05:30 UTC.
        /// </summary>
        private DateTime ResolveAmbiguousTime(DateTime ambiguousTime, TimeZoneInfo timeZoneInfo)
        {
            TimeSpan offsetMax = timeZoneInfo.GetAmbiguousTimeOffsets(ambiguousTime).Max();
            return DateTime.SpecifyKind(ambiguousTime - offsetMax, DateTimeKind.Utc);
        }

        /// <summary>
        /// In place, and only when usUnits is true: converts every reading of each non-event,
        /// non-StdDev channel with its channel unit's ToUS. The readings are changed in place, so a
        /// second call converts them again.
        /// </summary>
        public void ConvertUnits(IHOBOParsedFile parsedFile, bool usUnits)
        {
            parsedFile.Channels.ForEach(x =>
            {
                if (x.SensorType != SensorType.Event && x.DataCatagory != ChannelDataCategory.StdDev)
                {
                    x.Readings.ToList().ForEach(d =>
                    {
                        if (usUnits)
                        {
                            (d as Reading).Value = x.AssociatedChannel.Unit.ToUS(d.Value);
                        }

                        return;
                    });
                }
            });
        }
        /// <summary>
        /// Sets the alarm flag on the newest reading of the Normal channel with this ordinal,
        /// provided that reading is a DataReading; otherwise nothing changes.
        /// </summary>
        private void SetLastReadingAlarmState(int ordinal, bool isAlarmed = true)
        {
            if (ParsedChannels.Any(x => x.Ordinal == ordinal && x.DataCatagory == ChannelDataCategory.Normal))
            {
                IParsedChannel currentChannel =
                    ParsedChannels.First(x =>
                        x.Ordinal == ordinal && x.DataCatagory == ChannelDataCategory.Normal);
                if (currentChannel.Readings.Count > 0)
                {
                    if (currentChannel.Readings[currentChannel.Readings.Count - 1] is DataReading lastReading)
                    {
                        lastReading.IsAlarmed = isAlarmed;
                    }
                }
            }
        }
    }
}
