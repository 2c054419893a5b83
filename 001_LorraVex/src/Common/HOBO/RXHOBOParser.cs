/*
 * Turns a raw RX logger readout file into parsed channels, deployment snapshots and device
 * properties. ParseData reads the header tags, decodes the configuration block that sits between
 * the header and the data, builds a sensor and channel per distinct sensor record, and records the
 * starting deployment snapshot. ParseRxFile then walks the flash image backwards page by page from
 * the data file pointer. Each page's MessageBlock goes through ParseBlock, which first replays
 * config, alarm and event records in ParseConfigAndEvents and then converts the sensor samples
 * into readings. Per-readout state lives in fields (previous configs, uid keys, scaling history, a
 * per-channel time index, a time zone cache), so ParseData resets it first and the helpers only
 * make sense inside one ParseData call; afterwards channels are merged, dew point channels are
 * derived, stat channels are placed beside their parents and the device properties are committed.
 */
using LorraVex.Commands.HoboTalkCommands;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.HoboTalk;
using LorraVex.Models.RxOffloader;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SensorType = LorraVex.Sensors.SensorType;
namespace LorraVex.Common.HOBO
{
    /// <summary>
    /// All per-readout state lives in instance fields that ParseData clears on entry, so two
    /// overlapping ParseData calls on one instance would share and reset each other's state.
    /// </summary>
    public class RXHOBOParser : HOBOParser
    {
        /// <summary>
        /// One entry per distinct deployment configuration seen during the readout. The first has a
        /// null Timestamp and comes from the header config; later ones are added by
        /// ParseConfigAndEvents when a config change is accepted, and runs of equivalent entries
        /// are collapsed by DeduplicateSnapshots.
        /// </summary>
        public List<RxDeploymentSnapshot> DeploymentSnapshots { get; private set; } = new();

        /// <summary>
        /// Config records of the header block minus Ethernet, cell modem, Wi-Fi and LCD modules;
        /// set by CreateSensorsFromConfig and used to build the first snapshot.
        /// </summary>
        private List<ConfigRecord> prevConfigs = new List<ConfigRecord>();

        /// <summary>
        /// Per uid, the config record treated as currently in effect, with its ConfigVersion.
        /// Seeded from the header, where the lowest version per uid wins, and overwritten by
        /// ParseConfigAndEvents each time a version with a different configuration string is
        /// accepted.
        /// </summary>
        private Dictionary<uint, (uint ConfigVersion, ConfigRecord cfg)> prevConfigDict =
            new Dictionary<uint, (uint, ConfigRecord)>();


        /// <summary>
        /// Key is change time.
        /// </summary>
        private List<(DateTime, List<ConfigRecord>)> changedConfigs = new List<(DateTime, List<ConfigRecord>)>();

        /// <summary>
        /// Maps a sensor uid to its SensorModelAndSerial key, written by
        /// FillXferAndChannelFromSensorInfo. When a uid has an entry, channel lookups match by this
        /// model and serial key instead of by DataOrdinal.
        /// </summary>
        private Dictionary<uint, string> uidIdentifyDict = new Dictionary<uint, string>();
        /// <summary>
        /// Scaled-series history: each entry is a uid, its scaling and the UTC time it took effect.
        /// Every append here must be followed by clearing _scalingByUid, which caches a sorted view
        /// of this list.
        /// </summary>
        private List<(uint Uid, ScalingInfo scaling, DateTime time)> scalingInfoList = new List<(uint, ScalingInfo, DateTime)>();
        /// <summary>
        /// Records each separate scaled-series channel that was created: the sensor uid, the
        /// channel's key and the time of the scaling that produced it.
        /// </summary>
        private List<(uint Uid, string sensorIdentifier, DateTime time)> scalingChannelList = new List<(uint, string, DateTime)>();
        /// <summary>
        /// Decodes raw bytes into MessageBlock instances for both ByteToProtoBuff helpers;
        /// recreated in ParseData.
        /// </summary>
        private HoboTalkUsbCommand htCmd;
        /// <summary>
        /// Cache for ConvertUtcToTzCached: the offset found for the UTC hour stored in
        /// _cachedTzHourTicks, and the time zone object it was computed for.
        /// </summary>
        private TimeSpan _cachedTzOffset;
        private TimeZoneInfo _cachedTz;

        /// <summary>
        /// Lazy cache built by DoesMeasurementHasScaling from scalingInfoList: per uid, the
        /// scalings sorted by start time. Null means it must be rebuilt on the next lookup.
        /// </summary>
        private Dictionary<uint, (DateTime Time, ScalingInfo Scaling)[]> _scalingByUid;

        /// <summary>
        /// Per channel, its readings indexed by local reading time, so ParseBlock can find a
        /// reading with the same timestamp without scanning the channel's whole reading list for
        /// every sample.
        /// </summary>
        private readonly Dictionary<IParsedChannel, Dictionary<DateTime, DataReading>> _channelTimeIndex =
            new Dictionary<IParsedChannel, Dictionary<DateTime, DataReading>>();

        /// <summary>
        /// -1 means nothing is cached; real hour buckets are never negative because DateTime ticks
        /// are non-negative, so the first conversion always computes an offset.
        /// </summary>
        private long _cachedTzHourTicks = -1;
        /// <summary>
        /// Last whole percent published by ParseRxFile; a progress message is only sent when the
        /// integer part changes.
        /// </summary>
        private int _lastPublishedPercent = -1;
        /// <summary>
        /// Passes null to the base constructor, installs the BLE header tag parser and an empty
        /// parsing context, and puts every cache in its initial state; ParseData repeats the same
        /// reset before each parse.
        /// </summary>
        public RXHOBOParser() : base(null)
        {
            HeaderTagParser = new BLEHOBOHeaderTag();
            InitializeParsingContext(null, "", MeasurementSystem.SI);
            htCmd = new HoboTalkUsbCommand(_logger);
            prevConfigs.Clear();
            prevConfigDict.Clear();
            changedConfigs.Clear();
            uidIdentifyDict.Clear();
            scalingInfoList.Clear();
            scalingChannelList.Clear();
            this._channelTimeIndex.Clear();
            _scalingByUid = null;
            _cachedTzHourTicks = -1;
            _cachedTz = null;
            _lastPublishedPercent = -1;
        }

        /// <summary>
        /// Returns null whenever anything throws, including the ArgumentException raised for a
        /// missing required header tag, because the final catch logs and swallows every exception.
        /// The base call at the end always receives SI, whatever unit system the caller passed.
        /// </summary>
        public override async Task<IHOBOParsedFile> ParseData(byte[] hoboData, MeasurementSystem mesurementSystem = MeasurementSystem.SI, ITimezoneConversionParameters tzConversionParams = null, string fileName = "")
        {
            try
            {
                // Clears every piece of per-readout state so results of an earlier file cannot
                // leak into this one; the scaling cache, time zone cache and progress marker go
                // back to their nothing-cached values.
                this.prevConfigs.Clear();
                this.prevConfigDict.Clear();
                this.changedConfigs.Clear();
                this.DeploymentSnapshots.Clear();
                this.uidIdentifyDict.Clear();
                this.scalingInfoList.Clear();
                this.scalingChannelList.Clear();
                this._channelTimeIndex.Clear();
                _scalingByUid = null;
                _cachedTzHourTicks = -1;
                _cachedTz = null;
                _lastPublishedPercent = -1;
                InitializeParsingContext(hoboData, fileName, mesurementSystem);
                // Progress is reported in fixed steps: 1, 3, 5 and 7 during setup, 7 up to 97
                // while pages are read, then 97, 98 and 100 while finishing.
                CurrentPercentage = 1;
                PublishReadFileStatusMessage(ReadoutFileStatus.INITIALIZING, CurrentPercentage);
                htCmd = new HoboTalkUsbCommand(_logger);

                // Header tags are read starting at byte 4 of the file. Each of the five tags
                // looked up below is required; a missing one throws and ParseData returns null.
                List<HOBOHeaderTag> headertagsL = HeaderTagParser.GetHeaderTagList(hoboData, 4);

                HOBOHeaderTag? tagPID = HOBOHeaderTag.FindTagInList("TAG_USB_PID", headertagsL);
                if (tagPID == null)
                {
                    throw new ArgumentException("TAG_USB_PID not found in HOBO header");
                }
                // The USB product id, later turned into its decimal string to choose the device
                // property file.
                Int16 usbPID = (Int16)tagPID.GetBytesAsUnsignedInt16();

                HOBOHeaderTag? tagSerial = HOBOHeaderTag.FindTagInList("TAG_USB_SERIAL", headertagsL);
                if (tagSerial == null)
                {
                    throw new ArgumentException("TAG_USB_SERIAL not found in HOBO header");
                }
                string deviceSerial = tagSerial.GetBytesAsString();
                //Device Serial

                HOBOHeaderTag? tagStartOfData = HOBOHeaderTag.FindTagInList("TAG_START_OF_DATA", headertagsL);
                if (tagStartOfData == null)
                {
                    throw new ArgumentException("TAG_START_OF_DATA not found in HOBO header");
                }
                // Byte offset of the recorded flash image; the configuration block lies between
                // the end of header and this offset.
                Int32 startOfData = (Int32)tagStartOfData.GetBytesAsSignedInt32();
                //Start of data 

                HOBOHeaderTag? tagDataFilePointer = HOBOHeaderTag.FindTagInList("TAG_DATAFILE_POINTER", headertagsL);
                if (tagDataFilePointer == null)
                {
                    throw new ArgumentException("TAG_DATAFILE_POINTER not found in HOBO header");
                }
                // Flash address the backward page walk in ParseRxFile starts from.
                uint dataFilePointer = tagDataFilePointer.GetBytesAsUnsignedInt32();
                HOBOHeaderTag? tagEndOfHeader = HOBOHeaderTag.FindTagInList("TAG_END_OF_HEADER", headertagsL);
                if (tagEndOfHeader == null)
                {
                    throw new ArgumentException("TAG_END_OF_HEADER not found in HOBO header");
                }
                Int32 endOfHeader = (Int32)tagEndOfHeader.GetBytesAsSignedInt32();
                // A new device object per parse; it first receives the properties from the JSON
                // file named after the product id, then the serial number.
                this.hoboDevice = new LorraVex.Devices.Device(_logger, true); ;
                String jsonFileName = usbPID.ToString();

                JsonPropertyParser jsonParser = new JsonPropertyParser(_logger);
                hoboDevice.MergeNewProperties(jsonParser.ParseLoggerJsonFile(jsonFileName, true));
                hoboDevice.Properties.SetValue("SerialNumber", deviceSerial);

                CurrentPercentage = 3;
                PublishReadFileStatusMessage(ReadoutFileStatus.INITIALIZING, CurrentPercentage);
                // Both spans view the original array: headerBytes covers endOfHeader up to
                // startOfData and holds the configuration MessageBlock, while dataFile runs from
                // startOfData to the end and is indexed by flash address, so address 0 is the byte
                // at startOfData. Offsets outside the array throw and end the parse.
                ReadOnlySpan<byte> headerBytes = hoboData.AsSpan(endOfHeader, startOfData - endOfHeader);
                ReadOnlySpan<byte> dataFile = hoboData.AsSpan(startOfData);

                CurrentPercentage = 5;
                PublishReadFileStatusMessage(ReadoutFileStatus.INITIALIZING, CurrentPercentage);
                var configMessageBlock = ByteToProtoBuff(headerBytes);

                var configSensors = new List<RxSensorInfoModel>();
                var parsedChannels = new List<IParsedChannel>();

                // Must run before FillXferAndMeasurementDetails and before the snapshot below: it
                // fills prevConfigs, prevConfigDict and scalingInfoList and adds one
                // RxSensorInfoModel per distinct sensor record.
                CreateSensorsFromConfig(configMessageBlock, configSensors);

                // The device itself is the config record with uid 0; First throws if the header
                // block has none, which ends the parse with null.
                var hoboEnvInfo = configMessageBlock.Config.First(x => x.Uid == 0).HoboInfo;
                TimeZoneInfo startLoggerTZ = TimeZoneInfo.Utc;
                if (hoboEnvInfo != null)
                {
                    if (hoboEnvInfo.HasDeploymentName)
                    {
                        hoboDevice.Properties.SetValue("Description", hoboEnvInfo.DeploymentName);
                    }
                    // Picks the first system time zone whose base offset equals the logged offset
                    // in seconds; daylight rules are not compared, and when no zone matches the
                    // readings stay in UTC. Example: 3600 seconds selects the first listed zone
                    // with a base offset of +01:00.
                    if (hoboEnvInfo.HasTimeZoneOffset)
                    {
                        TimeSpan logStartTimeSpan = TimeSpan.FromSeconds(hoboEnvInfo.TimeZoneOffset);
                        foreach (var tz in TimeZoneInfo.GetSystemTimeZones())
                        {
                            if (tz.BaseUtcOffset == logStartTimeSpan)
                            {
                                startLoggerTZ = tz;
                                break;
                            }

                        }

                    }
                }


                hoboDevice.Properties.SetValue("StartTZString", startLoggerTZ.Id);

                // The starting snapshot has a null Timestamp, marking it as the configuration in
                // effect at deployment; later snapshots carry the local time of the change.
                var snapshot = new RxDeploymentSnapshot
                {
                    Timestamp = null,
                    LoggingIntervalSeconds = GetLoggingIntervalSecondsFromBlock(configMessageBlock),
                    DeviceName = GetDeviceNameFromBlock(configMessageBlock),
                    TimezoneOffsetSeconds = (int)startLoggerTZ.BaseUtcOffset.TotalSeconds
                };

                // prevConfigs already excludes Ethernet, cell modem, Wi-Fi and LCD modules, so
                // only the remaining modules are listed.
                foreach (var cfg in prevConfigs.Where(c => c.Info.ComponentType == ComponentType.Module))
                {
                    snapshot.Modules.Add(BuildModuleInfo(cfg));
                }

                // Sensors whose status is Missing are left out of the snapshot, yet they still get
                // channels, since CreateSensorsFromConfig does not filter by status.
                foreach (var cfg in prevConfigs.Where(c =>
                                                       c.Info.ComponentType == ComponentType.Sensor &&
                                                       c.Status != ComponentStatus.Missing))
                {
                    // ProductCode goes through RxTransferFunctionUtility only when the model
                    // number contains XXX; otherwise the trimmed model number is used as it is.
                    snapshot.Sensors.Add(new RxDeploymentSensorInfo
                    {
                        Uid = cfg.Uid,
                        ModelNumber = cfg.Info.ModelNumber.Trim(),
                        SerialNumber = cfg.Info.SerialNumber.Trim(),
                        Label = cfg.HoboInfo?.Label ?? string.Empty,
                        Status = cfg.Status,
                        ParentModuleUid = GetSensorParentModuleUid(cfg, prevConfigs),
                        LoggingIntervalSeconds = GetSensorOwnLoggingInterval(cfg),
                        ProductCode = cfg.Info.ModelNumber.Contains("XXX") ? RxTransferFunctionUtility.GetProductCode(cfg.Info.ModelNumber) : cfg.Info.ModelNumber.Trim()
                    });
                }

                this.DeploymentSnapshots.Add(snapshot);

                // Creates the base channel per sensor, plus a separate channel for a scaled series
                // not named in the sensor's measurement type; it must run before TryFillAlarmInfo,
                // which looks channels up by uid.
                FillXferAndMeasurementDetails(configSensors, parsedChannels);

                foreach (var sensorInfo in snapshot.Sensors)
                {
                    // Alarm bounds for the starting snapshot come from the header block's alarm
                    // configs and are formatted with the channel's units.
                    TryFillAlarmInfo(sensorInfo, sensorInfo.Uid, configMessageBlock, parsedChannels);
                }

                CurrentPercentage = 7;
                PublishReadFileStatusMessage(ReadoutFileStatus.PARSINGCHANNEL, CurrentPercentage);

                uint memorySize = 0;
                uint pageSize = 0;
                // Both values start at 0 and GetMemorySize leaves them untouched on failure; with
                // a page size of 0 the division in ParseRxFile throws and the parse returns null.
                GetMemorySize(configMessageBlock, ref memorySize, ref pageSize);
                _logger.Debug($"Memory Size {memorySize}, Page Size {pageSize}, Current DFP {dataFilePointer}.");
                //Data Parsing begins here.
                ParseRxFile(memorySize, pageSize, dataFilePointer, null, dataFile, configSensors, parsedChannels, startLoggerTZ);
                // Collapses consecutive snapshots that differ only in timestamp or in fields
                // IsMeaningfullyDifferent does not compare.
                this.DeploymentSnapshots = DeduplicateSnapshots(this.DeploymentSnapshots);
                CurrentPercentage = 97;
                PublishReadFileStatusMessage(ReadoutFileStatus.FINALISING, CurrentPercentage);
                // The order of these steps matters: channels sharing a key are merged first, dew
                // point channels are derived from the merged temperature and humidity readings,
                // then empty channels are dropped and stat channels are moved next to their
                // parents.
                parsedChannels = CombineReadings(parsedChannels);
                AddDerivedDewPointChannels(parsedChannels);
                var rxSensorReadings = new SensorReadingArray();
                var sensorReadingProp = DevicePropertyBuilder.Build<ISensorReadingArray>("SensorReadings", rxSensorReadings);
                UtilityMethods.AddToProperties(hoboDevice, sensorReadingProp);
                var deviceTypeProp = DevicePropertyBuilder.Build("DeviceType", LorraVex.Devices.Properties.DeviceType.RX);
                UtilityMethods.AddToProperties(this.hoboDevice, deviceTypeProp);
                // Removes channels that never received a reading, such as a configured sensor with
                // no samples in the recording.
                parsedChannels.RemoveAll(x => x.Readings.Count == 0);
                parsedChannels = OrderStatChannelsBesideParents(parsedChannels);
                this.ParsedChannels = parsedChannels;
                UtilityMethods.AddToProperties(hoboDevice, DevicePropertyBuilder.Build("LoggingMode", LoggingMode.Burst));
                // With no channels left there is nothing to sort or publish, so the base parser is
                // called directly; SortReadings and the Readings[0] access below rely on every
                // remaining channel holding at least one reading.
                if (!this.ParsedChannels.Any())
                {
                    return await base.ParseData(hoboData, MeasurementSystem.SI);

                }
                SortReadings(parsedChannels);
                // After sorting, Readings[0] is each channel's earliest reading, so the minimum
                // across channels is the start of the recording in logger local time.
                var earliestDate = this.ParsedChannels.Select(x => x.Readings[0].Time).Min();
                var startTimeProp = DevicePropertyBuilder.Build("StartTime", earliestDate);
                UtilityMethods.AddToProperties(this.hoboDevice, startTimeProp);
                // Only channels backed by a concrete Channel are published, both as a ChannelN
                // property and as a sensor reading carrying the channel's last value.
                foreach (ParsedChannel channelToken in parsedChannels.Where(x => x.AssociatedChannel is Channel))
                {
                    var ch = channelToken.AssociatedChannel;
                    var chProp = DevicePropertyBuilder.Build($"Channel{ch.ChannelId}", ch);
                    UtilityMethods.AddToProperties(hoboDevice, chProp);
                    var lastReading = channelToken.Readings.LastOrDefault();
                    var lastValue = lastReading != null ? lastReading.Value : 0;
                    rxSensorReadings.Add(new SensorReading(ch.SensorSpec, lastValue, channelToken.GetChannelUnits(), channelToken.DataOrdinal, channelToken.IsDerived, true, ch.Order, true, "",
                                                            lastReading != null ? ReadingValueType.Event : ReadingValueType.Measurement, true, true, ch.ChannelName));
                }

                // Commits the properties collected on hoboDevice before the final call to the base
                // parser.
                hoboDevice.Properties.Commit();
                CurrentPercentage = 98;
                PublishReadFileStatusMessage(ReadoutFileStatus.FINALISING, CurrentPercentage);
                CurrentPercentage = 100;
                PublishReadFileStatusMessage(ReadoutFileStatus.FINALISING, CurrentPercentage);

                // The returned file comes from the base ParseData, called with SI whatever system
                // the caller asked for.
                return await base.ParseData(hoboData, MeasurementSystem.SI);
            }
            catch (Exception ex)
            {
                _logger.Error($"RxHOBOParser.Parse: Parsing failed with an exception \n{ex}");
                return null;
            }
        }
        /// <summary>
        /// Reads the flash image backwards, one page per iteration, starting at the page at or
        /// below startingAddress. The first page decides whether memory has wrapped: without
        /// wrapping the walk stops after page 0; with wrapping it continues from the top page down
        /// until it returns to the first page read. A page that fails to parse is logged and the
        /// walk goes on.
        /// </summary>
        private void ParseRxFile(uint memorySize, uint pageSize, uint startingAddress, uint? endingAddress,

                                 ReadOnlySpan<byte> dataFile,
                                 List<RxSensorInfoModel> sensors,
                                 List<IParsedChannel> parsedChannels, TimeZoneInfo tzData)
        {
            //StartingAddress var

            var nextReadAddress = startingAddress;

            bool stopParsing = false;
            uint lastPageAddress = 0;
            // Starting length of the first read; SetupNextReadAddressAndLength shortens it to the
            // used part of a partial page.
            uint nextReadLength = 0x1000;
            _logger.Information($"Offloading. MemorySize = {memorySize}, StartingAddress = {startingAddress}, EndingAddress = {endingAddress}");
            // Example with pageSize 0x1000 and startingAddress 0x5234: the first read covers
            // 0x5000 to 0x5233 (length 0x234) and lastPageAddress becomes 0x6000, the page above
            // the one being read.
            SetupNextReadAddressAndLength(memorySize, pageSize, startingAddress, endingAddress, ref nextReadAddress, ref lastPageAddress, ref nextReadLength);
            _logger.Information($"Last Page Address = {lastPageAddress}");

            // Upper bound for progress; for memory that has not wrapped, block 1 replaces it with
            // the number of pages from the start address down to 0. Example: memory 0x100000 with
            // pages of 0x1000 gives 257; a start of 0x5234 without wrapping gives 6.
            var totalBlocksToRead = (int)(memorySize / pageSize) + 1;
            int blocksTransferred = 0;
            int blockNumber = 0;
            bool isWrapping = false;
            float percentageIncrement = 0f;

            do
            {
                blockNumber++;
                // Reaching lastPageAddress means the walk has come back to its stop page, so that
                // page is not read again.
                if (nextReadAddress == lastPageAddress)
                {
                    stopParsing = true;
                    return;
                }

                // Slice throws when address and length fall outside the data file; it is outside
                // the try below, so the exception ends the parse through ParseData's catch.
                var block = dataFile.Slice((int)nextReadAddress, (int)nextReadLength);
                try
                {
                    // ParseBlock's ref parameters let block 1 report wrapping and shrink
                    // totalBlocksToRead. An exception inside is logged and the next page is still
                    // read, but a failure before the wrap check leaves isWrapping false and the
                    // block count unchanged.
                    ParseBlock(pageSize, startingAddress, sensors, parsedChannels, ref totalBlocksToRead, blockNumber, ref isWrapping, block, tzData);
                }
                catch (Exception ex)
                {
                    _logger.Error($"Block Number {blockNumber}. Exception while parsing the block. \n{ex}");
                }

                // Done after the first block so the increment uses the corrected block count; 90
                // percent is spread over the blocks between 7 and 97.
                if (blockNumber == 1)
                {
                    percentageIncrement = 90f / totalBlocksToRead;

                    // With wrapping the walk will jump from page 0 to the top of memory, so it
                    // must stop when it comes back to this first page.
                    if (isWrapping)
                    {
                        lastPageAddress = nextReadAddress;
                        _logger.Information($"Detected wrapping. Updating last page address to {lastPageAddress}");
                    }

                }
                UpdateNextReadAddressAndLength(memorySize, pageSize, ref nextReadAddress, ref stopParsing, out nextReadLength, isWrapping);

                blocksTransferred++;
                // Example: 6 blocks give 15 percent each, so after block 2 progress is 7 + 30 =
                // 37.
                CurrentPercentage = 7 + (blocksTransferred * percentageIncrement);
                int newPercent = (int)CurrentPercentage;
                if (newPercent != _lastPublishedPercent)
                {
                    _lastPublishedPercent = newPercent;
                    PublishReadFileStatusMessage(ReadoutFileStatus.PARSINGCHANNEL, CurrentPercentage);
                }

            } while (!stopParsing);
        }

        /// <summary>
        /// Only decodes a raw page and performs the first-block wrap check: a non-zero WrapCount in
        /// the first block header means memory has wrapped; otherwise the block count becomes the
        /// number of pages from startingAddress down to 0. No readings are produced.
        /// </summary>
        public void ParseBlock(uint pageSize, uint startingAddress, ref int totalBlocksToRead,
                               ref bool isWrapping, byte[] data)
        {
            var messageBlock = ByteToProtoBuff(data);
            isWrapping = messageBlock.BlockHeader[0].WrapCount != 0;
            _logger.Debug($"Is Rx Wrapping: {isWrapping}");
            if (!isWrapping)
            {
                totalBlocksToRead = (int)(startingAddress / pageSize) + 1;
            }
        }

        /// <summary>
        /// Decodes one page and applies its config, alarm and event records first, so scalings and
        /// channels introduced by a config change exist before the page's samples are converted,
        /// then turns each sensor data record into readings. count is the 1-based block number, and
        /// only block 1 checks wrapping. An error in one record is logged and the rest of the page
        /// continues.
        /// </summary>
        private void ParseBlock(uint pageSize, uint startingAddress, List<RxSensorInfoModel> sensors,
                                List<IParsedChannel> parsedChannels, ref int totalBlocksToRead,
                                int count, ref bool isWrapping, ReadOnlySpan<byte> data, TimeZoneInfo tzData)
        {
            var messageBlock = ByteToProtoBuff(data);
            DateTime? newestChangeTime = null;
            if (count == 1)
            {
                // BlockHeader[0] must exist; an empty header list throws here, before any record
                // of the page is handled.
                isWrapping = messageBlock.BlockHeader[0].WrapCount != 0;
                _logger.Debug($"Is Rx Wrapping: {isWrapping}");
                if (!isWrapping)
                {
                    totalBlocksToRead = (int)(startingAddress / pageSize) + 1;
                }
            }

            ParseConfigAndEvents(messageBlock, ref newestChangeTime, sensors, parsedChannels, tzData);
            if (!newestChangeTime.HasValue)
            {
                newestChangeTime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            }
            int total = 0;
            foreach (var sensorData in messageBlock.SensorData)
            {
                try
                {
                    // Records with DataInfo equal to 1 and records without a time are skipped.
                    if (sensorData.HasDataInfo && sensorData.DataInfo == 1)
                    {
                        continue;
                    }
                    if (!sensorData.HasTime)
                        continue;
                    // Sample times are seconds from the fixed UTC epoch used for every time in
                    // this format.
                    DateTime blockTime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(sensorData.Time);
                    var statType = sensorData.HasStatType ? sensorData.StatType : StatisticsType.None;
                    string statTypeStr = GetReadingTypeBasedOnStatType(statType);
                    string sensorIdentifier = this.uidIdentifyDict.ContainsKey(sensorData.Uid) ? this.uidIdentifyDict[sensorData.Uid] : string.Empty;
                    // Scaling is looked up with the record's UTC start time, so every sample of
                    // one record uses the same scaling, even when a change falls inside the
                    // record.
                    bool hasScaling = this.DoesMeasurementHasScaling(sensorData.Uid, blockTime, out var scaling);
                    // Finds the channel by key (or by uid when the sensor has no key) and reading
                    // type; a separate scaling switches to the scaled-series channel and updates
                    // sensorIdentifier for the fallback below.
                    IParsedChannel channel = GetParsedChannelForSensor(parsedChannels, sensorData.Uid, statTypeStr, ref sensorIdentifier, scaling);
                    if (channel == null && statTypeStr != string.Empty)
                    {
                        // A new stat type (min/max/avg/std) is appearing for a channel that already exists.
                        // Fall back to lookup by uid (or sensor identifier) alone and add a channel for this stat type.
                        var existing = parsedChannels.FirstOrDefault(c =>
                            sensorIdentifier == string.Empty
                                ? c.DataOrdinal == sensorData.Uid
                                : c.SensorModelAndSerial == sensorIdentifier);
                        // The new stat channel copies the parent's AssociatedChannel and key, so
                        // CombineReadings and OrderStatChannelsBesideParents can group it with its
                        // parent by SensorModelAndSerial and ReadingType.
                        if (existing != null)
                        {
                            var templateChannel = existing.AssociatedChannel;
                            channel = new ParsedChannel(templateChannel)
                            {
                                DataCatagory = GetDataCategoryFromStatType(statType),
                                DataOrdinal = templateChannel.ChannelId,
                                IsDerived = false,
                                ChannelName = templateChannel.ChannelName,
                                SensorModelAndSerial = existing.SensorModelAndSerial,
                                ReadingType = statTypeStr,
                            };
                            parsedChannels.Add(channel);
                        }
                    }
                    if (channel == null)
                    {
                        _logger.Error($"No channel found for sensor data with uid {sensorData.Uid}.");
                        continue;
                    }

                    // offsetIndex is shared by the unsigned and float loops and not reset between
                    // them, so float samples continue the time sequence after the unsigned ones.
                    int offsetIndex = 0;
                    var newReadings = new List<IReading>();

                    // Build (or fetch) a per-channel time -> DataReading index used for the
                    // duplicate-detection check below.
                    if (!_channelTimeIndex.TryGetValue(channel, out var timeIndex))
                    {
                        // Built once per channel from the readings it already holds; later blocks
                        // reuse it, and the loop after AddRange keeps it current.
                        timeIndex = new Dictionary<DateTime, DataReading>(channel.Readings.Count);
                        foreach (var existing in channel.Readings)
                        {
                            if (existing is DataReading dr)
                                timeIndex.TryAdd(existing.Time, dr);
                        }
                        _channelTimeIndex[channel] = timeIndex;
                    }

                    // Use input data for a sensor to fill the misc channels.
                    // Input data can be Unsigned, Float.
                    foreach (var dataPoint in sensorData.UnsignedData)
                    {
                        var time = blockTime;
                        if (sensorData.HasLoggingInterval)
                        {
                            // Each sample is placed offsetIndex logging intervals after the record
                            // time. Example: Time 1000, interval 60 and three samples give 1000,
                            // 1060 and 1120 seconds past the epoch.
                            var timeToSubtract = offsetIndex * sensorData.LoggingInterval;
                            time = time.AddSeconds(timeToSubtract);
                        }
                        try
                        {
                            // Raw counts are converted by the channel's transfer function, then a
                            // scaling with a positive slope is applied. Example: 20.0 with slope 2
                            // and intercept 1 becomes 41.0.
                            var realData = channel.AssociatedChannel.Xfer.DataRawToReal((int)dataPoint);
                            if (hasScaling && scaling.Scaling.Slope > 0)
                            {
                                realData = (realData * scaling.Scaling.Slope) + scaling.Scaling.Intercept;
                            }
                            // Readings are stored in logger local time with an unspecified kind,
                            // so the duplicate check compares local times.
                            var convertedToTzTime = ConvertUtcToTzCached(time, tzData);
                            total++;
                            // A sample at a time the channel already holds overwrites the stored
                            // value instead of adding a second reading; the value processed last
                            // wins.
                            if (timeIndex.TryGetValue(convertedToTzTime, out var existingReading))
                            {
                                // Reading already exists.. This should not happen..
                                _logger.Debug($"Reading with same time is already present.. {existingReading.Time}");

                                existingReading.Value = realData;
                                continue;
                            }
                            newReadings.Add(new DataReading(convertedToTzTime, realData, false));

                        }
                        catch (Exception ex)
                        {
                            _logger.Error("Error in Xfer : Type => " + channel.AssociatedChannel.Xfer.GetType().Name);
                            _logger.Error($"Error processing unsigned data point: {ex}");
                        }
                        // Reached after a conversion error too, so a failed sample still advances
                        // the time offset for the samples after it.
                        offsetIndex++;
                    }
                    foreach (var dataPoint in sensorData.FloatData)
                    {
                        var time = blockTime;
                        if (sensorData.HasLoggingInterval)
                        {
                            var timeToSubtract = offsetIndex * sensorData.LoggingInterval;
                            time = time.AddSeconds(timeToSubtract);
                        }
                        try
                        {
                            // Float samples go through the array overload of DataRawToReal with
                            // index 0.
                            var floatData = new float[] { dataPoint };
                            var realData = channel.AssociatedChannel.Xfer.DataRawToReal(0, floatData);
                            if (hasScaling && scaling.Scaling.Slope > 0)
                            {
                                realData = (realData * scaling.Scaling.Slope) + scaling.Scaling.Intercept;
                            }

                            var convertedToTzTime = ConvertUtcToTzCached(time, tzData);
                            total++;
                            if (timeIndex.TryGetValue(convertedToTzTime, out var existingDataReading))
                            {
                                _logger.Debug($"Reading with same time is already present.. {existingDataReading.Time}");
                                existingDataReading.Value = realData;
                                continue;
                            }
                            newReadings.Add(new DataReading(convertedToTzTime, realData, false));
                        }
                        catch (Exception ex)
                        {
                            _logger.Error("Error in Xfer : Type => " + channel.AssociatedChannel.Xfer.GetType().Name);
                            _logger.Error($"Error processing float data point: {ex}");
                        }
                        offsetIndex++;
                    }
                    channel.Readings.AddRange(newReadings, NotifyCollectionChangedAction.Add);
                    // Keep the index in sync with what we just added so further
                    // blocks for the same channel see them.
                    foreach (var addedReading in newReadings)
                    {
                        // Adding the new readings to the index lets later records and blocks for
                        // this channel detect duplicates; two samples at the same time within one
                        // record are both added, because the index only learns them here.
                        timeIndex[addedReading.Time] = (DataReading)addedReading;
                    }

                }
                catch (Exception ex)
                {
                    _logger.Error($"Error processing Sensor uid {sensorData.Uid} at {sensorData.Time}. \n{ex}");
                }
            }
            // total counts every converted sample, including those that replaced an existing
            // value.
            _logger.Debug($"Block Number {count}. Total measurements parsed in this block: {total}");
        }

        /// <summary>
        /// sensorId is passed by reference so the caller sees the scaled-series key. Example: key
        /// ABC (123) with a separate series Flow becomes ABC (123)_Flow, the key
        /// FillXferAndMeasurementDetails gave the scaled channel.
        /// </summary>
        private IParsedChannel GetParsedChannelForSensor(List<IParsedChannel> parsedChannels, uint uid, string statTypeStr,
                                                                 ref string sensorId, ScalingInfo scaling)
        {
            // If the scaling is not null and the scaling is separate, we need to create a new Sensor Identifier
            string sensorIdentifier = scaling != null && scaling.IsSeparate ? sensorId + "_" + scaling.Scaling.SeriesName : sensorId;
            sensorId = sensorIdentifier;
            return parsedChannels.FirstOrDefault(c =>
                (sensorIdentifier == string.Empty
                    ? c.DataOrdinal == uid
                    : c.SensorModelAndSerial == sensorIdentifier) &&
                c.ReadingType == statTypeStr);
        }

        /// <summary>
        /// Returns the scaling with the latest start time at or before dataPointTime. Example:
        /// scalings starting at 10:00 and 12:00; a sample at 11:00 gets the first one, a sample at
        /// 09:00 gets none and the method returns false.
        /// </summary>
        private bool DoesMeasurementHasScaling(uint uid, DateTime dataPointTime, out ScalingInfo scaling)
        {
            // Build a per-uid array of (Time, ScalingInfo) sorted by time once and cache it;
            // the cache is reset whenever the scaling list changes.
            if (!(this._scalingByUid ?? (this._scalingByUid = this.scalingInfoList
                .GroupBy(x => x.Uid)
                .ToDictionary(
                    g => g.Key,
                    g => g.OrderBy(x => x.time).Select(x => (x.time, x.scaling)).ToArray()))).TryGetValue(uid, out var series) || series.Length == 0)
            {
                scaling = null;
                return false;
            }

            // Take the latest scaling that is in effect at the data point time.
            ScalingInfo result = null;
            // The series is sorted by ascending time, so the loop can stop at the first start time
            // after the sample.
            for (int i = 0; i < series.Length; i++)
            {
                if (series[i].Time > dataPointTime)
                {
                    break;
                }
                result = series[i].Scaling;
            }

            scaling = result;
            return scaling != null;
        }

        // Converts a UTC time to the given time zone, reusing the UTC offset cached for the current hour.
        private DateTime ConvertUtcToTzCached(DateTime utc, TimeZoneInfo tz)
        {
            // Bucket key is the UTC timestamp rounded down to the hour; one cached
            // offset per hour covers all readings inside it.
            long hourBucket = utc.Ticks - (utc.Ticks % TimeSpan.TicksPerHour);
            // Recomputes only when the hour bucket or the time zone object changes. Example: 10:05
            // and 10:55 UTC share the 10:00 bucket and one GetUtcOffset call; the offset used for
            // a whole hour is the one at the first time converted in that hour.
            if (hourBucket != _cachedTzHourTicks || !ReferenceEquals(tz, _cachedTz))
            {
                _cachedTzOffset = tz.GetUtcOffset(utc);
                _cachedTzHourTicks = hourBucket;
                _cachedTz = tz;
            }
            // Marked Unspecified because the result is wall-clock time in tz, not UTC.
            return DateTime.SpecifyKind(utc + _cachedTzOffset, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// Maps a statistics type to the channel data category; anything else, None included, is
        /// Normal.
        /// </summary>
        private ChannelDataCategory GetDataCategoryFromStatType(StatisticsType statType)
        {
            return statType switch
            {
                StatisticsType.Min => ChannelDataCategory.Min,
                StatisticsType.Max => ChannelDataCategory.Max,
                StatisticsType.Avg => ChannelDataCategory.Avg,
                StatisticsType.Std => ChannelDataCategory.StdDev,
                _ => ChannelDataCategory.Normal
            };
        }
        /// <summary>
        /// The empty string for plain samples is the ReadingType that
        /// FillXferAndChannelFromSensorInfo gives base channels, so plain samples match them.
        /// </summary>
        private string GetReadingTypeBasedOnStatType(StatisticsType statType)
        {
            return statType switch
            {
                StatisticsType.Min => "Min",
                StatisticsType.Max => "Max",
                StatisticsType.Avg => "Avg",
                StatisticsType.Std => "Std Dev",
                _ => ""
            };
        }

        /// <summary>
        /// Turns the data file pointer into the first page to read and the page at which the walk
        /// stops; PAGE_MASK arithmetic holds only when pageSize is a power of two. When the pointer
        /// sits exactly on a page boundary the page below it is read, wrapping to the top page at
        /// address 0; otherwise the partial page containing the pointer is read only up to the
        /// pointer.
        /// </summary>
        public void SetupNextReadAddressAndLength(uint memorySize, uint pageSize, uint startingAddress, uint? endingAddress, ref uint nextReadAddress, ref uint lastPageAddress, ref uint nextReadLength)
        {
            //Next Read Code

            uint PAGE_MASK = (pageSize - 1);

            if ((nextReadAddress & (PAGE_MASK)) == 0)
            {
                // apply offset of 1 page size to get next read address
                // round down to nearest pageSize
                if (nextReadAddress >= pageSize)
                {
                    nextReadAddress = nextReadAddress - pageSize;
                }
                else
                {
                    // Example: pointer 0, memory 0x100000 and page 0x1000 give a first read of the
                    // top page 0xFF000.
                    nextReadAddress = memorySize - pageSize;
                }
            }
            else
            {
                // round down to nearest pageSize
                nextReadAddress &= ~(PAGE_MASK);

                // we want to adjust the length of the packet to be read so that we don't get duplicate data
                // from the page roundings
                nextReadLength = startingAddress - nextReadAddress;
            }
            // if last page is at end of memory then wrap to first page in memory
            if (nextReadAddress + pageSize < memorySize)
            {
                // The stop address is the page above the first read; when that page would reach
                // the end of memory, lastPageAddress keeps the value passed in.
                lastPageAddress = nextReadAddress + pageSize;
            }

            //Check upon endingAddress

            if (endingAddress.HasValue)
            {
                // An explicit end address overrides the stop page: it is rounded down to a page
                // and moved one page lower, or set to the memory size rounded down to a multiple
                // of 0x1000 when it is not above one page.
                lastPageAddress = endingAddress.Value & ~(PAGE_MASK);
                if (lastPageAddress > pageSize)
                {
                    lastPageAddress = lastPageAddress - pageSize;
                }
                else
                {
                    lastPageAddress = memorySize & ~(0xfffu);
                }
            }
        }

        /// <summary>
        /// Moves to the next lower page. Below the first page it either wraps to the top page, when
        /// memory has wrapped, or ends the walk; every read after the first is a full page.
        /// </summary>
        public void UpdateNextReadAddressAndLength(uint memorySize, uint pageSize, ref uint nextReadAddress, ref bool stopParsing, out uint nextReadLength, bool isWrapping)
        {
            if (nextReadAddress >= pageSize)
            {
                nextReadAddress = nextReadAddress - pageSize;
            }
            else if (isWrapping)
            {
                _logger.Debug("Wrapping memory read address to the end of memory.");
                nextReadAddress = memorySize - pageSize;
            }
            else
            {
                stopParsing = true;
            }
            nextReadLength = pageSize;
        }

        /// <summary>
        /// Reads memory size and flash page size from the device extension of the uid 0 record; on
        /// any failure both values stay as passed in and the error is logged.
        /// </summary>
        public void GetMemorySize(MessageBlock mb, ref uint memorySize, ref uint pageSize)
        {
            try
            {
                var configRecords = mb.Config.Where(configRecord => configRecord.Uid == 0);
                memorySize = configRecords.First().Info.GetExtension(HoboTalk.DeviceInfo.Extensions.Device).MemoryConfig.MemorySize;
                pageSize = configRecords.First().Info.GetExtension(HoboTalk.DeviceInfo.Extensions.Device).MemoryConfig.FlashPageSize;
            }
            catch (Exception ex)
            {
                _logger.Error($"Error while getting memory size and page size from config. \n{ex}");
            }
        }

        /// <summary>
        /// Replaces each channel's reading collection with a new one sorted by time; OrderBy is
        /// stable, so readings with equal times keep their order. Every channel must be a
        /// ParsedChannel, or the cast throws.
        /// </summary>
        private void SortReadings(List<IParsedChannel> exportChannels)
        {
            foreach (var eachExportChannel in exportChannels)
            {
                var sorted = eachExportChannel.Readings.OrderBy(x => x.Time).ToList();
                ((ParsedChannel)eachExportChannel).Readings = new ObservableRangeCollection<IReading>(sorted);
            }
        }

        /// <summary>
        /// Creates the base channel for each sensor and, when the first scaling recorded for the
        /// sensor's uid names a series not contained in the sensor's measurement type, a second
        /// channel for the scaled series. Setting IsSeparate on that shared ScalingInfo is what
        /// later makes GetParsedChannelForSensor route scaled samples to the second channel. A
        /// sensor that fails is logged and skipped.
        /// </summary>
        public void FillXferAndMeasurementDetails(List<RxSensorInfoModel> sensors, List<IParsedChannel> parsedChannels)
        {
            foreach (var sensor in sensors)
            {
                try
                {
                    ParsedChannel ch = FillXferAndChannelFromSensorInfo(sensor);
                    parsedChannels.Add(ch);
                    var scalingModel = this.scalingInfoList.FirstOrDefault(x => x.Uid == sensor.UId);
                    if (scalingModel.scaling != null && !sensor.MeasurementTypeString.Contains(scalingModel.scaling.Scaling.SeriesName))
                    {
                        scalingModel.scaling.IsSeparate = true;
                        var cloned = (Channel)ch.AssociatedChannel.Clone();
                        var scaling = scalingModel.scaling.Scaling;
                        // Analog sensors use their Name in the channel title, other sensors their
                        // ProductCode.
                        var name = (!sensor.AnalogSensorMode.HasValue ? sensor.ProductCode : sensor.Name);
                        cloned.ChannelName = $"{scaling.SeriesName} ({name} : {sensor.SerialNumber})";
                        // The key is the base key plus an underscore and the series name, and the
                        // units are the scaling's units; AddDerivedDewPointChannels skips keys
                        // containing an underscore.
                        var newParsedChannel = new ParsedChannel(cloned)
                        {
                            DataCatagory = ChannelDataCategory.Normal,
                            DataOrdinal = ch.DataOrdinal,
                            IsDerived = false,
                            ChannelName = cloned.ChannelName,
                            SensorModelAndSerial = ch.SensorModelAndSerial + "_" + scaling.SeriesName,
                            ReadingType = ""
                        };
                        newParsedChannel.SetChannelUnits(scaling.Units);
                        parsedChannels.Add(newParsedChannel);
                        scalingChannelList.Add((sensor.UId, newParsedChannel.SensorModelAndSerial, this.scalingInfoList.First(x => x.Uid == sensor.UId).time));
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error($"Error while filling transfer function and measurement data for sensor {sensor.ModelNumber} ({sensor.SerialNumber}). \n{ex}");
                }
            }
        }

        /// <summary>
        /// Seeds the config state from the header block and adds one RxSensorInfoModel for each
        /// sensor record with a new uid, serial and model combination.
        /// </summary>
        public void CreateSensorsFromConfig(MessageBlock block, List<RxSensorInfoModel> sensors)
        {
            prevConfigs = block.Config
                                .Select(configRecord => (configRecord, moduleType: configRecord.Info.HasExtension(HoboTalk.ModuleInfo.Extensions.Module) ? configRecord.Info.GetExtension(HoboTalk.ModuleInfo.Extensions.Module).Type : ModuleType.Unknown))
                                .Where(a => a.moduleType != ModuleType.EthernetModule)
                                .Where(a => a.moduleType != ModuleType.CellModem)
                                .Where(a => a.moduleType != ModuleType.WifiModule)
                                .Where(a => a.moduleType != ModuleType.Lcd)
                                .Select(a => a.configRecord).ToList();
            // When a uid occurs more than once, the record with the lowest ConfigVersion is kept
            // as the starting configuration.
            foreach (var prevConfig in prevConfigs)
            {
                if (!prevConfigDict.ContainsKey(prevConfig.Uid))
                {
                    prevConfigDict[prevConfig.Uid] = (prevConfig.ConfigVersion, prevConfig);
                }
                else if (prevConfigDict[prevConfig.Uid].ConfigVersion > prevConfig.ConfigVersion)
                {
                    prevConfigDict[prevConfig.Uid] = (prevConfig.ConfigVersion, prevConfig);
                }
            }

            // A sensor record is added only once per uid, trimmed serial and trimmed model.
            foreach (var configRecord in block.Config)
            {
                if (configRecord.Info.ComponentType == ComponentType.Sensor && !sensors.Any(x => x.UId == configRecord.Uid && x.SerialNumber == configRecord.Info.SerialNumber.Trim() &&
                                                                                                            x.ModelNumber == configRecord.Info.ModelNumber.Trim()))
                {
                    var sensor = CreateSensorInfoFromConfigRecord(configRecord);
                    sensors.Add(sensor);
                    if (configRecord.Settings.HasExtension(HoboTalk.SensorSettings.Extensions.Sensor))
                    {
                        var sensorSettings = configRecord.Settings.GetExtension(HoboTalk.SensorSettings.Extensions.Sensor);
                        var timeToUse = configRecord.Time;
                        // A record time below 1000000 seconds is replaced by the parent record's
                        // time when the parent is in the block; the scaling then takes effect at
                        // that time.
                        if (timeToUse < 1000000)
                        {
                            var parentConfig = block.Config.FirstOrDefault(c => c.Uid == configRecord.ParentUID);
                            timeToUse = parentConfig != null ? parentConfig.Time : timeToUse;
                        }
                        var time = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timeToUse);
                        foreach (var scale in sensorSettings.ScaledSeries)
                        {
                            // Only series with a positive slope are recorded, and each addition
                            // clears the scaling cache.
                            if (scale.Slope > 0)
                            {
                                scalingInfoList.Add((sensor.UId, new ScalingInfo { Scaling = scale, IsSeparate = false }, time));
                                _scalingByUid = null;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Merges channels that share an identifier: the first channel seen keeps its settings and
        /// the readings of later ones are appended to it. The result keeps the order in which
        /// identifiers first appeared, and readings are neither sorted nor de-duplicated here.
        /// </summary>
        public List<IParsedChannel> CombineReadings(List<IParsedChannel> parsedChannels)
        {
            var combinedChannels = new Dictionary<string, IParsedChannel>();
            foreach (var channel in parsedChannels)
            {
                var identifier = GetChannelIdentifier(channel);
                if (!combinedChannels.ContainsKey(identifier))
                {
                    combinedChannels[identifier] = channel;
                }
                else
                {
                    var token = combinedChannels[identifier];
                    token.Readings.AddRange(channel.Readings, NotifyCollectionChangedAction.Add);
                }
            }
            return combinedChannels.Values.ToList();
        }

        /// <summary>
        /// Event and Normal channels are keyed by SensorModelAndSerial alone, stat channels by key
        /// and reading type. Example: ABC (123) and its Min channel ABC (123)_Min; a missing sensor
        /// that got a second channel under the same key is merged back into the first.
        /// </summary>
        private string GetChannelIdentifier(IParsedChannel channel)
        {
            return channel.SensorType == SensorType.Event || channel.DataCatagory == ChannelDataCategory.Normal
            ? channel.SensorModelAndSerial
            : $"{channel.SensorModelAndSerial}_{channel.ReadingType}";
        }

        /// <summary>
        /// Applies the config, alarm config, alarm and event records of one block. For each uid
        /// every config version is compared against the configuration in effect; a different
        /// configuration string records a change, may add channels or scalings, and can produce a
        /// new deployment snapshot. newestChangeTime is set from accepted config times and raised
        /// by newer SensorValuesModified events. Any exception is logged and the rest of this
        /// method's work for the block is skipped.
        /// </summary>
        private void ParseConfigAndEvents(MessageBlock msg, ref DateTime? newestChangeTime, List<RxSensorInfoModel> sensors, List<IParsedChannel> parsedChannels, TimeZoneInfo tzData)
        {
            bool displayUpdated = false, eventAdded = false, configAdded = false;
            DateTime? newestConfigTime = null, newestEventTime = null;
            try
            {
                var configRecords = msg.Config
                    .Select(configRecord => (configRecord, moduleType: configRecord.Info.HasExtension(HoboTalk.ModuleInfo.Extensions.Module) ? configRecord.Info.GetExtension(HoboTalk.ModuleInfo.Extensions.Module).Type : ModuleType.Unknown))
                    .Where(a => a.moduleType != ModuleType.EthernetModule)
                    .Where(a => a.moduleType != ModuleType.CellModem)
                    .Where(a => a.moduleType != ModuleType.WifiModule)
                    .Where(a => a.moduleType != ModuleType.Lcd)
                    .Select(a => a.configRecord)
                    .ToList();
                // Per uid, versions sorted from highest to lowest; a repeated version keeps the
                // first record seen, so First() is the newest version.
                var configRecordsDict = new Dictionary<uint, SortedList<uint, ConfigRecord>>();
                foreach (var cfgRec in configRecords)
                {
                    if (!configRecordsDict.ContainsKey(cfgRec.Uid))
                    {
                        configRecordsDict[cfgRec.Uid] = new SortedList<uint, ConfigRecord>(Comparer<uint>.Create((x, y) => y.CompareTo(x)));
                    }

                    if (!configRecordsDict[cfgRec.Uid].ContainsKey(cfgRec.ConfigVersion))
                    {
                        configRecordsDict[cfgRec.Uid].Add(cfgRec.ConfigVersion, cfgRec);
                    }
                }
                foreach (var currConfigV in configRecordsDict)
                {
                    ConfigRecord prevConfig = null;
                    var currCfg = currConfigV.Value.First().Value.Info;
                    // A uid not seen before is matched by serial and model, so a sensor that
                    // reappears under another uid continues from its earlier configuration.
                    if (!this.prevConfigDict.ContainsKey(currConfigV.Key))
                    {
                        prevConfig = this.prevConfigDict.Values.Select(v => v.cfg).FirstOrDefault(cnf => cnf.Info.SerialNumber == currCfg.SerialNumber && cnf.Info.ModelNumber == currCfg.ModelNumber);
                    }
                    else
                    {
                        prevConfig = this.prevConfigDict[currConfigV.Key].cfg;
                    }
                    // With nothing to compare against, the newest version becomes the baseline: it
                    // is recorded as a change at its own time and stored for the uid, and for a
                    // sensor the missing-sensor and scaling handling runs.
                    if (prevConfig == null)
                    {
                        var cfgRecord = currConfigV.Value.First();
                        prevConfig = cfgRecord.Value;
                        _logger.Debug($"No previous config found for uid {currConfigV.Key}. Using current config as last config. Value => {GetConfigurationAsString(prevConfig)}");
                        var time = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(prevConfig.Time);
                        AddChangedConfig(changedConfigs, time, prevConfig);
                        this.prevConfigDict[prevConfig.Uid] = (prevConfig.ConfigVersion, prevConfig);
                        if (prevConfig.Info.ComponentType == ComponentType.Sensor)
                        {
                            AddMissingOrDeletedSensorsAndScalingInfo(sensors, parsedChannels, time, prevConfig);
                        }
                    }
                    string prevConfigStr = GetConfigurationAsString(prevConfig);
                    // Versions are visited from highest to lowest. A ConfigVersion equal to the
                    // stored one means nothing changed; otherwise a change is accepted only when
                    // the configuration string differs ignoring case, so version bumps that touch
                    // none of the compared fields are ignored.
                    foreach (var currentConfigRecord in currConfigV.Value.Values)
                    {
                        if (prevConfig != null && currentConfigRecord.ConfigVersion == prevConfig.ConfigVersion)
                        {
                            // If the current config is the same as the previous config, we don't need to do anything
                            prevConfig = currentConfigRecord;
                        }
                        else
                        {
                            var configStr = GetConfigurationAsString(currentConfigRecord);
                            if (!prevConfigStr.Equals(configStr, StringComparison.InvariantCultureIgnoreCase))
                            {
                                var cTs = currentConfigRecord.Time;
                                // Example of the parent fallback: a sensor record at version 7
                                // with a time below 1000000 takes the time of its parent's highest
                                // version that is 7 or lower; when the parent has no such version,
                                // the record's own time stays.
                                if (cTs < 1000000)
                                {
                                    var parentConfigVersion = configRecordsDict.ContainsKey(currentConfigRecord.ParentUID) ?
                                                                    configRecordsDict[currentConfigRecord.ParentUID].Keys.Where(x => x <= currentConfigRecord.ConfigVersion).Select(x => (uint?)x).FirstOrDefault() : (uint?)null;
                                    if (parentConfigVersion.HasValue)
                                    {
                                        try
                                        {
                                            cTs = configRecordsDict[currentConfigRecord.ParentUID][parentConfigVersion.Value].Time;
                                        }
                                        catch
                                        {
                                            _logger.Error($"Error while getting parent config for uid {currentConfigRecord.Uid}. ");
                                        }
                                    }
                                }
                                DateTime startTime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                // newestConfigTime ends up as the time of the last change accepted
                                // in this loop.
                                newestConfigTime = startTime.AddSeconds(cTs);

                                if (currentConfigRecord.Info.ComponentType == ComponentType.Sensor)
                                {
                                    AddMissingOrDeletedSensorsAndScalingInfo(sensors, parsedChannels, newestConfigTime, currentConfigRecord);
                                }

                                AddChangedConfig(changedConfigs, newestConfigTime.Value, currentConfigRecord);
                                prevConfig = currentConfigRecord;
                                prevConfigStr = configStr;
                                // The accepted version becomes the configuration in effect for
                                // this uid, both for the rest of this loop and for later blocks.
                                prevConfigDict[currConfigV.Key] = (currentConfigRecord.ConfigVersion, currentConfigRecord);
                                configAdded = true;
                            }
                        }
                    }
                }

                if (displayUpdated || configAdded)
                {
                    // The snapshot time is the last accepted config time converted from UTC to the
                    // logger's zone; a snapshot is added only when none exists within one second
                    // of it.
                    var snapshotTime = newestConfigTime.HasValue
                        ? TimeZoneInfo.ConvertTime(newestConfigTime.Value, TimeZoneInfo.Utc, tzData)
                        : changedConfigs.Count > 0 ? changedConfigs.Last().Item1 : DateTime.MinValue;
                    if (!this.DeploymentSnapshots.Any(s => s.Timestamp.HasValue && Math.Abs((s.Timestamp.Value - snapshotTime).TotalSeconds) < 1))
                    {
                        var changedSnapshot = new RxDeploymentSnapshot
                        {
                            Timestamp = snapshotTime,
                            LoggingIntervalSeconds = GetLoggingIntervalSecondsFromBlock(msg),
                            DeviceName = GetDeviceNameFromBlock(msg),
                            TimezoneOffsetSeconds = GetTimezoneOffsetFromBlock(msg)
                        };
                        // The snapshot is built from the newest version per uid in this block
                        // only, so components with no record in the block are absent from it.
                        var latestConfigs = configRecordsDict.Values.Select(v => v.Values.First()).ToList();
                        foreach (var cfgEntry in configRecordsDict)
                        {
                            var latestCfg = cfgEntry.Value.Values.First();
                            // Modules in the snapshot are the newest module records of this block.
                            if (latestCfg.Info.ComponentType == ComponentType.Module &&
                                (!latestCfg.Info.HasExtension(HoboTalk.ModuleInfo.Extensions.Module) ||
                                 latestCfg.Info.GetExtension(HoboTalk.ModuleInfo.Extensions.Module).Type != ModuleType.Lcd))
                            {
                                changedSnapshot.Modules.Add(BuildModuleInfo(latestCfg));
                            }
                        }
                        foreach (var cfgEntry in configRecordsDict)
                        {
                            var latestCfg = cfgEntry.Value.Values.First();
                            if (latestCfg.Info.ComponentType == ComponentType.Sensor && latestCfg.Status != ComponentStatus.Missing)
                            {
                                var sensorInfo = new RxDeploymentSensorInfo
                                {
                                    Uid = latestCfg.Uid,
                                    ModelNumber = latestCfg.Info.ModelNumber.Trim(),
                                    SerialNumber = latestCfg.Info.SerialNumber.Trim(),
                                    Label = latestCfg.HoboInfo?.Label ?? string.Empty,
                                    Status = latestCfg.Status,
                                    ParentModuleUid = GetSensorParentModuleUid(latestCfg, latestConfigs),
                                    LoggingIntervalSeconds = GetSensorOwnLoggingInterval(latestCfg)
                                };
                                // Alarm text for this snapshot comes from this block's alarm
                                // configs only.
                                TryFillAlarmInfo(sensorInfo, latestCfg.Uid, msg, parsedChannels);
                                changedSnapshot.Sensors.Add(sensorInfo);
                            }
                        }
                        this.DeploymentSnapshots.Add(changedSnapshot);
                    }
                }

                // Alarm configs are applied to the live channel settings; a repeated AlarmID is
                // handled once, and component, battery, memory and voltage alarm types are
                // skipped.
                foreach (var alarmCfg in msg.AlarmConfig.DistinctBy(x => x.AlarmID))
                {
                    if (alarmCfg.AlarmType.IsEqualsToAny(AlarmType.NoAlarmType, AlarmType.ComponentMissingAlarm,
                                                   AlarmType.ComponentErrorAlarm, AlarmType.ComponentBatteryLowAlarm,
                                                   AlarmType.DeviceLowMemoryAlarm, AlarmType.LowBusVoltageAlarm,
                                                   AlarmType.LowExcitationVoltageAlarm, AlarmType.ComponentTableFull))
                    {
                        continue;
                    }
                    uint uid = alarmCfg.ComponentUID;
                    // A uid of 0 is mapped to the battery channel; without a battery channel the
                    // alarm config is ignored.
                    if (uid == 0)
                    {
                        uid = (uint)(parsedChannels.FirstOrDefault(x => x.SensorType == SensorType.Battery)?.DataOrdinal ?? 0);
                        if (uid == 0)
                            continue;
                    }
                    var alarmChannel = (Channel)parsedChannels.FirstOrDefault(c => c.DataOrdinal == uid && c.SensorType != SensorType.Event)?.AssociatedChannel;
                    if (alarmChannel == null)
                        continue;
                    // TriggerHysteresisCount is used directly as a number of seconds.
                    alarmChannel.AlarmRaiseAfterTime = TimeSpan.FromSeconds(alarmCfg.TriggerHysteresisCount);
                    alarmChannel.AlarmTrigger = AlarmTriggerType.Consecutive;
                    if (alarmCfg.AlarmType == AlarmType.LowMeasurementAlarm)
                    {
                        alarmChannel.LowAlarm = GetMeasurementValue(alarmCfg.LowerMeasurementBound, alarmChannel.Xfer);
                        alarmChannel.LowAlarmEnabled = true;
                    }
                    else if (alarmCfg.AlarmType == AlarmType.HighMeasurementAlarm)
                    {
                        alarmChannel.HighAlarm = GetMeasurementValue(alarmCfg.UpperMeasurementBound, alarmChannel.Xfer);
                        alarmChannel.HighAlarmEnabled = true;
                    }
                    else if (alarmCfg.AlarmType == AlarmType.OutsideBoundsAlarm || alarmCfg.AlarmType == AlarmType.InsideBoundsAlarm)
                    {
                        // Outside-bounds and inside-bounds alarms set and enable both limits.
                        alarmChannel.LowAlarm = GetMeasurementValue(alarmCfg.LowerMeasurementBound, alarmChannel.Xfer);
                        alarmChannel.HighAlarm = GetMeasurementValue(alarmCfg.UpperMeasurementBound, alarmChannel.Xfer);
                        alarmChannel.LowAlarmEnabled = true;
                        alarmChannel.HighAlarmEnabled = true;
                    }
                }

                // Only SensorValuesModified events count; they move newestChangeTime but add no
                // readings.
                var events = msg.Event.Where(eventRecord => eventRecord.EventType == (uint)Event.Types.EventCode.SensorValuesModified)
                                               .Select(eventRecord => new RxEventInfoModel
                                               {
                                                   UId = eventRecord.Uid,
                                                   EventType = eventRecord.EventType,
                                                   Time = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(eventRecord.Time)

                                               });
                foreach (var eventRecord in events)
                {
                    eventAdded = true;
                    if (newestEventTime.HasValue)
                    {
                        if (eventRecord.Time > newestEventTime)
                        {
                            newestEventTime = eventRecord.Time;
                        }
                    }
                    else
                    {
                        newestEventTime = eventRecord.Time;
                    }
                }

                // Each alarm record becomes a reading on an event channel for its sensor and
                // state; the channel is created on first use.
                foreach (var alarm in msg.Alarm)
                {
                    if (alarm.LastTriggerType.IsEqualsToAny(AlarmType.NoAlarmType, AlarmType.ComponentMissingAlarm,
                                                   AlarmType.ComponentErrorAlarm, AlarmType.ComponentBatteryLowAlarm,
                                                   AlarmType.DeviceLowMemoryAlarm, AlarmType.LowBusVoltageAlarm,
                                                   AlarmType.LowExcitationVoltageAlarm, AlarmType.ComponentTableFull))
                    {
                        continue;// Ignore these alarms. Ensure this list is up to date
                    }
                    try
                    {
                        // The event subcode depends only on whether the alarm state is Triggered,
                        // and the event channel's key ends with this subcode.
                        uint gotSubcode = alarm.State == AlarmState.Triggered ? 79U : 80U;
                        uint uid = alarm.ComponentUID;
                        if (uid == 0)
                        {
                            uid = (uint)(parsedChannels.FirstOrDefault(x => x.SensorType == SensorType.Battery)?.DataOrdinal ?? 0);
                            if (uid == 0)
                                continue;
                        }
                        var sensorIdentifier = uidIdentifyDict.ContainsKey(uid) ? uidIdentifyDict[uid] : string.Empty;
                        if (sensorIdentifier != string.Empty)
                        {
                            // For a sensor with a key, the uid is replaced by its channel's
                            // DataOrdinal; First throws when no channel has that key, and the
                            // catch below skips the alarm.
                            uid = (uint)parsedChannels.First(x => x.SensorModelAndSerial == sensorIdentifier).DataOrdinal;
                        }
                        var channel = parsedChannels.FirstOrDefault(c => (sensorIdentifier == string.Empty ? c.DataOrdinal == uid : c.SensorModelAndSerial == $"{sensorIdentifier}_{gotSubcode}") && c.SensorType == SensorType.Event &&
                                                                            c.SubEventCode == gotSubcode && c.EventCode == 14);
                        if (channel == null)
                        {
                            // No event channel is created when GetEventInfo has no entry for event
                            // 14 with this subcode.
                            var eventInfo = this.GetEventInfo(new HOBOEvent(14, gotSubcode));
                            if (eventInfo == null)
                            {
                                continue;
                            }
                            // The new channel borrows the first channel with this DataOrdinal as
                            // AssociatedChannel and takes its name; when no channel has the uid,
                            // reading that name throws and the catch skips the alarm.
                            channel = new ParsedChannel(SensorType.Event)
                            {
                                EventCode = 14,
                                SubEventCode = gotSubcode,
                                AssociatedChannel = parsedChannels.FirstOrDefault(c => c.DataOrdinal == uid)?.AssociatedChannel,
                                DataOrdinal = (int)uid,
                                EventIconType = eventInfo.GetEventType(),
                                EventIconPosition = (int)eventInfo.GetEventPlotPercent(),
                                SensorModelAndSerial = $"{sensorIdentifier}_{gotSubcode}"
                            };
                            ((ParsedChannel)channel).ChannelName = channel.AssociatedChannel.ChannelName;
                            ((ParsedChannel)channel).ReadingType = channel.ChannelName + " " + (alarm.State == AlarmState.Triggered ? GetResourceString("EventAlarmTripped") : GetResourceString("EventAlarmCleared"));
                            parsedChannels.Add(channel);
                        }
                        // The alarm value goes through the sensor channel's transfer function, and
                        // the time is moved to the logger's zone like data readings.
                        var measurementValue = GetMeasurementValue(alarm.MeasurementValue, channel.AssociatedChannel.Xfer);
                        var time = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(alarm.Time);
                        time = TimeZoneInfo.ConvertTime(time, TimeZoneInfo.Utc, tzData);
                        channel.Readings.Add(new EventReading(time, measurementValue,
                                       GetResourceString(ResourceKey.EventNameLogged), channel.EventCode, channel.SubEventCode, channel.AssociatedChannel, channel.DataOrdinal));
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"Error while parsing Alarm data. \n{ex}");
                    }
                }

                // A change time is reported only if this block accepted a config or held a
                // matching event; otherwise newestChangeTime stays as it came in.
                if (configAdded)
                {
                    newestChangeTime = newestConfigTime;
                }
                if (eventAdded)
                {
                    if (newestChangeTime.HasValue)
                    {
                        if (newestEventTime > newestChangeTime)
                        {
                            newestChangeTime = newestEventTime;
                        }
                    }
                    else
                    {
                        newestChangeTime = newestEventTime;
                    }
                }
                // Repeated snapshots are collapsed after each block is processed.
                if (this.DeploymentSnapshots?.Count > 1)
                {
                    this.DeploymentSnapshots = DeduplicateSnapshots(this.DeploymentSnapshots);
                }
            }

            catch (Exception ex)
            {
                _logger.Error($"Error while parsing the Configs and events. \n{ex}");
            }
        }

        /// <summary>
        /// Called for a sensor config that is a baseline or an accepted change. A Missing sensor
        /// not yet known gets a sensor and channel so samples for that uid find a channel. Then the
        /// first scaled series with a positive slope is recorded from changedConfigTime, which must
        /// not be null; a series not named in the sensor's measurement type also gets its own
        /// channel when a measurement channel already exists.
        /// </summary>
        private void AddMissingOrDeletedSensorsAndScalingInfo(List<RxSensorInfoModel> sensors, List<IParsedChannel> parsedChannels,
                                                              DateTime? changedConfigTime,
                                                              ConfigRecord cnf)
        {
            RxSensorInfoModel sensor = null;
            if (cnf.Status == ComponentStatus.Missing && !sensors.Any(x => x.UId == cnf.Uid && x.SerialNumber == cnf.Info.SerialNumber.Trim() && x.ModelNumber == cnf.Info.ModelNumber.Trim()))
            {
                _logger.Debug($"Found a missing sensor configuration for sensor with uid {cnf.Uid}. Adding it to the list of sensors and channels to parse data for.");
                sensor = CreateSensorInfoFromConfigRecord(cnf);
                sensors.Add(sensor);
                ParsedChannel ch = FillXferAndChannelFromSensorInfo(sensor);
                parsedChannels.Add(ch);
            }
            if (cnf.Settings.HasExtension(HoboTalk.SensorSettings.Extensions.Sensor))
            {
                var scaling = cnf.Settings.GetExtension(HoboTalk.SensorSettings.Extensions.Sensor).ScaledSeries.FirstOrDefault();
                if (scaling != null && scaling.Slope > 0)
                {
                    var isSeparate = false;
                    if (sensor == null)
                    {
                        // If no sensor was created here, the latest sensor with this uid is used.
                        sensor = sensors.LastOrDefault(x => x.UId == cnf.Uid);
                    }
                    var sensorIdentifier = uidIdentifyDict.ContainsKey(cnf.Uid) ? uidIdentifyDict[cnf.Uid] : string.Empty;
                    var isOldMeasurementPresent = parsedChannels.FirstOrDefault(x => (sensorIdentifier == string.Empty ? x.DataOrdinal == cnf.Uid : x.SensorModelAndSerial == sensorIdentifier) && x.SensorType != SensorType.Event);
                    if (isOldMeasurementPresent != null && !sensor.MeasurementTypeString.Contains(scaling.SeriesName))
                    {
                        _logger.Debug($"Found existing measurement for sensor with uid {cnf.Uid}. Adding it to the list of scaled measurements to parse data for.");
                        isSeparate = true;
                        var cloned = (Channel)isOldMeasurementPresent.AssociatedChannel.Clone();
                        var name = (!sensor.AnalogSensorMode.HasValue ? sensor.ProductCode : sensor.Name);
                        cloned.ChannelName = $"{scaling.SeriesName} ({name} : {sensor.SerialNumber})";
                        var newParsedChannel = new ParsedChannel(cloned)
                        {
                            DataCatagory = ChannelDataCategory.Normal,
                            DataOrdinal = isOldMeasurementPresent.DataOrdinal,
                            IsDerived = false,
                            ChannelName = cloned.ChannelName,
                            SensorModelAndSerial = isOldMeasurementPresent.SensorModelAndSerial + "_" + scaling.SeriesName,
                            ReadingType = ""
                        };
                        newParsedChannel.SetChannelUnits(scaling.Units);
                        parsedChannels.Add(newParsedChannel);
                        this.scalingChannelList.Add((cnf.Uid, newParsedChannel.SensorModelAndSerial, changedConfigTime.Value));
                    }
                    // The scaling is recorded even when no separate channel is made; clearing
                    // _scalingByUid makes the next sample lookup see it.
                    scalingInfoList.Add((cnf.Uid, new ScalingInfo { Scaling = scaling, IsSeparate = isSeparate }, changedConfigTime.Value));
                    _scalingByUid = null;
                }
            }
        }

        /// <summary>
        /// Groups changed records by time: a record within one minute of an existing group joins
        /// the first such group, otherwise it starts a new one. The default tuple from
        /// FirstOrDefault has a null list, which is how no match is detected. Example: changes at
        /// 10:00:00 and 10:00:50 share a group; 10:02:00 starts another.
        /// </summary>
        private void AddChangedConfig(List<(DateTime, List<ConfigRecord>)> changedConfigs, DateTime time, ConfigRecord record)
        {
            var found = changedConfigs.FirstOrDefault(x => Math.Abs((x.Item1 - time).TotalMinutes) <= 1);
            if (found.Item2 != null)
            {
                found.Item2.Add(record);
                return;
            }
            changedConfigs.Add((time, new List<ConfigRecord> { record }));
        }

        /// <summary>
        /// Builds the string ParseConfigAndEvents compares to decide whether a config changed.
        /// Non-sensors contribute serial, firmware version and logging, sample and burst intervals,
        /// and the device also deployment name and time zone offset; sensors with sensor settings
        /// contribute serial and every scaled series. Status is always appended, and no other field
        /// counts as a change. Example:
        /// serialNumber=123;componentFwVersion=2;loggingInterval=60;status=...;
        /// </summary>
        private string GetConfigurationAsString(ConfigRecord config)
        {
            var data = new StringBuilder();
            data.Append($"serialNumber={config.Info.SerialNumber};");
            if (config.Info.ComponentType != ComponentType.Sensor)
            {
                data.Append($"componentFwVersion={config.Info.ComponentFwVersion};");

                // Settings.Log itself must be non-null for non-sensor records; only the three
                // intervals are null-checked.
                if (config.Settings.Log.LoggingInterval != null)
                {
                    data.Append($"loggingInterval={config.Settings.Log.LoggingInterval.Interval_};");
                }
                if (config.Settings.Log.SampleInterval != null)
                {
                    data.Append($"sampleInterval={config.Settings.Log.SampleInterval.Interval_};");
                }
                if (config.Settings.Log.BurstModeInterval != null)
                {
                    data.Append($"burstModeInterval={config.Settings.Log.BurstModeInterval.Interval_};");
                }
                // Deployment name and time zone offset are only taken from the device's own record.
                if (config.Info.ComponentType == ComponentType.Device && config.HoboInfo != null)
                {
                    data.Append($"deploymentName={config.HoboInfo.DeploymentName};");
                    data.Append($"timeZoneOffset={config.HoboInfo.TimeZoneOffset};");
                }
            }
            else if (config.Settings.HasExtension(HoboTalk.SensorSettings.Extensions.Sensor))
            {
                var scales = config.Settings.GetExtension(HoboTalk.SensorSettings.Extensions.Sensor).ScaledSeries;
                foreach (var scaling in scales)
                {
                    if (scaling != null)
                    {
                        data.Append($"seriesName={scaling.SeriesName};intercept={scaling.Intercept};slope={scaling.Slope};units={scaling.Units};");
                    }
                }
            }
            data.Append($"status={config.Status};");
            return data.ToString();
        }

        /// <summary>
        /// Uses the first sample kind present in the order unsigned, float, signed and converts it
        /// through the transfer function; with no sample it returns 0 without calling it.
        /// </summary>
        private static double GetMeasurementValue(HoboTalk.AlarmSample alarm, IXfer xfer)
        {
            if (alarm.HasUnsignedSample)
                return xfer.DataRawToReal((int)alarm.UnsignedSample);
            if (alarm.HasFloatSample)
            {
                var alarmFloat = new float[] { alarm.FloatSample };
                return xfer.DataRawToReal(0, alarmFloat);
            }
            return alarm.HasSignedSample ? xfer.DataRawToReal(alarm.SignedSample) : 0d;
        }

        /// <summary>
        /// Copies identity, status, label and enable flag from the record. The measurement type
        /// comes from the sensor extension, or is BATT_MEASUREMENT for a record without that
        /// extension whose model contains battery in any letter case. Analog units, mode and
        /// maximum are filled only for analog sensors with analog settings and stay null otherwise.
        /// </summary>
        private RxSensorInfoModel CreateSensorInfoFromConfigRecord(ConfigRecord configRecord)
        {
            var rxSensorInfoModel = new RxSensorInfoModel
            {
                UId = configRecord.Uid,
                ModelNumber = configRecord.Info.ModelNumber.Trim(),
                SerialNumber = configRecord.Info.SerialNumber.Trim(),
                Status = configRecord.Status,
                Label = configRecord.HoboInfo?.Label ?? "",
                Enabled = configRecord.Settings.Enabled,
                SensorType = configRecord.Info.HasExtension(HoboTalk.SensorInfo.Extensions.Sensor) ? configRecord.Info.GetExtension(HoboTalk.SensorInfo.Extensions.Sensor).Type : null,
                MeasurementType = null
            };

            if (configRecord.Info.HasExtension(HoboTalk.SensorInfo.Extensions.Sensor))
            {
                if (configRecord.Info.GetExtension(HoboTalk.SensorInfo.Extensions.Sensor).HasMeasurementType)
                    rxSensorInfoModel.MeasurementType = (LorraVex.Models.RxOffloader.SensorDtoMeasurementType)configRecord.Info.GetExtension(HoboTalk.SensorInfo.Extensions.Sensor).MeasurementType;
            }
            else
            {
                if (configRecord.Info.ModelNumber.Contains("BATTERY", StringComparison.OrdinalIgnoreCase))
                    rxSensorInfoModel.MeasurementType = LorraVex.Models.RxOffloader.SensorDtoMeasurementType.BATT_MEASUREMENT;
            }

            rxSensorInfoModel.AnalogMeasurementUnits = null;
            rxSensorInfoModel.AnalogSensorMode = null;
            rxSensorInfoModel.AnalogSensorMaxValue = null;
            if (rxSensorInfoModel.SensorType == HoboTalk.SensorType.AnalogSensor && configRecord.Settings.HasExtension(HoboTalk.SensorSettings.Extensions.Sensor))
            {
                var sensorSettings = configRecord.Settings.GetExtension(HoboTalk.SensorSettings.Extensions.Sensor);
                if (sensorSettings.HasExtension(HoboTalk.AnalogSensorSettings.Extensions.Analog))
                {
                    var analogSettings = sensorSettings.GetExtension(HoboTalk.AnalogSensorSettings.Extensions.Analog);
                    rxSensorInfoModel.AnalogMeasurementUnits = (LorraVex.Models.RxOffloader.SensorDtoAnalogMeasurementUnits)analogSettings.MaxValueUnits;
                    rxSensorInfoModel.AnalogSensorMode = (LorraVex.Models.RxOffloader.SensorDtoAnalogSensorMode)analogSettings.SensorMode;
                    rxSensorInfoModel.AnalogSensorMaxValue = analogSettings.MaxValue;
                }
            }

            return rxSensorInfoModel;
        }

        /// <summary>
        /// Lets RxTransferFunctionUtility fill the transfer function and measurement data, then
        /// builds a Channel whose ChannelId and Order are the uid; Ordinal is set only when the uid
        /// fits in a byte. The key Model (Serial) is stored in uidIdentifyDict, so later lookups
        /// for this uid match by that key.
        /// </summary>
        private ParsedChannel FillXferAndChannelFromSensorInfo(RxSensorInfoModel sensor)
        {
            RxTransferFunctionUtility.FillSensorXferAndMeasurementData(sensor);
            var ch = new Channel();
            ch.DependentOn = Array.Empty<int>();

            ch.Xfer = sensor.Xfer;
            var sensorType = sensor.MeasurementType.HasValue ? GetSensorTypeFromMeasurementType(sensor.MeasurementType.Value) : SensorType.Unknown;
            // The first SensorSpec for the mapped sensor type is used; when none exists, a new
            // Unknown spec with the model as product code is created.
            ch.SensorSpec = SensorSpec.SensorSpecs.FirstOrDefault(s => s.SensorType == sensorType) ?? new SensorSpec { ProductCode = sensor.ModelNumber, SensorType = SensorType.Unknown };
            ((SensorSpec)ch.SensorSpec).ProductCode = sensor.ModelNumber;
            ch.ChannelSpec = ChannelSpec.ChannelSpec3;
            // Channel name: the label, or the measurement type string when the label is blank,
            // followed by product code or name and serial. Example: label Probe 1 gives Probe 1
            // (ABC : 123).
            ch.ChannelName = $"{(string.IsNullOrWhiteSpace(sensor.Label) ? sensor.MeasurementTypeString : sensor.Label)} ({(!sensor.AnalogSensorMode.HasValue ? sensor.ProductCode : sensor.Name)} : {sensor.SerialNumber})";
            ch.Order = ch.ChannelId = (int)sensor.UId;
            if (sensor.UId <= byte.MaxValue)
            {
                ch.Ordinal = (byte)sensor.UId;
            }

            var parsedChannelToken = new ParsedChannel(ch)
            {
                DataCatagory = ChannelDataCategory.Normal,
                DataOrdinal = (int)sensor.UId,
                IsDerived = false,
                ChannelName = ch.ChannelName,
                SensorModelAndSerial = $"{sensor.ModelNumber} ({sensor.SerialNumber})",
                ReadingType = ""
            };
            uidIdentifyDict[sensor.UId] = parsedChannelToken.SensorModelAndSerial;
            parsedChannelToken.SetChannelUnits(sensor.DataUnits);
            return parsedChannelToken;
        }

        /// <summary>
        /// Reorders channels so that stat-type channels (Min/Max/Avg/Std Dev) directly follow their parent
        /// measurement channel (same SensorModelAndSerial, DataCatagory == Normal, empty ReadingType).
        /// Stat channels whose parent is not in the list are appended at the end.
        /// </summary>
        private List<IParsedChannel> OrderStatChannelsBesideParents(List<IParsedChannel> channels)
        {
            var statOrder = new Dictionary<string, int>
            {
                ["Min"] = 0,
                ["Max"] = 1,
                ["Avg"] = 2,
                ["Std Dev"] = 3
            };

            // A stat channel is a non-event channel with a non-Normal category and one of the four
            // stat reading types.
            bool IsOrdered(IParsedChannel c)
                => c.SensorType != SensorType.Event
                   && c.DataCatagory != ChannelDataCategory.Normal
                   && statOrder.ContainsKey(c.ReadingType);

            // Group stat channels by SensorModelAndSerial, ordered Min, Max, Avg, Std Dev.
            var statsByParent = channels
                .Where(IsOrdered)
                .GroupBy(c => c.SensorModelAndSerial)
                .ToDictionary(
                    g => g.Key,
                    g => g.OrderBy(c => statOrder[c.ReadingType]).ToList());

            if (statsByParent.Count == 0)
            {
                return channels;
            }

            // Example: A, B, A Max, A Min and an orphan C Avg become A, A Min, A Max, B, C Avg.
            var result = new List<IParsedChannel>(channels.Count);
            var emittedStats = new HashSet<IParsedChannel>();

            foreach (var ch in channels)
            {
                if (IsOrdered(ch)) continue; // will be inserted right after its parent

                result.Add(ch);
                // emittedStats also collects non-stat channels, so the tail loop adds only stat
                // channels that were never emitted.
                emittedStats.Add(ch);

                // When emitting a parent, also emit any of its stat siblings contiguously.
                if (ch.DataCatagory == ChannelDataCategory.Normal && string.IsNullOrEmpty(ch.ReadingType)
                    && statsByParent.TryGetValue(ch.SensorModelAndSerial, out var siblings))
                {
                    foreach (var stat in siblings)
                    {
                        result.Add(stat);
                        emittedStats.Add(stat);
                    }
                }
            }

            // Tail-emit any stat channels that didn't have a parent in the list (orphans).
            foreach (var ch in channels)
            {
                if (!emittedStats.Contains(ch)) result.Add(ch);
            }

            return result;
        }

        /// <summary>
        /// Adds a derived dew point channel for each sensor whose base channels include both
        /// temperature and humidity, when RxTransferFunctionUtility provides a dew point transfer
        /// function for its product code. Each dew point reading pairs a temperature and a humidity
        /// reading with exactly the same time; times present in only one channel are skipped. The
        /// new channel goes right after the humidity channel and only if it has readings.
        /// </summary>
        private void AddDerivedDewPointChannels(List<IParsedChannel> parsedChannels)
        {
            // Only plain measurement channels are candidates; keys containing an underscore, such
            // as scaled-series and alarm event channels, are excluded.
            var sensorGroups = parsedChannels
                .Where(c => c.DataCatagory == ChannelDataCategory.Normal
                         && string.IsNullOrEmpty(c.ReadingType)
                         && c.AssociatedChannel is Channel
                         && !string.IsNullOrEmpty(c.SensorModelAndSerial)
                         && !c.SensorModelAndSerial.Contains('_'))
                .ToList();

            if (sensorGroups.Count == 0)
                return;

            // Grouping strips a numeric dash suffix from the serial, so ABC (123-1) and ABC
            // (123-2) form one group.
            var groupedByModelSerial = sensorGroups
                .GroupBy(c => ParseModelAndBaseSerial(c.SensorModelAndSerial));

            // Use a stable fallback for DataOrdinal that mirrors the existing convention
            // (DataOrdinal is essentially (int)Channel.Ordinal). Tracked locally so the
            // list isn't re-scanned and mutated concurrently with the loop below.
            int nextSyntheticOrdinal = parsedChannels.Max(c => c.DataOrdinal) + 1;

            foreach (var group in groupedByModelSerial)
            {
                var tempHumidity = group.FirstOrDefault(c => c.SensorType == SensorType.Temperature);
                var rhHumidity = group.FirstOrDefault(c => c.SensorType == SensorType.Humidity);

                if (tempHumidity == null || rhHumidity == null)
                    continue;

                var (modelNumber, baseSerial) = group.Key;
                var productCode = RxTransferFunctionUtility.GetProductCode(modelNumber);

                IXfer dewPointXfer;
                string dewPointUnit;
                int dewOffset;

                if (!RxTransferFunctionUtility.TryGetDewPointXfer(productCode, out dewPointXfer, out dewPointUnit, out dewOffset))
                    continue;

                // Example: base serial 123 with offset 2 gives the key ABC (123-2); with offset 0
                // it is ABC (123). An existing channel with that key suppresses the derived one.
                var statsSuffix = dewOffset > 0 ? $"{baseSerial}-{dewOffset}" : baseSerial;
                var dewModelSerial = modelNumber + " (" + statsSuffix + ")";

                if (parsedChannels.Any(c => c.SensorModelAndSerial == dewModelSerial))
                    continue;

                // The clone keeps the temperature channel's settings but takes the dew point
                // transfer function, the DewPoint sensor spec when one exists, a new synthetic id
                // and the humidity channel's Order.
                var tempConfigChannel = (Channel)((Channel)tempHumidity.AssociatedChannel).Clone();
                tempConfigChannel.Xfer = dewPointXfer;
                tempConfigChannel.SensorSpec =
                    SensorSpec.SensorSpecs.FirstOrDefault(s => s.SensorType == SensorType.DewPoint)
                    ?? tempConfigChannel.SensorSpec;
                var newOrdinal = nextSyntheticOrdinal++;
                tempConfigChannel.ChannelId = newOrdinal;
                tempConfigChannel.Order = ((Channel)rhHumidity.AssociatedChannel).Order;
                // Ordinal is a byte, so it is only set for ids below 255.
                if (newOrdinal < 255)
                    tempConfigChannel.Ordinal = (byte)newOrdinal;
                tempConfigChannel.ChannelName = $"Dew Point ({productCode} : {statsSuffix})";

                var dewParsedChannel = new ParsedChannel(tempConfigChannel)
                {
                    DataCatagory = ChannelDataCategory.Normal,
                    DataOrdinal = newOrdinal,
                    IsDerived = true,
                    ChannelName = tempConfigChannel.ChannelName,
                    SensorModelAndSerial = dewModelSerial,
                    ReadingType = ""
                };
                dewParsedChannel.SetChannelUnits(dewPointUnit);

                // A repeated humidity time overwrites the earlier value in the lookup.
                var rhLookup = new Dictionary<DateTime, double>(rhHumidity.Readings.Count);
                foreach (var r in rhHumidity.Readings)
                {
                    rhLookup[r.Time] = r.Value;
                }

                foreach (var tempReading in tempHumidity.Readings)
                {
                    if (!rhLookup.TryGetValue(tempReading.Time, out var rhValue))
                        continue;
                    try
                    {
                        // The transfer function receives temperature and humidity as its two
                        // values; a failing pair is logged and skipped.
                        var dewPoint = dewPointXfer.DataRawToReal(0, tempReading.Value, rhValue);
                        dewParsedChannel.Readings.Add(new DataReading(tempReading.Time, dewPoint, false));
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"Error computing dew point for {dewModelSerial}: {ex}");
                    }
                }

                if (dewParsedChannel.Readings.Count > 0)
                {
                    var insertIndex = parsedChannels.IndexOf(rhHumidity) + 1;
                    parsedChannels.Insert(insertIndex, dewParsedChannel);
                }
            }
        }


        /// <summary>
        /// Splits Model (Serial) at the last parentheses and drops a trailing dash-and-digits part
        /// of the serial. Example: ABC (123-4) gives ABC and 123; ABC (12-X) keeps 12-X; a string
        /// without parentheses is returned whole as the model with an empty serial.
        /// </summary>
        private static (string modelNumber, string baseSerial) ParseModelAndBaseSerial(string sensorModelAndSerial)
        {
            var modelNumber = sensorModelAndSerial;
            var stats = string.Empty;

            int openIdx = sensorModelAndSerial.LastIndexOf('(');
            int closeIdx = sensorModelAndSerial.LastIndexOf(')');
            if (openIdx >= 0 && closeIdx > openIdx)
            {
                modelNumber = sensorModelAndSerial.Substring(0, openIdx).Trim();
                stats = sensorModelAndSerial.Substring(openIdx + 1, closeIdx - openIdx - 1).Trim();
            }

            var baseSerial = stats;
            int dashIdx = stats.LastIndexOf('-');
            // The dash must be neither first nor last, so -4 and 123- are kept unchanged.
            if (dashIdx > 0 && dashIdx < stats.Length - 1)
            {
                var suffix = stats.Substring(dashIdx + 1);
                if (suffix.All(char.IsDigit))
                {
                    baseSerial = stats.Substring(0, dashIdx);
                }
            }

            return (modelNumber, baseSerial);
        }

        /// <summary>
        /// Maps the RX measurement type to the app's SensorType; wind speed and gust speed both map
        /// to AirVelocity, and rain, wetness and unlisted types map to Unknown.
        /// </summary>
        private SensorType GetSensorTypeFromMeasurementType(LorraVex.Models.RxOffloader.SensorDtoMeasurementType value)
        {
            switch (value)
            {
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.TEMP_MEASUREMENT:
                    return SensorType.Temperature;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.RH_MEASUREMENT:
                    return SensorType.Humidity;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.LIGHT_INTENSITY_MEASUREMENT:
                    return SensorType.Light;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.CURRENT_MEASUREMENT:
                    return SensorType.ACCurrent;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.VOLTAGE_MEASUREMENT:
                    return SensorType.Voltage;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.BATT_MEASUREMENT:
                    return SensorType.Battery;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.PRESSURE_MEASUREMENT:
                    return SensorType.Pressure;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.CO2_MEASUREMENT:
                    return SensorType.CO2;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.WIND_SPEED_MEASUREMENT:
                    return SensorType.AirVelocity;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.WIND_DIR_MEASUREMENT:
                    return SensorType.TiltDirection;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.GUST_SPEED_MEASUREMENT:
                    return SensorType.AirVelocity;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.SOLAR_RAD_MEASUREMENT:
                    return SensorType.SolarRadiation;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.RAIN_MEASUREMENT:
                    return SensorType.Unknown;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.PAR_MEASUREMENT:
                    return SensorType.PhotosyntheticallyActiveRadiation;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.WATER_CONT_MEASUREMENT:
                    return SensorType.VolumetricWaterContent;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.WETNESS_MEASUREMENT:
                    return SensorType.Unknown;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.COUNTS_MEASUREMENT:
                    return SensorType.Count;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.WATER_COLUMN_MEASUREMENT:
                    return SensorType.WaterDepth;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.POWER_MEASUREMENT:
                    return SensorType.Power;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.GAUGE_PRESSURE_MEASUREMENT:
                    return SensorType.GaugePressure;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.COMPRESSED_AIR_FLOW_MEASUREMENT:
                    return SensorType.CompressedAirflow;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.DIFF_PRESS_MEASUREMENT:
                    return SensorType.DifferentialPressure;
                case LorraVex.Models.RxOffloader.SensorDtoMeasurementType.VOC_MEASUREMENT:
                    return SensorType.VolatileOgranicCompound;
                default:
                    return SensorType.Unknown;

            }
        }

        /// <summary>
        /// Names the module from resource strings by module type, falling back to the generic
        /// Module text formatted with the type, or with nothing when the record has no module
        /// extension. The logging interval is the module's own interval in seconds, or 0 when it
        /// uses parent settings or has none.
        /// </summary>
        private RxDeploymentModuleInfo BuildModuleInfo(ConfigRecord cfg)
        {
            var moduleName = string.Format(GetResourceString("Module"), "").Trim();
            if (cfg.Info.HasExtension(HoboTalk.ModuleInfo.Extensions.Module))
            {
                var mi = cfg.Info.GetExtension(HoboTalk.ModuleInfo.Extensions.Module);
                moduleName = mi.Type switch
                {
                    ModuleType.Obus => GetResourceString("ObusModule"),
                    ModuleType.Wireless => GetResourceString("WirelessModule"),
                    ModuleType.WirelessNode => GetResourceString("RepeaterModule"),
                    ModuleType.Relay => GetResourceString("RelayModule"),
                    ModuleType.Modbus => GetResourceString("ModbusModule"),
                    ModuleType.Analog => GetResourceString("AnalogModule"),
                    ModuleType.Sdi12 => GetResourceString("SDI-12Module"),
                    _ => string.Format(GetResourceString("Module"), mi.Type)
                };
            }

            var parentUid = cfg.HasParentUID ? (uint)cfg.ParentUID : 0u;
            double loggingIntervalSeconds = 0;
            if (cfg.Settings?.Log != null && !cfg.Settings.Log.UseParentSettings)
            {
                if (cfg.Settings.Log.LoggingInterval?.HasInterval_ ?? false)
                {
                    loggingIntervalSeconds = IntervalToSeconds(cfg.Settings.Log.LoggingInterval);
                }
            }

            return new RxDeploymentModuleInfo
            {
                Uid = cfg.Uid,
                ModuleName = moduleName,
                ModelNumber = cfg.Info.ModelNumber?.Trim() ?? string.Empty,
                SerialNumber = cfg.Info.SerialNumber?.Trim() ?? string.Empty,
                ParentModuleUid = parentUid,
                LoggingIntervalSeconds = loggingIntervalSeconds
            };
        }

        /// <summary>
        /// Returns the parent uid only when the parent is present in allConfigs and is a Module; a
        /// sensor with no parent, or an unknown or non-module parent, gets 0.
        /// </summary>
        private static uint GetSensorParentModuleUid(ConfigRecord sensorCfg, IEnumerable<ConfigRecord> allConfigs)
        {
            if (!sensorCfg.HasParentUID || sensorCfg.ParentUID == 0)
            {
                return 0;
            }
            var parent = allConfigs.FirstOrDefault(c => c.Uid == sensorCfg.ParentUID);
            if (parent != null && parent.Info.ComponentType == ComponentType.Module)
            {
                return sensorCfg.ParentUID;
            }
            return 0;
        }

        /// <summary>
        /// 0 means the sensor inherits its interval or has none set.
        /// </summary>
        private static double GetSensorOwnLoggingInterval(ConfigRecord sensorCfg)
        {
            if (sensorCfg.Settings?.Log == null || sensorCfg.Settings.Log.UseParentSettings)
                return 0;
            return sensorCfg.Settings.Log.LoggingInterval?.HasInterval_ == true
                ? IntervalToSeconds(sensorCfg.Settings.Log.LoggingInterval)
                : 0;
        }

        /// <summary>
        /// Keeps the first snapshot and then each one that differs from the last kept snapshot, not
        /// just from its neighbour. Example: A, A2, B where A2 matches A gives A, B. A list of 0 or
        /// 1 entries is returned as it is.
        /// </summary>
        private static List<RxDeploymentSnapshot> DeduplicateSnapshots(List<RxDeploymentSnapshot> snapshots)
        {
            if (snapshots.Count <= 1)
            {
                return snapshots;
            }

            var result = new List<RxDeploymentSnapshot> { snapshots[0] };

            for (int i = 1; i < snapshots.Count; i++)
            {
                var prev = result[^1];
                var curr = snapshots[i];

                if (IsMeaningfullyDifferent(prev, curr))
                {
                    result.Add(curr);
                }
            }

            return result;
        }

        /// <summary>
        /// Compares everything but Timestamp: device name (ordinal), time zone offset, logging
        /// interval within half a second, the set of module uids, the set of sensor model and
        /// serial pairs, and each sensor's formatted alarm bounds. The scalar fields are checked
        /// before any list is sorted.
        /// </summary>
        private static bool IsMeaningfullyDifferent(RxDeploymentSnapshot a, RxDeploymentSnapshot b)
        {
            if (!string.Equals(a.DeviceName, b.DeviceName, StringComparison.Ordinal))
            {
                return true;
            }
            if (a.TimezoneOffsetSeconds != b.TimezoneOffsetSeconds)
            {
                return true;
            }
            if (Math.Abs(a.LoggingIntervalSeconds - b.LoggingIntervalSeconds) > 0.5)
            {
                return true;
            }
            if (a.Modules.Count != b.Modules.Count)
            {
                return true;
            }

            var aModuleUids = a.Modules.Select(m => m.Uid).OrderBy(x => x).ToList();
            var bModuleUids = b.Modules.Select(m => m.Uid).OrderBy(x => x).ToList();
            if (!aModuleUids.SequenceEqual(bModuleUids))
            {
                return true;
            }

            if (a.Sensors.Count != b.Sensors.Count)
            {
                return true;
            }

            var aModelSerials = a.Sensors
                .Select(s => s.ModelNumber + "|" + s.SerialNumber)
                .OrderBy(x => x).ToList();
            var bModelSerials = b.Sensors
                .Select(s => s.ModelNumber + "|" + s.SerialNumber)
                .OrderBy(x => x).ToList();
            if (!aModelSerials.SequenceEqual(bModelSerials))
            {
                return true;
            }

            // ToDictionary throws when two sensors in a share model and serial.
            var aAlarms = a.Sensors.ToDictionary(
                s => s.ModelNumber + "|" + s.SerialNumber,
                s => (s.LowAlarmFormatted, s.HighAlarmFormatted));
            foreach (var sensor in b.Sensors)
            {
                var key = sensor.ModelNumber + "|" + sensor.SerialNumber;
                if (!aAlarms.TryGetValue(key, out var prevAlarms))
                {
                    return true;
                }
                if (prevAlarms.LowAlarmFormatted != sensor.LowAlarmFormatted)
                {
                    return true;
                }
                if (prevAlarms.HighAlarmFormatted != sensor.HighAlarmFormatted)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Both overloads need htCmd, which the constructor and ParseData create.
        /// </summary>
        private MessageBlock ByteToProtoBuff(byte[] data) => htCmd.ByteToProtoBuff(data);
        private MessageBlock ByteToProtoBuff(ReadOnlySpan<byte> data) => htCmd.ByteToProtoBuff(data);


        /// <summary>
        /// Fills the formatted low and high alarm bounds of a snapshot sensor from the block's
        /// alarm configs for its uid, using the first non-event channel with that DataOrdinal for
        /// conversion and units. A later config for the same bound overwrites an earlier one.
        /// Example: a low bound of 2.5 with units V becomes 2.50 V. Any failure is logged as a
        /// warning and leaves what was filled so far.
        /// </summary>
        private void TryFillAlarmInfo(RxDeploymentSensorInfo info,
                                      uint sensorUid,
                                      HoboTalk.MessageBlock block,
                                      List<IParsedChannel> parsedChannels)
        {
            try
            {
                var channel = parsedChannels.FirstOrDefault(c => c.DataOrdinal == sensorUid && c.SensorType != SensorType.Event);
                if (channel?.AssociatedChannel?.Xfer == null)
                {
                    return;
                }

                var xfer = channel.AssociatedChannel.Xfer;
                string channelUnitsString = string.Empty;
                try
                {
                    // Preferred source: the channel's SI unit.
                    channelUnitsString = channel.AssociatedChannel.Unit?.SIUnit?.Trim();
                }
                catch
                {
                    // Fall back to the parsed channel's units.
                    channelUnitsString = ((ParsedChannel)channel).GetChannelUnits();
                }

                // Repeated AlarmIDs count once, and component, battery, memory and voltage alarm
                // types are excluded, matching ParseConfigAndEvents.
                var configAlarms = block.AlarmConfig.DistinctBy(x => x.AlarmID).Where(a => a.ComponentUID == sensorUid &&
                                                                                  !a.AlarmType.IsEqualsToAny(AlarmType.NoAlarmType, AlarmType.ComponentMissingAlarm,
                                                                                        AlarmType.ComponentErrorAlarm, AlarmType.ComponentBatteryLowAlarm,
                                                                                        AlarmType.DeviceLowMemoryAlarm, AlarmType.LowBusVoltageAlarm,
                                                                                        AlarmType.LowExcitationVoltageAlarm, AlarmType.ComponentTableFull));

                foreach (var alarmCfg in configAlarms)
                {
                    // LowMeasurementAlarm uses LowerMeasurementBound; HighMeasurementAlarm uses UpperMeasurementBound
                    if (alarmCfg.AlarmType == AlarmType.LowMeasurementAlarm || alarmCfg.AlarmType == AlarmType.OutsideBoundsAlarm || alarmCfg.AlarmType == AlarmType.InsideBoundsAlarm)
                    {
                        var low = GetMeasurementValue(alarmCfg.LowerMeasurementBound, xfer);
                        info.LowAlarmFormatted = $"{low:F2} {channelUnitsString}";
                    }
                    if (alarmCfg.AlarmType == AlarmType.HighMeasurementAlarm || alarmCfg.AlarmType == AlarmType.OutsideBoundsAlarm || alarmCfg.AlarmType == AlarmType.InsideBoundsAlarm)
                    {
                        var high = GetMeasurementValue(alarmCfg.UpperMeasurementBound, xfer);
                        info.HighAlarmFormatted = $"{high:F2} {channelUnitsString}";
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Warning($"TryFillAlarmInfo: could not read alarm for sensor uid {sensorUid}. {ex}");
            }
        }

        /// <summary>
        /// Prefers the first non-device module that sets its own logging interval, otherwise the
        /// device record with uid 0; returns seconds, or 0 when neither has an interval or reading
        /// fails. Example: an interval of 5 minutes gives 300.
        /// </summary>
        private static double GetLoggingIntervalSecondsFromBlock(MessageBlock block)
        {
            try
            {
                // Prefer a module config's LoggingInterval when the module has its
                // own setting (not inheriting from parent/device); otherwise use
                // the device's interval.
                ConfigRecord? moduleCfg = block.Config.FirstOrDefault(c =>
                    c.Uid != 0 &&
                    c.Info.ComponentType == HoboTalk.ComponentType.Module &&
                    c.Settings?.Log != null &&
                    !c.Settings.Log.UseParentSettings &&
                    c.Settings.Log.LoggingInterval != null &&
                    c.Settings.Log.LoggingInterval.HasInterval_);

                ConfigRecord? hit = moduleCfg ?? block.Config.FirstOrDefault(c =>
                    c.Uid == 0 && c.Info.ComponentType == HoboTalk.ComponentType.Device);

                if (hit?.Settings?.Log?.LoggingInterval == null)
                    return 0;

                var iv = hit.Settings.Log.LoggingInterval;
                return IntervalToSeconds(iv);
            }
            catch
            {
                return 0;
            }
        }

        // Converts an interval to seconds; unknown units are treated as seconds.
        private static double IntervalToSeconds(HoboTalk.Interval iv)
        {
            var multiplier = iv.IntervalUnits switch
            {
                HoboTalk.TimeUnits.Milliseconds => 0.001,
                HoboTalk.TimeUnits.Microseconds => 1e-6,
                HoboTalk.TimeUnits.Seconds => 1,
                HoboTalk.TimeUnits.Minutes => 60,
                HoboTalk.TimeUnits.Hours => 3600,
                HoboTalk.TimeUnits.Days => 86400,
                _ => 1
            };

            // Example: 250 milliseconds gives 0.25 seconds.
            return iv.Interval_ * multiplier;
        }

        /// <summary>
        /// Trimmed deployment name of the device record with uid 0; empty when missing or
        /// unreadable.
        /// </summary>
        private static string GetDeviceNameFromBlock(MessageBlock block)
        {
            try
            {
                var hit = block.Config.FirstOrDefault(c =>
                    c.Uid == 0 && c.Info.ComponentType == HoboTalk.ComponentType.Device);
                return hit?.HoboInfo?.DeploymentName?.Trim() ?? string.Empty;
            }
            catch { return string.Empty; }
        }

        /// <summary>
        /// Raw time zone offset in seconds from the device record, unlike the first snapshot, which
        /// uses the matched zone's base offset; 0 when missing or unreadable.
        /// </summary>
        private static int GetTimezoneOffsetFromBlock(MessageBlock block)
        {
            try
            {
                var hit = block.Config.FirstOrDefault(c =>
                    c.Uid == 0 && c.Info.ComponentType == HoboTalk.ComponentType.Device);
                return hit?.HoboInfo?.TimeZoneOffset ?? 0;
            }
            catch { return 0; }
        }
    }
}
