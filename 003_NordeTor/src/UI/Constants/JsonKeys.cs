/*
 * Holds the element and property names used in configuration JSON, as const strings on a
 * non-static class. The first group names fields within an element, the Type constants name kinds
 * of element, and the last two name number types. Several values match text in ConfigKeys or
 * AppConstants, while some similar-looking names carry different text; lookups depend only on the
 * values.
 */
using System;

namespace NordeTor.UI.Constants
{
    public class JSONKeys
    {
        // JSON Element keys
        public const string ConfigDisplayControl = "DisplayControl";
        public const string ConfigDisplayName = "DisplayName";
        public const string ConfigPlaceholderName = "PlaceHolderName";
        public const string ConfigDefaultName = "Default";
        public const string ConfigIsInverted = "IsInverted";
        public const string ConfigPropertyName = "PropertyName";
        public const string ConfigMaxSensorNameLength = "MaxSensorNameLength";
        public const string ConfigMemoryOptions = "MemoryOptions";
        public const string ConfigValue = "Value";
        public const string ConfigName = "Name";
        public const string ConfigDevelopmentOption = "DevelopmentOption";
        public const string ConfigButtonOptions = "ButtonOptions";
        /// <summary>
        /// "StartLogging" is also the value of TypeStartLogging, so one string serves both as an
        /// element key here and as a type name below.
        /// </summary>
        public const string ConfigStartLogging = "StartLogging";
        public const string ConfigMinName = "Min";
        public const string ConfigMaxName = "Max";
        public const string ConfigIsHighEnabled = "IsHighEnabled";
        public const string ConfigIsLowEnabled = "IsLowEnabled";
        public const string ConfigChannel = "Channel";
        /// <summary>
        /// Same "LoggingMode" text as TypeLoggingMode and ConfigKeys.ConfigLoggingMode.
        /// </summary>
        public const string ConfigLoggingMode = "LoggingMode";
        public const string ConfigAllowNewEntries = "AllowNewEntries";
        public const string ConfigAllowMultipleSelect = "AllowMultipleSelect";
        public const string ConfigIsEditable = "IsEditable";
        /// <summary>
        /// ConfigIsMandatory and ConfigIsRequired, further down, are different keys: "IsMandatory"
        /// and "IsRequired".
        /// </summary>
        public const string ConfigIsMandatory = "IsMandatory";
        public const string ConfigWarningInfo = "WarningInfo";

        public const string ConfigBurstModeSensors = "BurstModeSensors";


        /// <summary>
        /// The key is "CustomizationMethod"; AppConstants.CustomiztionMethod holds the different
        /// text "Customize", so the two are not interchangeable.
        /// </summary>
        public const string ConfiCustomizationMethod = "CustomizationMethod";
        public const string IsExpander = "IsExpander";
        public const string IsExclusive = "IsExclusive";
        public const string ConfiFormatValueMethod = "FormatValueMethod";

        public const string ConfiMaxLength = "MaxLength";
        public const string ConfigOrdinal = "Ordinal";
        public const string ConfigSensorType = "SensorType";
        public const string ConfigCustomConfigurations = "CustomConfigurations";
        public const string ConfigLoggingAlwaysEnabled = "LoggingAlwaysEnabled";
        public const string ConfigDependsOn = "DependsOn";
        public const string ConfigIsDynamic = "IsDynamic";
        public const string ConfigType = "Type";
        /// <summary>
        /// This is "ReferenceLevelUnits", unlike ConfigKeys.ConfigReferenceWaterLevelUnits
        /// ("ReferenceWaterLevelUnits"), while ConfigWaterDensityUnits matches
        /// ConfigKeys.ConfigWaterDensityUnits exactly.
        /// </summary>
        public const string ConfigReferenceLevelUnits = "ReferenceLevelUnits";
        public const string ConfigWaterDensityUnits = "WaterDensityUnits";
        /// <summary>
        /// Same text as ConfigKeys.ConfigDescription.
        /// </summary>
        public const string ConfigDescription = "Description";
        public const string ConfigActionName = "ActionName";
        public const string ConfigStartLoggerOn = "StartLoggerOn";

        /// <summary>
        /// The key text is "Keyboard", not "KeyboardType".
        /// </summary>
        public const string ConfigKeyboardType = "Keyboard";
        public const string ConfigNumberType = "NumberType";

        // Config SETTINGS
        public const string ConfigSingleIntervalOptions = "SingleIntervalOptions";
        /// <summary>
        /// Uses the same text as AppConstants.DEVICE_CONFIG_SECTION_LOGGING_SETUP.
        /// </summary>
        public const string ConfigSectionLoggingSetup = "LoggingSetup";

        public const string ConfigIsRequired = "IsRequired";
        public const string ConfigCustomMessage = "CustomMessage";
        /// <summary>
        /// Same text as ConfigKeys.ConfigInternalLoggingType; the external counterpart below has no
        /// matching ConfigKeys member.
        /// </summary>
        public const string ConfigInternalLoggingType = "InternalLoggingType";

        public const string ConfigExternalLoggingType = "ExternalLoggingType";
        public const string ConfigOptionCustom = "ConfigOptionCustom";
        public const string ConfigNamePulse = "ConfigNamePulse";

        // JSON Property names
        public const string TypeInternalExternalLoggingConfig = "InternalExternalLoggingConfig";
        public const string TypeLCDConfig = "LCDConfig";
        public const string TypeSensorConfigWithStats = "SensorConfigWithStats";
        /// <summary>
        /// Same text as ConfigKeys.ConfigWiperSettings.
        /// </summary>
        public const string TypeWiperSettings = "WiperSettings";
        public const string TypeOnOffSwtich = "OnOffSwtich";
        public const string TypeEntry = "Entry";
        public const string TypeOptionsSelect = "OptionsSelect";
        public const string TypeSensorConfig = "SensorConfig";
        public const string TypeStopLogging = "StopLogging";
        public const string TypeStartLogging = "StartLogging";
        /// <summary>
        /// Same text as ConfigKeys.ConfigLoggingInterval, so "LoggingInterval" names both a setting
        /// key and an element type.
        /// </summary>
        public const string TypeLoggingInterval = "LoggingInterval";
        public const string TypeLoggingMode = "LoggingMode";
        public const string TypeLoggingCapacity = "LoggingCapacity";
        public const string TypeNetworkSettings = "NetworkSettings";
        public const string TypeRadioSelection = "RadioSelection";
        public const string TypeWiFiConfig = "WiFiConfig";
        public const string TypeEthernetConfig = "EthernetConfig";
        public const string TypeTimeZone = "TimeZone";
        public const string TypeStaticInfo = "StaticInfo";
        public const string TypeWaterLevel = "WaterLevel";
        /// <summary>
        /// "MultiRateLoggingInterval" is its own type name and does not begin with
        /// "LoggingInterval", so a starts-with test against TypeLoggingInterval misses it while a
        /// contains test finds it.
        /// </summary>
        public const string TypeMultiRateLoggingInterval = "MultiRateLoggingInterval";
        public const string TypeConfigLock = "ConfigLock";
        /// <summary>
        /// Uses the same text as AppConstants.DEVICE_CONFIG_SECTION_HOBOLINK_INTEGRATION.
        /// </summary>
        public const string TypeHoboLinkIntegration = "HoboLinkIntegration";

        // Number Types
        public const string TypeNumberTypeInteger = "Integer";
        public const string TypeNumberTypeFloat = "Float";
    }
}
