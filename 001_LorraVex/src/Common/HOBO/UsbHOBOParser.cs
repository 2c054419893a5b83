/*
 * Parses a complete USB HOBO logger file into device properties and time-stamped channel readings,
 * and supplies the hooks the base HOBOParser calls for USB U-series, UX90 and UX120 families.
 * ParseData reads the header into hoboDevice, sets the family flags from the model number, builds
 * the parsed channel list, then walks the bit-packed data. At each position it handles either an
 * event record or a data sample. UX90 state and event codes write straight into the State and
 * Event series. Each data sample is read channel by channel in ordinal order, converted through
 * the channel's Xfer, appended to the series and reported through _dataPointAdded. The family
 * flags, the state-channel counter and the running event total are fields, so they are reset at
 * the start of every ParseData call before any hook reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LorraVex.HOBO;
using LorraVex.Sensors;
using LorraVex.Common.Sensors;
using LorraVex.Abstractions.Sensors;
using LorraVex.Utilities;

namespace LorraVex.Common.HOBO;

/// <summary>
/// Every field below is reset or reassigned inside ParseData, so one instance can parse several
/// files one after another, but only one at a time.
/// </summary>
public class UsbHOBOParser : HOBOParser
{
    #region member field
    /// <summary>
    /// Counts the UX90 State channels met while parsed channels are built on light-and-occupancy
    /// loggers. Only when it reaches exactly 2 are the four combined light/occupancy series
    /// created, and the event handlers in ParseData test for the same value of 2 before filling
    /// them.
    /// </summary>
    private int uX90ChannelForStateCount;
    /// <summary>
    /// Number of extra bits a U-series event flag needs after it. IsEvent and the synthesized
    /// end-of-file check both add it to the current bit position before comparing with the file
    /// length.
    /// </summary>
    private int iShiftForEventFlag = 4;
    /// <summary>
    /// Set in ParseData from the header model number (0 when the model is missing), before the
    /// channels are built and before any hook that reads it.
    /// </summary>
    private bool IsUSeriesLogger;
    private bool IsUX90Logger;
    private bool IsUX120Logger;
    private bool isLightAndOccupancy;
    /// <summary>
    /// Running total for a UX90 Event channel: event code 9 adds the channel's EventValue and code
    /// 8 subtracts it. With EventValue 1, codes 9, 9, 8 record 1, 2, 1. It is reset to 0 at the
    /// start of each parse.
    /// </summary>
    private float _lastUXEventValue;
    /// <summary>
    /// Set true at the top of every loop pass. ShouldProcessSafeShutdown clears it, and when it is
    /// false after ProcessEvents the loop moves to its next pass without testing ProcessEvents'
    /// result or calling UpdateParsingPositionAndProgress.
    /// </summary>
    private bool shouldProcessEvent;
    #endregion

    /// <summary>
    /// Constructs a USB Hobo Parser primarily to parse the device header data, and load the Measurements data
    /// </summary>
    public UsbHOBOParser() : base(null)
    {
        // The base is given no tag parser, so the USB header tag parser is installed here before
        // any header parsing.
        HeaderTagParser = new USBHOBOHeaderTag();
    }

    protected override bool IsHostCalibrationEventMatched(HOBOEvent currentEvent)
    {
        // UX90 loggers never match the host calibration event. Other loggers match on sub-code 33,
        // whatever the event code.
        return !IsUX90Logger && currentEvent.GetSubCode() == 33u;
    }

    protected override string ApplyChannelSpecificLabel(IChannel channel, string channelName)
    {
        // UX90 labels get the channel's own label appended after a single space. A channel named
        // "Ch1" with label "X" becomes "Ch1 X".
        if (channel is UX90Channel)
        {
            var usbTimerTypeDurationChannel = channel as UX90Channel;
            return channelName + " " + usbTimerTypeDurationChannel.ChannelLabel;
        }
        return channelName;
    }

    protected override void ProcessShuttleInfo()
    {
        // The shuttle tag's second byte selects the branch. The scheduled branch reads up to
        // offset 12, so the tag needs at least 13 data bytes there.
        var timestampBytes = HOBOHeaderTag.FindTagInList("TAG_SHUTTLE_INFO", TagList).GetAllDataBytes();

        if (timestampBytes[1] > 0)
        {
            // HOBOware started the logger at the scheduled time
            var hwsTime = UtilityMethods.ConvertBytesToInt32(timestampBytes, 4);
            // The time zone comes from the tag numbered 0x8814 when present; otherwise the local
            // machine's zone id is used.
            var timezone = TagList.FirstOrDefault(x => x.GetTagNumber() == 0x8814)?.GetBytesAsString() ?? TimeZoneInfo.Local.Id;
            // Configuration and start time are the same instant in both branches.
            ConfigurationTime = StartTime = UtilityMethods.ConvertHWSTimeToCalendar(hwsTime, timezone);
            // Offsets in the shuttle bytes: start time as a 32-bit value at 4, start delay as 3
            // bytes at 8, and logging interval as a 16-bit value at 11.
            LoggingInterval = UtilityMethods.ConvertBytesToUInt16(timestampBytes, 11);
            HeaderStartDelay = UtilityMethods.ConvertToInteger(timestampBytes, 8, length: 3);
        }
        else
        {
            // Logger was started manually, so user started time is considered as expected start
            // NOTE: when set to very small delays HWM events can also end up in the file
            ConfigurationTime = StartTime = HOBOHeaderTag.FindTagInList("TAG_START_TIME", TagList).GetBytesAsDateTime();
            // Manual start: interval and delay come from their own header tags rather than from
            // the shuttle bytes.
            LoggingInterval = HOBOHeaderTag.FindTagInList("TAG_INTERVAL", TagList).GetBytesAsUnsignedInt32();
            HeaderStartDelay = (int)HOBOHeaderTag.FindTagInList("TAG_DELAY", TagList).GetBytesAsUnsignedInt32();
        } // end else manual start
    }

    protected override bool IsShuttleLogger()
    {
        // Shuttle handling applies only when the product id, narrowed to short, belongs to the
        // U-series.
        return UtilityMethods.IsUSeriesLogger((short)LoggerPID);
    }

    /// <summary>
    /// Adds the series that exist only for USB logger channel types, and advances the caller's
    /// ordinal counter by the number of data ordinals used, so later channels continue after them.
    /// </summary>
    protected override void ProcessConnectionSpecificChannels(List<IParsedChannel> parsedChannels, List<IChannel> channels, IChannel channel, ref int dataChannelOrdinal)
    {
        if (channel is UX120Channel)
        {
            var puleChannel = channel as UX120Channel;
            // UX120 statistics are added only when the bitmask is non-zero and the channel is
            // logging.
            if (puleChannel.Statistics > 0 && puleChannel.IsLoggingEnabled)
            {
                // Bit 0 adds Max, bit 1 Min and bit 2 Avg, always in that order, each taking the
                // next ordinal. With Statistics = 5 and counter d, Max gets d and Avg gets d+1,
                // and the counter ends at d+2.
                if ((puleChannel.Statistics & 1) > 0)
                {
                    // Add the Max caculated channel
                    parsedChannels.Add(ConstructParsedChannel(channel, "Max", dataChannelOrdinal++, ChannelDataCategory.Max));
                }
                if ((puleChannel.Statistics & 2) > 0)
                {
                    // Add the Min caculated channel
                    parsedChannels.Add(ConstructParsedChannel(channel, "Min", dataChannelOrdinal++, ChannelDataCategory.Min));
                }
                if ((puleChannel.Statistics & 4) > 0)
                {
                    // Add the Avg caculated channel
                    parsedChannels.Add(ConstructParsedChannel(channel, "Avg", dataChannelOrdinal++, ChannelDataCategory.Avg));
                }
            }
        }

        if (channel is UX90Channel)
        {
            var ux90Channel = channel as UX90Channel;
            // A Runtime channel gets three derived series. The counter is passed as d and
            // post-incremented, then reset from the last added DataOrdinal. With d = 4 the series
            // take 4, 5 and 6, and the counter ends at 7.
            if (ux90Channel.UX90ChannelType == UX90ChannelType.Runtime)
            {
                ConstructParsedChannelForRuntime(parsedChannels, channel, "", dataChannelOrdinal++, ChannelDataCategory.Normal);
                // LastOrDefault cannot be null here because the call above always adds three
                // entries.
                dataChannelOrdinal = parsedChannels.LastOrDefault().DataOrdinal + 1;
            }
            else if (isLightAndOccupancy && ux90Channel.UX90ChannelType == UX90ChannelType.State)
            {
                uX90ChannelForStateCount++;
                if (uX90ChannelForStateCount == 2)
                {
                    // The four series use ordinals d..d+3, and the caller's counter then moves
                    // past all of them.
                    ConstructParsedChannelForState(parsedChannels, channel, "", dataChannelOrdinal++, ChannelDataCategory.Normal);
                    dataChannelOrdinal = parsedChannels.LastOrDefault().DataOrdinal + 1;
                }
            }
        }
    }

    /// <summary>
    /// Builds four derived series from two State lines, always in the order on/occupied,
    /// on/unoccupied, off/occupied, off/unoccupied, with consecutive DataOrdinals starting at
    /// dataChannelOrdinalNumber. Each series gets its name from a resource string and declares
    /// itself dependent on the source channel's Ordinal. PopulateDerivedChannelReadingsForState
    /// later finds them by DerivedPlotChannelType.
    /// </summary>
    private void ConstructParsedChannelForState(List<IParsedChannel> parsedChannels, IChannel channel, string typeLabel, int dataChannelOrdinalNumber, ChannelDataCategory channelType)
    {
        var unit = channel.Unit != null ? channel.Unit.SIUnit : "";
        var name = (channel as UX90Channel)?.ChannelEventName + channel.ChannelName ?? "";
        var sensorConfigId = channel.ConfiguredSensorId;
        var sensorType = channel.SensorSpec.SensorType;
        // All four series are built from this single clone rather than from the source channel.
        var clonedChannel = (Channel)channel.Clone();

        // An empty name falls back to the name derived from the configured sensor id and sensor
        // type.
        name = string.IsNullOrEmpty(name) ? GetChannelName(sensorConfigId, sensorType) : name;

        // Iterations i = 1 to 4 map one-to-one to the four combinations, and the branches below
        // rely on that count.
        for (int i = 1; i <= 4; i++)
        {
            // Create a parsed channel
            ParsedChannel channelData = new ParsedChannel(clonedChannel);

            // Our data integration requires that multi-channel sensor data has one ordinal number
            channelData.DataOrdinal = dataChannelOrdinalNumber++;

            channelData.BitSize = 0; // each plot channel is a second bit size so we use 0 and let ParsedChannel determine

            if (i == 1)
            {
                channelData.DerivedPlotChannelType = LorraVex.Common.Enums.DerivedPlotChannelType.LightsOnOccupied;
                channelData.ChannelName = GetResourceString(ResourceKey.LightOnAndOccupiedText);
            }
            else if (i == 2)
            {
                channelData.DerivedPlotChannelType = LorraVex.Common.Enums.DerivedPlotChannelType.LightsOnUnoccupied;
                channelData.ChannelName = GetResourceString(ResourceKey.LightOnAndUnoccupiedText);
            }
            else if (i == 3)
            {
                channelData.DerivedPlotChannelType = LorraVex.Common.Enums.DerivedPlotChannelType.LightsOffOccupied;
                channelData.ChannelName = GetResourceString(ResourceKey.LightOffAndOccupiedText);
            }
            else if (i == 4)
            {
                channelData.DerivedPlotChannelType = LorraVex.Common.Enums.DerivedPlotChannelType.LightsOffUnoccupied;
                channelData.ChannelName = GetResourceString(ResourceKey.LightOffAndUnoccupiedText);
            }

            // These settings are the same for all four series: category, reading type, units,
            // derived flag and dependency.
            channelData.DataCatagory = channelType;
            channelData.ReadingType = typeLabel;
            channelData.SetChannelUnits(unit);
            channelData.IsDerived = true;
            ((Channel)channelData.AssociatedChannel).DependentOn = new int[] { channel.Ordinal };
            parsedChannels.Add(channelData);
        }
    }

    /// <summary>
    /// Builds the three derived series of a UX90 Runtime channel: percent open, time closed and
    /// time open, with consecutive DataOrdinals. It also re-tags the source channel's own series as
    /// percent closed, which pairs with the " % closed" name given in
    /// GetChannelSpecificNameAndBitSize.
    /// </summary>
    private void ConstructParsedChannelForRuntime(List<IParsedChannel> parsedChannels, IChannel channel, string typeLabel, int dataChannelOrdinalNumber, ChannelDataCategory channelType)
    {
        var unit = channel.Unit != null ? channel.Unit.SIUnit : "";
        var name = (channel as UX90Channel)?.ChannelEventName + channel.ChannelName ?? "";
        var sensorConfigId = channel.ConfiguredSensorId;
        var sensorType = channel.SensorSpec.SensorType;
        var clonedChannel = (Channel)channel.Clone();

        name = string.IsNullOrEmpty(name) ? GetChannelName(sensorConfigId, sensorType) : name;

        // The source series is found by channel Ordinal. If it has not been added yet, the
        // re-tagging is skipped and only the derived series are created.
        ParsedChannel ch = parsedChannels.FirstOrDefault(x => x.Ordinal == channel.Ordinal) as ParsedChannel;
        if (ch != null)
        {
            ch.DerivedPlotChannelType = LorraVex.Common.Enums.DerivedPlotChannelType.PercentClosed;
        }

        for (int i = 1; i <= 3; i++)
        {
            // Create a parsed channel
            ParsedChannel channelData = new ParsedChannel(clonedChannel);

            // Our data integration requires that multi-channel sensor data has one ordinal number
            channelData.DataOrdinal = dataChannelOrdinalNumber++;

            channelData.BitSize = 0; // each plot channel is a second bit size so we use 0 and let ParsedChannel determine

            if (i == 1)
            {
                channelData.DerivedPlotChannelType = LorraVex.Common.Enums.DerivedPlotChannelType.PercentOpen;
                // Names join the base name, a separator and the open or closed wording. With base
                // name "N" and open name "O", the first series is "N % O".
                channelData.ChannelName = name + " % " + ((UX90Channel)clonedChannel).ChannelOpenName;
            }
            else if (i == 2)
            {
                channelData.DerivedPlotChannelType = LorraVex.Common.Enums.DerivedPlotChannelType.TimeClosed;
                // The word between the name and the closed/open wording comes from the "Time"
                // resource string.
                channelData.ChannelName = $"{name} {GetResourceString("Time")} {((UX90Channel)clonedChannel).ChannelClosedName}";
            }
            else if (i == 3)
            {
                channelData.DerivedPlotChannelType = LorraVex.Common.Enums.DerivedPlotChannelType.TimeOpen;
                channelData.ChannelName = $"{name} {GetResourceString("Time")} {((UX90Channel)clonedChannel).ChannelOpenName}";
            }

            channelData.DataCatagory = channelType;
            channelData.ReadingType = typeLabel;
            channelData.SetChannelUnits(unit);
            channelData.IsDerived = true;
            ((Channel)channelData.AssociatedChannel).DependentOn = new int[] { channel.Ordinal };
            parsedChannels.Add(channelData);
        }
    }

    /// <summary>
    /// UX90 channels take their bit size from ChannelBitSize and are named as event name plus
    /// channel name. Runtime channels also get " % " and the closed wording, because their own
    /// series holds the percent-closed values. All other channels use the base naming.
    /// </summary>
    protected override (string, int) GetChannelSpecificNameAndBitSize(IChannel channel, ChannelDataCategory channelType)
    {
        if (channel is UX90Channel)
        {
            var ux90Channel = channel as UX90Channel;
            var bitSize = ux90Channel.ChannelBitSize;
            string name;
            if (ux90Channel.UX90ChannelType == UX90ChannelType.Runtime)
            {
                name = ux90Channel.ChannelEventName + channel.ChannelName + " % " + ((UX90Channel)ux90Channel).ChannelClosedName;
            }
            else
            {
                name = ux90Channel.ChannelEventName + channel.ChannelName;
            }
            return (name, bitSize);
        }

        return base.GetChannelSpecificNameAndBitSize(channel, channelType);
    }

    /// <summary>
    /// Reads EventFlagSize bits at the current bit position and compares them with EventFlag.
    /// </summary>
    protected override bool IsEvent(byte[] data, int currentBitIndex, double totalBits)
    {
        uint tempFlag = GetXBits(EventFlagSize, data, currentBitIndex);

        if (IsUSeriesLogger)
        {
            // On U-series loggers a flag match counts only if the flag plus 4 more bits still lie
            // before the end. With totalBits 1000, EventFlagSize 8 and index 990, 990 + 8 + 4 =
            // 1002, so the match is rejected, and the loop's U-series end-of-file branch can then
            // apply instead.
            return tempFlag == EventFlag && currentBitIndex + EventFlagSize + iShiftForEventFlag < totalBits;
        }

        return tempFlag == EventFlag;
    }

    /// <summary>
    /// line1State is the ordinal-1 State line and line2State the ordinal-2 line, as tracked by the
    /// 6/7 and 8/9 event codes in ParseData. Every derived State series gets 1 when its combination
    /// matches and 0 otherwise. With line1 true and line2 false, only LightsOnUnoccupied gets 1.
    /// </summary>
    private void PopulateDerivedChannelReadingsForState(bool line1State, bool line2State)
    {
        // Takes every derived series whose sensor type is State, not only the four combined ones.
        // Series of other derived types keep the default false from the switch.
        var LightStateDerivedChannels = ParsedChannels.Where(x => x.SensorType == LorraVex.Sensors.SensorType.State && x.IsDerived == true).ToList();
        foreach (var dChannel in LightStateDerivedChannels)
        {
            bool readingToSet = false;
            switch (dChannel.DerivedPlotChannelType)
            {
                case LorraVex.Common.Enums.DerivedPlotChannelType.LightsOnOccupied:
                    readingToSet = line1State && line2State ? true : false;
                    break;
                case LorraVex.Common.Enums.DerivedPlotChannelType.LightsOnUnoccupied:
                    readingToSet = line1State == true && line2State == false ? true : false;
                    break;
                case LorraVex.Common.Enums.DerivedPlotChannelType.LightsOffOccupied:
                    readingToSet = line1State == false && line2State == true ? true : false;
                    break;
                case LorraVex.Common.Enums.DerivedPlotChannelType.LightsOffUnoccupied:
                    readingToSet = line1State == false && line2State == false ? true : false;
                    break;
            }

            // A point already at EventTime is overwritten rather than duplicated, so several
            // events sharing one timestamp leave only the latest combination.
            var readingData = dChannel.Readings.FirstOrDefault(x => x.Time == EventTime);
            if (readingData != null)
            {
                var index = dChannel.Readings.IndexOf(readingData);
                dChannel.Readings[index] = new Reading(EventTime, Convert.ToInt32(readingToSet));
            }
            else
            {
                dChannel.Readings.Add(new Reading(EventTime, Convert.ToInt32(readingToSet)));
            }
        }
    }

    protected override uint CalculateEventFlag(IChannel channel, int bitsize)
    {
        // For UX90 channels the flag depends only on EventFlagSize and ignores the bitsize
        // argument.
        if (channel is UX90Channel)
        {
            return (uint)(IntPower(2, (EventFlagSize)) - 1);
        }

        return base.CalculateEventFlag(channel, bitsize);
    }

    protected override int GetEventFlagBitSize(IChannel channel)
    {
        if (channel is UX90Channel)
        {
            var ux90Channel = channel as UX90Channel;
            // Runtime and Pulse UX90 channels use their own bit size as the event flag size.
            // State, Event and non-UX90 channels use the base size.
            if ((ux90Channel.UX90ChannelType == UX90ChannelType.Runtime) ||
                (ux90Channel.UX90ChannelType == UX90ChannelType.Pulse))
            {
                return ux90Channel.ChannelBitSize;
            }
        }
        return base.GetEventFlagBitSize(channel);
    }

    /// <summary>
    /// UX90 State and Event channels are left out of the event-flag calculation. Every other
    /// channel returns false directly, without consulting the base.
    /// </summary>
    protected override bool ShouldSkipChannelForEventFlag(IChannel channel)
    {
        if (channel is UX90Channel)
        {
            var ux90Channel = channel as UX90Channel;
            if ((ux90Channel.UX90ChannelType == UX90ChannelType.State) ||
                (ux90Channel.UX90ChannelType == UX90ChannelType.Event))
            {
                return true;
            }
        }
        return false;
    }

    protected override DateTime CalculateEventTimeWithDelay()
    {
        var isPulseOnlyUsedInEventFlag = false;
        // The series with SID 175 is looked up first. For the two model numbers below, a series
        // with SID 174 is used in its place when 175 is absent, and that case is marked as
        // pulse-only.
        var hasRuntime = ParsedChannels.FirstOrDefault(c => c.SID == 175) as IParsedChannel;

        if (hoboDevice.Properties.ModelNumber.Value == 4359 || hoboDevice.Properties.ModelNumber.Value == 4391)
        {
            if (hasRuntime == null)
            {
                hasRuntime = ParsedChannels.FirstOrDefault(c => c.SID == 174) as IParsedChannel;
                if (hasRuntime != null)
                {
                    isPulseOnlyUsedInEventFlag = true;
                }
            }
        }

        // The header start delay is subtracted only in two cases: the SID 175 series holds exactly
        // one reading, or the pulse-only fallback holds none and the logger is not set to wrap.
        // With offset 30 and delay 10 that gives EventTime + 20 s; in every other case it gives
        // EventTime + 30 s.
        if ((hasRuntime != null && hasRuntime.Readings.Count() == 1 && !isPulseOnlyUsedInEventFlag)
            || (isPulseOnlyUsedInEventFlag && hasRuntime.Readings.Count() == 0 && LoggerSetForWrap == false))
        {
            return EventTime.AddSeconds(CurrentEvent.GetTemporalOffset() - HeaderStartDelay);
        }
        else
        {
            return EventTime.AddSeconds(CurrentEvent.GetTemporalOffset());
        }
    }

    protected override bool ShouldUseEventTimeDirectly()
    {
        // Sub-codes 32 and 33 keep the event time unchanged. With no current event both
        // comparisons are false.
        return CurrentEvent?.GetSubCode() == 32 || CurrentEvent?.GetSubCode() == 33;
    }

    protected override HOBOEventTable GetEventInfo(HOBOEvent currentEvent)
    {
        // The family flags are passed along so the same code pair can resolve to different event
        // entries on U-series, UX90 and UX120 loggers.
        return HOBOEventTable.FindEventInfo(currentEvent.GetEventCode(), currentEvent.GetSubCode(),
            IsUSeriesLogger: IsUSeriesLogger, IsUX90Logger: IsUX90Logger, IsUX120Logger: IsUX120Logger);
    }

    /// <summary>
    /// Records the end-of-file event as a "Logged" event reading with value 0 at EventTime. For
    /// UX90 loggers it also closes every Normal State or Event series with a point at EventTime.
    /// </summary>
    protected override void HandleEndOfFileEvent()
    {
        // Make a note in the Event table for the data that this reading applies to
        var evntReading = new EventReading(EventTime,
            0,
            GetResourceString(ResourceKey.EventNameLogged),
            CurrentEvent.GetEventCode(),
            CurrentEvent.GetSubCode());
        CreateParsedChannel(CurrentEvent);

        // Add this event to the event record
        AddEventReading(evntReading);

        // State and Event values change only on events, so without this closing point their series
        // would stop at the last change rather than at the end of the file.
        if (IsUX90Logger)
        {
            var chListState = ParsedChannels.Where(x => x.AssociatedChannel is UX90Channel &&
            (((UX90Channel)x.AssociatedChannel).UX90ChannelType == UX90ChannelType.State ||
            ((UX90Channel)x.AssociatedChannel).UX90ChannelType == UX90ChannelType.Event));
            foreach (var keyOrdinalMap in chListState)
            {

                if (keyOrdinalMap.DataCatagory == ChannelDataCategory.Normal)
                {
                    // An empty series has no last reading, so its closing point uses 0. The UX90
                    // Event channel starts with a reading added before the loop.
                    var reading = keyOrdinalMap.Readings.LastOrDefault();
                    double endOfFileEventValue = keyOrdinalMap.Readings.Count() > 0 ? reading.Value : 0;
                    // No point is added when the last reading already sits at EventTime, so a
                    // series never gets two points at the end time.
                    if (reading == null || EventTime != reading.Time)
                    {
                        keyOrdinalMap.Readings.Add(new Reading(EventTime, endOfFileEventValue));
                    }
                }
            }
        }
    }

    protected override bool ShouldProcessSafeShutdown()
    {
        // Some Loggers(U12) support both Alarms and Detached Modes.
        if (IsUSeriesLogger || IsUX90Logger || IsUX120Logger)
        {
            shouldProcessEvent = false;
            return false;
        }
        return true;
    }

    protected override bool ShouldProcessStartedExtendedEvent()
    {
        // The started-extended event is processed for start type 2, or on any UX120 logger.
        return StartType == 2 || IsUX120Logger;
    }

    protected override (string, ulong) GetEventNameAndValue(string stringValue, ulong dataValue)
    {
        // UX90 loggers replace every event's name and value with the "Logged" resource text and 0.
        // Other loggers keep theirs.
        return IsUX90Logger ?
            (GetResourceString(ResourceKey.EventNameLogged), 0) :
            (stringValue, dataValue);
    }

    protected override bool ShouldSkipDerivedChannel(ParsedChannel chanData)
    {
        if (chanData.AssociatedChannel is UX90Channel)
        {
            var ux90Channel = chanData.AssociatedChannel as UX90Channel;
            // Returns true for UX90 Runtime and State series, whose derived values ParseData and
            // PopulateDerivedChannelReadingsForState write themselves.
            if (ux90Channel.UX90ChannelType == UX90ChannelType.Runtime || ux90Channel.UX90ChannelType == UX90ChannelType.State)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Parses the passed data and returns those readings as a collection
    /// </summary>
    /// <param name="hoboData">expected to be the complete file as a byte array</param>
    /// <param name="mesurementSystem">expected value either US or SI to indicate how temperatures should be interpreted</param>
    /// <param name="tzConversionParams">values to use in order to conver the log datetimes to another timezone</param>
    /// <returns>A ParsedFile object holding the readings, and other data associated with parsing the file</returns>
    public override async Task<IHOBOParsedFile> ParseData(byte[] hoboData, MeasurementSystem mesurementSystem = MeasurementSystem.SI,
        ITimezoneConversionParameters tzConversionParams = null, string fileName = "")
    {
        // The timer is created through the ref argument of InitializeParsingLoopContext and is
        // disposed in finally on every exit path, including the early null return and exceptions.
        System.Threading.Timer timer = null;
        try
        {
            InitializeParsingContext(hoboData, fileName, mesurementSystem);
            // Per-file state goes back to its starting values, since the same instance may have
            // parsed an earlier file.
            _lastUXEventValue = 0.0f;
            uX90ChannelForStateCount = 0;

            // index into the data
            hoboDevice = await ParseHeaderAndPopulateDevice(hoboData);
            List<int> alarmsActivatedOrdinals = new List<int>();
            IsUSeriesLogger = UtilityMethods.IsUSeriesLogger(hoboDevice.Properties.ModelNumber?.Value ?? 0);
            IsUX90Logger = UtilityMethods.IsUX90Logger(hoboDevice.Properties.ModelNumber?.Value ?? 0);
            IsUX120Logger = UtilityMethods.IsUX120Logger(hoboDevice.Properties.ModelNumber?.Value ?? 0);
            isLightAndOccupancy = UtilityMethods.IsLightAndOccupancyLogger(hoboDevice.Properties.ModelNumber?.Value ?? 0);

            // Get the channels and timezone from hobo
            var (channels, loggerTimezone, timeZoneBasedOnLatlng) = GetChannelsAndTimezone();

            // Configure the parsed channels
            ParsedChannels = new List<IParsedChannel>();
            // Data ordinals start at 1. The builders advance the counter through ref, including
            // the extra UX90 and UX120 series.
            int dataChannelOrdinal = 1;
            BuildParsedChannels(channels, ref dataChannelOrdinal);
            GetDerivedChannelMapping(ParsedChannels);

            if (LoggerSetForWrap) // U30 only supports wrapping
            {
                // If wrap-mode initialization fails, the parse ends with null, and the timer is
                // still disposed by finally.
                if (!InitializeWrapModeSettings(hoboData, loggerTimezone, false))
                    return null;
            }
            else
            {
                InitializeNonWrapModeSettings(hoboData, loggerTimezone);
            }

            // Initialize parsing loop and variables
            TimeZoneInfo targetTimeZone;
            bool dstAppliedInLogger, forceReadingAssignment;
            double totalBitsInFile;
            int totalByteSize = 0;

            // Sets the target time zone, the logger's DST state, the force-assignment flag and the
            // total number of bits that bound the event tests.
            InitializeParsingLoopContext(tzConversionParams, loggerTimezone, timeZoneBasedOnLatlng,
                ref timer, out targetTimeZone, out dstAppliedInLogger, out forceReadingAssignment, out totalBitsInFile);

            bool firstDataSample = true; // flag to indicate first data sample
            bool showDSTAppliedMessaageOnce = false;
            // These hold the last known ordinal-1 line (codes 6/7) and ordinal-2 line (codes 8/9)
            // as 0 or 1, and they are passed to PopulateDerivedChannelReadingsForState.
            int previousUSeriesMeasurementIndex = 0;
            int currentUSeriesMeasurementIndex = 0;

            // When the logger has not wrapped, the first logging Normal UX90 Event series is
            // seeded with 0 at EventTime, and CurrentTime is aligned to it. This is the starting
            // point the running event total builds on.
            if (!LoggerHasWrapped)
            {
                var SensorTypeEvent = ParsedChannels.FirstOrDefault(x => x.AssociatedChannel is UX90Channel && ((UX90Channel)x.AssociatedChannel).UX90ChannelType == UX90ChannelType.Event && x.DataCatagory == ChannelDataCategory.Normal && ((UX90Channel)x.AssociatedChannel).IsLoggingEnabled);
                if (SensorTypeEvent != null)
                {
                    CurrentTime = EventTime;
                    SensorTypeEvent.Readings.Add(new Reading(EventTime, 0));
                }
            }

            // This loop is for each 'grouping' of data per sample...not actually reading each sample
            bool runtimeChFound = false;
            bool pulseChFound = false;
            bool stateChFound = false;
            // Each pass handles one event record or one whole sample group, not a single reading.
            while (CurrentByteOfArray < LastByteOfArray) //CurrentByteOfArray points to first byte after calculations and confirmation that last sample has not been reached.
            {
                shouldProcessEvent = true;

                // Event condition
                if (IsEvent(hoboData, CurrentBitOfArray, totalBitsInFile))
                {
                    // Reads the event and its time before any family-specific branch looks at
                    // CurrentEvent.
                    ProcessCommonEventInitialization(hoboData, targetTimeZone, fileName);

                    // Alarm event and UX90 logger should not process the below events
                    if (!ProcessAlarmEvents(alarmsActivatedOrdinals))
                    {
                        if (IsUX90Logger)
                        {
                            /* Mark 0,6 as no Event in November 8th Discussion for UX90
                             This event is a NOP but is written in the datafile at the end of each datetime record.
                             This event code is fired when there are more than 5 events that have occurred
                             between the current datetime and the
                             previous datetime record AND
                             the flag in the data puck is turned ON to indicate PackageData */
                            if (CurrentEvent.GetEventCode() == 14 && CurrentEvent.GetSubCode() == 6)
                            {
                                continue;
                            }
                            /*Mark=0 , subMark=6- There is a bug in logger firmware where the logger
                            adds a{0,6} event entry into the event manager list whenever the number of events
                            overflows to more than 5 for any single datetime entry.This event is just
                            a placeholder no - op and doesn’t have any significance and can be ignored*/
                            else if (CurrentEvent.GetEventCode() == 6)
                            {
                                if (!hoboDevice.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == LorraVex.Sensors.SensorType.State && x.Value.IsLoggingEnabled == true))
                                {
                                    continue;
                                }
                                EventTime = AdjustEventTimeBasedOnDaylight(targetTimeZone, ref dstAppliedInLogger, true);
                                // First throws when no Normal State series with Ordinal 1 exists;
                                // the catch block then turns the whole parse into null.
                                ParsedChannels.First(x => x.SensorType == LorraVex.Sensors.SensorType.State
                                    && x.DataCatagory == ChannelDataCategory.Normal && x.Ordinal == 1).Readings.Add(new Reading(EventTime, 0));
                                previousUSeriesMeasurementIndex = 0;
                                // The four combined series are refreshed only when they were
                                // built, that is when the light-and-occupancy counter reached 2.
                                if (uX90ChannelForStateCount == 2)
                                {
                                    PopulateDerivedChannelReadingsForState(previousUSeriesMeasurementIndex == 1, currentUSeriesMeasurementIndex == 1);
                                }
                                continue;
                            }
                            else if (CurrentEvent.GetEventCode() == 7)
                            {
                                if (!hoboDevice.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == LorraVex.Sensors.SensorType.State && x.Value.IsLoggingEnabled == true))
                                {
                                    continue;
                                }
                                EventTime = AdjustEventTimeBasedOnDaylight(targetTimeZone, ref dstAppliedInLogger, true);
                                ParsedChannels.First(x => x.SensorType == LorraVex.Sensors.SensorType.State
                                    && x.DataCatagory == ChannelDataCategory.Normal && x.Ordinal == 1).Readings.Add(new Reading(EventTime, 1));
                                previousUSeriesMeasurementIndex = 1;
                                if (uX90ChannelForStateCount == 2)
                                {
                                    PopulateDerivedChannelReadingsForState(previousUSeriesMeasurementIndex == 1, currentUSeriesMeasurementIndex == 1);
                                }
                                continue;
                            }
                            else if (CurrentEvent.GetEventCode() == 8)
                            {
                                // Codes 8 and 9 both target the Normal State series with Ordinal
                                // 2. Its associated channel decides whether it acts as a counting
                                // Event channel or as the second on/off line.
                                var stateChannel = ParsedChannels.First(x => x.SensorType == LorraVex.Sensors.SensorType.State
                                   && x.DataCatagory == ChannelDataCategory.Normal && x.Ordinal == 2);
                                var ux90Interval = stateChannel.AssociatedChannel as UX90Channel;
                                if (ux90Interval != null && ux90Interval.UX90ChannelType == UX90ChannelType.Event && ux90Interval.IsLoggingEnabled == true)
                                {
                                    EventTime = AdjustEventTimeBasedOnDaylight(targetTimeZone, ref dstAppliedInLogger, true);
                                    // As a logging Event channel, code 8 lowers the running total
                                    // by EventValue and records the new total.
                                    _lastUXEventValue = _lastUXEventValue - ux90Interval.EventValue;
                                    stateChannel.Readings.Add(new Reading(EventTime, _lastUXEventValue));
                                    continue;
                                }
                                else
                                {
                                    // Otherwise code 8 sets the second line off, under the same
                                    // "any logging State channel" check as codes 6 and 7.
                                    if (!hoboDevice.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == LorraVex.Sensors.SensorType.State && x.Value.IsLoggingEnabled == true))
                                    {
                                        continue;
                                    }
                                    EventTime = AdjustEventTimeBasedOnDaylight(targetTimeZone, ref dstAppliedInLogger, true);
                                    stateChannel.Readings.Add(new Reading(EventTime, 0));
                                    currentUSeriesMeasurementIndex = 0;
                                    if (uX90ChannelForStateCount == 2)
                                    {
                                        PopulateDerivedChannelReadingsForState(previousUSeriesMeasurementIndex == 1, currentUSeriesMeasurementIndex == 1);
                                    }
                                    continue;
                                }
                            }
                            else if (CurrentEvent.GetEventCode() == 9)
                            {
                                // Code 9 mirrors code 8: it raises the running total, or sets the
                                // second line on.
                                var stateChannel = ParsedChannels.First(x => x.SensorType == LorraVex.Sensors.SensorType.State
                                   && x.DataCatagory == ChannelDataCategory.Normal && x.Ordinal == 2);
                                var ux90Interval = stateChannel.AssociatedChannel as UX90Channel;
                                if (ux90Interval != null && ux90Interval.UX90ChannelType == UX90ChannelType.Event && ux90Interval.IsLoggingEnabled == true)
                                {
                                    EventTime = AdjustEventTimeBasedOnDaylight(targetTimeZone, ref dstAppliedInLogger, true);
                                    _lastUXEventValue = _lastUXEventValue + ux90Interval.EventValue;
                                    stateChannel.Readings.Add(new Reading(EventTime, _lastUXEventValue));
                                    continue;
                                }
                                else
                                {
                                    if (!hoboDevice.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == LorraVex.Sensors.SensorType.State && x.Value.IsLoggingEnabled == true))
                                    {
                                        continue;
                                    }
                                    EventTime = AdjustEventTimeBasedOnDaylight(targetTimeZone, ref dstAppliedInLogger, true);
                                    stateChannel.Readings.Add(new Reading(EventTime, 1));
                                    currentUSeriesMeasurementIndex = 1;
                                    if (uX90ChannelForStateCount == 2)
                                    {
                                        PopulateDerivedChannelReadingsForState(previousUSeriesMeasurementIndex == 1, currentUSeriesMeasurementIndex == 1);
                                    }
                                    continue;
                                }
                            }
                        }
                        else if (IsUSeriesLogger)
                        {
                            // On U-series loggers, code 14 with sub-code 2 marks a change of
                            // logging interval. The event is recorded, and LoggingInterval takes
                            // the event's data value for the samples that follow.
                            if (CurrentEvent.GetEventCode() == 14 && CurrentEvent.GetSubCode() == 2)
                            {
                                var evntReading = new EventReading(EventTime,
                                    0,
                                    GetResourceString(ResourceKey.EventNameLogged),
                                    CurrentEvent.GetEventCode(),
                                    CurrentEvent.GetSubCode());
                                CreateParsedChannel(CurrentEvent);
                                // Add this event to the event record
                                AddEventReading(evntReading);

                                // Log interval change
                                LoggingInterval = (uint)CurrentEvent.GetDataValue();

                                // Move to the next sample
                                CurrentByteOfArray = CurrentBitOfArray / 8;
                                continue;
                            }
                        }
                    }

                    var dataSampleEvent = new HOBOEvent();
                    // Every event not consumed above, including alarms, goes through the base
                    // processing. A true result ends the parse loop.
                    var result = ProcessEvents(hoboData, targetTimeZone, loggerTimezone, ref dstAppliedInLogger,
                        tzConversionParams, alarmsActivatedOrdinals, ref dataSampleEvent);

                    if (!shouldProcessEvent) continue;
                    if (result) break;
                }
                // This 'usually'. Used to occur when the if statement above was != instead of ==. NOTE: when sensor list is [0,0,0,0, ext temp] this mimics the dc shuttle
                else if (IsUSeriesLogger && totalByteSize + iShiftForEventFlag + CurrentBitOfArray >= totalBitsInFile && !LoggerSetForWrap)
                {
                    _logger.Information("Constructing EOF event as it was not found in the file");

                    // Synthesizes the end-of-file event (code 15, sub-code 0) and records it the
                    // same way a real one would be recorded.
                    CurrentEvent = new HOBOEvent(15, 0);
                    // Make a note in the Event table for the data that this reading applies to
                    var evntReading = new EventReading(EventTime,
                        0,
                        GetResourceString(ResourceKey.EventNameLogged),
                        CurrentEvent.GetEventCode(),
                        CurrentEvent.GetSubCode());
                    CreateParsedChannel(CurrentEvent);
                    // Add this event to the event record
                    AddEventReading(evntReading);
                    // Move to the next sample
                    this.CurrentBitOfArray += totalByteSize;
                    break;
                }
                // Normal sample ie Not an Event
                else
                {
                    // BitsFromLastData is used to calculate where the current sample is looking for data
                    ProcessDataSample(ref firstDataSample, ref totalByteSize,
                        targetTimeZone, ref dstAppliedInLogger, ref forceReadingAssignment, fileName);
                    totalByteSize = 0;

                    // Now read all the readings and convert to reals for non-derived channels
                    foreach (ParsedChannel chanData in ParsedChannels.Where(c => c.AssociatedChannel != null && c.SensorType != LorraVex.Sensors.SensorType.Event && !c.IsDerived).OrderBy(x => x.AssociatedChannel.Ordinal))
                    {
                        // if the associated channel does not exist in the HOBO we cannot verify the data with calibration
                        // if the sensor is configured to not log we do not need to parse the value
                        if (chanData.AssociatedChannel != null)
                        {
                            // A Battery channel that is not logging reads no bits and gets no
                            // reading.
                            if (!(chanData.SensorType == LorraVex.Sensors.SensorType.Battery && !chanData.AssociatedChannel.IsLoggingEnabled))
                            {
                                double value = 0.0;
                                // Ordinals that appear in derivedChannelMapping still get readings
                                // but are not reported one by one through _dataPointAdded.
                                bool shouldPublishAllReadings = !derivedChannelMapping.ContainsKey(chanData.Ordinal);
                                var bitsize = chanData.BitSize;
                                // Reads bitsize bits at the current bit position, then advances
                                // both the position and this sample's bit count by the same
                                // amount.
                                UInt32 rawValue = GetXBits(bitsize, hoboData, CurrentBitOfArray);    // get raw value
                                CurrentBitOfArray += bitsize;
                                totalByteSize += bitsize;

                                // Sometimes RawValue is not 0 when data_size is 0, so let's make sure.
                                // Keep the raw value within range of data size (or else wrapped values are not processed correctly)
                                chanData.LastRawReading = (int)rawValue;

                                bool isElite = (chanData.AssociatedChannel.SensorSpec.SID == 227 ||
                                    chanData.AssociatedChannel.SensorSpec.SID == 228);
                                bool shouldReadingBeProcessedForUX90OrUX120 = chanData.AssociatedChannel is UX90Channel &&
                                    (((UX90Channel)chanData.AssociatedChannel).UX90ChannelType == UX90ChannelType.Pulse ||
                                    ((UX90Channel)chanData.AssociatedChannel).UX90ChannelType == UX90ChannelType.Runtime ||
                                    ((UX90Channel)chanData.AssociatedChannel).UX90ChannelType == UX90ChannelType.State);

                                // The first-sample skip applies only before a wrap, and only to
                                // logging Normal UX90 Pulse, Runtime and State series that are
                                // still empty.
                                if (!LoggerHasWrapped && shouldReadingBeProcessedForUX90OrUX120)
                                {
                                    if (chanData.AssociatedChannel is UX90Channel &&
                                        chanData.DataCatagory == ChannelDataCategory.Normal &&
                                        ((UX90Channel)chanData.AssociatedChannel).IsLoggingEnabled == true)
                                    {
                                        var x90Channel = ((UX90Channel)chanData.AssociatedChannel);
                                        if (chanData.Readings.Count == 0)
                                        {
                                            if (x90Channel.UX90ChannelType == UX90ChannelType.Pulse ||
                                                x90Channel.UX90ChannelType == UX90ChannelType.Runtime)
                                            {
                                                if (!runtimeChFound && x90Channel.Ordinal == 1)
                                                {
                                                    runtimeChFound = true;
                                                    continue;
                                                }
                                                else if (!pulseChFound && x90Channel.Ordinal == 2)
                                                {
                                                    pulseChFound = true;
                                                    continue;
                                                }
                                            }
                                            else if (!stateChFound && x90Channel.UX90ChannelType == UX90ChannelType.State)
                                            {
                                                stateChFound = true;
                                                continue;
                                            }
                                        }
                                    }
                                }

                                bool requiresEEPromDataForConductivity = UtilityMethods.RequiresEEPromDataForConductivity(hoboDevice.Properties.ModelNumber.Value);
                                bool isPulseSensor = chanData.AssociatedChannel.SensorSpec.SID == 43;

                                // Conversion is chosen in this order. SID 227/228 series on
                                // conductivity models, and SID 43 series, keep Xfer.Hold of the
                                // raw value. The later EEPROM passes rely on that held value.
                                if ((isElite && requiresEEPromDataForConductivity) || isPulseSensor)
                                {
                                    value = chanData.AssociatedChannel.Xfer.Hold((int)rawValue);
                                }
                                else if (UtilityMethods.IsEqualsToAny(hoboDevice.Properties.ModelNumber.Value, new short[] { 2345, 297 }) &&
                                    chanData.SensorType == LorraVex.Sensors.SensorType.DOFreshwater && hoboDevice.Properties.EEPROMData.Value != null)
                                {
                                    float[] calib = UtilityMethods.ToFloatArray(hoboDevice.Properties.EEPROMData.Value.Channels.FirstOrDefault().ChannelCalib);
                                    value = chanData.AssociatedChannel.Xfer.DataRawToReal((int)rawValue, calib[0], calib[1]);
                                }
                                else if (chanData.DataCatagory == ChannelDataCategory.StdDev)
                                {
                                    // indication that we received error flag
                                    if (rawValue == 2147483647u)
                                    {
                                        rawValue = 0u;
                                        chanData.LastRawReading = (int)rawValue;
                                    }

                                    // Standard deviation needs the last reading of the Avg series
                                    // with the same Ordinal, converted to US units when output is
                                    // US. If that series or its reading is missing, the exception
                                    // ends the parse with null.
                                    var avgRaw = ParsedChannels.First(c => c.DataCatagory == ChannelDataCategory.Avg && c.Ordinal == chanData.Ordinal).Readings.Last().Value;
                                    if (outputMeasurementSystem == MeasurementSystem.US)
                                    {
                                        avgRaw = chanData.AssociatedChannel.Unit.ToUS(avgRaw);
                                    }

                                    value = chanData.AssociatedChannel.Xfer.StatsRawToReal((int)rawValue, avgRaw);
                                }
                                else
                                {
                                    if (IsUX90Logger)
                                    {
                                        // UX90 values are scaled by the logging interval. The same
                                        // raw value also fills every derived State series with the
                                        // same Ordinal, each with its own pair of flags.
                                        value = chanData.AssociatedChannel.Xfer.DataRawToReal((int)rawValue, this.LoggingInterval, false, true);
                                        foreach (var switchChannel in ParsedChannels.Where(s => s.SensorType == LorraVex.Sensors.SensorType.State && s.Ordinal == chanData.Ordinal && s.IsDerived == true))
                                        {
                                            double derivedValue;
                                            bool calcTime = false; //<- when true return time in seconds but we return a 1 when on time = logging interval
                                            bool calcIfState = true; //<-if true open time otherwise closed time - in this case we want open times

                                            if (switchChannel.AssociatedChannel != null)
                                            {
                                                // PercentOpen uses false/false, TimeClosed true/true
                                                // and TimeOpen true/false. Any other type keeps the
                                                // defaults set above.
                                                if (switchChannel.DerivedPlotChannelType == LorraVex.Common.Enums.DerivedPlotChannelType.PercentOpen)
                                                {
                                                    calcTime = false;
                                                    calcIfState = false;
                                                }
                                                else if (switchChannel.DerivedPlotChannelType == LorraVex.Common.Enums.DerivedPlotChannelType.TimeClosed)
                                                {
                                                    calcTime = true;
                                                    calcIfState = true;
                                                }
                                                else if (switchChannel.DerivedPlotChannelType == LorraVex.Common.Enums.DerivedPlotChannelType.TimeOpen)
                                                {
                                                    calcTime = true;
                                                    calcIfState = false;
                                                }

                                                derivedValue = switchChannel.AssociatedChannel.Xfer.DataRawToReal((int)rawValue, this.LoggingInterval, calcTime, calcIfState);
                                                DataReading derivedPoint = new DataReading(CurrentTime, derivedValue);
                                                switchChannel.Readings.Add(derivedPoint);
                                                _dataPointAdded?.Invoke(switchChannel.DataOrdinal, derivedPoint);
                                            }
                                        }
                                    }

                                    else if (UtilityMethods.RequiresEEPromDataForConductivity(hoboDevice.Properties.ModelNumber.Value))
                                    {
                                        // Conductivity models use the first three calibration
                                        // values of the last EEPROM channel. Without EEPROM data
                                        // the value is NaN.
                                        var eepData = hoboDevice.Properties.EEPROMData.Value;
                                        if (eepData != null)
                                        {
                                            float[] calib = UtilityMethods.ToFloatArray(eepData.Channels.Last().ChannelCalib);
                                            value = chanData.AssociatedChannel.Xfer.DataRawToReal((int)rawValue, calib[0], calib[1], calib[2]);
                                        }
                                        else
                                        {
                                            value = double.NaN;
                                        }
                                    }
                                    else if (chanData.IsProbeConnected)
                                    {
                                        // Other channels convert only when the probe is connected.
                                        // Otherwise they record NaN, so a point at this time still
                                        // exists.
                                        value = chanData.AssociatedChannel.Xfer.DataRawToReal((int)rawValue, chanData.AssociatedChannel);
                                    }
                                    else
                                    {
                                        value = double.NaN;
                                    }
                                } // end else regular sensor

                                // A reading is flagged as alarmed only for Normal series whose
                                // Ordinal is among the alarms activated so far.
                                bool alarmActivated = chanData.DataCatagory == ChannelDataCategory.Normal && alarmsActivatedOrdinals != null &&
                                    alarmsActivatedOrdinals.Contains(chanData.Ordinal);
                                // Add a point to the specific data reading
                                // NOTE: there can be cases where the data value maps to the same time as a previous data value, but due to integer storage is not the same
                                //       value for example, 100ms detached mode UX90 with 1 second logging. in this case we do want to overlap the value
                                if ((!chanData.Readings.Any() || chanData.Readings.Last().Time != this.CurrentTime) || forceReadingAssignment)
                                {
                                    if (chanData.AssociatedChannel is UX90Channel)
                                    {
                                        var x90Channel = chanData.AssociatedChannel as UX90Channel;
                                        // UX90 State series only repeat their last value (0 when
                                        // empty), because their changes come from events 6 to 9.
                                        // The converted value is not stored for them.
                                        if (x90Channel.UX90ChannelType == UX90ChannelType.State)
                                        {
                                            double valueForEvent = chanData.Readings.Any() ? chanData.Readings.Last().Value : 0;
                                            DataReading dataReading = new DataReading(this.CurrentTime, valueForEvent, alarmActivated);
                                            chanData.Readings.Add(dataReading);
                                            if (shouldPublishAllReadings)
                                            {
                                                _dataPointAdded?.Invoke(chanData.DataOrdinal, dataReading);
                                            }
                                        }
                                        else
                                        {
                                            DataReading dataReading = new DataReading(this.CurrentTime, value, alarmActivated);
                                            chanData.Readings.Add(dataReading);
                                            if (shouldPublishAllReadings)
                                            {
                                                _dataPointAdded?.Invoke(chanData.DataOrdinal, dataReading);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        DataReading dataReading = new DataReading(this.CurrentTime, value, alarmActivated);
                                        chanData.Readings.Add(dataReading);
                                        if (shouldPublishAllReadings)
                                        {
                                            _dataPointAdded?.Invoke(chanData.DataOrdinal, dataReading);
                                        }
                                    }
                                }
                            } // End if regular channel (non-battery channel and not logging)
                        }
                    }

                    // Some sensors (TP Micro Temp Plus) do not have a temperature to correctly calibrate the external DO sensor on board.
                    // Instead we have to look at another logger, update the DO reading data point with the correct value.
                    if (UtilityMethods.RequiresEEPromData(hoboDevice.Properties.ModelNumber.Value))
                    {
                        var eepData = hoboDevice.Properties.EEPROMData.Value;
                        foreach (ParsedChannel chanData in ParsedChannels.Where(s => s.SID == 43))
                        {
                            if (chanData.AssociatedChannel != null)
                            {
                                // Get the last reading with our RAW DO %
                                double value = chanData.Readings[chanData.Readings.Count - 1].Value;

                                // This sensor requires calibration data which is on the device...which pulled its own calibration data from the enclosure
                                if (eepData != null)
                                {
                                    float[] doExternalCalibrationValues = UtilityMethods.ToFloatArray(eepData.Channels.First().ChannelCalib);

                                    var tempLogger = ParsedChannels.FirstOrDefault(c => c.SensorType == LorraVex.Sensors.SensorType.Temperature);
                                    if (tempLogger != null)
                                    {
                                        // Get the temperature reading calibration
                                        double temperature = tempLogger.Readings.Last().Value;
                                        value = chanData.AssociatedChannel.Xfer.DataRawToReal((int)value, temperature, doExternalCalibrationValues);

                                        // Record the real value
                                        DataReading dataReading = new DataReading(this.CurrentTime, value);
                                        chanData.Readings[chanData.Readings.Count - 1] = dataReading;
                                        _dataPointAdded?.Invoke(chanData.DataOrdinal, dataReading);
                                    }
                                }
                            }
                        }
                    }

                    // Some sensors (Micro Station, Water Quality Station) do not have a temperature or built-in GPS to correctly calibrate the external conductivity sensor on board.
                    // Instead we have to look at another logger a temp logger for the temperature compensation and the EEPROM for the gps.
                    if (UtilityMethods.RequiresEEPromDataForConductivity(hoboDevice.Properties.ModelNumber.Value))
                    {
                        // Gather the EEPData channels
                        var eepData = hoboDevice.Properties.EEPROMData.Value;
                        // The calibration of every EEPROM channel is gathered in EEPROM order and
                        // passed whole to the conductivity conversion.
                        List<float[]> eepChannels = new List<float[]>();
                        if (eepData != null)
                        {
                            foreach (var data in eepData.Channels)
                            {
                                eepChannels.Add(UtilityMethods.ToFloatArray(data.ChannelCalib));
                            }
                            foreach (ParsedChannel chanData in ParsedChannels.Where(s => s.SID == 227 || s.SID == 228))
                            {
                                if (chanData.AssociatedChannel != null)
                                {
                                    // The channel Ordinal is used as a 1-based index into the
                                    // EEPROM channels. Ordinal 2 reads Channels[1], and an ordinal
                                    // beyond their count throws.
                                    byte orderAdjusted = chanData.AssociatedChannel.Ordinal;

                                    // Get the last reading with our RAW 
                                    double value = chanData.Readings[chanData.Readings.Count - 1].Value;

                                    // This sensor requires calibration data which is on the device...which pulled its own calibration data from the enclosure
                                    float[] eepDataCalibrationValues = UtilityMethods.ToFloatArray(eepData.Channels[orderAdjusted - 1].ChannelCalib);

                                    // Find a channel with temperature so we can pass value to XFer
                                    var temp = ParsedChannels.FirstOrDefault(c => c.SensorType == LorraVex.Sensors.SensorType.Temperature);
                                    if (temp != null)
                                    {
                                        // Get the temperature reading calibration
                                        double temperature = temp.Readings.Last().Value;

                                        // Call back into the Yoda C# XFer file and process the Raw values into real value
                                        value = chanData.AssociatedChannel.Xfer.DataRawToReal((int)value, eepChannels, hoboDevice.Properties.ModelNumber.Value, (int)orderAdjusted, temperature);

                                        // Replace the last appended RAW value with the associated channel calibrated value
                                        DataReading dataReading = new DataReading(this.CurrentTime, value);
                                        chanData.Readings[chanData.Readings.Count - 1] = dataReading;
                                        _dataPointAdded?.Invoke(chanData.DataOrdinal, dataReading);
                                    }
                                }
                            }
                        }
                    }
                    // Derived series are processed only after every base series of this sample
                    // holds its final value, including the EEPROM recomputations above.
                    ProcessDerivedChannels(ref forceReadingAssignment);
                } // End else if Not an Event

                // The logger wrapped around so we are excepting more events...
                if (UpdateParsingPositionAndProgress(ref showDSTAppliedMessaageOnce))
                {
                    // End the while loop to stop the parsing of data
                    break;
                }
            } // End while

            // The final progress status is published only on a normal loop exit. Early returns and
            // exceptions skip it.
            PublishReadFileStatusMessage(_readFilestatus, HOBOParser.CurrentPercentage);
            return new HOBOParsedFile(hoboDevice, ParsedChannels);
        }
        catch (Exception ex)
        {
            // Any exception during parsing is logged at debug level and turns the result into null
            // rather than propagating to the caller.
            _logger.Debug($"Error parsing USB HOBO data: Parsing failed with exception {ex?.Message ?? "Unknown Exception"}" +
                $" stacktrace : {ex?.StackTrace ?? "Stacktrace not found."}");
            return null;
        }
        finally
        {
            // The timer is disposed whether the parse returns a file, returns null or fails.
            timer?.Dispose();
        }

    }//end ParseData
}
