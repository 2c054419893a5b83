namespace NordeTor.UI.Resources {
    public partial class AppResources_zh_CN {
        
        public static string LabelNormal {
            get {
                return ResourceManager.GetString("LabelNormal", resourceCulture);
            }
        }
        
        public static string LabelNotEnabled {
            get {
                return ResourceManager.GetString("LabelNotEnabled", resourceCulture);
            }
        }
        
        public static string LabelNumberOfLoggingInterval {
            get {
                return ResourceManager.GetString("LabelNumberOfLoggingInterval", resourceCulture);
            }
        }
        
        public static string LabelNumberOfMockDevices {
            get {
                return ResourceManager.GetString("LabelNumberOfMockDevices", resourceCulture);
            }
        }
        
        public static string LabelNumberOfReadingsTaken {
            get {
                return ResourceManager.GetString("LabelNumberOfReadingsTaken", resourceCulture);
            }
        }
        
        public static string LabelNumberOfSample {
            get {
                return ResourceManager.GetString("LabelNumberOfSample", resourceCulture);
            }
        }
        
        public static string LabelNumberOfSamples {
            get {
                return ResourceManager.GetString("LabelNumberOfSamples", resourceCulture);
            }
        }
        
        public static string LabelOff {
            get {
                return ResourceManager.GetString("LabelOff", resourceCulture);
            }
        }
        
        public static string LabelOffset {
            get {
                return ResourceManager.GetString("LabelOffset", resourceCulture);
            }
        }
        
        public static string LabelOn {
            get {
                return ResourceManager.GetString("LabelOn", resourceCulture);
            }
        }
        
        public static string LabelOnDateHour {
            get {
                return ResourceManager.GetString("LabelOnDateHour", resourceCulture);
            }
        }
        
        public static string LabelOnDateTime {
            get {
                return ResourceManager.GetString("LabelOnDateTime", resourceCulture);
            }
        }
        
        public static string LabelOnsetCompany {
            get {
                return ResourceManager.GetString("LabelOnsetCompany", resourceCulture);
            }
        }
        
        public static string LabelOpenHOBOFile {
            get {
                return ResourceManager.GetString("LabelOpenHOBOFile", resourceCulture);
            }
        }
        
        public static string LabelPassword {
            get {
                return ResourceManager.GetString("LabelPassword", resourceCulture);
            }
        }
        
        public static string LabelPasswordTag {
            get {
                return ResourceManager.GetString("LabelPasswordTag", resourceCulture);
            }
        }
        
        public static string LabelPHCalibrationPoint {
            get {
                return ResourceManager.GetString("LabelPHCalibrationPoint", resourceCulture);
            }
        }
        
        public static string LabelPHCalibrationValue {
            get {
                return ResourceManager.GetString("LabelPHCalibrationValue", resourceCulture);
            }
        }
        
        public static string LabelPHUncalibrated {
            get {
                return ResourceManager.GetString("LabelPHUncalibrated", resourceCulture);
            }
        }
        
        public static string LabelPHUncalibrationTime {
            get {
                return ResourceManager.GetString("LabelPHUncalibrationTime", resourceCulture);
            }
        }
        
        public static string LabelPic {
            get {
                return ResourceManager.GetString("LabelPic", resourceCulture);
            }
        }
        
        public static string LabelPickFwFile {
            get {
                return ResourceManager.GetString("LabelPickFwFile", resourceCulture);
            }
        }
        
        public static string LabelPleaseSelectSensor {
            get {
                return ResourceManager.GetString("LabelPleaseSelectSensor", resourceCulture);
            }
        }
        
        public static string LabelPrimaryDnsAddress {
            get {
                return ResourceManager.GetString("LabelPrimaryDnsAddress", resourceCulture);
            }
        }
        
        public static string LabelProbe {
            get {
                return ResourceManager.GetString("LabelProbe", resourceCulture);
            }
        }
        
        public static string LabelProduction {
            get {
                return ResourceManager.GetString("LabelProduction", resourceCulture);
            }
        }
        
        public static string LabelPurchaseDataPlan {
            get {
                return ResourceManager.GetString("LabelPurchaseDataPlan", resourceCulture);
            }
        }
        
        public static string LabelQueuedUploadFile {
            get {
                return ResourceManager.GetString("LabelQueuedUploadFile", resourceCulture);
            }
        }
        
        public static string LabelRadio {
            get {
                return ResourceManager.GetString("LabelRadio", resourceCulture);
            }
        }
        
        public static string LabelRaiseAlarmAfter {
            get {
                return ResourceManager.GetString("LabelRaiseAlarmAfter", resourceCulture);
            }
        }
        
        public static string LabelRaw {
            get {
                return ResourceManager.GetString("LabelRaw", resourceCulture);
            }
        }
        
        public static string LabelReadings {
            get {
                return ResourceManager.GetString("LabelReadings", resourceCulture);
            }
        }
        
        public static string LabelReadoutQueueStatus {
            get {
                return ResourceManager.GetString("LabelReadoutQueueStatus", resourceCulture);
            }
        }
        
        public static string LabelReferenceConductivity {
            get {
                return ResourceManager.GetString("LabelReferenceConductivity", resourceCulture);
            }
        }
        
        public static string LabelReferenceTime {
            get {
                return ResourceManager.GetString("LabelReferenceTime", resourceCulture);
            }
        }
        
        public static string LabelReferenceWaterLevel {
            get {
                return ResourceManager.GetString("LabelReferenceWaterLevel", resourceCulture);
            }
        }
        
        public static string LabelREFERENCEWATERLEVEL_Caps {
            get {
                return ResourceManager.GetString("LabelREFERENCEWATERLEVEL_Caps", resourceCulture);
            }
        }
        
        public static string LabelReferenceWaterLevelAssociatedCurrentData {
            get {
                return ResourceManager.GetString("LabelReferenceWaterLevelAssociatedCurrentData", resourceCulture);
            }
        }
        
        public static string LabelReferenceWaterLevelUnit {
            get {
                return ResourceManager.GetString("LabelReferenceWaterLevelUnit", resourceCulture);
            }
        }
        
        public static string LabelREFERENCEWATERLEVELUNITS {
            get {
                return ResourceManager.GetString("LabelREFERENCEWATERLEVELUNITS", resourceCulture);
            }
        }
        
        public static string LabelRequiredAverage {
            get {
                return ResourceManager.GetString("LabelRequiredAverage", resourceCulture);
            }
        }
        
        public static string LabelRetryingIn {
            get {
                return ResourceManager.GetString("LabelRetryingIn", resourceCulture);
            }
        }
        
        public static string LabelRH {
            get {
                return ResourceManager.GetString("LabelRH", resourceCulture);
            }
        }
        
        public static string LabelRouterAddress {
            get {
                return ResourceManager.GetString("LabelRouterAddress", resourceCulture);
            }
        }
        
        public static string LabelSales {
            get {
                return ResourceManager.GetString("LabelSales", resourceCulture);
            }
        }
        
        public static string LabelSalesTitle {
            get {
                return ResourceManager.GetString("LabelSalesTitle", resourceCulture);
            }
        }
        
        public static string LabelSaltWater {
            get {
                return ResourceManager.GetString("LabelSaltWater", resourceCulture);
            }
        }
        
        public static string LabelSavingEthernetConfiguration {
            get {
                return ResourceManager.GetString("LabelSavingEthernetConfiguration", resourceCulture);
            }
        }
        
        public static string LabelSavingWifiConnectionSettings {
            get {
                return ResourceManager.GetString("LabelSavingWifiConnectionSettings", resourceCulture);
            }
        }
        
        public static string LabelScaled {
            get {
                return ResourceManager.GetString("LabelScaled", resourceCulture);
            }
        }
        
        public static string LabelSecond {
            get {
                return ResourceManager.GetString("LabelSecond", resourceCulture);
            }
        }
        
        public static string LabelSecondaryDnsAddress {
            get {
                return ResourceManager.GetString("LabelSecondaryDnsAddress", resourceCulture);
            }
        }
        
        public static string LabelSeconds {
            get {
                return ResourceManager.GetString("LabelSeconds", resourceCulture);
            }
        }
        
        public static string LabelSecurityKey {
            get {
                return ResourceManager.GetString("LabelSecurityKey", resourceCulture);
            }
        }
        
        public static string LabelSecuritySuite {
            get {
                return ResourceManager.GetString("LabelSecuritySuite", resourceCulture);
            }
        }
        
        public static string LabelSelectedExternalHoboFile {
            get {
                return ResourceManager.GetString("LabelSelectedExternalHoboFile", resourceCulture);
            }
        }
        
        public static string LabelSelectedRange {
            get {
                return ResourceManager.GetString("LabelSelectedRange", resourceCulture);
            }
        }
        
        public static string LabelSelectedSensor {
            get {
                return ResourceManager.GetString("LabelSelectedSensor", resourceCulture);
            }
        }
        
        public static string LabelSelectLoggingMode {
            get {
                return ResourceManager.GetString("LabelSelectLoggingMode", resourceCulture);
            }
        }
        
        public static string LabelSelectRangeFor {
            get {
                return ResourceManager.GetString("LabelSelectRangeFor", resourceCulture);
            }
        }
        
        public static string LabelSelectTimeZone {
            get {
                return ResourceManager.GetString("LabelSelectTimeZone", resourceCulture);
            }
        }
        
        public static string LabelSensor {
            get {
                return ResourceManager.GetString("LabelSensor", resourceCulture);
            }
        }
        
        public static string LabelSensorAlarmed {
            get {
                return ResourceManager.GetString("LabelSensorAlarmed", resourceCulture);
            }
        }
        
        public static string LabelSensorConnected {
            get {
                return ResourceManager.GetString("LabelSensorConnected", resourceCulture);
            }
        }
        
        public static string LabelSensorDisabledCO2Inactive {
            get {
                return ResourceManager.GetString("LabelSensorDisabledCO2Inactive", resourceCulture);
            }
        }
        
        public static string LabelSensorDisabledDynamicConfigInactive {
            get {
                return ResourceManager.GetString("LabelSensorDisabledDynamicConfigInactive", resourceCulture);
            }
        }
        
        public static string LabelSensorDisabledPleaseEnableSensorLoggingAlarms {
            get {
                return ResourceManager.GetString("LabelSensorDisabledPleaseEnableSensorLoggingAlarms", resourceCulture);
            }
        }
        
        public static string LabelSensorDisabledPleaseEnableSensorLoggingBurst {
            get {
                return ResourceManager.GetString("LabelSensorDisabledPleaseEnableSensorLoggingBurst", resourceCulture);
            }
        }
        
        public static string LabelSensorError {
            get {
                return ResourceManager.GetString("LabelSensorError", resourceCulture);
            }
        }
        
        public static string LabelSensorMismatch {
            get {
                return ResourceManager.GetString("LabelSensorMismatch", resourceCulture);
            }
        }
        
        public static string LabelSensorName {
            get {
                return ResourceManager.GetString("LabelSensorName", resourceCulture);
            }
        }
        
        public static string LabelSensorNamePlaceHolder {
            get {
                return ResourceManager.GetString("LabelSensorNamePlaceHolder", resourceCulture);
            }
        }
        
        public static string LabelSensorNotConnected {
            get {
                return ResourceManager.GetString("LabelSensorNotConnected", resourceCulture);
            }
        }
        
        public static string LabelSensors {
            get {
                return ResourceManager.GetString("LabelSensors", resourceCulture);
            }
        }
        
        public static string LabelSensorsAndSetup {
            get {
                return ResourceManager.GetString("LabelSensorsAndSetup", resourceCulture);
            }
        }
        
        public static string LabelSensorsAndSetupNotConnected {
            get {
                return ResourceManager.GetString("LabelSensorsAndSetupNotConnected", resourceCulture);
            }
        }
        
        public static string LabelSensorSetup {
            get {
                return ResourceManager.GetString("LabelSensorSetup", resourceCulture);
            }
        }
        
        public static string LabelSensorStatus {
            get {
                return ResourceManager.GetString("LabelSensorStatus", resourceCulture);
            }
        }
        
        public static string LabelSensorType {
            get {
                return ResourceManager.GetString("LabelSensorType", resourceCulture);
            }
        }
        
        public static string LabelSeriesName {
            get {
                return ResourceManager.GetString("LabelSeriesName", resourceCulture);
            }
        }
        
        public static string LabelSetAutomatically {
            get {
                return ResourceManager.GetString("LabelSetAutomatically", resourceCulture);
            }
        }
        
        public static string LabelShareDiagnosticswithOnset {
            get {
                return ResourceManager.GetString("LabelShareDiagnosticswithOnset", resourceCulture);
            }
        }
        
        public static string LabelShouldUseRefWaterLevel {
            get {
                return ResourceManager.GetString("LabelShouldUseRefWaterLevel", resourceCulture);
            }
        }
        
        public static string LabelShowOnlyMyDevices {
            get {
                return ResourceManager.GetString("LabelShowOnlyMyDevices", resourceCulture);
            }
        }
        
        public static string LabelSignalrHubUrl {
            get {
                return ResourceManager.GetString("LabelSignalrHubUrl", resourceCulture);
            }
        }
        
        public static string LabelSignalStrength {
            get {
                return ResourceManager.GetString("LabelSignalStrength", resourceCulture);
            }
        }
        
        public static string LabelSize {
            get {
                return ResourceManager.GetString("LabelSize", resourceCulture);
            }
        }
        
        public static string LabelSlope {
            get {
                return ResourceManager.GetString("LabelSlope", resourceCulture);
            }
        }
        
        public static string LabelSSID {
            get {
                return ResourceManager.GetString("LabelSSID", resourceCulture);
            }
        }
        
        public static string LabelSsidName {
            get {
                return ResourceManager.GetString("LabelSsidName", resourceCulture);
            }
        }
        
        public static string LabelStandardDeviation {
            get {
                return ResourceManager.GetString("LabelStandardDeviation", resourceCulture);
            }
        }
        
        public static string LabelStartedBy {
            get {
                return ResourceManager.GetString("LabelStartedBy", resourceCulture);
            }
        }
        
        public static string LabelStatistics {
            get {
                return ResourceManager.GetString("LabelStatistics", resourceCulture);
            }
        }
        
        public static string LabelStatisticsSamplingInterval {
            get {
                return ResourceManager.GetString("LabelStatisticsSamplingInterval", resourceCulture);
            }
        }
        
        public static string LabelStatusInternetStable {
            get {
                return ResourceManager.GetString("LabelStatusInternetStable", resourceCulture);
            }
        }
        
        public static string LabelStatusInternetUnstable {
            get {
                return ResourceManager.GetString("LabelStatusInternetUnstable", resourceCulture);
            }
        }
        
        public static string LabelStatusInvalidCredentials {
            get {
                return ResourceManager.GetString("LabelStatusInvalidCredentials", resourceCulture);
            }
        }
        
        public static string LabelStatusNoInternet {
            get {
                return ResourceManager.GetString("LabelStatusNoInternet", resourceCulture);
            }
        }
        
        public static string LabelStopLoggerQuestion {
            get {
                return ResourceManager.GetString("LabelStopLoggerQuestion", resourceCulture);
            }
        }
        
        public static string LabelStopLogging {
            get {
                return ResourceManager.GetString("LabelStopLogging", resourceCulture);
            }
        }
        
        public static string LabelStopLoggingButtonOptions {
            get {
                return ResourceManager.GetString("LabelStopLoggingButtonOptions", resourceCulture);
            }
        }
        
        public static string LabelStopLoggingMemoryOptions {
            get {
                return ResourceManager.GetString("LabelStopLoggingMemoryOptions", resourceCulture);
            }
        }
        
        public static string LabelStopLoggingTimeOptions {
            get {
                return ResourceManager.GetString("LabelStopLoggingTimeOptions", resourceCulture);
            }
        }
        
        public static string LabelStopPauseLogger {
            get {
                return ResourceManager.GetString("LabelStopPauseLogger", resourceCulture);
            }
        }
        
        public static string LabelStopped {
            get {
                return ResourceManager.GetString("LabelStopped", resourceCulture);
            }
        }
        
        public static string LabelStoppedPowerreset {
            get {
                return ResourceManager.GetString("LabelStoppedPowerreset", resourceCulture);
            }
        }
        
        public static string LabelStopWiperQuestion {
            get {
                return ResourceManager.GetString("LabelStopWiperQuestion", resourceCulture);
            }
        }
        
        public static string LabelSubnetMask {
            get {
                return ResourceManager.GetString("LabelSubnetMask", resourceCulture);
            }
        }
        
        public static string LabelSuccessEthernetConfiguration {
            get {
                return ResourceManager.GetString("LabelSuccessEthernetConfiguration", resourceCulture);
            }
        }
        
        public static string LabelSuccessEthernetConnection {
            get {
                return ResourceManager.GetString("LabelSuccessEthernetConnection", resourceCulture);
            }
        }
        
        public static string LabelSuccessWifiConnection {
            get {
                return ResourceManager.GetString("LabelSuccessWifiConnection", resourceCulture);
            }
        }
        
        public static string LabelSuccessWifiSettings {
            get {
                return ResourceManager.GetString("LabelSuccessWifiSettings", resourceCulture);
            }
        }
        
        public static string LabelSupport {
            get {
                return ResourceManager.GetString("LabelSupport", resourceCulture);
            }
        }
        
        public static string LabelSupportedDevices {
            get {
                return ResourceManager.GetString("LabelSupportedDevices", resourceCulture);
            }
        }
        
        public static string LabelSupportEmail {
            get {
                return ResourceManager.GetString("LabelSupportEmail", resourceCulture);
            }
        }
        
        public static string LabelSwitchOrg {
            get {
                return ResourceManager.GetString("LabelSwitchOrg", resourceCulture);
            }
        }
        
        public static string LabelTAGBYTES {
            get {
                return ResourceManager.GetString("LabelTAGBYTES", resourceCulture);
            }
        }
        
        public static string LabelTAGSTRING {
            get {
                return ResourceManager.GetString("LabelTAGSTRING", resourceCulture);
            }
        }
        
        public static string LabelTcpPort {
            get {
                return ResourceManager.GetString("LabelTcpPort", resourceCulture);
            }
        }
        
        public static string LabelTemp {
            get {
                return ResourceManager.GetString("LabelTemp", resourceCulture);
            }
        }
        
        public static string LabelTestConnection {
            get {
                return ResourceManager.GetString("LabelTestConnection", resourceCulture);
            }
        }
        
        public static string LabelTestingEthernetConnection {
            get {
                return ResourceManager.GetString("LabelTestingEthernetConnection", resourceCulture);
            }
        }
        
        public static string LabelTestingWifiConnection {
            get {
                return ResourceManager.GetString("LabelTestingWifiConnection", resourceCulture);
            }
        }
        
        public static string LabelThermometer {
            get {
                return ResourceManager.GetString("LabelThermometer", resourceCulture);
            }
        }
        
        public static string LabelThisreferenceWaterLevelAssociatedFirstLoggerdata {
            get {
                return ResourceManager.GetString("LabelThisreferenceWaterLevelAssociatedFirstLoggerdata", resourceCulture);
            }
        }
        
        public static string LabelTime {
            get {
                return ResourceManager.GetString("LabelTime", resourceCulture);
            }
        }
        
        public static string LabelTimeSavingOptions {
            get {
                return ResourceManager.GetString("LabelTimeSavingOptions", resourceCulture);
            }
        }
        
        public static string LabelTimeZone {
            get {
                return ResourceManager.GetString("LabelTimeZone", resourceCulture);
            }
        }
        
        public static string LabelTimeZones {
            get {
                return ResourceManager.GetString("LabelTimeZones", resourceCulture);
            }
        }
        
        public static string LabelUdpPort {
            get {
                return ResourceManager.GetString("LabelUdpPort", resourceCulture);
            }
        }
        
        public static string LabelUngrouped {
            get {
                return ResourceManager.GetString("LabelUngrouped", resourceCulture);
            }
        }
        
        public static string LabelUnit {
            get {
                return ResourceManager.GetString("LabelUnit", resourceCulture);
            }
        }
        
        public static string LabelUnits {
            get {
                return ResourceManager.GetString("LabelUnits", resourceCulture);
            }
        }
        
        public static string LabelUNITSOFMEASURE {
            get {
                return ResourceManager.GetString("LabelUNITSOFMEASURE", resourceCulture);
            }
        }
        
        public static string LabelUploadData {
            get {
                return ResourceManager.GetString("LabelUploadData", resourceCulture);
            }
        }
        
        public static string LabelUploadDataInChunks {
            get {
                return ResourceManager.GetString("LabelUploadDataInChunks", resourceCulture);
            }
        }
        
        public static string LabelUploadPath {
            get {
                return ResourceManager.GetString("LabelUploadPath", resourceCulture);
            }
        }
        
        public static string LabelUseAsControllerDevice {
            get {
                return ResourceManager.GetString("LabelUseAsControllerDevice", resourceCulture);
            }
        }
        
        public static string LabelUseAsProviderDevice {
            get {
                return ResourceManager.GetString("LabelUseAsProviderDevice", resourceCulture);
            }
        }
        
        public static string LabelUseDhcp {
            get {
                return ResourceManager.GetString("LabelUseDhcp", resourceCulture);
            }
        }
        
        public static string LabelUseRemoveBleService {
            get {
                return ResourceManager.GetString("LabelUseRemoveBleService", resourceCulture);
            }
        }
        
        public static string LabelUsernameTag {
            get {
                return ResourceManager.GetString("LabelUsernameTag", resourceCulture);
            }
        }
        
        public static string LabelUseThisDeviceAs {
            get {
                return ResourceManager.GetString("LabelUseThisDeviceAs", resourceCulture);
            }
        }
        
        public static string LabelVALUE {
            get {
                return ResourceManager.GetString("LabelVALUE", resourceCulture);
            }
        }
        
        public static string LabelVerboseLoggingMode {
            get {
                return ResourceManager.GetString("LabelVerboseLoggingMode", resourceCulture);
            }
        }
        
        public static string LabelWaterDensity {
            get {
                return ResourceManager.GetString("LabelWaterDensity", resourceCulture);
            }
        }
        
        public static string LabelWATERDENSITY_Caps {
            get {
                return ResourceManager.GetString("LabelWATERDENSITY_Caps", resourceCulture);
            }
        }
        
        public static string LabelWaterDensityUnits {
            get {
                return ResourceManager.GetString("LabelWaterDensityUnits", resourceCulture);
            }
        }
        
        public static string LabelWaterLevel {
            get {
                return ResourceManager.GetString("LabelWaterLevel", resourceCulture);
            }
        }
        
        public static string LabelWaterParameter {
            get {
                return ResourceManager.GetString("LabelWaterParameter", resourceCulture);
            }
        }
        
        public static string LabelWebsite {
            get {
                return ResourceManager.GetString("LabelWebsite", resourceCulture);
            }
        }
        
        public static string LabelWebsiteTitle {
            get {
                return ResourceManager.GetString("LabelWebsiteTitle", resourceCulture);
            }
        }
        
        public static string LabelWiFi {
            get {
                return ResourceManager.GetString("LabelWiFi", resourceCulture);
            }
        }
        
        public static string LabelWifiConnectionTestSuccess {
            get {
                return ResourceManager.GetString("LabelWifiConnectionTestSuccess", resourceCulture);
            }
        }
        
        public static string LabelWifiOnly {
            get {
                return ResourceManager.GetString("LabelWifiOnly", resourceCulture);
            }
        }
        
        public static string LabelWifiSetting {
            get {
                return ResourceManager.GetString("LabelWifiSetting", resourceCulture);
            }
        }
        
        public static string LabelWifiSettingError {
            get {
                return ResourceManager.GetString("LabelWifiSettingError", resourceCulture);
            }
        }
        
        public static string LabelWifiSettingSavedErrorTestingConnection {
            get {
                return ResourceManager.GetString("LabelWifiSettingSavedErrorTestingConnection", resourceCulture);
            }
        }
        
        public static string LabelWifiSettingSavedTestConnectionTimeout {
            get {
                return ResourceManager.GetString("LabelWifiSettingSavedTestConnectionTimeout", resourceCulture);
            }
        }
        
        public static string LabelWifiTestConnectionTimeout {
            get {
                return ResourceManager.GetString("LabelWifiTestConnectionTimeout", resourceCulture);
            }
        }
        
        public static string LabelWiperNotConfiguredForButtonRestart {
            get {
                return ResourceManager.GetString("LabelWiperNotConfiguredForButtonRestart", resourceCulture);
            }
        }
        
        public static string LabelWiperSetup {
            get {
                return ResourceManager.GetString("LabelWiperSetup", resourceCulture);
            }
        }
        
        public static string LabelXLSX {
            get {
                return ResourceManager.GetString("LabelXLSX", resourceCulture);
            }
        }
        
        public static string LabelYear {
            get {
                return ResourceManager.GetString("LabelYear", resourceCulture);
            }
        }
        
        public static string LabelYears {
            get {
                return ResourceManager.GetString("LabelYears", resourceCulture);
            }
        }
        
        public static string LableAnalyticsSyncInterval {
            get {
                return ResourceManager.GetString("LableAnalyticsSyncInterval", resourceCulture);
            }
        }
        
        public static string LableChunkSize {
            get {
                return ResourceManager.GetString("LableChunkSize", resourceCulture);
            }
        }
        
        public static string LableGraphName {
            get {
                return ResourceManager.GetString("LableGraphName", resourceCulture);
            }
        }
        
        public static string LableNonLinear {
            get {
                return ResourceManager.GetString("LableNonLinear", resourceCulture);
            }
        }
        
        public static string LableSelectRanges {
            get {
                return ResourceManager.GetString("LableSelectRanges", resourceCulture);
            }
        }
        
        public static string LastInitialized {
            get {
                return ResourceManager.GetString("LastInitialized", resourceCulture);
            }
        }
        
        public static string LaunchTime {
            get {
                return ResourceManager.GetString("LaunchTime", resourceCulture);
            }
        }
        
        public static string LCD {
            get {
                return ResourceManager.GetString("LCD", resourceCulture);
            }
        }
        
        public static string LCDDescriptionForEventPulse {
            get {
                return ResourceManager.GetString("LCDDescriptionForEventPulse", resourceCulture);
            }
        }
        
        public static string LCDDescriptionForRawPulseSensor {
            get {
                return ResourceManager.GetString("LCDDescriptionForRawPulseSensor", resourceCulture);
            }
        }
        
        public static string LCDDescriptionForStateRuntime {
            get {
                return ResourceManager.GetString("LCDDescriptionForStateRuntime", resourceCulture);
            }
        }
        
        public static string LCDUnits {
            get {
                return ResourceManager.GetString("LCDUnits", resourceCulture);
            }
        }
        
        public static string Learnmore {
            get {
                return ResourceManager.GetString("Learnmore", resourceCulture);
            }
        }
        
        public static string VelravikCalibrationconstant {
            get {
                return ResourceManager.GetString("VelravikCalibrationconstant", resourceCulture);
            }
        }
        
        public static string VelravikCalibrationConstantFactoryCalib {
            get {
                return ResourceManager.GetString("VelravikCalibrationConstantFactoryCalib", resourceCulture);
            }
        }
        
        public static string VelravikCalibrationConstantSet {
            get {
                return ResourceManager.GetString("VelravikCalibrationConstantSet", resourceCulture);
            }
        }
        
        public static string LightOffAndOccupiedText {
            get {
                return ResourceManager.GetString("LightOffAndOccupiedText", resourceCulture);
            }
        }
        
        public static string LightOffAndUnoccupiedText {
            get {
                return ResourceManager.GetString("LightOffAndUnoccupiedText", resourceCulture);
            }
        }
        
        public static string LightOnAndOccupiedText {
            get {
                return ResourceManager.GetString("LightOnAndOccupiedText", resourceCulture);
            }
        }
        
        public static string LightOnAndUnoccupiedText {
            get {
                return ResourceManager.GetString("LightOnAndUnoccupiedText", resourceCulture);
            }
        }
        
        public static string LimitedConfigSupportMessage {
            get {
                return ResourceManager.GetString("LimitedConfigSupportMessage", resourceCulture);
            }
        }
        
        public static string Linearcompensationat {
            get {
                return ResourceManager.GetString("Linearcompensationat", resourceCulture);
            }
        }
        
        public static string Linearcompensationat21ForNacl {
            get {
                return ResourceManager.GetString("Linearcompensationat21ForNacl", resourceCulture);
            }
        }
        
        public static string LinearCompensationValueLabel {
            get {
                return ResourceManager.GetString("LinearCompensationValueLabel", resourceCulture);
            }
        }
        
        public static string LinearCompensationvaluemustbebetween0and3 {
            get {
                return ResourceManager.GetString("LinearCompensationvaluemustbebetween0and3", resourceCulture);
            }
        }
        
        public static string LocationAccessRequiredPrompt {
            get {
                return ResourceManager.GetString("LocationAccessRequiredPrompt", resourceCulture);
            }
        }
        
        public static string LocationDisabledLabel {
            get {
                return ResourceManager.GetString("LocationDisabledLabel", resourceCulture);
            }
        }
        
        public static string LocationNotAvailableLabel {
            get {
                return ResourceManager.GetString("LocationNotAvailableLabel", resourceCulture);
            }
        }
        
        public static string LockLoggerLabel {
            get {
                return ResourceManager.GetString("LockLoggerLabel", resourceCulture);
            }
        }
        
        public static string LockoutTime {
            get {
                return ResourceManager.GetString("LockoutTime", resourceCulture);
            }
        }
        
        public static string LockoutTimeRange {
            get {
                return ResourceManager.GetString("LockoutTimeRange", resourceCulture);
            }
        }
        
        public static string LogBatteryDataMsg {
            get {
                return ResourceManager.GetString("LogBatteryDataMsg", resourceCulture);
            }
        }
        
        public static string LogDataIndefinitelyDeleteIntervalsMessage {
            get {
                return ResourceManager.GetString("LogDataIndefinitelyDeleteIntervalsMessage", resourceCulture);
            }
        }
        
        public static string LoggerAssociationWarning {
            get {
                return ResourceManager.GetString("LoggerAssociationWarning", resourceCulture);
            }
        }
        
        public static string LoggerConfigureFailText {
            get {
                return ResourceManager.GetString("LoggerConfigureFailText", resourceCulture);
            }
        }
        
        public static string LoggerCurrentlyLoggingessage {
            get {
                return ResourceManager.GetString("LoggerCurrentlyLoggingessage", resourceCulture);
            }
        }
        
        public static string LoggerLimitMessage {
            get {
                return ResourceManager.GetString("LoggerLimitMessage", resourceCulture);
            }
        }
        
        public static string LoggingCapacity {
            get {
                return ResourceManager.GetString("LoggingCapacity", resourceCulture);
            }
        }
        
        public static string LoggingDuration {
            get {
                return ResourceManager.GetString("LoggingDuration", resourceCulture);
            }
        }
        
        public static string LoggingIndefinitelyLabel {
            get {
                return ResourceManager.GetString("LoggingIndefinitelyLabel", resourceCulture);
            }
        }
        
        public static string LoggingIntervalCustomize {
            get {
                return ResourceManager.GetString("LoggingIntervalCustomize", resourceCulture);
            }
        }
        
        public static string LoggingIntervals {
            get {
                return ResourceManager.GetString("LoggingIntervals", resourceCulture);
            }
        }
        
        public static string LoginToNextGenButtonText {
            get {
                return ResourceManager.GetString("LoginToNextGenButtonText", resourceCulture);
            }
        }
        
        public static string LowAlarmTypeLabel {
            get {
                return ResourceManager.GetString("LowAlarmTypeLabel", resourceCulture);
            }
        }
        
        public static string LowAlarmValidationErrorMessage {
            get {
                return ResourceManager.GetString("LowAlarmValidationErrorMessage", resourceCulture);
            }
        }
        
        public static string MacLocationAccessPrompt {
            get {
                return ResourceManager.GetString("MacLocationAccessPrompt", resourceCulture);
            }
        }
        
        public static string MarchMonthLabel {
            get {
                return ResourceManager.GetString("MarchMonthLabel", resourceCulture);
            }
        }
        
        public static string MaxAllowed {
            get {
                return ResourceManager.GetString("MaxAllowed", resourceCulture);
            }
        }
        
        public static string MaximumPulseFrequency {
            get {
                return ResourceManager.GetString("MaximumPulseFrequency", resourceCulture);
            }
        }
        
        public static string MaxMeasurmentsLabel {
            get {
                return ResourceManager.GetString("MaxMeasurmentsLabel", resourceCulture);
            }
        }
        
        public static string MaxSensitivity {
            get {
                return ResourceManager.GetString("MaxSensitivity", resourceCulture);
            }
        }
        
        public static string MayMonthLabel {
            get {
                return ResourceManager.GetString("MayMonthLabel", resourceCulture);
            }
        }
        
        public static string MeasuredDissolvedOxygenTitle {
            get {
                return ResourceManager.GetString("MeasuredDissolvedOxygenTitle", resourceCulture);
            }
        }
        
        public static string Measurement {
            get {
                return ResourceManager.GetString("Measurement", resourceCulture);
            }
        }
    }
}
