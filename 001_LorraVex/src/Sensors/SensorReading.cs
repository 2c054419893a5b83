/*
 * Holds one sensor channel reading as a stored value together with its spec, unit override and
 * display flags, and formats it for US or SI display. The constructor fills the state; UpdateValue
 * and UpdateReading later overwrite parts of it in place, each resetting any argument left out to
 * its default. USValue and SIValue feed ToStringUS and ToStringSI. Those formatters choose a fixed
 * marker from ReadingValueType before any number is formatted. The value -888.888 skips all of
 * this and is returned or printed as it is.
 */
using System.Linq;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    public class SensorReading : ISensorReading

    {
        public ISensorSpec SensorSpec { get; private set; }
        public double Value { get; private set; }
        public string CustomUnits { get; private set; }
        public int Ordinal { get; private set; }
        public bool IsDerived { get; private set; }
        public bool IsConfigurable { get; private set; }
        public int Order { get; private set; }
        public bool DefaultVisible { get; private set; }
        public string Type { get; private set; }
        public ReadingValueType ReadingValueType { get; private set; }
        public bool IsLoggingEnabled { get; private set; }
        public bool ChannelEnabled { get; private set; }
        public string ChannelName { get; set; }
        public string UX90ChannelReading { get; set; }

        /// <summary>
        /// ReadingValueType defaults to Invalid, so a reading built without it formats as "--"
        /// until a Valid type is supplied.
        /// </summary>
        internal SensorReading(ISensorSpec sensorSpec, double value, string customUnit, int ordinal = -1, bool isDerived = false, bool isConfigurable = true, int order = -1, bool defaultVisible = true, string type = "", ReadingValueType readingValueType = ReadingValueType.Invalid, bool isLoggingEnabled = true, bool channelEnabled = true, string channelName = "")
        {
            SensorSpec = sensorSpec;
            Value = value;
            CustomUnits = customUnit;
            Ordinal = ordinal;
            IsDerived = isDerived;
            IsConfigurable = isConfigurable;
            Order = order;
            DefaultVisible = defaultVisible;
            Type = type;
            ReadingValueType = readingValueType;
            IsLoggingEnabled = isLoggingEnabled;
            ChannelEnabled = channelEnabled;
            ChannelName = channelName;
        }

    
        /// <summary>
        /// Arguments left out are reset, not kept. For example, UpdateValue(21.5, "A") sets
        /// ReadingValueType back to Invalid and clears CustomUnits and UX90ChannelReading to empty
        /// strings, so ToStringUS then returns "--" despite the new value.
        /// </summary>
        internal void UpdateValue(double value, string channelName, ReadingValueType readingValueType = ReadingValueType.Invalid, bool isLoggingEnabled = true, bool channelEnabled = true, string ux90channelReading = "", string customUnit="")
        {
            Value = value;
            IsLoggingEnabled = isLoggingEnabled;
            ReadingValueType = readingValueType;
            ChannelEnabled = channelEnabled;
            ChannelName = channelName;
            UX90ChannelReading = ux90channelReading;
            CustomUnits = customUnit;
        }
        /// <summary>
        /// Replaces the spec, value, unit override, ordinal, value type and both enable flags;
        /// IsDerived, IsConfigurable, Order, DefaultVisible and Type keep their constructor values.
        /// </summary>
        internal void UpdateReading(ISensorSpec sensorSpec, double value, string unit, int ordinal = -1, string channelName = null, ReadingValueType readingValueType = ReadingValueType.Invalid, bool isLoggingEnabled = true, bool channelEnabled = true)
        {
            SensorSpec = sensorSpec;
            Value = value;
            CustomUnits = unit;
            Ordinal = ordinal;
            ReadingValueType = readingValueType;
            ChannelEnabled = channelEnabled;
            IsLoggingEnabled = isLoggingEnabled;
        }

        public double USValue
        {
            get
            {
                // This is checked before the SID tests, so -888.888 passes through unconverted
                // even for SID 254 or 255.
                if (Value == -888.888)
                    return -888.888;

                // From here on SensorSpec must be non-null. SIDs 255 and 254 read as zero, before
                // any conversion.
                if (SensorSpec.SID == 255)
                    return 0d;
                if (SensorSpec.SID == 254)
                    return 0d;

                // Every other sensor is converted through its spec's unit.
                return SensorSpec.Unit.ToUS(Value, true);
            }
        }
        public double SIValue
        {
            get
            {
                if (Value == -888.888)
                    return -888.888;
                if (SensorSpec.SID == 255)
                    return 0d;
                if (SensorSpec.SID == 254)
                    return 0d;
                return Value;
            }
        }

        public string ToStringUS(string format = "{0} {1}")
        {
            if (Value == -888.888)
            {
                // double.ToString() uses the current culture, so the decimal separator in this
                // output depends on the locale.
                return (-888.888).ToString();
            }
           
            // Only reached when Value is not -888.888. Error, Open, Invalid and any unlisted type
            // return fixed markers without touching SensorSpec, so those cases work even when it
            // is null.
            switch (ReadingValueType)
            {
                case ReadingValueType.Error:
                    return "!!";
                case ReadingValueType.Open:
                case ReadingValueType.Invalid:
                    return "--";
                case ReadingValueType.NaN:
                    // No space is inserted, so a NaN reading whose US unit is U prints "--U", and
                    // prints just "--" when the spec or its unit is missing.
                    return "--" + (SensorSpec?.Unit?.USUnit ?? string.Empty);
                case ReadingValueType.Valid:
                    if (SensorSpec?.Unit != null)
                    {
                        // A non-empty CustomUnits replaces only the unit label; the number still
                        // comes from USValue, so custom units leave the conversion unchanged.
                        var localizedString = string.IsNullOrEmpty(CustomUnits) ? SensorSpec.Unit.USUnit : CustomUnits;

                        return string.Format(format, DeviceSensors.FormatReading(USValue, SensorSpec.Unit.DisplayPattern),
                            localizedString);
                    }
                    return "--";
                default:
                    return "--";
            }
        }

        /// <summary>
        /// Unlike ToStringUS, this getter does no null checks, so SensorSpec and its Unit must be
        /// set whenever CustomUnits is empty.
        /// </summary>
        public string USUnits
        {
            get
            {
                return string.IsNullOrEmpty(CustomUnits) ? SensorSpec.Unit.USUnit : CustomUnits;
            }

        }

        public string SIUnits
        {
            get
            {
                return string.IsNullOrEmpty(CustomUnits) ? SensorSpec.Unit.SIUnit : CustomUnits;
            }
        }

       public string ToStringSI(string format = "{0} {1}")
       {


            // Same order and placeholders as ToStringUS, but the value is shown as stored with no
            // conversion, apart from SID 254/255 which read as zero.
            if (Value == -888.888)
            {
                return (-888.888).ToString();
            }


            switch (ReadingValueType)
            {
                case ReadingValueType.Error:
                    return "!!";

                case ReadingValueType.Open:
                case ReadingValueType.Invalid:
                    return "--";

                case ReadingValueType.NaN:
                    return "--" + (SensorSpec?.Unit?.SIUnit ?? string.Empty);

                case ReadingValueType.Valid:

                    if (SensorSpec?.Unit != null)
                    {
                        var localizedString =string.IsNullOrEmpty(CustomUnits) ? SensorSpec.Unit.SIUnit : CustomUnits;

                        return string.Format(format, DeviceSensors.FormatReading(SIValue, SensorSpec.Unit.DisplayPattern), localizedString);
                    }
                    return "--";
                default:
                    return "--";
            }
        }

        private IUnit GetUnit()
        {
            return LorraVex.Sensors.SensorSpec.SensorSpecs.FirstOrDefault(c => c.SID == SensorSpec.SID).Unit;
        }
    }
}
