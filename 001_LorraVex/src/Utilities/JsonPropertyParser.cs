/*
 * Loads JSON files embedded as resources in the assembly that defines IDevice and turns them into
 * device properties, sensor channel mappings or conductivity reference tables. Each public method
 * builds a full resource name from a short file name and hands it to a private parser. Every
 * parser starts from ReadAndParseJson, which yields a tree of string-keyed dictionaries and object
 * lists, or null. Device and sensor property files are walked section by section into
 * ManufactureDeviceProperty, and every result lands in the shared _properties dictionary, which
 * persists across calls on the same instance. A file naming a "base" parent has that parent parsed
 * first, so the child's entries replace same-named ones. Failures are logged and swallowed, so
 * callers receive empty or partial results rather than exceptions.
 */
using System.Globalization;
using System.Reflection;
using LorraVex.Devices;
using LorraVex.Devices.Calibration.Conductivity;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Models;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;
using static LorraVex.Utilities.UtilityMethods;


namespace LorraVex.Utilities
{
    /// <summary>
    /// An instance adds every property it parses to _properties and never clears it, so parsing
    /// several files with one instance returns a single merged dictionary; a new instance starts
    /// empty.
    /// </summary>
    public class JsonPropertyParser
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Keyed by IDeviceProperty.PropertyName, with a later entry of the same name replacing an
        /// earlier one. ParseJsonFile and the public wrappers return this same object, so a caller
        /// holding the result sees entries added by later parses.
        /// </summary>
        public readonly Dictionary<string, IDeviceProperty> _properties;

        public JsonPropertyParser(ILogger logger)
        {
            _logger = logger;
            _properties = new Dictionary<string, IDeviceProperty>();
        }

        /// <summary>
        /// Returns null instead of throwing when the resource is missing or its content cannot be
        /// read or parsed. The name must be the complete manifest resource name, as the public
        /// wrappers build it. Failures are logged only at Debug level, so the callers' own null
        /// checks are what turn them into errors.
        /// </summary>
        Dictionary<string, object> ReadAndParseJson(string jsonFileName)
        {
            try
            {
                _logger.Debug("ParseJsonFile: Filename: " + jsonFileName);

                // Resources are looked up only in the assembly that defines IDevice, so a file
                // embedded in any other assembly reports as not found.
                var assembly = typeof(IDevice).GetTypeInfo().Assembly;
                Stream? stream = assembly.GetManifestResourceStream(jsonFileName);
                if (stream == null)
                {
                    // Thrown so the dedicated catch below logs the missing name and the method
                    // falls through to return null.
                    throw new FileNotFoundException();
                }
                var reader = new StreamReader(stream);
                string json = reader.ReadToEnd();
                // Disposing the StreamReader also closes the underlying resource stream.
                reader.Dispose();
                Dictionary<string, object> dict = ParseDictionary(json);
                // Logs only the top-level keys, as a trace of which sections the file holds.
                foreach (var pair in dict)
                {
                    _logger.Debug("ParseJsonFile: Node: " + pair.Key);
                }
                return dict;
            }
            catch (FileNotFoundException ex)
            {
                _logger.Debug("ParseJsonFile: File Not Found Exception for file " + jsonFileName + " caught, ex = " + ex.Message);
            }
            catch (Exception ex)
            {
                _logger.Debug("ParseJsonFile: General Exception caught, ex = " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Reads a sensor mapping list from the first entry of the "properties" section, whatever
        /// its key. Every item carrying both "sid" and "sensorName" becomes a
        /// ChannelSensorNameMapping, and other items are skipped. Any exception, including a
        /// missing file, ends parsing and returns the mappings collected so far, possibly none.
        /// </summary>
        List<ChannelSensorNameMapping> ParseMBUSSensorMappingFile(string jsonFileName)
        {
            List<ChannelSensorNameMapping> sensorMapping = new List<ChannelSensorNameMapping>();

            try
            {
                Dictionary<string, object> dict = ReadAndParseJson(jsonFileName);
                if (dict == null)
                {
                    // Converts the null result into an exception so the catch below logs it and
                    // the caller gets an empty list.
                    throw new FileNotFoundException();
                }

                if (dict.ContainsKey("properties"))
                {
                    var properties = dict["properties"] as Dictionary<string, object>;
                    if (properties.Count == 0)
                    {
                        throw new KeyNotFoundException();
                    }
                    var mappingSection = properties.FirstOrDefault();

                    var mapping = mappingSection.Value as List<object>;
                    foreach (Dictionary<string, object> map in mapping)
                    {
                        if (map.ContainsKey("sid") && map.ContainsKey("sensorName"))
                        {
                            // "sid" is bare hexadecimal text, so "1A" gives 26; a "0x" prefix is
                            // not accepted by NumberStyles.HexNumber and ends the parse. Absent
                            // keys default to not derived, configurable, logging enabled,
                            // DependsOn null rather than an empty list, and Order -1.
                            // "dependantOn" is split on commas without trimming, so "3, 4" gives
                            // "3" and " 4".
                            var channelSensorNameMapping = new ChannelSensorNameMapping
                            {
                                SID = UInt16.Parse((string)map["sid"], NumberStyles.HexNumber),
                                SensorName = (string)map["sensorName"],
                                IsDerived = map.ContainsKey("isDerived") ? Convert.ToBoolean(map["isDerived"]) : false,
                                IsConfigurable = map.ContainsKey("isConfigurable") ? Convert.ToBoolean(map["isConfigurable"]) : true,
                                IsLoggingEnabled = !map.ContainsKey("sensorEnabled") ? true : Convert.ToBoolean(map["sensorEnabled"]),
                                DependsOn = map.ContainsKey("dependantOn") ? ((string)map["dependantOn"]).Split(',').ToList() : null,
                                Order = map.ContainsKey("order") ? Convert.ToInt32(map["order"]) : -1
                            };
                            sensorMapping.Add(channelSensorNameMapping);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"ParseMBUSSensorMappingFile => {ex.ToString()}");
            }

            return sensorMapping;
        }

        /// <summary>
        /// Reads the list under the "sensors" key of the "properties" section and maps each item
        /// that has a "type" to a USBChannelSensorMapping; items without "type" are skipped.
        /// Without a "sensors" key, FirstOrDefault yields a pair with a null value, the loop
        /// throws, and the catch leaves an empty list.
        /// </summary>
        List<USBChannelSensorMapping> ParseUSBMappingFile(string jsonFileName)
        {
            List<USBChannelSensorMapping> sensorMapping = new List<USBChannelSensorMapping>();

            try
            {
                Dictionary<string, object> dict = ReadAndParseJson(jsonFileName);
                if (dict == null)
                {
                    throw new FileNotFoundException();
                }

                if (dict.ContainsKey("properties"))
                {
                    var properties = dict["properties"] as Dictionary<string, object>;
                    if (properties.Count == 0)
                    {
                        throw new KeyNotFoundException();
                    }

                    var mappingSection = properties.Where(x => x.Key == "sensors").FirstOrDefault();

                    var mapping = mappingSection.Value as List<object>;

                    //search each of the properties sections, and those that match against supported types
                    foreach (Dictionary<string, object> map in mapping)
                    {
                        if (map.ContainsKey("type"))
                        {
                            // The type name is matched against SensorType ignoring case. offset,
                            // order and sensorOrdinal are required and are unboxed as long before
                            // narrowing, so the parsed tree must hold them as long values. A
                            // missing key or another boxed type throws and stops the remaining
                            // items.
                            sensorMapping.Add(new USBChannelSensorMapping
                            {
                                SensorType = (SensorType)Enum.Parse(typeof(SensorType), (string)map["type"], true),
                                Offset = (int)(long)map["offset"],
                                Order = (int)(long)map["order"],
                                SensorOrdinal = (int)(long)map["sensorOrdinal"]
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"ParseUSBsMappingFile => {ex.ToString()}");
            }

            // Sorting happens after the catch, so even a partial list comes back in ascending
            // Order. OrderBy is stable, so equal Order values keep their file order.
            sensorMapping = sensorMapping.OrderBy(x => x.Order).ToList();

            return sensorMapping;
        }


        /// <summary>
        /// Each top-level key of the file names a standard, and its value is a list of points with
        /// "TempC" and "Conductivity". The result maps each standard name to its points in file
        /// order. Both values are unboxed directly as double, so they must be held as doubles in
        /// the parsed tree. An error keeps the standards completed before it and drops the one in
        /// progress.
        /// </summary>
        Dictionary<string, List<ConductivitySolutionReferenceModel>> ParseConductivitySolutionReferenceJsonFile(string jsonFileName)
        {
            var conductivityStandards = new Dictionary<string, List<ConductivitySolutionReferenceModel>>();

            try
            {
                Dictionary<string, object> dict = ReadAndParseJson(jsonFileName);
                if (dict == null)
                {
                    throw new FileNotFoundException();
                }

                foreach (var standards in dict)
                {
                    List<ConductivitySolutionReferenceModel> conductivityDefinitionList = new List<ConductivitySolutionReferenceModel>();

                    List<object> tempConductivityList = (List<object>)standards.Value;
                    foreach (Dictionary<string, object> definition in tempConductivityList)
                    {
                        conductivityDefinitionList.Add(new ConductivitySolutionReferenceModel((double)definition["TempC"], (double)definition["Conductivity"]));
                    }

                    conductivityStandards.Add(standards.Key, conductivityDefinitionList);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"ParseConductivitySolutionReferenceJsonFile => {ex.ToString()}");
            }

            return conductivityStandards;
        }



        /// <summary>
        /// Parses a device or sensor property file into _properties and returns that shared
        /// dictionary. The order is fixed: the model number comes first because sensor channels
        /// need it, then the base file, then each section under "properties", so the child's
        /// entries overwrite the parent's. Every failure path returns the shared dictionary as it
        /// stands, including entries from earlier calls or from a parent parsed before the failure.
        /// </summary>
        Dictionary<string, IDeviceProperty> ParseJsonFile(string jsonFileName, bool recursion, bool parseAdvertisementInfoOnly)
        {
            string deviceSection = string.Empty;
            Int16 modelNumber = 0;

            try
            {
                Dictionary<string, object> dict = ReadAndParseJson(jsonFileName);
                if (dict == null)
                {
                    // A missing or unreadable file adds nothing and returns the shared dictionary
                    // unchanged.
                    return _properties; //empty properties dictionary
                }

                //Get the specific device model number
                if (dict.ContainsKey("fileMetadata"))
                {
                    Dictionary<string, object> metadata = dict["fileMetadata"] as Dictionary<string, object>;
                    // Only the first space-separated token of PID is converted, so "123 ABC" gives
                    // model number 123. A token outside the Int16 range throws and is reported by
                    // the generic catch. Without fileMetadata the model number stays 0.
                    modelNumber = Convert.ToInt16(metadata["PID"].ToString().Split(' ')[0]);
                    string modelName = metadata["Model"].ToString();
                }

                //parse the base (parent: PUC) device json file
                if (dict.ContainsKey("base"))
                {
                    Dictionary<string, object> parentBase = dict["base"] as Dictionary<string, object>;
                    string parentBaseFilename = parentBase["propValue"].ToString();
                    _logger.Verbose($"ParseJsonFile: \"base\" property = {parentBase["propName"]}\t{parentBase["propType"]}\t{parentBase["propValue"]}");

                    // With recursion set, the parent named by propValue is parsed first into the
                    // same _properties, and its own base is followed in turn. The parent is always
                    // resolved under the logger metadata prefix, even when this file is a sensor
                    // file. Its "configurable" section is always parsed, since false is passed for
                    // parseAdvertisementInfoOnly.
                    if (recursion && ParseLoggerJsonFile(parentBaseFilename, recursion, false) == null)
                    {
                        return _properties; //empty properties dictionary
                    }
                }

                // Process all the json packet's sections looking for properties
                deviceSection = "properties"; //Current processing section


                if (!dict.ContainsKey(deviceSection))
                {
                    // Caught below, where only the message is logged.
                    throw new KeyNotFoundException($"ParseJsonFile: No \"{deviceSection}\" section in file {jsonFileName}");
                }
                var perperties = dict["properties"] as Dictionary<string, object>;

                if (perperties.Count == 0)
                {
                    return _properties; //empty properties dictionary
                }

                //search each of the properties sections, and those that match against supported types
                foreach (var property in perperties)
                {
                    // Advertisement-only parsing skips just the "configurable" section;
                    // "readonly", "sensors" and any other sections are still parsed.
                    if (parseAdvertisementInfoOnly && property.Key == "configurable")
                    {
                        continue;
                    }
                    _logger.Debug($"============ ParseJsonFile: {jsonFileName} \"{property.Key}\" section ============");
                    // ParseProperties catches its own errors, so a broken section does not stop
                    // the sections after it.
                    ParseProperties(property, jsonFileName, modelNumber);
                }
            }
            catch (KeyNotFoundException ex)
            {
                _logger.Error(ex.Message);
            }
            catch (Exception ex)
            {
                _logger.Error($"ParseJsonFile: Handling \"{deviceSection}\" section, caught generic exception = {ex.Message}");
            }

            return _properties;
        }


        /// <summary>
        /// Each item of the section's list goes through ManufactureDeviceProperty with a category
        /// chosen from the section name. An exception abandons the rest of this section, but items
        /// already added to _properties stay.
        /// </summary>
        void ParseProperties(KeyValuePair<string, object> propertyCategory, string jsonFileName, short modelNumber)
        {
            try
            {
                var propertyList = propertyCategory.Value as List<object>;

                foreach (Dictionary<string, object> property in propertyList)
                {
                    if (propertyCategory.Key != "sensors")
                    {
                        // Only the logging differs by section. "sensors" items carry sensorName
                        // and channelName instead of propName and propType, and a missing key here
                        // throws before the item is built.
                        _logger.Verbose($"Parsing Properties: {property["propName"]}\t{property["propType"]}");
                    }
                    else
                    {
                        _logger.Verbose($"Parsing Properties: {property["sensorName"]}\t{property["channelName"]}");
                    }

                    IDeviceProperty deviceProperty = ManufactureDeviceProperty(property, GetpropertyCategory(propertyCategory.Key), modelNumber);
                    // Configurable and read-only properties were already stored inside
                    // ManufactureDeviceProperty, so this stores the same key and object again. For
                    // sensor items the result is the new SensorPort property, or null when the
                    // port already existed, which AddToProperties ignores.
                    AddToProperties(deviceProperty);
                }
            }
            catch (KeyNotFoundException ex)
            {
                _logger.Error(ex.Message);
            }
            catch (Exception ex)
            {
                _logger.Error($"ParseProperties: Handling \"{propertyCategory.Key}\" section, caught generic exception = {ex.Message}");
            }
        }


        /// <summary>
        /// Only the exact names "readonly" and "sensors" select other categories. Every other
        /// section name is treated as Configurable, so its items need propName, propType and
        /// propValue.
        /// </summary>
        PropertyType GetpropertyCategory(string categoryName)
        {
            switch (categoryName)
            {
                case "configurable": return PropertyType.Configurable;
                case "readonly": return PropertyType.ReadOnly;
                case "sensors": return PropertyType.Sensor;
                default: return PropertyType.Configurable;
            }
        }

        /// <summary>
        /// Last writer wins: a property whose name already exists replaces the earlier one, and a
        /// null property is ignored.
        /// </summary>
        void AddToProperties(IDeviceProperty deviceProperty)
        {
            if (deviceProperty != null)
            {
                if (_properties.ContainsKey(deviceProperty.PropertyName))
                {
                    _properties.Remove(deviceProperty.PropertyName);
                }

                _properties.Add(deviceProperty.PropertyName, deviceProperty);
            }
        }

        /// <summary>
        /// Maps the file's type names to PropertyValueType by exact, case-sensitive match.
        /// "dynamic_intervals" and "loggingIntervals" both map to LoggingIntervals, and "string"
        /// keeps the String default. Any other name gives Unknown and a debug message rather than
        /// an error.
        /// </summary>
        PropertyValueType ConvertTagType(string typeName)
        {
            PropertyValueType propertyType = PropertyValueType.String;

            switch (typeName)
            {
                case "double": propertyType = PropertyValueType.Float64; break;
                case "float": propertyType = PropertyValueType.Float32; break;
                case "byte": propertyType = PropertyValueType.Byte; break;
                case "short": propertyType = PropertyValueType.Int16; break;
                case "ushort": propertyType = PropertyValueType.UInt16; break;
                case "integer": propertyType = PropertyValueType.Int32; break;
                case "long": propertyType = PropertyValueType.Int64; break;
                case "boolean": propertyType = PropertyValueType.Boolean; break;
                case "method": propertyType = PropertyValueType.Method; break;
                case "datetime": propertyType = PropertyValueType.DateTime; break;
                case "timespan": propertyType = PropertyValueType.TimeSpan; break;
                case "bytestream": propertyType = PropertyValueType.ByteStream; break;
                case "dynamic_ph": propertyType = PropertyValueType.PHCalibration; break;
                case "dynamic_conductivity": propertyType = PropertyValueType.ConductivityCalibration; break;
                case "dynamic_intervals":
                case "loggingIntervals": propertyType = PropertyValueType.LoggingIntervals; break;
                case "array_float": propertyType = PropertyValueType.FloatArray; break;
                case "array_string": propertyType = PropertyValueType.StringArray; break;
                case "string":
                    break;
                default:
                    propertyType = PropertyValueType.Unknown;
                    _logger.Debug("ConvertTagType: Unknown property type = " + typeName);
                    break;
            }

            return propertyType;
        }

        /// <summary>
        /// Only a pH calibration value that arrives as a list is converted, into a
        /// PHCalibrationArray. Every other value node reaches DevicePropertyBuilder.Build exactly
        /// as it came from the parsed tree.
        /// </summary>
        IDeviceProperty BuildProperty(string propertyName, object valueNode, PropertyValueType dataType, PropertyType propertyType, bool isRealTime = false, bool isMinimal = false)
        {
            // A pH calibration list is given as a list of calibrations, each with its slope,
            // offset and date.
            if (dataType == PropertyValueType.PHCalibration && valueNode is List<object> calibrations)
            {
                var calibrationArray = new PHCalibrationArray();
                foreach (Dictionary<string, object> calibration in calibrations)
                {
                    // Each calibration needs Slope, Offset and Date. The doubles use the invariant
                    // culture and Date is converted to a 32-bit integer, so a missing key or an
                    // out-of-range Date throws to the caller.
                    calibrationArray.Add(new PHCalibration
                    {
                        Slope = Convert.ToDouble(calibration["Slope"], CultureInfo.InvariantCulture),
                        Offset = Convert.ToDouble(calibration["Offset"], CultureInfo.InvariantCulture),
                        Date = Convert.ToInt32(calibration["Date"], CultureInfo.InvariantCulture)
                    });
                }
                valueNode = calibrationArray;
            }
            return DevicePropertyBuilder.Build(propertyName, valueNode, dataType, propertyType, isRealTime, isMinimal);
        }

        /// <summary>
        /// A null list gives null, not an empty list. An exception stops the loop and returns the
        /// options built before it. Nested multiple-choice options come back here through
        /// ManufactureOption.
        /// </summary>
        List<PropertyOption> ExtractOptions(List<object> options)
        {
            if (options == null)
                return null;

            var propertyOptions = new List<PropertyOption>();
            try
            {
                foreach (var option in options)
                {
                    propertyOptions.Add(ManufactureOption((Dictionary<string, object>)option));
                }
            }
            catch (Exception ex)
            {
                _logger.Error("ExtractOptions: Exception: " + ex.Message);
            }

            return propertyOptions;
        }

        PropertyOption ManufactureOption(Dictionary<string, object> jsonOptions)
        {
            // "type", "name" and "text" are required and throw KeyNotFoundException when missing.
            // Only "value" is optional and defaults to the empty string.
            string optionTypeString = jsonOptions["type"].ToString();

            string name = jsonOptions["name"].ToString();
            string value = "";
            if (jsonOptions.ContainsKey("value"))
            {
                value = jsonOptions["value"].ToString();
            }
            string text = jsonOptions["text"].ToString();

            switch (optionTypeString)
            {
                case "Range":
                    // Range bounds are parsed as long from their text form, so 10 and "10" both
                    // work, but 10.5 throws.
                    long high = long.Parse(jsonOptions["high"].ToString());
                    long low = long.Parse(jsonOptions["low"].ToString());
                    return new RangePropertyOptions(OptionType.Range, text, low, high, name, value, OptionUnit.Nil);
                case "MultipleChoice":
                    List<object>? options = jsonOptions["options"] as List<object>;
                    var extractedOptions = ExtractOptions(options);
                    return new MultipleChoicePropertyOptions(OptionType.MultipleChoices, text, extractedOptions, name, value, OptionUnit.Nil);
                // Any type other than "Range" or "MultipleChoice" becomes a primitive option, and
                // every option gets OptionUnit.Nil.
                default:
                    return new PropertyOption(OptionType.Primitive, text, name, value, OptionUnit.Nil);
            }
        }

        /// <summary>
        /// Builds one property from a section item. Configurable and read-only items become a value
        /// property, which is stored here and also returned. Sensor items instead produce a
        /// Channel{channelId} property and, when needed, a shared SensorPort{n} property. Only the
        /// port property is returned, and only when it was newly created.
        /// </summary>
        IDeviceProperty ManufactureDeviceProperty(Dictionary<string, object> propertyItem, PropertyType propertyCategory, short modelNumber)
        {
            IDeviceProperty deviceProperty = null;

            switch (propertyCategory)
            {
                case PropertyType.Configurable:
                case PropertyType.ReadOnly:
                    {
                        _logger.Verbose($"ManufactureDeviceProperty: {propertyItem["propName"]}\t{propertyItem["propType"]}\t{propertyItem["propValue"]}");

                        // propName, propType and propValue are required. A missing one throws
                        // KeyNotFoundException, which ParseProperties catches and which ends the
                        // section.
                        var propertyName = propertyItem["propName"];
                        var propertyType = propertyItem["propType"];
                        var propertyValue = propertyItem["propValue"];

                        bool isRealTime = false;
                        if (propertyItem.ContainsKey("isRealTime"))
                        {
                            // isRealTime and isMinimal default to false when absent.
                            isRealTime = Convert.ToBoolean(propertyItem["isRealTime"]);
                        }

                        bool isMinimal = false;
                        if (propertyItem.ContainsKey("isMinimal"))
                        {
                            isMinimal = Convert.ToBoolean(propertyItem["isMinimal"]);
                        }

                        if (propertyItem.ContainsKey("options"))
                        {
                            var options = ExtractOptions(propertyItem["options"] as List<object>);
                        }

                        var propertyDataType = ConvertTagType((string)propertyType);

                        // propType is cast to string, so a non-string type value throws
                        // InvalidCastException.
                        deviceProperty = BuildProperty(propertyName.ToString(), propertyValue, propertyDataType, propertyCategory, isRealTime, isMinimal);

                        AddToProperties(deviceProperty);
                    }
                    break;
                case PropertyType.Sensor:
                    {
                        byte rngGain = 0;
                        // channelName, sensorOrdinal, sensorEnabled and sensorName are required
                        // for every sensor item; channelName is converted to the numeric channel
                        // id.
                        int channelId = Convert.ToInt32(propertyItem["channelName"]);
                        byte sensorOrdinal = Convert.ToByte(propertyItem["sensorOrdinal"]);
                        bool isSensorEnabled = Convert.ToBoolean(propertyItem["sensorEnabled"]);
                        var sensorName = propertyItem["sensorName"].ToString();

                        if (UtilityMethods.IsUX120Logger(modelNumber))
                        {
                            // registerGain is read, and required, only for models that
                            // IsUX120Logger accepts; for other models the gain stays 0.
                            rngGain = Convert.ToByte(propertyItem["registerGain"]);
                        }

                        // Defaults for the optional keys: channel enabled, advertised, not
                        // interchangeable, not derived, not configurable, hidden by default, no
                        // dependencies, order -1, port 1 and offset 0.
                        string sensorType = string.Empty;
                        bool channelEnabled = true;
                        bool isInterchangeable = false;
                        bool isDerived = false;
                        bool isConfigurable = false;
                        bool isAdvertised = true;
                        bool defaultVisible = false;
                        int[] dependentOn = new int[] { };
                        int order = -1;
                        int sensorPort = 1;
                        int offset = 0; //needed for UX90-003

                        if (propertyItem.ContainsKey("type"))
                            sensorType = propertyItem["type"].ToString();
                        if (propertyItem.ContainsKey("channelEnabled"))
                            channelEnabled = Convert.ToBoolean(propertyItem["channelEnabled"].ToString());
                        if (propertyItem.ContainsKey("isInterchangable"))
                            isInterchangeable = Convert.ToBoolean(propertyItem["isInterchangable"].ToString());
                        if (propertyItem.ContainsKey("isDerived"))
                            isDerived = Convert.ToBoolean(propertyItem["isDerived"].ToString());
                        if (propertyItem.ContainsKey("isConfigurable"))
                            isConfigurable = Convert.ToBoolean(propertyItem["isConfigurable"].ToString());
                        if (propertyItem.ContainsKey("dependantOn"))
                            dependentOn = propertyItem["dependantOn"].ToString()?.ToString().Split(',').Select<string, int>(o => int.Parse(o)).ToArray() ?? new int[] { };
                        if (propertyItem.ContainsKey("isAdvertised"))
                            isAdvertised = Convert.ToBoolean(propertyItem["isAdvertised"].ToString());
                        if (propertyItem.ContainsKey("order"))
                            order = Convert.ToInt32(propertyItem["order"].ToString());
                        if (propertyItem.ContainsKey("defaultVisible"))
                            defaultVisible = Convert.ToBoolean(propertyItem["defaultVisible"].ToString());
                        if (propertyItem.ContainsKey("sensorPort"))
                            sensorPort = Convert.ToInt32(propertyItem["sensorPort"].ToString());
                        if (propertyItem.ContainsKey("offset"))
                            offset = Convert.ToInt32(propertyItem["offset"].ToString());

                        // The spec lookup is keyed by the pair of model number and channel id. It
                        // yields the sensor spec, the channel configuration spec and the Xfer used
                        // below.
                        var channelSpec = SensorTable.Instance[(modelNumber, channelId)];
                        var sensorSpec = channelSpec.Item1;
                        var channelConfigpec = channelSpec.Item2;
                        var xfer = channelSpec.Item3;

                        // The concrete channel type comes from CreateChannel for the spec's sensor
                        // name and model. UX90 channels additionally get the offset and UX120
                        // channels the register gain.
                        var channel = CreateChannel(sensorSpec.SensorName, modelNumber) as Channel;

                        if (channel is LorraVex.Common.Sensors.UX90Channel ux90Channel)
                            ux90Channel.Offset = offset;
                        channel.Ordinal = sensorOrdinal;
                        channel.ChannelEnabled = channelEnabled;
                        channel.IsDerived = isDerived;
                        channel.IsConfigurable = isConfigurable;
                        channel.IsAdvertised = isAdvertised;
                        channel.ChannelId = channelId;
                        channel.Order = order;
                        channel.DefaultVisible = defaultVisible;
                        channel.Type = sensorType;
                        channel.Xfer = xfer;
                        channel.SensorSpec = sensorSpec;
                        channel.ChannelSpec = channelConfigpec;
                        channel.DependentOn = dependentOn;
                        channel.SensorPort = $"SensorPort{sensorPort}";
                        channel.IsLoggingEnabled = isSensorEnabled;
                        if (channel is LorraVex.Common.Sensors.UX120Channel ux120Channel)
                            ux120Channel.RegisterGain = rngGain;

                        //Very specific edge conditions to get around because of different sensor IDs for the Dew point channel
                        //There was a bug in the firmware (since fixed) where UX120 loggers had labelled dew point channels as 97 instead of 96
                        if (xfer is DewPointXfer1)
                        {
                            channel.ConfiguredSensorId = 96; //Dew point
                        }
                        if (sensorSpec != null)
                        {
                            channel.ConfiguredSensorId = sensorSpec.SID;
                        }

                        var sensorPortType = SensorPortType.OnBoard;
                        // The channel is always stored as Configurable, whatever section it came
                        // from.
                        IDeviceProperty? deviceChannel = DevicePropertyBuilder.Build<IChannel>($"Channel{channelId}",
                                                                                   channel,
                                                                                   PropertyType.Configurable,
                                                                                   false, false);
                        AddToProperties(deviceChannel);

                        IDeviceProperty sensorPortIDeviceProperty = null;
                        SensorPort sensorPropertyItemToBuild;
                        // Channels sharing a sensorPort number share one SensorPort property: the
                        // first creates it and later ones reuse it. A new port's plugged-in state
                        // comes from the string form of an IsSensorPluggedIn property already in
                        // _properties. That property counts only if it was parsed earlier, for
                        // example in a base file; otherwise the port is marked plugged in.
                        _properties.TryGetValue($"SensorPort{sensorPort}", out sensorPortIDeviceProperty);
                        if (sensorPortIDeviceProperty == null)
                        {
                            var isSensorPluggedIn = true;

                            if (_properties.ContainsKey("IsSensorPluggedIn"))
                            {
                                if (_properties["IsSensorPluggedIn"] != null)
                                {
                                    isSensorPluggedIn = Convert.ToBoolean(_properties["IsSensorPluggedIn"].ToString());
                                }
                            }

                            sensorPropertyItemToBuild = new SensorPort
                            {
                                IsInterchangeable = isInterchangeable,
                                PortType = sensorPortType,
                                IsPluggedIn = isSensorPluggedIn,
                            };

                            // Port type is always OnBoard here. IsInterchangeable comes from the
                            // item that created the port, and later channels on the same port do
                            // not change it.
                            deviceProperty = DevicePropertyBuilder.Build<ISensorPort>($"SensorPort{sensorPort}",
                                                                                   sensorPropertyItemToBuild,
                                                                                   PropertyType.Configurable,
                                                                                   false, false);
                            AddToProperties(deviceProperty);
                        }
                        else
                        {
                            // Relies on the existing entry holding an ISensorPort whose value is a
                            // SensorPort.
                            sensorPropertyItemToBuild = (SensorPort)(sensorPortIDeviceProperty as IDeviceProperty<ISensorPort>).Value;
                        }

                        if (sensorSpec != null)
                        {
                            // Configured and connected sensor are both set to this channel's SID.
                            // Without a sensor spec, the port's sensors are left as they were.
                            sensorPropertyItemToBuild.ConfiguredSensor = new Sensor { SensorID = sensorSpec.SID };
                            sensorPropertyItemToBuild.ConnectedSensor = new Sensor { SensorID = sensorSpec.SID };
                        }
                    }
                    break;
            }

            // Null for sensor items whose port already existed; AddToProperties skips null.
            return deviceProperty;
        }

        //Convenience function to parse child class JSON property files AND the parent's "Base" (PUC) JSON file
        public Dictionary<string, IDeviceProperty> ParseLoggerJsonFile(string fileName, bool recursion, bool parseAdvertisementInfoOnly = false)
        {
            // Appends ".json" when absent and prefixes the logger metadata namespace, so "Model1"
            // becomes "LorraVex.Abstractions.Devices.Metadata.Model1.json". The returned
            // dictionary is the instance's shared _properties.
            var file = fileName;
            if (!file.EndsWith(".json")) file = fileName + ".json";
            var jsonFileRawname = $"LorraVex.Abstractions.Devices.Metadata.{file}";
            return ParseJsonFile(jsonFileRawname, recursion, parseAdvertisementInfoOnly);
        }

        public Dictionary<string, IDeviceProperty> ParseSensorJsonFile(string fileName, bool recursion, bool parseAdvertisementInfoOnly = false)
        {
            // Same naming as ParseLoggerJsonFile but under the sensor metadata namespace. A base
            // file named inside is still looked up under the logger namespace.
            var file = fileName;
            if (!file.EndsWith(".json")) file = fileName + ".json";

            //LorraVex.Abstractions.Shared/Sensors/Metadata/
            var jsonFileRawname = $"LorraVex.Abstractions.Sensors.Metadata.{file}";
            return ParseJsonFile(jsonFileRawname, recursion, parseAdvertisementInfoOnly);
        }

        public List<ChannelSensorNameMapping> ParseDynamicSensorMappingJsonFile(string fileName)
        {
            // Resolved under the sensor metadata namespace and parsed by the MBUS mapping parser,
            // so any failure returns an empty or partial list.
            var file = fileName;
            if (!file.EndsWith(".json")) file = fileName + ".json";
            //LorraVex.Abstractions.Shared/Sensors/Metadata/
            var jsonFileRawname = $"LorraVex.Abstractions.Sensors.Metadata.{file}";
            return ParseMBUSSensorMappingFile(jsonFileRawname);
        }

        public List<USBChannelSensorMapping> ParseUSBMappingJsonFile(string fileName)
        {
            // Resolved under the logger metadata namespace, unlike the sensor mapping files.
            var file = fileName;
            if (!file.EndsWith(".json")) file = fileName + ".json";
            var jsonFileRawname = $"LorraVex.Abstractions.Devices.Metadata.{file}";
            return ParseUSBMappingFile(jsonFileRawname);
        }

        /// <summary>
        /// Parse the Conductivity Solution File and return List
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Dictionary<string, List<ConductivitySolutionReferenceModel>> ParseConductivitySolutionReferenceFile(string fileName = "")
        {
            // Unlike the other public methods, the name is used as a complete resource name with
            // no prefix or ".json" added. Null, empty or whitespace selects the default reference
            // file.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                fileName = "LorraVex.Abstractions.Devices.Calibration.Conductivity.ConductivitySolutionReferenceData.json";
            }

            var conductivityStandards = ParseConductivitySolutionReferenceJsonFile(fileName);

            return conductivityStandards;
        }
    }
}
