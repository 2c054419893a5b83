/*
 * Provides typed static accessors for localized UI text. Each accessor turns its own property name
 * into a string key and asks the class's static ResourceManager for that key under the static
 * resourceCulture. No getter caches, checks or changes the result: every read does a new lookup
 * and returns what the manager hands back. A change to resourceCulture therefore shows up on the
 * next read of any property. Text that a caller already copied into a control keeps its old value
 * until that caller reads the property again.
 */
namespace NordeTor.UI.Resources
{
    public partial class AppResources_ja
    {
        /// <summary>
        /// Every accessor below follows one pattern: the literal passed to GetString is spelled
        /// exactly like the property, so reading LabelNumberOfReadingsTaken asks for key
        /// "LabelNumberOfReadingsTaken". The key is only a string, so the compiler cannot catch a
        /// mismatch. Renaming the property leaves the lookup working as long as the literal stays
        /// the same. Editing the literal instead cuts the link to the resource entry.
        /// </summary>
        public static string LabelNumberOfReadingsTaken
        {
            // The culture argument is read from the static field at the moment of the call, not
            // captured when the class loads. If resourceCulture is set to another culture before
            // this getter runs, the same key can come back as different text.
            get => ResourceManager.GetString("LabelNumberOfReadingsTaken", resourceCulture);
        }
        /// <summary>
        /// This singular key and LabelNumberOfSamples below are two separate entries. Nothing here
        /// chooses between them by count. A caller showing 1 sample versus 5 samples must pick the
        /// matching property itself.
        /// </summary>
        public static string LabelNumberOfSample
        {
            get => ResourceManager.GetString("LabelNumberOfSample", resourceCulture);
        }
        public static string LabelNumberOfSamples
        {
            get => ResourceManager.GetString("LabelNumberOfSamples", resourceCulture);
        }
        /// <summary>
        /// LabelOff and LabelOn further down are independent lookups that share only the manager
        /// and culture. If one key has no entry, the other is not affected; each returns whatever
        /// the manager holds for its own key.
        /// </summary>
        public static string LabelOff
        {
            get => ResourceManager.GetString("LabelOff", resourceCulture);
        }
        /// <summary>
        /// With the standard ResourceManager, a key found in no culture's resources yields null
        /// instead of throwing. The getter passes that null through unchanged, so a caller that
        /// concatenates the value or reads LabelOffset.Length must check for null first.
        /// </summary>
        public static string LabelOffset
        {
            get => ResourceManager.GetString("LabelOffset", resourceCulture);
        }
        public static string LabelOn
        {
            get => ResourceManager.GetString("LabelOn", resourceCulture);
        }
        /// <summary>
        /// LabelOnDateHour and LabelOnDateTime are distinct keys that differ only in their last
        /// word. Any date or time value that goes with them is combined by the caller, because
        /// these getters only fetch text and never format it.
        /// </summary>
        public static string LabelOnDateHour
        {
            get => ResourceManager.GetString("LabelOnDateHour", resourceCulture);
        }
        public static string LabelOnDateTime
        {
            get => ResourceManager.GetString("LabelOnDateTime", resourceCulture);
        }
        /// <summary>
        /// This accessor is looked up under its own name like the rest. The literal must keep
        /// exactly this spelling, because the resource entry is matched by the whole key string.
        /// </summary>
        public static string LabelVelteTecany
        {
            get => ResourceManager.GetString("LabelVelteTecany", resourceCulture);
        }
        public static string LabelOpenHOBOFile
        {
            get => ResourceManager.GetString("LabelOpenHOBOFile", resourceCulture);
        }
        /// <summary>
        /// LabelPassword and LabelPasswordTag share a prefix but nothing else. The lookup matches
        /// whole keys only, so each one needs its own resource entry.
        /// </summary>
        public static string LabelPassword
        {
            get => ResourceManager.GetString("LabelPassword", resourceCulture);
        }
        public static string LabelPasswordTag
        {
            get => ResourceManager.GetString("LabelPasswordTag", resourceCulture);
        }
        /// <summary>
        /// The four LabelPH accessors are grouped by name only. Each makes its own GetString call,
        /// so showing all four costs four independent lookups against the same culture value, read
        /// four times.
        /// </summary>
        public static string LabelPHCalibrationPoint
        {
            get => ResourceManager.GetString("LabelPHCalibrationPoint", resourceCulture);
        }
        public static string LabelPHCalibrationValue
        {
            get => ResourceManager.GetString("LabelPHCalibrationValue", resourceCulture);
        }
        public static string LabelPHUncalibrated
        {
            get => ResourceManager.GetString("LabelPHUncalibrated", resourceCulture);
        }
        /// <summary>
        /// The key is spelled "LabelPHUncalibrationTime", which differs from the
        /// LabelPHUncalibrated key above. The two are not related in any way the lookup can see.
        /// </summary>
        public static string LabelPHUncalibrationTime
        {
            get => ResourceManager.GetString("LabelPHUncalibrationTime", resourceCulture);
        }
        public static string LabelPic
        {
            get => ResourceManager.GetString("LabelPic", resourceCulture);
        }
        /// <summary>
        /// Like every accessor here, LabelPickFwFile returns plain text only. Choosing or opening a
        /// file happens wherever the text is shown, not in this getter.
        /// </summary>
        public static string LabelPickFwFile
        {
            get => ResourceManager.GetString("LabelPickFwFile", resourceCulture);
        }
        public static string LabelPleaseSelectSensor
        {
            get => ResourceManager.GetString("LabelPleaseSelectSensor", resourceCulture);
        }
        /// <summary>
        /// LabelPrimaryDnsAddress and LabelSecondaryDnsAddress further down are parallel keys with
        /// separate entries. A translation added for one does not fill in the other.
        /// </summary>
        public static string LabelPrimaryDnsAddress
        {
            get => ResourceManager.GetString("LabelPrimaryDnsAddress", resourceCulture);
        }
        public static string LabelProbe
        {
            get => ResourceManager.GetString("LabelProbe", resourceCulture);
        }
        public static string LabelProduction
        {
            get => ResourceManager.GetString("LabelProduction", resourceCulture);
        }
        public static string LabelPurchaseDataPlan
        {
            get => ResourceManager.GetString("LabelPurchaseDataPlan", resourceCulture);
        }
        public static string LabelQueuedUploadFile
        {
            get => ResourceManager.GetString("LabelQueuedUploadFile", resourceCulture);
        }
        public static string LabelRadio
        {
            get => ResourceManager.GetString("LabelRadio", resourceCulture);
        }
        /// <summary>
        /// LabelRaiseAlarmAfter and LabelRetryingIn below read like lead-ins to a number. Any
        /// number is supplied by the caller, because these getters take no arguments and do no
        /// formatting.
        /// </summary>
        public static string LabelRaiseAlarmAfter
        {
            get => ResourceManager.GetString("LabelRaiseAlarmAfter", resourceCulture);
        }
        public static string LabelRaw
        {
            get => ResourceManager.GetString("LabelRaw", resourceCulture);
        }
        public static string LabelReadings
        {
            get => ResourceManager.GetString("LabelReadings", resourceCulture);
        }
        public static string LabelReadoutQueueStatus
        {
            get => ResourceManager.GetString("LabelReadoutQueueStatus", resourceCulture);
        }
        public static string LabelReferenceConductivity
        {
            get => ResourceManager.GetString("LabelReferenceConductivity", resourceCulture);
        }
        public static string LabelReferenceTime
        {
            get => ResourceManager.GetString("LabelReferenceTime", resourceCulture);
        }
        public static string LabelReferenceWaterLevel
        {
            get => ResourceManager.GetString("LabelReferenceWaterLevel", resourceCulture);
        }
        /// <summary>
        /// LabelREFERENCEWATERLEVEL_Caps sits beside LabelReferenceWaterLevel. They are two entries
        /// with their own keys, so the spelling and casing in each literal must match the resource
        /// data exactly for the intended text to come back.
        /// </summary>
        public static string LabelREFERENCEWATERLEVEL_Caps
        {
            get => ResourceManager.GetString("LabelREFERENCEWATERLEVEL_Caps", resourceCulture);
        }
        public static string LabelReferenceWaterLevelAssociatedCurrentData
        {
            get => ResourceManager.GetString("LabelReferenceWaterLevelAssociatedCurrentData", resourceCulture);
        }
        public static string LabelReferenceWaterLevelUnit
        {
            get => ResourceManager.GetString("LabelReferenceWaterLevelUnit", resourceCulture);
        }
        /// <summary>
        /// LabelREFERENCEWATERLEVELUNITS differs from LabelReferenceWaterLevelUnit above in casing
        /// and in its plural ending. They are separate lookups, and changing one literal to look
        /// like the other would make both properties read the same entry.
        /// </summary>
        public static string LabelREFERENCEWATERLEVELUNITS
        {
            get => ResourceManager.GetString("LabelREFERENCEWATERLEVELUNITS", resourceCulture);
        }
        public static string LabelRequiredAverage
        {
            get => ResourceManager.GetString("LabelRequiredAverage", resourceCulture);
        }
        public static string LabelRetryingIn
        {
            get => ResourceManager.GetString("LabelRetryingIn", resourceCulture);
        }
        public static string LabelRH
        {
            get => ResourceManager.GetString("LabelRH", resourceCulture);
        }
        public static string LabelRouterAddress
        {
            get => ResourceManager.GetString("LabelRouterAddress", resourceCulture);
        }
        public static string LabelSales
        {
            get => ResourceManager.GetString("LabelSales", resourceCulture);
        }
        public static string LabelSalesTitle
        {
            get => ResourceManager.GetString("LabelSalesTitle", resourceCulture);
        }
        public static string LabelSaltWater
        {
            get => ResourceManager.GetString("LabelSaltWater", resourceCulture);
        }
        public static string LabelSavingEthernetConfiguration
        {
            get => ResourceManager.GetString("LabelSavingEthernetConfiguration", resourceCulture);
        }
        public static string LabelSavingWifiConnectionSettings
        {
            get => ResourceManager.GetString("LabelSavingWifiConnectionSettings", resourceCulture);
        }
        public static string LabelScaled
        {
            get => ResourceManager.GetString("LabelScaled", resourceCulture);
        }
        /// <summary>
        /// LabelSecond and LabelSeconds are a singular and plural pair, each read separately. For
        /// example, a display of 1 versus 30 needs the caller to pick LabelSecond or LabelSeconds
        /// itself.
        /// </summary>
        public static string LabelSecond
        {
            get => ResourceManager.GetString("LabelSecond", resourceCulture);
        }
        public static string LabelSecondaryDnsAddress
        {
            get => ResourceManager.GetString("LabelSecondaryDnsAddress", resourceCulture);
        }
        public static string LabelSeconds
        {
            get => ResourceManager.GetString("LabelSeconds", resourceCulture);
        }
        public static string LabelSecurityKey
        {
            get => ResourceManager.GetString("LabelSecurityKey", resourceCulture);
        }
        public static string LabelSecuritySuite
        {
            get => ResourceManager.GetString("LabelSecuritySuite", resourceCulture);
        }
        public static string LabelSelectedExternalHoboFile
        {
            get => ResourceManager.GetString("LabelSelectedExternalHoboFile", resourceCulture);
        }
        public static string LabelSelectedRange
        {
            get => ResourceManager.GetString("LabelSelectedRange", resourceCulture);
        }
        public static string LabelSelectedSensor
        {
            get => ResourceManager.GetString("LabelSelectedSensor", resourceCulture);
        }
        public static string LabelSelectLoggingMode
        {
            get => ResourceManager.GetString("LabelSelectLoggingMode", resourceCulture);
        }
        /// <summary>
        /// LabelSelectRangeFor asks for one fixed key and appends nothing. Any sensor or channel
        /// name shown after it is joined by the caller.
        /// </summary>
        public static string LabelSelectRangeFor
        {
            get => ResourceManager.GetString("LabelSelectRangeFor", resourceCulture);
        }
        public static string LabelSelectTimeZone
        {
            get => ResourceManager.GetString("LabelSelectTimeZone", resourceCulture);
        }
        public static string LabelSensor
        {
            get => ResourceManager.GetString("LabelSensor", resourceCulture);
        }
        public static string LabelSensorAlarmed
        {
            get => ResourceManager.GetString("LabelSensorAlarmed", resourceCulture);
        }
        public static string LabelSensorConnected
        {
            get => ResourceManager.GetString("LabelSensorConnected", resourceCulture);
        }
        /// <summary>
        /// The four LabelSensorDisabled accessors from here on differ only in their suffixes. Each
        /// suffix is part of the key literal, so trimming or reordering a suffix in the literal
        /// points the property at a different entry, or at none.
        /// </summary>
        public static string LabelSensorDisabledCO2Inactive
        {
            get => ResourceManager.GetString("LabelSensorDisabledCO2Inactive", resourceCulture);
        }
        public static string LabelSensorDisabledDynamicConfigInactive
        {
            get => ResourceManager.GetString("LabelSensorDisabledDynamicConfigInactive", resourceCulture);
        }
        public static string LabelSensorDisabledPleaseEnableSensorLoggingAlarms
        {
            get => ResourceManager.GetString("LabelSensorDisabledPleaseEnableSensorLoggingAlarms", resourceCulture);
        }
        public static string LabelSensorDisabledPleaseEnableSensorLoggingBurst
        {
            get => ResourceManager.GetString("LabelSensorDisabledPleaseEnableSensorLoggingBurst", resourceCulture);
        }
        public static string LabelSensorError
        {
            get => ResourceManager.GetString("LabelSensorError", resourceCulture);
        }
        public static string LabelSensorMismatch
        {
            get => ResourceManager.GetString("LabelSensorMismatch", resourceCulture);
        }
        public static string LabelSensorName
        {
            get => ResourceManager.GetString("LabelSensorName", resourceCulture);
        }
        /// <summary>
        /// LabelSensorNamePlaceHolder spells "PlaceHolder" with a capital H in both the property
        /// and the key. Both must stay the same for the lookup to keep finding its entry.
        /// </summary>
        public static string LabelSensorNamePlaceHolder
        {
            get => ResourceManager.GetString("LabelSensorNamePlaceHolder", resourceCulture);
        }
        public static string LabelSensorNotConnected
        {
            get => ResourceManager.GetString("LabelSensorNotConnected", resourceCulture);
        }
        public static string LabelSensors
        {
            get => ResourceManager.GetString("LabelSensors", resourceCulture);
        }
        public static string LabelSensorsAndSetup
        {
            get => ResourceManager.GetString("LabelSensorsAndSetup", resourceCulture);
        }
        public static string LabelSensorsAndSetupNotConnected
        {
            get => ResourceManager.GetString("LabelSensorsAndSetupNotConnected", resourceCulture);
        }
        public static string LabelSensorSetup
        {
            get => ResourceManager.GetString("LabelSensorSetup", resourceCulture);
        }
        public static string LabelSensorStatus
        {
            get => ResourceManager.GetString("LabelSensorStatus", resourceCulture);
        }
        public static string LabelSensorType
        {
            get => ResourceManager.GetString("LabelSensorType", resourceCulture);
        }
        public static string LabelSeriesName
        {
            get => ResourceManager.GetString("LabelSeriesName", resourceCulture);
        }
        public static string LabelSetAutomatically
        {
            get => ResourceManager.GetString("LabelSetAutomatically", resourceCulture);
        }
        /// <summary>
        /// The key keeps the lowercase "with" that appears in the property name. Because the lookup
        /// uses the literal, that casing must match the resource entry exactly.
        /// </summary>
        public static string LabelShareDiagnosticswithOnset
        {
            get => ResourceManager.GetString("LabelShareDiagnosticswithOnset", resourceCulture);
        }
        public static string LabelShouldUseRefWaterLevel
        {
            get => ResourceManager.GetString("LabelShouldUseRefWaterLevel", resourceCulture);
        }
        public static string LabelShowOnlyMyDevices
        {
            get => ResourceManager.GetString("LabelShowOnlyMyDevices", resourceCulture);
        }
        public static string LabelSignalrHubUrl
        {
            get => ResourceManager.GetString("LabelSignalrHubUrl", resourceCulture);
        }
        public static string LabelSignalStrength
        {
            get => ResourceManager.GetString("LabelSignalStrength", resourceCulture);
        }
        public static string LabelSize
        {
            get => ResourceManager.GetString("LabelSize", resourceCulture);
        }
        public static string LabelSlope
        {
            get => ResourceManager.GetString("LabelSlope", resourceCulture);
        }
        /// <summary>
        /// LabelSSID and LabelSsidName are different keys even though they share letters. Each
        /// resolves on its own, so it is possible for only one of them to have a translation.
        /// </summary>
        public static string LabelSSID
        {
            get => ResourceManager.GetString("LabelSSID", resourceCulture);
        }
        public static string LabelSsidName
        {
            get => ResourceManager.GetString("LabelSsidName", resourceCulture);
        }
        public static string LabelStandardDeviation
        {
            get => ResourceManager.GetString("LabelStandardDeviation", resourceCulture);
        }
        public static string LabelStartedBy
        {
            get => ResourceManager.GetString("LabelStartedBy", resourceCulture);
        }
        public static string LabelStatistics
        {
            get => ResourceManager.GetString("LabelStatistics", resourceCulture);
        }
        public static string LabelStatisticsSamplingInterval
        {
            get => ResourceManager.GetString("LabelStatisticsSamplingInterval", resourceCulture);
        }
        /// <summary>
        /// The four LabelStatus accessors from here each return one fixed string. Deciding which
        /// connection state applies, and so which property to read, is left to the caller.
        /// </summary>
        public static string LabelStatusInternetStable
        {
            get => ResourceManager.GetString("LabelStatusInternetStable", resourceCulture);
        }
        public static string LabelStatusInternetUnstable
        {
            get => ResourceManager.GetString("LabelStatusInternetUnstable", resourceCulture);
        }
        public static string LabelStatusInvalidCredentials
        {
            get => ResourceManager.GetString("LabelStatusInvalidCredentials", resourceCulture);
        }
        public static string LabelStatusNoInternet
        {
            get => ResourceManager.GetString("LabelStatusNoInternet", resourceCulture);
        }
        public static string LabelStopLoggerQuestion
        {
            get => ResourceManager.GetString("LabelStopLoggerQuestion", resourceCulture);
        }
        public static string LabelStopLogging
        {
            get => ResourceManager.GetString("LabelStopLogging", resourceCulture);
        }
        /// <summary>
        /// The three LabelStopLogging...Options keys each fetch one block of text. The key choice
        /// is fixed at compile time, and reading all three makes three separate lookups.
        /// </summary>
        public static string LabelStopLoggingButtonOptions
        {
            get => ResourceManager.GetString("LabelStopLoggingButtonOptions", resourceCulture);
        }
        public static string LabelStopLoggingMemoryOptions
        {
            get => ResourceManager.GetString("LabelStopLoggingMemoryOptions", resourceCulture);
        }
        public static string LabelStopLoggingTimeOptions
        {
            get => ResourceManager.GetString("LabelStopLoggingTimeOptions", resourceCulture);
        }
        public static string LabelStopPauseLogger
        {
            get => ResourceManager.GetString("LabelStopPauseLogger", resourceCulture);
        }
        public static string LabelStopped
        {
            get => ResourceManager.GetString("LabelStopped", resourceCulture);
        }
        /// <summary>
        /// LabelStoppedPowerreset keeps the lowercase "reset" in both the name and the literal, so
        /// the key string is "LabelStoppedPowerreset" and not a version with a capital R.
        /// </summary>
        public static string LabelStoppedPowerreset
        {
            get => ResourceManager.GetString("LabelStoppedPowerreset", resourceCulture);
        }
        public static string LabelStopWiperQuestion
        {
            get => ResourceManager.GetString("LabelStopWiperQuestion", resourceCulture);
        }
        public static string LabelSubnetMask
        {
            get => ResourceManager.GetString("LabelSubnetMask", resourceCulture);
        }
        public static string LabelSuccessEthernetConfiguration
        {
            get => ResourceManager.GetString("LabelSuccessEthernetConfiguration", resourceCulture);
        }
        public static string LabelSuccessEthernetConnection
        {
            get => ResourceManager.GetString("LabelSuccessEthernetConnection", resourceCulture);
        }
        public static string LabelSuccessWifiConnection
        {
            get => ResourceManager.GetString("LabelSuccessWifiConnection", resourceCulture);
        }
        public static string LabelSuccessWifiSettings
        {
            get => ResourceManager.GetString("LabelSuccessWifiSettings", resourceCulture);
        }
        public static string LabelSupport
        {
            get => ResourceManager.GetString("LabelSupport", resourceCulture);
        }
        public static string LabelSupportedDevices
        {
            get => ResourceManager.GetString("LabelSupportedDevices", resourceCulture);
        }
        /// <summary>
        /// LabelSupportEmail returns whatever text is stored under its key. No address is built or
        /// checked here, so a caller that needs a valid address must check the returned value
        /// itself.
        /// </summary>
        public static string LabelSupportEmail
        {
            get => ResourceManager.GetString("LabelSupportEmail", resourceCulture);
        }
        public static string LabelSwitchOrg
        {
            get => ResourceManager.GetString("LabelSwitchOrg", resourceCulture);
        }
        /// <summary>
        /// LabelTAGBYTES and LabelTAGSTRING are all-caps keys that sit next to mixed-case ones.
        /// They resolve only through their exact literals, like every other accessor.
        /// </summary>
        public static string LabelTAGBYTES
        {
            get => ResourceManager.GetString("LabelTAGBYTES", resourceCulture);
        }
        public static string LabelTAGSTRING
        {
            get => ResourceManager.GetString("LabelTAGSTRING", resourceCulture);
        }
        public static string LabelTcpPort
        {
            get => ResourceManager.GetString("LabelTcpPort", resourceCulture);
        }
        public static string LabelTemp
        {
            get => ResourceManager.GetString("LabelTemp", resourceCulture);
        }
        public static string LabelTestConnection
        {
            get => ResourceManager.GetString("LabelTestConnection", resourceCulture);
        }
        public static string LabelTestingEthernetConnection
        {
            get => ResourceManager.GetString("LabelTestingEthernetConnection", resourceCulture);
        }
        public static string LabelTestingWifiConnection
        {
            get => ResourceManager.GetString("LabelTestingWifiConnection", resourceCulture);
        }
        public static string LabelThermometer
        {
            get => ResourceManager.GetString("LabelThermometer", resourceCulture);
        }
        public static string LabelThisreferenceWaterLevelAssociatedFirstLoggerdata
        {
            get => ResourceManager.GetString("LabelThisreferenceWaterLevelAssociatedFirstLoggerdata", resourceCulture);
        }
        public static string LabelTime
        {
            get => ResourceManager.GetString("LabelTime", resourceCulture);
        }
        public static string LabelTimeSavingOptions
        {
            get => ResourceManager.GetString("LabelTimeSavingOptions", resourceCulture);
        }
        public static string LabelTimeZone
        {
            get => ResourceManager.GetString("LabelTimeZone", resourceCulture);
        }
        public static string LabelTimeZones
        {
            get => ResourceManager.GetString("LabelTimeZones", resourceCulture);
        }
        public static string LabelUdpPort
        {
            get => ResourceManager.GetString("LabelUdpPort", resourceCulture);
        }
        public static string LabelUngrouped
        {
            get => ResourceManager.GetString("LabelUngrouped", resourceCulture);
        }
        /// <summary>
        /// LabelUnit, LabelUnits and LabelUNITSOFMEASURE below are three separate keys. A caller
        /// that wants one of them needs a matching entry in the resource data; the getters never
        /// fall back to a similar key.
        /// </summary>
        public static string LabelUnit
        {
            get => ResourceManager.GetString("LabelUnit", resourceCulture);
        }
        public static string LabelUnits
        {
            get => ResourceManager.GetString("LabelUnits", resourceCulture);
        }
        public static string LabelUNITSOFMEASURE
        {
            get => ResourceManager.GetString("LabelUNITSOFMEASURE", resourceCulture);
        }
        public static string LabelUploadData
        {
            get => ResourceManager.GetString("LabelUploadData", resourceCulture);
        }
        public static string LabelUploadDataInChunks
        {
            get => ResourceManager.GetString("LabelUploadDataInChunks", resourceCulture);
        }
        public static string LabelUploadPath
        {
            get => ResourceManager.GetString("LabelUploadPath", resourceCulture);
        }
        public static string LabelUseAsControllerDevice
        {
            get => ResourceManager.GetString("LabelUseAsControllerDevice", resourceCulture);
        }
        public static string LabelUseAsProviderDevice
        {
            get => ResourceManager.GetString("LabelUseAsProviderDevice", resourceCulture);
        }
        public static string LabelUseDhcp
        {
            get => ResourceManager.GetString("LabelUseDhcp", resourceCulture);
        }
        public static string LabelUseRemoveBleService
        {
            get => ResourceManager.GetString("LabelUseRemoveBleService", resourceCulture);
        }
        public static string LabelUsernameTag
        {
            get => ResourceManager.GetString("LabelUsernameTag", resourceCulture);
        }
        public static string LabelUseThisDeviceAs
        {
            get => ResourceManager.GetString("LabelUseThisDeviceAs", resourceCulture);
        }
        /// <summary>
        /// LabelVALUE follows the same rule as the other all-caps names: the literal is copied
        /// exactly from the property, so a lookup with different casing would ask for a different
        /// key.
        /// </summary>
        public static string LabelVALUE
        {
            get => ResourceManager.GetString("LabelVALUE", resourceCulture);
        }
        public static string LabelVerboseLoggingMode
        {
            get => ResourceManager.GetString("LabelVerboseLoggingMode", resourceCulture);
        }
        public static string LabelWaterDensity
        {
            get => ResourceManager.GetString("LabelWaterDensity", resourceCulture);
        }
        /// <summary>
        /// LabelWATERDENSITY_Caps and LabelWaterDensity above are separate entries. The _Caps
        /// suffix is part of the key, not an instruction, and nothing here changes the case of the
        /// returned text.
        /// </summary>
        public static string LabelWATERDENSITY_Caps
        {
            get => ResourceManager.GetString("LabelWATERDENSITY_Caps", resourceCulture);
        }
        public static string LabelWaterDensityUnits
        {
            get => ResourceManager.GetString("LabelWaterDensityUnits", resourceCulture);
        }
        public static string LabelWaterLevel
        {
            get => ResourceManager.GetString("LabelWaterLevel", resourceCulture);
        }
        public static string LabelWaterParameter
        {
            get => ResourceManager.GetString("LabelWaterParameter", resourceCulture);
        }
        public static string LabelWebsite
        {
            get => ResourceManager.GetString("LabelWebsite", resourceCulture);
        }
        public static string LabelWebsiteTitle
        {
            get => ResourceManager.GetString("LabelWebsiteTitle", resourceCulture);
        }
        public static string LabelWiFi
        {
            get => ResourceManager.GetString("LabelWiFi", resourceCulture);
        }
        public static string LabelWifiConnectionTestSuccess
        {
            get => ResourceManager.GetString("LabelWifiConnectionTestSuccess", resourceCulture);
        }
        public static string LabelWifiOnly
        {
            get => ResourceManager.GetString("LabelWifiOnly", resourceCulture);
        }
        public static string LabelWifiSetting
        {
            get => ResourceManager.GetString("LabelWifiSetting", resourceCulture);
        }
        public static string LabelWifiSettingError
        {
            get => ResourceManager.GetString("LabelWifiSettingError", resourceCulture);
        }
        /// <summary>
        /// The wifi accessors from here to LabelWifiTestConnectionTimeout each return one fixed
        /// message. Choosing among saved-but-failed, saved-with-timeout and plain timeout is done
        /// by the caller before it reads a property.
        /// </summary>
        public static string LabelWifiSettingSavedErrorTestingConnection
        {
            get => ResourceManager.GetString("LabelWifiSettingSavedErrorTestingConnection", resourceCulture);
        }
        public static string LabelWifiSettingSavedTestConnectionTimeout
        {
            get => ResourceManager.GetString("LabelWifiSettingSavedTestConnectionTimeout", resourceCulture);
        }
        public static string LabelWifiTestConnectionTimeout
        {
            get => ResourceManager.GetString("LabelWifiTestConnectionTimeout", resourceCulture);
        }
        public static string LabelWiperNotConfiguredForButtonRestart
        {
            get => ResourceManager.GetString("LabelWiperNotConfiguredForButtonRestart", resourceCulture);
        }
        public static string LabelWiperSetup
        {
            get => ResourceManager.GetString("LabelWiperSetup", resourceCulture);
        }
        public static string LabelXLSX
        {
            get => ResourceManager.GetString("LabelXLSX", resourceCulture);
        }
        /// <summary>
        /// LabelYear and LabelYears form another singular and plural pair with no counting logic. A
        /// duration of 1 year versus 2 years depends on the caller choosing the right property.
        /// </summary>
        public static string LabelYear
        {
            get => ResourceManager.GetString("LabelYear", resourceCulture);
        }
        public static string LabelYears
        {
            get => ResourceManager.GetString("LabelYears", resourceCulture);
        }
        /// <summary>
        /// The accessors from here to LableSelectRanges spell the prefix "Lable" in both the
        /// property and the literal, so their keys begin with "Lable". Correcting the spelling in
        /// only one of the two places would break the match.
        /// </summary>
        public static string LableAnalyticsSyncInterval
        {
            get => ResourceManager.GetString("LableAnalyticsSyncInterval", resourceCulture);
        }
        public static string LableChunkSize
        {
            get => ResourceManager.GetString("LableChunkSize", resourceCulture);
        }
        public static string LableGraphName
        {
            get => ResourceManager.GetString("LableGraphName", resourceCulture);
        }
        public static string LableNonLinear
        {
            get => ResourceManager.GetString("LableNonLinear", resourceCulture);
        }
        public static string LableSelectRanges
        {
            get => ResourceManager.GetString("LableSelectRanges", resourceCulture);
        }
        /// <summary>
        /// From LastInitialized onward the keys drop the Label prefix. The lookup works the same
        /// way, and the key is still exactly the property name.
        /// </summary>
        public static string LastInitialized
        {
            get => ResourceManager.GetString("LastInitialized", resourceCulture);
        }
        public static string LaunchTime
        {
            get => ResourceManager.GetString("LaunchTime", resourceCulture);
        }
        public static string LCD
        {
            get => ResourceManager.GetString("LCD", resourceCulture);
        }
        /// <summary>
        /// The three LCDDescriptionFor accessors are chosen by the caller, presumably by sensor
        /// kind. Each fetches only its own fixed key and looks at no sensor state.
        /// </summary>
        public static string LCDDescriptionForEventPulse
        {
            get => ResourceManager.GetString("LCDDescriptionForEventPulse", resourceCulture);
        }
        public static string LCDDescriptionForRawPulseSensor
        {
            get => ResourceManager.GetString("LCDDescriptionForRawPulseSensor", resourceCulture);
        }
        public static string LCDDescriptionForStateRuntime
        {
            get => ResourceManager.GetString("LCDDescriptionForStateRuntime", resourceCulture);
        }
        public static string LCDUnits
        {
            get => ResourceManager.GetString("LCDUnits", resourceCulture);
        }
        public static string Learnmore
        {
            get => ResourceManager.GetString("Learnmore", resourceCulture);
        }
        /// <summary>
        /// These three accessors share a prefix with different capitalization of "Calibration" and
        /// "constant". Each literal matches its own property, so the three keys stay separate as
        /// written.
        /// </summary>
        public static string VelravikCalibrationconstant
        {
            get => ResourceManager.GetString("VelravikCalibrationconstant", resourceCulture);
        }
        public static string VelravikCalibrationConstantFactoryCalib
        {
            get => ResourceManager.GetString("VelravikCalibrationConstantFactoryCalib", resourceCulture);
        }
        public static string VelravikCalibrationConstantSet
        {
            get => ResourceManager.GetString("VelravikCalibrationConstantSet", resourceCulture);
        }
        /// <summary>
        /// The four Light...Text accessors cover the on and off, occupied and unoccupied
        /// combinations as separate keys. Mapping a state pair such as off and occupied to
        /// LightOffAndOccupiedText is up to the caller.
        /// </summary>
        public static string LightOffAndOccupiedText
        {
            get => ResourceManager.GetString("LightOffAndOccupiedText", resourceCulture);
        }
        public static string LightOffAndUnoccupiedText
        {
            get => ResourceManager.GetString("LightOffAndUnoccupiedText", resourceCulture);
        }
        public static string LightOnAndOccupiedText
        {
            get => ResourceManager.GetString("LightOnAndOccupiedText", resourceCulture);
        }
        public static string LightOnAndUnoccupiedText
        {
            get => ResourceManager.GetString("LightOnAndUnoccupiedText", resourceCulture);
        }
        public static string LimitedConfigSupportMessage
        {
            get => ResourceManager.GetString("LimitedConfigSupportMessage", resourceCulture);
        }
        public static string Linearcompensationat
        {
            get => ResourceManager.GetString("Linearcompensationat", resourceCulture);
        }
        public static string Linearcompensationat21ForNacl
        {
            get => ResourceManager.GetString("Linearcompensationat21ForNacl", resourceCulture);
        }
        public static string LinearCompensationValueLabel
        {
            get => ResourceManager.GetString("LinearCompensationValueLabel", resourceCulture);
        }
        /// <summary>
        /// The range 0 to 3 appears only in this key's name. No getter here checks or enforces any
        /// range; it just returns the message stored under the key.
        /// </summary>
        public static string LinearCompensationvaluemustbebetween0and3
        {
            get => ResourceManager.GetString("LinearCompensationvaluemustbebetween0and3", resourceCulture);
        }
        public static string LocationAccessRequiredPrompt
        {
            get => ResourceManager.GetString("LocationAccessRequiredPrompt", resourceCulture);
        }
        public static string LocationDisabledLabel
        {
            get => ResourceManager.GetString("LocationDisabledLabel", resourceCulture);
        }
        public static string LocationNotAvailableLabel
        {
            get => ResourceManager.GetString("LocationNotAvailableLabel", resourceCulture);
        }
        public static string LockLoggerLabel
        {
            get => ResourceManager.GetString("LockLoggerLabel", resourceCulture);
        }
        public static string LockoutTime
        {
            get => ResourceManager.GetString("LockoutTime", resourceCulture);
        }
        /// <summary>
        /// LockoutTimeRange is a separate key from LockoutTime above. Any real limits on a lockout
        /// time are set elsewhere, because this getter only returns text.
        /// </summary>
        public static string LockoutTimeRange
        {
            get => ResourceManager.GetString("LockoutTimeRange", resourceCulture);
        }
        public static string LogBatteryDataMsg
        {
            get => ResourceManager.GetString("LogBatteryDataMsg", resourceCulture);
        }
        public static string LogDataIndefinitelyDeleteIntervalsMessage
        {
            get => ResourceManager.GetString("LogDataIndefinitelyDeleteIntervalsMessage", resourceCulture);
        }
        public static string LoggerAssociationWarning
        {
            get => ResourceManager.GetString("LoggerAssociationWarning", resourceCulture);
        }
        public static string LoggerConfigureFailText
        {
            get => ResourceManager.GetString("LoggerConfigureFailText", resourceCulture);
        }
        /// <summary>
        /// The key keeps the spelling "LoggerCurrentlyLoggingessage" exactly as in the property.
        /// The resource entry has to use the same string, or the lookup comes back empty.
        /// </summary>
        public static string LoggerCurrentlyLoggingessage
        {
            get => ResourceManager.GetString("LoggerCurrentlyLoggingessage", resourceCulture);
        }
        public static string LoggerLimitMessage
        {
            get => ResourceManager.GetString("LoggerLimitMessage", resourceCulture);
        }
        public static string LoggingCapacity
        {
            get => ResourceManager.GetString("LoggingCapacity", resourceCulture);
        }
        public static string LoggingDuration
        {
            get => ResourceManager.GetString("LoggingDuration", resourceCulture);
        }
        public static string LoggingIndefinitelyLabel
        {
            get => ResourceManager.GetString("LoggingIndefinitelyLabel", resourceCulture);
        }
        public static string LoggingIntervalCustomize
        {
            get => ResourceManager.GetString("LoggingIntervalCustomize", resourceCulture);
        }
        public static string LoggingIntervals
        {
            get => ResourceManager.GetString("LoggingIntervals", resourceCulture);
        }
        public static string LoginToNextGenButtonText
        {
            get => ResourceManager.GetString("LoginToNextGenButtonText", resourceCulture);
        }
        public static string LowAlarmTypeLabel
        {
            get => ResourceManager.GetString("LowAlarmTypeLabel", resourceCulture);
        }
        public static string LowAlarmValidationErrorMessage
        {
            get => ResourceManager.GetString("LowAlarmValidationErrorMessage", resourceCulture);
        }
        public static string MacLocationAccessPrompt
        {
            get => ResourceManager.GetString("MacLocationAccessPrompt", resourceCulture);
        }
        /// <summary>
        /// MarchMonthLabel and MayMonthLabel are stand-alone keys that fetch month names one at a
        /// time. Nothing here builds them from a date or a culture's calendar.
        /// </summary>
        public static string MarchMonthLabel
        {
            get => ResourceManager.GetString("MarchMonthLabel", resourceCulture);
        }
        public static string MaxAllowed
        {
            get => ResourceManager.GetString("MaxAllowed", resourceCulture);
        }
        public static string MaximumPulseFrequency
        {
            get => ResourceManager.GetString("MaximumPulseFrequency", resourceCulture);
        }
        /// <summary>
        /// MaxMeasurmentsLabel keeps its spelling in the literal, so the resource key is
        /// "MaxMeasurmentsLabel" and must match it character for character.
        /// </summary>
        public static string MaxMeasurmentsLabel
        {
            get => ResourceManager.GetString("MaxMeasurmentsLabel", resourceCulture);
        }
        public static string MaxSensitivity
        {
            get => ResourceManager.GetString("MaxSensitivity", resourceCulture);
        }
        public static string MayMonthLabel
        {
            get => ResourceManager.GetString("MayMonthLabel", resourceCulture);
        }
        public static string MeasuredDissolvedOxygenTitle
        {
            get => ResourceManager.GetString("MeasuredDissolvedOxygenTitle", resourceCulture);
        }
        public static string Measurement
        {
            get => ResourceManager.GetString("Measurement", resourceCulture);
        }
        public static string MeasurementCount
        {
            get => ResourceManager.GetString("MeasurementCount", resourceCulture);
        }
        public static string Measurementtime
        {
            get => ResourceManager.GetString("Measurementtime", resourceCulture);
        }
        /// <summary>
        /// The MeasurementType accessors, like all the others, return only the text stored under
        /// their own key. Adding a new measurement type label means adding both a property with a
        /// matching literal and a resource entry under that key.
        /// </summary>
        public static string MeasurementTypeAbsolutePressure
        {
            get => ResourceManager.GetString("MeasurementTypeAbsolutePressure", resourceCulture);
        }
        public static string MeasurementTypeAccumulatedPAR
        {
            get => ResourceManager.GetString("MeasurementTypeAccumulatedPAR", resourceCulture);
        }
    }
}
