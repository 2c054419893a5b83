/*
 * Holds one channel's parsed data: its readings plus category, sensor, event and display settings.
 * It is built either from an IChannel, taking sensor type and SID from the channel's sensor spec,
 * or from a sensor type alone with no channel and SID 0. Either way the readings start as an empty
 * collection. Ordinal, SensorName and SensorConnectionType read the channel on each access and
 * fall back to -1 or an empty string when there is none. Format, units and sensor sit in private
 * fields reached through set/get method pairs.
 */
using System;
using LorraVex.Utilities;
using LorraVex.Common;
using LorraVex.Common.Enums;
using LorraVex.Sensors;

namespace LorraVex.HOBO
{
    public class ParsedChannel : IParsedChannel
    {
        /// <summary>
        /// Returns -1 for channels built from a sensor type alone.
        /// </summary>
        public int Ordinal => AssociatedChannel?.Ordinal ?? -1;

        /// <summary>
        /// Returns the SensorName String of the associated channel's sensor spec.
        /// </summary>
        public string SensorName => AssociatedChannel?.SensorSpec.SensorName ?? "";

        public ChannelDataCategory DataCatagory { get; set; }
        public int DataOrdinal { get; set; }
        public ObservableRangeCollection<IReading> Readings { get; set; }

        public int BitSize { get; set; }

        public bool IsDerived { get; set; }

        public string ChannelName { get; set; }

        public DerivedPlotChannelType DerivedPlotChannelType { get; set; }

        public string ReadingType { get; internal set; }

        public SensorType SensorType { get; internal set; }

        public string SensorConnectionType => AssociatedChannel?.Type ?? "";

        public short SID { get; private set; }

        public uint EventCode { get; internal set; }
        public uint SubEventCode { get; internal set;}
        public EventIconType EventIconType { get; internal set; }

        public int EventIconPosition { get; internal set; }

        public bool IsExternal { get; set; }

        public string SensorModelAndSerial { get; set; }

        /// <summary>
        /// Maps the data category to a label, e.g. StdDev gives "Std Dev"; Normal and any unlisted
        /// category give an empty string.
        /// </summary>
        private string GetReadingType()
        {
            switch (DataCatagory)
            {
                case ChannelDataCategory.Normal:
                    return "";
                case ChannelDataCategory.Min:
                    return "Min";
                case ChannelDataCategory.Max:
                    return "Max";
                case ChannelDataCategory.Avg:
                    return "Avg";
                case ChannelDataCategory.StdDev:
                    return "Std Dev";
                default:
                    return "";
            }
        }

        public IChannel AssociatedChannel { get; internal set; }

        /// <summary>
        /// Starts true, so a probe counts as connected until set otherwise.
        /// </summary>
        public bool IsProbeConnected { get; internal set; } = true;

        public int LastRawReading;

        private string ChannelFormat;

        private string ChannelUnits;

        private DeviceSensors ChannelSensor;

        /// <summary>
        /// Dereferences channel and its SensorSpec, so neither may be null; SensorType and SID are
        /// read once here and not refreshed if the spec changes later.
        /// </summary>
        public ParsedChannel(IChannel channel)
        {
            AssociatedChannel = channel;
            SensorType = channel.SensorSpec.SensorType;
            SID = channel.SensorSpec.SID;
            Readings = new ObservableRangeCollection<IReading>();
        }

        public ParsedChannel(SensorType SensorType)
        {
            AssociatedChannel = null;
            // The parameter shares the property's name, so this. is needed to assign the property
            // rather than the parameter.
            this.SensorType = SensorType;
            SID = 0;
            Readings = new ObservableRangeCollection<IReading>();
        }

        public void SetChannelFormat(string format)
        {
            ChannelFormat = format;
        }
        public string GetChannelFormat()
        {
            return ChannelFormat;
        }

        public void SetChannelUnits(string units)
        {
            ChannelUnits = units;
        }

        public string GetChannelUnits()
        {
            return ChannelUnits;
        }

        public void SetSensor(DeviceSensors sensor)
        {
            ChannelSensor = sensor;
        }

        public DeviceSensors GetSensor()
        {
            return ChannelSensor;
        }
    }
}
