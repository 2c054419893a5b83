namespace LorraVex.Utilities
{
    /// <summary>
    /// class containing file metadata keys
    /// </summary>
    public class PropertyParserKeys
    {
        /// <summary>
        /// key for file metadata node
        /// </summary>
        public const string FileMetaData = "fileMetadata";
        /// <summary>
        /// Key for product id
        /// </summary>
        public const string PID = "PID";
        /// <summary>
        /// Key for Model
        /// </summary>
        public const string Model = "Model";
        /// <summary>
        /// key for properties base node
        /// </summary>
        public const string Base = "base";
        /// <summary>
        /// key for property name node (all nodes)
        /// </summary>
        public const string PropertyName = "propName";
        /// <summary>
        /// key for property type node (all nodes)
        /// </summary>
        public const string PropertyType = "propType";
        /// <summary>
        /// key for property value node (all nodes)
        /// </summary>
        public const string PropertyValue = "propValue";
        /// <summary>
        /// key for IsRealTime node for properties
        /// </summary>
        public const string IsRealTimeProperty = "isRealTime";
        /// <summary>
        /// key for IsMinimal node for properties
        /// </summary>
        public const string IsMinimalRequiredProperty = "isMinimal";
        /// <summary>
        /// key for list of properties
        /// </summary>
        public const string ListOfProperties = "properties";
        /// <summary>
        /// key for configurable properties
        /// </summary>
        public const string ConfigurableProperties = "configurable";
        /// <summary>
        /// key for readonly properties
        /// </summary>
        public const string ReadOnlyProperties = "readonly";
        /// <summary>
        /// key for DO sensor properties
        /// </summary>
        public const string SensorProperties = "sensors";
        /// <summary>
        /// key for options node
        /// </summary>
        public const string Options = "options";
        /// <summary>
        /// key for slope node (pH options)
        /// </summary>
        public const string Slope = "slope";
        /// <summary>
        /// key for offset node (pH options)
        /// </summary>
        public const string Offset = "offset";
        /// <summary>
        /// key for date (pH options)
        /// </summary>
        public const string Date = "date";
        /// <summary>
        /// key for buffer (pH options)
        /// </summary>
        public const string Buffers = "buffers";
        /// <summary>
        /// key for type (pH options)
        /// </summary>
        public const string Type = "type";
        /// <summary>
        /// key for Temperature in C
        /// </summary>
        public const string TempC = "temp";
        /// <summary>
        /// key for millivolts
        /// </summary>
        public const string MV = "mv";
        /// <summary>
        /// key for pH
        /// </summary>
        public const string PH = "pH";
        /// <summary>
        /// key for enabled (logging intervals)
        /// </summary>
        public const string IsEnabled = "isEnabled";
        /// <summary>
        /// key for interval (logging intervals)
        /// </summary>
        public const string Interval = "interval";
        /// <summary>
        /// key for interval type (logging intervals)
        /// </summary>
        public const string IntervalType = "intervalType";
        /// <summary>
        /// key for sampling interval
        /// </summary>
        public const string SamplingInterval = "samplingInterval";
        /// <summary>
        /// key for points (Conductivity Intervals for Electrical Conductivity)
        /// </summary>
        public const string Points = "points";
        /// <summary>
        /// key for point temperature 
        /// </summary>
        public const string Temperature = "temperature";
        /// <summary>
        /// key for Conductivity intervals (Conductivity Intervals for Electrical Conductivity)
        /// </summary>
        public const string Reference = "reference";
        /// <summary>
        /// key for Conductivity intervals (Conductivity Intervals for Electrical Conductivity)
        /// </summary>
        public const string Measured = "measured";
        /// <summary>
        /// constant for prop type with string 
        /// </summary>
        public const string PropTypeString = "string";
        /// <summary>
        /// constant for prop type with double 
        /// </summary>
        public const string PropTypeDouble = "double";
        /// <summary>
        /// constant for prop type with float 
        /// </summary>
        public const string PropTypeFloat = "float";
        /// <summary>
        /// constant for prop type with byte 
        /// </summary>
        public const string PropTypeByte = "byte";
        /// <summary>
        /// constant for prop type with short 
        /// </summary>
        public const string PropTypeShort = "short";
        /// <summary>
        /// constant for prop type with integer 
        /// </summary>
        public const string PropTypeInteger = "integer";
        /// <summary>
        /// constant for prop type with long 
        /// </summary>
        public const string PropTypeLong = "long";
        /// <summary>
        /// constant for prop type with boolean 
        /// </summary>
        public const string PropTypeBoolean = "boolean";
        /// <summary>
        /// constant for prop type with method 
        /// </summary>
        public const string PropTypeMethod = "method";
        /// <summary>
        /// constant for prop type with datetime 
        /// </summary>
        public const string PropTypeDateTime = "datetime";
        /// <summary>
        /// constant for prop type with timespan 
        /// </summary>
        public const string PropTypeTimeSpan = "timespan";
        /// <summary>
        /// constant for prop type with bytestream 
        /// </summary>
        public const string PropTypeByteStream = "bytestream";
        /// <summary>
        /// constant for prop type with dynamic ph 
        /// </summary>
        public const string PropTypeDynamicPH = "dynamic_ph";
        /// <summary>
        /// constant for prop type with dynamic conducitivity 
        /// </summary>
        public const string PropTypeDynamicConductivity = "dynamic_conductivity";
        /// <summary>
        /// constant for prop type with dynamic intervals 
        /// </summary>
        public const string PropTypeDynamicIntervals = "dynamic_intervals";
        /// <summary>
        /// constant for prop type with logging intervals 
        /// </summary>
        public const string PropTypeLoggingIntervals = "loggingIntervals";
        /// <summary>
        /// constant for prop type with float array 
        /// </summary>
        public const string PropTypeFloatArray = "array_float";
        /// <summary>
        /// constant for prop type with string array 
        /// </summary>
        public const string PropTypeStringArray = "array_string";
        /// <summary>
        /// option types
        /// </summary>
        public const string OptionType = "type";
        /// <summary>
        /// name node (option)
        /// </summary>
        public const string OptionName = "name";
        /// <summary>
        /// value node (option)
        /// </summary>
        public const string OptionValue = "value";
        /// <summary>
        /// value (text)
        /// </summary>
        public const string OptionText = "text";
        /// <summary>
        /// option type range
        /// </summary>
        public const string OptionTypeRange = "Range";
        /// <summary>
        /// option type multiplechoice
        /// </summary>
        public const string OptionTypeMultipleChoice = "MultipleChoice";
        /// <summary>
        /// key for high range (range type option)
        /// </summary>
        public const string OptionTypeRangeHigh = "high";
        /// <summary>
        /// key for low range (range type option)
        /// </summary>
        public const string OptionTypeRangeLow = "low";
        /// <summary>
        /// key for list of options (multi option)
        /// </summary>
        public const string OptionTypeMultipleChoiceList = "options";

        /// <summary>
        /// key for channel name
        /// </summary>
        public const string ChannelName = "channelName";

        /// <summary>
        /// key for sensor ordinal
        /// </summary>
        public const string SensorOrdinal = "sensorOrdinal";

        /// <summary>
        /// key for sensor enabled
        /// </summary>
        public const string SensorEnabled = "sensorEnabled";

        /// <summary>
        /// Key for sensor name.
        /// </summary>
        public const string SensorName = "sensorName";

        /// <summary>
        /// key for channel enabled
        /// </summary>
        public const string ChannelEnabled = "channelEnabled";

        /// <summary>
        /// key for flag to mark channel as interchangable channel.
        /// </summary>
        public const string IsInterchangable = "isInterchangable";

        /// <summary>
        /// key for flag to mark channel as a derived channel.
        /// </summary>
        public const string IsDerived = "isDerived";

        /// <summary>
        /// key for flag to mark if a channel is configurable
        /// </summary>
        public const string IsConfigurable = "isConfigurable";

        /// <summary>
        /// key for identify if a channel's activation is dependant on another child of the sensor
        /// this is applicable for internal sensors of RX2000.... where they should be activated only
        /// if one of Rx2000 external loggers is selected with reserving 24V power
        /// </summary>
        public const string DependantOn = "dependantOn";

        /// <summary>
        /// key for identify if the channel is advertised (exposed)
        /// </summary>
        public const string IsAdvertised = "isAdvertised";

        /// <summary>
        /// key for channel order
        /// </summary>
        public const string Order = "order";

        /// <summary>
        /// key for flag defining channel visible by default
        /// </summary>
        public const string DefaultVisible = "defaultVisible";

        /// <summary>
        /// key for sensor port Id
        /// </summary>
        public const string SensorPortId = "sensorPort";

        /// <summary>
        /// key for sensor port type
        /// </summary>
        public const string SensorPortType = "SensorPortType";

        /// <summary>
        /// key for key for mapping sensor to custom sensor name.
        /// </summary>
        public const string SensorNameMappings = "sensorNameMappings";

        /// <summary>
        /// key for Sensor Identification Number
        /// </summary>
        public const string SID = "sid";
        /// <summary>
        /// key for hardware default properties
        /// </summary>
        public const string Defaults = "defaults";
        /// <summary>
        ///  key to determine register gain  
        /// </summary>
        public const string RegisterGain = "registerGain";
    }
}
