#pragma warning disable

namespace NordeTor.UI.Resources {
    using System;
    
    
    public partial class AppResources_zh_Hant {
        
        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        public static string LabelNormal {
            get {
                return ResourceManager.GetString("LabelNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not enabled.
        /// </summary>
        public static string LabelNotEnabled {
            get {
                return ResourceManager.GetString("LabelNotEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to number of logging intervals.
        /// </summary>
        public static string LabelNumberOfLoggingInterval {
            get {
                return ResourceManager.GetString("LabelNumberOfLoggingInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to '0,10' is the same as starting a mock test with 10 MX100 devices connected..
        /// </summary>
        public static string LabelNumberOfMockDevices {
            get {
                return ResourceManager.GetString("LabelNumberOfMockDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Readings Taken.
        /// </summary>
        public static string LabelNumberOfReadingsTaken {
            get {
                return ResourceManager.GetString("LabelNumberOfReadingsTaken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of samples.
        /// </summary>
        public static string LabelNumberOfSample {
            get {
                return ResourceManager.GetString("LabelNumberOfSample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of samples.
        /// </summary>
        public static string LabelNumberOfSamples {
            get {
                return ResourceManager.GetString("LabelNumberOfSamples", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Off.
        /// </summary>
        public static string LabelOff {
            get {
                return ResourceManager.GetString("LabelOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use DST End Offset.
        /// </summary>
        public static string LabelOffset {
            get {
                return ResourceManager.GetString("LabelOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On.
        /// </summary>
        public static string LabelOn {
            get {
                return ResourceManager.GetString("LabelOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On {0}, Hour.
        /// </summary>
        public static string LabelOnDateHour {
            get {
                return ResourceManager.GetString("LabelOnDateHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On {0}, {1}.
        /// </summary>
        public static string LabelOnDateTime {
            get {
                return ResourceManager.GetString("LabelOnDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the company name.
        /// </summary>
        public static string LabelOnsetCompany {
            get {
                return ResourceManager.GetString("LabelOnsetCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open HOBOware File.
        /// </summary>
        public static string LabelOpenHOBOFile {
            get {
                return ResourceManager.GetString("LabelOpenHOBOFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string LabelPassword {
            get {
                return ResourceManager.GetString("LabelPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password Tag.
        /// </summary>
        public static string LabelPasswordTag {
            get {
                return ResourceManager.GetString("LabelPasswordTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to f(step 3).
        /// </summary>
        public static string LabelPHCalibrationPoint {
            get {
                return ResourceManager.GetString("LabelPHCalibrationPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pH Calibration value.
        /// </summary>
        public static string LabelPHCalibrationValue {
            get {
                return ResourceManager.GetString("LabelPHCalibrationValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uncalibrated.
        /// </summary>
        public static string LabelPHUncalibrated {
            get {
                return ResourceManager.GetString("LabelPHUncalibrated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uncalibration Time.
        /// </summary>
        public static string LabelPHUncalibrationTime {
            get {
                return ResourceManager.GetString("LabelPHUncalibrationTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pic.
        /// </summary>
        public static string LabelPic {
            get {
                return ResourceManager.GetString("LabelPic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick a Firmware file.
        /// </summary>
        public static string LabelPickFwFile {
            get {
                return ResourceManager.GetString("LabelPickFwFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a sensor.
        /// </summary>
        public static string LabelPleaseSelectSensor {
            get {
                return ResourceManager.GetString("LabelPleaseSelectSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary DNS address.
        /// </summary>
        public static string LabelPrimaryDnsAddress {
            get {
                return ResourceManager.GetString("LabelPrimaryDnsAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Probe.
        /// </summary>
        public static string LabelProbe {
            get {
                return ResourceManager.GetString("LabelProbe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Production.
        /// </summary>
        public static string LabelProduction {
            get {
                return ResourceManager.GetString("LabelProduction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purchase Data Plan.
        /// </summary>
        public static string LabelPurchaseDataPlan {
            get {
                return ResourceManager.GetString("LabelPurchaseDataPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Queued Upload File.
        /// </summary>
        public static string LabelQueuedUploadFile {
            get {
                return ResourceManager.GetString("LabelQueuedUploadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radio.
        /// </summary>
        public static string LabelRadio {
            get {
                return ResourceManager.GetString("LabelRadio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Raise alarm after.
        /// </summary>
        public static string LabelRaiseAlarmAfter {
            get {
                return ResourceManager.GetString("LabelRaiseAlarmAfter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Raw.
        /// </summary>
        public static string LabelRaw {
            get {
                return ResourceManager.GetString("LabelRaw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readings.
        /// </summary>
        public static string LabelReadings {
            get {
                return ResourceManager.GetString("LabelReadings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readout Queue Status.
        /// </summary>
        public static string LabelReadoutQueueStatus {
            get {
                return ResourceManager.GetString("LabelReadoutQueueStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Conductivity.
        /// </summary>
        public static string LabelReferenceConductivity {
            get {
                return ResourceManager.GetString("LabelReferenceConductivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Time.
        /// </summary>
        public static string LabelReferenceTime {
            get {
                return ResourceManager.GetString("LabelReferenceTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water level.
        /// </summary>
        public static string LabelReferenceWaterLevel {
            get {
                return ResourceManager.GetString("LabelReferenceWaterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Water Level.
        /// </summary>
        public static string LabelREFERENCEWATERLEVEL_Caps {
            get {
                return ResourceManager.GetString("LabelREFERENCEWATERLEVEL_Caps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Water level associated current data.
        /// </summary>
        public static string LabelReferenceWaterLevelAssociatedCurrentData {
            get {
                return ResourceManager.GetString("LabelReferenceWaterLevelAssociatedCurrentData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Water level units:.
        /// </summary>
        public static string LabelReferenceWaterLevelUnit {
            get {
                return ResourceManager.GetString("LabelReferenceWaterLevelUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Water Level units.
        /// </summary>
        public static string LabelREFERENCEWATERLEVELUNITS {
            get {
                return ResourceManager.GetString("LabelREFERENCEWATERLEVELUNITS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required average.
        /// </summary>
        public static string LabelRequiredAverage {
            get {
                return ResourceManager.GetString("LabelRequiredAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retrying in.
        /// </summary>
        public static string LabelRetryingIn {
            get {
                return ResourceManager.GetString("LabelRetryingIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RH.
        /// </summary>
        public static string LabelRH {
            get {
                return ResourceManager.GetString("LabelRH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Router Address.
        /// </summary>
        public static string LabelRouterAddress {
            get {
                return ResourceManager.GetString("LabelRouterAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sales.
        /// </summary>
        public static string LabelSales {
            get {
                return ResourceManager.GetString("LabelSales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the company's Sales title.
        /// </summary>
        public static string LabelSalesTitle {
            get {
                return ResourceManager.GetString("LabelSalesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salt Water.
        /// </summary>
        public static string LabelSaltWater {
            get {
                return ResourceManager.GetString("LabelSaltWater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving Ethernet configuration.
        /// </summary>
        public static string LabelSavingEthernetConfiguration {
            get {
                return ResourceManager.GetString("LabelSavingEthernetConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving Wi-Fi connection settings.
        /// </summary>
        public static string LabelSavingWifiConnectionSettings {
            get {
                return ResourceManager.GetString("LabelSavingWifiConnectionSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scaled.
        /// </summary>
        public static string LabelScaled {
            get {
                return ResourceManager.GetString("LabelScaled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Second.
        /// </summary>
        public static string LabelSecond {
            get {
                return ResourceManager.GetString("LabelSecond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary DNS address.
        /// </summary>
        public static string LabelSecondaryDnsAddress {
            get {
                return ResourceManager.GetString("LabelSecondaryDnsAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seconds.
        /// </summary>
        public static string LabelSeconds {
            get {
                return ResourceManager.GetString("LabelSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Security key.
        /// </summary>
        public static string LabelSecurityKey {
            get {
                return ResourceManager.GetString("LabelSecurityKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Security suite.
        /// </summary>
        public static string LabelSecuritySuite {
            get {
                return ResourceManager.GetString("LabelSecuritySuite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Hobo File.
        /// </summary>
        public static string LabelSelectedExternalHoboFile {
            get {
                return ResourceManager.GetString("LabelSelectedExternalHoboFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Range.
        /// </summary>
        public static string LabelSelectedRange {
            get {
                return ResourceManager.GetString("LabelSelectedRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Sensor.
        /// </summary>
        public static string LabelSelectedSensor {
            get {
                return ResourceManager.GetString("LabelSelectedSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Logging Mode.
        /// </summary>
        public static string LabelSelectLoggingMode {
            get {
                return ResourceManager.GetString("LabelSelectLoggingMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Range for.
        /// </summary>
        public static string LabelSelectRangeFor {
            get {
                return ResourceManager.GetString("LabelSelectRangeFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Time Zone.
        /// </summary>
        public static string LabelSelectTimeZone {
            get {
                return ResourceManager.GetString("LabelSelectTimeZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor.
        /// </summary>
        public static string LabelSensor {
            get {
                return ResourceManager.GetString("LabelSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor alarmed.
        /// </summary>
        public static string LabelSensorAlarmed {
            get {
                return ResourceManager.GetString("LabelSensorAlarmed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Connected.
        /// </summary>
        public static string LabelSensorConnected {
            get {
                return ResourceManager.GetString("LabelSensorConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor disabled because the CO2 Stage 2 was not enabled..
        /// </summary>
        public static string LabelSensorDisabledCO2Inactive {
            get {
                return ResourceManager.GetString("LabelSensorDisabledCO2Inactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor disabled because sensor configuration is inactive..
        /// </summary>
        public static string LabelSensorDisabledDynamicConfigInactive {
            get {
                return ResourceManager.GetString("LabelSensorDisabledDynamicConfigInactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor alarms are disabled. Please enable them in logging options..
        /// </summary>
        public static string LabelSensorDisabledPleaseEnableSensorLoggingAlarms {
            get {
                return ResourceManager.GetString("LabelSensorDisabledPleaseEnableSensorLoggingAlarms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor data is disabled. Please enable it in logging options..
        /// </summary>
        public static string LabelSensorDisabledPleaseEnableSensorLoggingBurst {
            get {
                return ResourceManager.GetString("LabelSensorDisabledPleaseEnableSensorLoggingBurst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor error.
        /// </summary>
        public static string LabelSensorError {
            get {
                return ResourceManager.GetString("LabelSensorError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Mismatch.
        /// </summary>
        public static string LabelSensorMismatch {
            get {
                return ResourceManager.GetString("LabelSensorMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Name.
        /// </summary>
        public static string LabelSensorName {
            get {
                return ResourceManager.GetString("LabelSensorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optional, 1-20 characters.
        /// </summary>
        public static string LabelSensorNamePlaceHolder {
            get {
                return ResourceManager.GetString("LabelSensorNamePlaceHolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Not Connected.
        /// </summary>
        public static string LabelSensorNotConnected {
            get {
                return ResourceManager.GetString("LabelSensorNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor(s).
        /// </summary>
        public static string LabelSensors {
            get {
                return ResourceManager.GetString("LabelSensors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensors/Setup.
        /// </summary>
        public static string LabelSensorsAndSetup {
            get {
                return ResourceManager.GetString("LabelSensorsAndSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensors/Setup - Not Connected.
        /// </summary>
        public static string LabelSensorsAndSetupNotConnected {
            get {
                return ResourceManager.GetString("LabelSensorsAndSetupNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor setup.
        /// </summary>
        public static string LabelSensorSetup {
            get {
                return ResourceManager.GetString("LabelSensorSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Status.
        /// </summary>
        public static string LabelSensorStatus {
            get {
                return ResourceManager.GetString("LabelSensorStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor type.
        /// </summary>
        public static string LabelSensorType {
            get {
                return ResourceManager.GetString("LabelSensorType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Series Name.
        /// </summary>
        public static string LabelSeriesName {
            get {
                return ResourceManager.GetString("LabelSeriesName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set automatically.
        /// </summary>
        public static string LabelSetAutomatically {
            get {
                return ResourceManager.GetString("LabelSetAutomatically", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Share diagnostics with the company.
        /// </summary>
        public static string LabelShareDiagnosticswithOnset {
            get {
                return ResourceManager.GetString("LabelShareDiagnosticswithOnset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Should we convert conductivity to the stated reference water level during processing? (Note that if No is chosen the conductivity will be converted to 0 meters).
        /// </summary>
        public static string LabelShouldUseRefWaterLevel {
            get {
                return ResourceManager.GetString("LabelShouldUseRefWaterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Only My Devices.
        /// </summary>
        public static string LabelShowOnlyMyDevices {
            get {
                return ResourceManager.GetString("LabelShowOnlyMyDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SignalR Hub Url.
        /// </summary>
        public static string LabelSignalrHubUrl {
            get {
                return ResourceManager.GetString("LabelSignalrHubUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signal strength.
        /// </summary>
        public static string LabelSignalStrength {
            get {
                return ResourceManager.GetString("LabelSignalStrength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        public static string LabelSize {
            get {
                return ResourceManager.GetString("LabelSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slope (step 2).
        /// </summary>
        public static string LabelSlope {
            get {
                return ResourceManager.GetString("LabelSlope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SSID.
        /// </summary>
        public static string LabelSSID {
            get {
                return ResourceManager.GetString("LabelSSID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SSID Name.
        /// </summary>
        public static string LabelSsidName {
            get {
                return ResourceManager.GetString("LabelSsidName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard deviation.
        /// </summary>
        public static string LabelStandardDeviation {
            get {
                return ResourceManager.GetString("LabelStandardDeviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Started By.
        /// </summary>
        public static string LabelStartedBy {
            get {
                return ResourceManager.GetString("LabelStartedBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Statistics.
        /// </summary>
        public static string LabelStatistics {
            get {
                return ResourceManager.GetString("LabelStatistics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Statistics sampling interval.
        /// </summary>
        public static string LabelStatisticsSamplingInterval {
            get {
                return ResourceManager.GetString("LabelStatisticsSamplingInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internet Stable.
        /// </summary>
        public static string LabelStatusInternetStable {
            get {
                return ResourceManager.GetString("LabelStatusInternetStable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internet Unstable.
        /// </summary>
        public static string LabelStatusInternetUnstable {
            get {
                return ResourceManager.GetString("LabelStatusInternetUnstable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid credentials.
        /// </summary>
        public static string LabelStatusInvalidCredentials {
            get {
                return ResourceManager.GetString("LabelStatusInvalidCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No internet.
        /// </summary>
        public static string LabelStatusNoInternet {
            get {
                return ResourceManager.GetString("LabelStatusNoInternet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop Logger.
        /// </summary>
        public static string LabelStopLoggerQuestion {
            get {
                return ResourceManager.GetString("LabelStopLoggerQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop logging.
        /// </summary>
        public static string LabelStopLogging {
            get {
                return ResourceManager.GetString("LabelStopLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging can be stopped by pressing and holding the start/stop logging button, or from the Pocket Reader app..
        /// </summary>
        public static string LabelStopLoggingButtonOptions {
            get {
                return ResourceManager.GetString("LabelStopLoggingButtonOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop logging when data memory is full.
        /// </summary>
        public static string LabelStopLoggingMemoryOptions {
            get {
                return ResourceManager.GetString("LabelStopLoggingMemoryOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop logging after a set time. Options are: 12h, 2d, 8d, 30d, or a custom time.
        /// </summary>
        public static string LabelStopLoggingTimeOptions {
            get {
                return ResourceManager.GetString("LabelStopLoggingTimeOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop / Pause Logger.
        /// </summary>
        public static string LabelStopPauseLogger {
            get {
                return ResourceManager.GetString("LabelStopPauseLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopped.
        /// </summary>
        public static string LabelStopped {
            get {
                return ResourceManager.GetString("LabelStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If power fails, should logger restart.
        /// </summary>
        public static string LabelStoppedPowerreset {
            get {
                return ResourceManager.GetString("LabelStoppedPowerreset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop Wiper.
        /// </summary>
        public static string LabelStopWiperQuestion {
            get {
                return ResourceManager.GetString("LabelStopWiperQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subnet Mask.
        /// </summary>
        public static string LabelSubnetMask {
            get {
                return ResourceManager.GetString("LabelSubnetMask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ethernet configuration saved successfully .
        /// </summary>
        public static string LabelSuccessEthernetConfiguration {
            get {
                return ResourceManager.GetString("LabelSuccessEthernetConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ethernet connection success.
        /// </summary>
        public static string LabelSuccessEthernetConnection {
            get {
                return ResourceManager.GetString("LabelSuccessEthernetConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wi-Fi connection success.
        /// </summary>
        public static string LabelSuccessWifiConnection {
            get {
                return ResourceManager.GetString("LabelSuccessWifiConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wi-Fi Settings saved successfully!.
        /// </summary>
        public static string LabelSuccessWifiSettings {
            get {
                return ResourceManager.GetString("LabelSuccessWifiSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Support.
        /// </summary>
        public static string LabelSupport {
            get {
                return ResourceManager.GetString("LabelSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supported Devices.
        /// </summary>
        public static string LabelSupportedDevices {
            get {
                return ResourceManager.GetString("LabelSupportedDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the support e-mail address.
        /// </summary>
        public static string LabelSupportEmail {
            get {
                return ResourceManager.GetString("LabelSupportEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch Org.
        /// </summary>
        public static string LabelSwitchOrg {
            get {
                return ResourceManager.GetString("LabelSwitchOrg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tag (Bytes).
        /// </summary>
        public static string LabelTAGBYTES {
            get {
                return ResourceManager.GetString("LabelTAGBYTES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tag (String).
        /// </summary>
        public static string LabelTAGSTRING {
            get {
                return ResourceManager.GetString("LabelTAGSTRING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TCP Port.
        /// </summary>
        public static string LabelTcpPort {
            get {
                return ResourceManager.GetString("LabelTcpPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temp.
        /// </summary>
        public static string LabelTemp {
            get {
                return ResourceManager.GetString("LabelTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test Connection.
        /// </summary>
        public static string LabelTestConnection {
            get {
                return ResourceManager.GetString("LabelTestConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Testing Ethernet connection .
        /// </summary>
        public static string LabelTestingEthernetConnection {
            get {
                return ResourceManager.GetString("LabelTestingEthernetConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Testing Wi-Fi connection.
        /// </summary>
        public static string LabelTestingWifiConnection {
            get {
                return ResourceManager.GetString("LabelTestingWifiConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thermometer.
        /// </summary>
        public static string LabelThermometer {
            get {
                return ResourceManager.GetString("LabelThermometer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Should reference water level be be associated with the first logged data  or the current time? Note conductivity calculations will processing slower if we check against all logged data using the reference water level..
        /// </summary>
        public static string LabelThisreferenceWaterLevelAssociatedFirstLoggerdata {
            get {
                return ResourceManager.GetString("LabelThisreferenceWaterLevelAssociatedFirstLoggerdata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string LabelTime {
            get {
                return ResourceManager.GetString("LabelTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time saving options.
        /// </summary>
        public static string LabelTimeSavingOptions {
            get {
                return ResourceManager.GetString("LabelTimeSavingOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Zone.
        /// </summary>
        public static string LabelTimeZone {
            get {
                return ResourceManager.GetString("LabelTimeZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Zones.
        /// </summary>
        public static string LabelTimeZones {
            get {
                return ResourceManager.GetString("LabelTimeZones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UDP Port.
        /// </summary>
        public static string LabelUdpPort {
            get {
                return ResourceManager.GetString("LabelUdpPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ungrouped.
        /// </summary>
        public static string LabelUngrouped {
            get {
                return ResourceManager.GetString("LabelUngrouped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        public static string LabelUnit {
            get {
                return ResourceManager.GetString("LabelUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Units.
        /// </summary>
        public static string LabelUnits {
            get {
                return ResourceManager.GetString("LabelUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conductivity Units.
        /// </summary>
        public static string LabelUNITSOFMEASURE {
            get {
                return ResourceManager.GetString("LabelUNITSOFMEASURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload data.
        /// </summary>
        public static string LabelUploadData {
            get {
                return ResourceManager.GetString("LabelUploadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload data in chunks.
        /// </summary>
        public static string LabelUploadDataInChunks {
            get {
                return ResourceManager.GetString("LabelUploadDataInChunks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload Path.
        /// </summary>
        public static string LabelUploadPath {
            get {
                return ResourceManager.GetString("LabelUploadPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use as controller device.
        /// </summary>
        public static string LabelUseAsControllerDevice {
            get {
                return ResourceManager.GetString("LabelUseAsControllerDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use as provider device.
        /// </summary>
        public static string LabelUseAsProviderDevice {
            get {
                return ResourceManager.GetString("LabelUseAsProviderDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use DHCP.
        /// </summary>
        public static string LabelUseDhcp {
            get {
                return ResourceManager.GetString("LabelUseDhcp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use low power consumption Bluetooth mode. Enabling this might result in slower data transfer..
        /// </summary>
        public static string LabelUseRemoveBleService {
            get {
                return ResourceManager.GetString("LabelUseRemoveBleService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Username tag.
        /// </summary>
        public static string LabelUsernameTag {
            get {
                return ResourceManager.GetString("LabelUsernameTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use this device as.
        /// </summary>
        public static string LabelUseThisDeviceAs {
            get {
                return ResourceManager.GetString("LabelUseThisDeviceAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value (0=Fresh 1.86=Salt).
        /// </summary>
        public static string LabelVALUE {
            get {
                return ResourceManager.GetString("LabelVALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verbose logging mode.
        /// </summary>
        public static string LabelVerboseLoggingMode {
            get {
                return ResourceManager.GetString("LabelVerboseLoggingMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Density(f(step 5)).
        /// </summary>
        public static string LabelWaterDensity {
            get {
                return ResourceManager.GetString("LabelWaterDensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WATER DENSITY.
        /// </summary>
        public static string LabelWATERDENSITY_Caps {
            get {
                return ResourceManager.GetString("LabelWATERDENSITY_Caps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water density (step 5).
        /// </summary>
        public static string LabelWaterDensityUnits {
            get {
                return ResourceManager.GetString("LabelWaterDensityUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Level.
        /// </summary>
        public static string LabelWaterLevel {
            get {
                return ResourceManager.GetString("LabelWaterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Parameter.
        /// </summary>
        public static string LabelWaterParameter {
            get {
                return ResourceManager.GetString("LabelWaterParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Website.
        /// </summary>
        public static string LabelWebsite {
            get {
                return ResourceManager.GetString("LabelWebsite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the company's Web Page title.
        /// </summary>
        public static string LabelWebsiteTitle {
            get {
                return ResourceManager.GetString("LabelWebsiteTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wi-Fi.
        /// </summary>
        public static string LabelWiFi {
            get {
                return ResourceManager.GetString("LabelWiFi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wi-Fi Connection Test Success.
        /// </summary>
        public static string LabelWifiConnectionTestSuccess {
            get {
                return ResourceManager.GetString("LabelWifiConnectionTestSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wi-Fi Only.
        /// </summary>
        public static string LabelWifiOnly {
            get {
                return ResourceManager.GetString("LabelWifiOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wi-Fi Setting.
        /// </summary>
        public static string LabelWifiSetting {
            get {
                return ResourceManager.GetString("LabelWifiSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wi-Fi Settings Error.
        /// </summary>
        public static string LabelWifiSettingError {
            get {
                return ResourceManager.GetString("LabelWifiSettingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wi-Fi Settings Saved. Error Testing Connection, Please Check Your Credentials and Try Again..
        /// </summary>
        public static string LabelWifiSettingSavedErrorTestingConnection {
            get {
                return ResourceManager.GetString("LabelWifiSettingSavedErrorTestingConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wi-Fi Settings Saved. Test Connection Timeout, Please Verify Your Wi-Fi Settings and Try Again..
        /// </summary>
        public static string LabelWifiSettingSavedTestConnectionTimeout {
            get {
                return ResourceManager.GetString("LabelWifiSettingSavedTestConnectionTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wi-Fi Connection Test Failed. Please Verify Your Wifi Settings and Try Again!.
        /// </summary>
        public static string LabelWifiTestConnectionTimeout {
            get {
                return ResourceManager.GetString("LabelWifiTestConnectionTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wiper Not Configured, Unable to Start Using Button Restart.
        /// </summary>
        public static string LabelWiperNotConfiguredForButtonRestart {
            get {
                return ResourceManager.GetString("LabelWiperNotConfiguredForButtonRestart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wiper Setup.
        /// </summary>
        public static string LabelWiperSetup {
            get {
                return ResourceManager.GetString("LabelWiperSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excel Workbook (.xlsx).
        /// </summary>
        public static string LabelXLSX {
            get {
                return ResourceManager.GetString("LabelXLSX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Year.
        /// </summary>
        public static string LabelYear {
            get {
                return ResourceManager.GetString("LabelYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Years.
        /// </summary>
        public static string LabelYears {
            get {
                return ResourceManager.GetString("LabelYears", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analytics Sync (mins).
        /// </summary>
        public static string LableAnalyticsSyncInterval {
            get {
                return ResourceManager.GetString("LableAnalyticsSyncInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chunk Size (MB).
        /// </summary>
        public static string LableChunkSize {
            get {
                return ResourceManager.GetString("LableChunkSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Graph Name.
        /// </summary>
        public static string LableGraphName {
            get {
                return ResourceManager.GetString("LableGraphName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non Linear.
        /// </summary>
        public static string LableNonLinear {
            get {
                return ResourceManager.GetString("LableNonLinear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Ranges.
        /// </summary>
        public static string LableSelectRanges {
            get {
                return ResourceManager.GetString("LableSelectRanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Initialized.
        /// </summary>
        public static string LastInitialized {
            get {
                return ResourceManager.GetString("LastInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Launch Time.
        /// </summary>
        public static string LaunchTime {
            get {
                return ResourceManager.GetString("LaunchTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LCD Settings.
        /// </summary>
        public static string LCD {
            get {
                return ResourceManager.GetString("LCD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of times the sensor changed state (e.g. on/off)..
        /// </summary>
        public static string LCDDescriptionForEventPulse {
            get {
                return ResourceManager.GetString("LCDDescriptionForEventPulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scaled versus raw pulses shown may be configured using readout software port software..
        /// </summary>
        public static string LCDDescriptionForRawPulseSensor {
            get {
                return ResourceManager.GetString("LCDDescriptionForRawPulseSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to How long the sensor has been constantly in a state..
        /// </summary>
        public static string LCDDescriptionForStateRuntime {
            get {
                return ResourceManager.GetString("LCDDescriptionForStateRuntime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LCD Units.
        /// </summary>
        public static string LCDUnits {
            get {
                return ResourceManager.GetString("LCDUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Learn more ....
        /// </summary>
        public static string Learnmore {
            get {
                return ResourceManager.GetString("Learnmore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VELRAVIK CO2 Calibration Constant (5 to 45,535).
        /// </summary>
        public static string VelravikCalibrationconstant {
            get {
                return ResourceManager.GetString("VelravikCalibrationconstant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VELRAVIK CO2 Factory Calibration Constant (5 to 65,535).
        /// </summary>
        public static string VelravikCalibrationConstantFactoryCalib {
            get {
                return ResourceManager.GetString("VelravikCalibrationConstantFactoryCalib", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VELRAVIK CO2 Calibration Constant (5 to 65,535).
        /// </summary>
        public static string VelravikCalibrationConstantSet {
            get {
                return ResourceManager.GetString("VelravikCalibrationConstantSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Light off and occupied.
        /// </summary>
        public static string LightOffAndOccupiedText {
            get {
                return ResourceManager.GetString("LightOffAndOccupiedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Light off and unoccupied.
        /// </summary>
        public static string LightOffAndUnoccupiedText {
            get {
                return ResourceManager.GetString("LightOffAndUnoccupiedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Light on and occupied.
        /// </summary>
        public static string LightOnAndOccupiedText {
            get {
                return ResourceManager.GetString("LightOnAndOccupiedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Light on and unoccupied.
        /// </summary>
        public static string LightOnAndUnoccupiedText {
            get {
                return ResourceManager.GetString("LightOnAndUnoccupiedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration on this device may be limited to changing only logging name and interval..
        /// </summary>
        public static string LimitedConfigSupportMessage {
            get {
                return ResourceManager.GetString("LimitedConfigSupportMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear compensation of NaCl.
        /// </summary>
        public static string Linearcompensationat {
            get {
                return ResourceManager.GetString("Linearcompensationat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear compensation of NaCl (2.0 to 1.0).
        /// </summary>
        public static string Linearcompensationat21ForNacl {
            get {
                return ResourceManager.GetString("Linearcompensationat21ForNacl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear compensation of NaCl (2.0 to 1.0).
        /// </summary>
        public static string LinearCompensationValueLabel {
            get {
                return ResourceManager.GetString("LinearCompensationValueLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear compensation of NaCl (0.0 to 3.0).
        /// </summary>
        public static string LinearCompensationvaluemustbebetween0and3 {
            get {
                return ResourceManager.GetString("LinearCompensationvaluemustbebetween0and3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location access is disabled. Please enable location access for the app!.
        /// </summary>
        public static string LocationAccessRequiredPrompt {
            get {
                return ResourceManager.GetString("LocationAccessRequiredPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location Disabled.
        /// </summary>
        public static string LocationDisabledLabel {
            get {
                return ResourceManager.GetString("LocationDisabledLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location Not Available.
        /// </summary>
        public static string LocationNotAvailableLabel {
            get {
                return ResourceManager.GetString("LocationNotAvailableLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lock Logger.
        /// </summary>
        public static string LockLoggerLabel {
            get {
                return ResourceManager.GetString("LockLoggerLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lockout Time.
        /// </summary>
        public static string LockoutTime {
            get {
                return ResourceManager.GetString("LockoutTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lockout Time(hh:mm - hh:mm 00:00=Disabled).
        /// </summary>
        public static string LockoutTimeRange {
            get {
                return ResourceManager.GetString("LockoutTimeRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your download is almost complete. Please make sure your device stays connected and has sufficient battery life to avoid corrupted data..
        /// </summary>
        public static string LogBatteryDataMsg {
            get {
                return ResourceManager.GetString("LogBatteryDataMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging all data indefinitely will overwrite oldest logged data when memory is filled. Do you want to proceed with this setting?.
        /// </summary>
        public static string LogDataIndefinitelyDeleteIntervalsMessage {
            get {
                return ResourceManager.GetString("LogDataIndefinitelyDeleteIntervalsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning!!!
        ///This Reader is associated to a Logger and will be ignored if you are only configuring the sensor..
        /// </summary>
        public static string LoggerAssociationWarning {
            get {
                return ResourceManager.GetString("LoggerAssociationWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger configure failed, retry?.
        /// </summary>
        public static string LoggerConfigureFailText {
            get {
                return ResourceManager.GetString("LoggerConfigureFailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger currently logging..
        /// </summary>
        public static string LoggerCurrentlyLoggingessage {
            get {
                return ResourceManager.GetString("LoggerCurrentlyLoggingessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each configuration type (Logging/LCD/Continue/Station) is limited to 10 unique configurations before deletion is required..
        /// </summary>
        public static string LoggerLimitMessage {
            get {
                return ResourceManager.GetString("LoggerLimitMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging Capacity.
        /// </summary>
        public static string LoggingCapacity {
            get {
                return ResourceManager.GetString("LoggingCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging Duration.
        /// </summary>
        public static string LoggingDuration {
            get {
                return ResourceManager.GetString("LoggingDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Indefinitely (overwrites).
        /// </summary>
        public static string LoggingIndefinitelyLabel {
            get {
                return ResourceManager.GetString("LoggingIndefinitelyLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customize (24hr).
        /// </summary>
        public static string LoggingIntervalCustomize {
            get {
                return ResourceManager.GetString("LoggingIntervalCustomize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging Interval.
        /// </summary>
        public static string LoggingIntervals {
            get {
                return ResourceManager.GetString("LoggingIntervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login to NextGen.
        /// </summary>
        public static string LoginToNextGenButtonText {
            get {
                return ResourceManager.GetString("LoginToNextGenButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low Alarm.
        /// </summary>
        public static string LowAlarmTypeLabel {
            get {
                return ResourceManager.GetString("LowAlarmTypeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low Alarm Value (mm - 3000).
        /// </summary>
        public static string LowAlarmValidationErrorMessage {
            get {
                return ResourceManager.GetString("LowAlarmValidationErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location access is required for associating a location with the device at the time of deployment.
        ///Please switch on the location accessibility from privacy section.
        ///Privacy => Location Services => MX Mobile Application,
        ///Allow Access to Location: Always.
        /// </summary>
        public static string MacLocationAccessPrompt {
            get {
                return ResourceManager.GetString("MacLocationAccessPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mar.
        /// </summary>
        public static string MarchMonthLabel {
            get {
                return ResourceManager.GetString("MarchMonthLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (max allowed).
        /// </summary>
        public static string MaxAllowed {
            get {
                return ResourceManager.GetString("MaxAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Pulse Frequency.
        /// </summary>
        public static string MaximumPulseFrequency {
            get {
                return ResourceManager.GetString("MaximumPulseFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max Measurments Per Per Sample.
        /// </summary>
        public static string MaxMeasurmentsLabel {
            get {
                return ResourceManager.GetString("MaxMeasurmentsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max Sensitivity?.
        /// </summary>
        public static string MaxSensitivity {
            get {
                return ResourceManager.GetString("MaxSensitivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to May.
        /// </summary>
        public static string MayMonthLabel {
            get {
                return ResourceManager.GetString("MayMonthLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measured Dissolved Oxygen.
        /// </summary>
        public static string MeasuredDissolvedOxygenTitle {
            get {
                return ResourceManager.GetString("MeasuredDissolvedOxygenTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement.
        /// </summary>
        public static string Measurement {
            get {
                return ResourceManager.GetString("Measurement", resourceCulture);
            }
        }
    }
}
