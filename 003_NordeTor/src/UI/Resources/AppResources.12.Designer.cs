namespace NordeTor.UI.Resources {
    using System;
    
    
    public partial class AppResources {

        /// <summary>
        ///   Looks up a localized string similar to Update Firmware.
        /// </summary>
        public static string UpdateFirmwareButtonText {
            get {
                return ResourceManager.GetString("UpdateFirmwareButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes, upload the selected readouts.
        /// </summary>
        public static string UploadAuthorizedLabelText {
            get {
                return ResourceManager.GetString("UploadAuthorizedLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload Selected Files.
        /// </summary>
        public static string UploadFilesButtonText {
            get {
                return ResourceManager.GetString("UploadFilesButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uploading Configuration.
        /// </summary>
        public static string UploadingConfiguration {
            get {
                return ResourceManager.GetString("UploadingConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To upload the latest readout data when given access to a your Wi-Fi network. Your logger will upload data, even if you do not remain on this screen..
        /// </summary>
        public static string UploadReadoutWhenWiFi {
            get {
                return ResourceManager.GetString("UploadReadoutWhenWiFi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To upload the latest readout data when a Smart Phone is available. What is VELRAVIK Cloud..
        /// </summary>
        public static string UploadStatusTitle {
            get {
                return ResourceManager.GetString("UploadStatusTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To upload the latest readout data when a Smart Phone is available. Download LoggerLink and scan this device to opt-in to uploads to VELRAVIK Cloud..
        /// </summary>
        public static string UploadViaVELRAVIKCloudMsgNotConnected {
            get {
                return ResourceManager.GetString("UploadViaVELRAVIKCloudMsgNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Usage Cost.
        /// </summary>
        public static string UsageCost {
            get {
                return ResourceManager.GetString("UsageCost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Usage series data is null.
        /// </summary>
        public static string UsageCostSeriesNullErrorMsg {
            get {
                return ResourceManager.GetString("UsageCostSeriesNullErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Constant barometric pressure value of {0} kPa is used for calculations..
        /// </summary>
        public static string UseConstBaroPressureMessage {
            get {
                return ResourceManager.GetString("UseConstBaroPressureMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Constant Salinity value of {0} is used for calculations..
        /// </summary>
        public static string UseConstSalinityMessage {
            get {
                return ResourceManager.GetString("UseConstSalinityMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Constant Specific Conductivity Alpha value of {0} µS/°C is used for calculations..
        /// </summary>
        public static string UseConstSpecCondMessage {
            get {
                return ResourceManager.GetString("UseConstSpecCondMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use factory calibration only.
        /// </summary>
        public static string Usefactorycalibrationonly {
            get {
                return ResourceManager.GetString("Usefactorycalibrationonly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use measured points for calibration.
        /// </summary>
        public static string Usemearsuredpointsforcalibration {
            get {
                return ResourceManager.GetString("Usemearsuredpointsforcalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration Info.
        /// </summary>
        public static string UserCalibInfo {
            get {
                return ResourceManager.GetString("UserCalibInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For Telnotro internal use only..
        /// </summary>
        public static string UserCalibInfoDescription {
            get {
                return ResourceManager.GetString("UserCalibInfoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Cal Factor.
        /// </summary>
        public static string UserCalibrationFactor {
            get {
                return ResourceManager.GetString("UserCalibrationFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Calibration Factor has been set to {0}.
        /// </summary>
        public static string UserCalibrationFactorSet {
            get {
                return ResourceManager.GetString("UserCalibrationFactorSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The calibration coefficients have been updated, and any custom user calibrations have been erased. The device must be reactivated. Tap OK to continue..
        /// </summary>
        public static string UserCalibResetAfterVelravikCalibrationMessage {
            get {
                return ResourceManager.GetString("UserCalibResetAfterVelravikCalibrationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resetting custom user calibrations failed..
        /// </summary>
        public static string UserCalibResetFailedAfterVelravikCalibrationMessage {
            get {
                return ResourceManager.GetString("UserCalibResetFailedAfterVelravikCalibrationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To log data or change a logger’s settings, pair your logger to a HOBO U3-Series or HOBO U4 Micro logger. For more information, see Product Page.
        /// </summary>
        public static string UWPLoggersSettingsMsg {
            get {
                return ResourceManager.GetString("UWPLoggersSettingsMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value is between {0} and {1}.
        /// </summary>
        public static string ValueBetweenValidationMessage {
            get {
                return ResourceManager.GetString("ValueBetweenValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value cannot be empty..
        /// </summary>
        public static string ValueCannotBeEmpty {
            get {
                return ResourceManager.GetString("ValueCannotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Veris.
        /// </summary>
        public static string Veris {
            get {
                return ResourceManager.GetString("Veris", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Live Data.
        /// </summary>
        public static string ViewLiveDataLabel {
            get {
                return ResourceManager.GetString("ViewLiveDataLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting for VELRAVIK Cloud Activation....
        /// </summary>
        public static string WaitingForActivationStatus {
            get {
                return ResourceManager.GetString("WaitingForActivationStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting for Internet connection....
        /// </summary>
        public static string WaitingForInternetStatus {
            get {
                return ResourceManager.GetString("WaitingForInternetStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A VELRAVIK application with device configuration capability must be installed to modify This setting for this device..
        /// </summary>
        public static string WarningCompatibleAppNotFound {
            get {
                return ResourceManager.GetString("WarningCompatibleAppNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to These logged values cannot be adjusted with custom gain and offset Scaling..
        /// </summary>
        public static string WarningCustomScalingNotUsed {
            get {
                return ResourceManager.GetString("WarningCustomScalingNotUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Raw From should be less than the To Value and must be different than the To Value..
        /// </summary>
        public static string WarningInvalidRawValuesRange {
            get {
                return ResourceManager.GetString("WarningInvalidRawValuesRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scaled From should be less than the To Value and must be different than the To Value..
        /// </summary>
        public static string WarningInvalidScaledUnitsMessage {
            get {
                return ResourceManager.GetString("WarningInvalidScaledUnitsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No historical data available for this device..
        /// </summary>
        public static string WarningNoDataAvailable {
            get {
                return ResourceManager.GetString("WarningNoDataAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to points discarded from the data because they are out of range on the Logger: .
        /// </summary>
        public static string WarningOutOfLimitRawValues {
            get {
                return ResourceManager.GetString("WarningOutOfLimitRawValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning:  Power Savings Mode will be On..
        /// </summary>
        public static string WarningPowerSavingModeOn {
            get {
                return ResourceManager.GetString("WarningPowerSavingModeOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning: Upload Data is turned Off. This application will cancel the upload queue..
        /// </summary>
        public static string WarningUploadDataTurnOffCancelQueue {
            get {
                return ResourceManager.GetString("WarningUploadDataTurnOffCancelQueue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning:  Wi-Fi Only is Turned On. This application will cancel the upload queue..
        /// </summary>
        public static string WarningWifiOnlyTurnedOnCancelQueue {
            get {
                return ResourceManager.GetString("WarningWifiOnlyTurnedOnCancelQueue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Detect In.
        /// </summary>
        public static string WaterDetectIn {
            get {
                return ResourceManager.GetString("WaterDetectIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Detect Out.
        /// </summary>
        public static string WaterDetectOut {
            get {
                return ResourceManager.GetString("WaterDetectOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Flow.
        /// </summary>
        public static string WaterFlow {
            get {
                return ResourceManager.GetString("WaterFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Flow (liters/sec).
        /// </summary>
        public static string WaterFlowUnit {
            get {
                return ResourceManager.GetString("WaterFlowUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Level Assistant.
        /// </summary>
        public static string WaterLevelAssistantLabel {
            get {
                return ResourceManager.GetString("WaterLevelAssistantLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Level offset correction applied to {0} values..
        /// </summary>
        public static string WaterLevelDataAssistantAppliedMessage {
            get {
                return ResourceManager.GetString("WaterLevelDataAssistantAppliedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Assistant Applied.
        /// </summary>
        public static string WaterLevelDataAssistantAppliedTitle {
            get {
                return ResourceManager.GetString("WaterLevelDataAssistantAppliedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WattNode.
        /// </summary>
        public static string WattNode {
            get {
                return ResourceManager.GetString("WattNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wh/pulse.
        /// </summary>
        public static string WhPulse {
            get {
                return ResourceManager.GetString("WhPulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wh/pulse per CT Rated Amp.
        /// </summary>
        public static string WhPulsePerCTRatedAmp {
            get {
                return ResourceManager.GetString("WhPulsePerCTRatedAmp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device is busy. Wait for completion of Wiping Before initializing();.
        /// </summary>
        public static string WiperBusyMessage {
            get {
                return ResourceManager.GetString("WiperBusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wiping Capacity.
        /// </summary>
        public static string WiperCapacity {
            get {
                return ResourceManager.GetString("WiperCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NOTE: Hold down the magnet from both sides parallel to the wiper until wiper starts rotating and then stop holding the sensor. Wiper  will not wipe if the  magnet is held for less than 2 seconds..
        /// </summary>
        public static string WiperDeploymentInformation {
            get {
                return ResourceManager.GetString("WiperDeploymentInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect Parameters were passed to the command. Wiper was not started. Application Tips: Check the values of Specified Wiping Cycles And Specified Wiping Interval These values must be within the range of 1-255 Note: Value of Specified Wiping Interval is equal to the interval Multiplied to 30 Seconds.
        ///.
        /// </summary>
        public static string WiperIncorrectParameterDescription {
            get {
                return ResourceManager.GetString("WiperIncorrectParameterDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect Parameter.
        /// </summary>
        public static string WiperIncorrectParameterMessage {
            get {
                return ResourceManager.GetString("WiperIncorrectParameterMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WPS100 Wiper is uncalibrated. Cleaning spherical optics will result in a small error.
        /// </summary>
        public static string WiperObstructionInfoMessage {
            get {
                return ResourceManager.GetString("WiperObstructionInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WPS100 Uncalibrated.
        /// </summary>
        public static string WiperObstructionTitle {
            get {
                return ResourceManager.GetString("WiperObstructionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wiper should be stopped for taking dissolved oxygen and top conductivity readings..
        /// </summary>
        public static string WiperShouldBeStoppedMessage {
            get {
                return ResourceManager.GetString("WiperShouldBeStoppedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wiper is already Stopped.  If the wiper is not moving then hold the Magnet parallel from the side of WPS close to wiper until it starts moving.Caution.  Do Not magnet the sensor from top as this will start the wiper in air bath mode and will lead to inaccurate dissolved oxygen readings. Holds magnet from the side..
        /// </summary>
        public static string WiperStoppedFailedMessage {
            get {
                return ResourceManager.GetString("WiperStoppedFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to stop Wiper.
        /// </summary>
        public static string WiperStoppedFailedTitle {
            get {
                return ResourceManager.GetString("WiperStoppedFailedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wiper is stopped now.  Ready for taking dissolved oxygen and top conductivity readings.
        ///Hold down the magnet from the side close to  wiper until it starts moving again..
        /// </summary>
        public static string WiperStoppedMessage {
            get {
                return ResourceManager.GetString("WiperStoppedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wiper Stopped.
        /// </summary>
        public static string WiperStoppedTitle {
            get {
                return ResourceManager.GetString("WiperStoppedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WPS100 has 240 wipes before the battery empties completely.
        /// </summary>
        public static string WipingCapacityInfoMessage {
            get {
                return ResourceManager.GetString("WipingCapacityInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wiping Capacity.
        /// </summary>
        public static string WipingCapacityInfoTitle {
            get {
                return ResourceManager.GetString("WipingCapacityInfoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wireless Module.
        /// </summary>
        public static string WirelessModule {
            get {
                return ResourceManager.GetString("WirelessModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Status With Units.
        /// </summary>
        public static string WithUnits {
            get {
                return ResourceManager.GetString("WithUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Writing Calibration Values To Logger....
        /// </summary>
        public static string WritingCalibrationLoadingMessage {
            get {
                return ResourceManager.GetString("WritingCalibrationLoadingMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to x of {0} banks used.
        /// </summary>
        public static string xofybanksUsed {
            get {
                return ResourceManager.GetString("xofybanksUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero Calibration Point.
        /// </summary>
        public static string ZeroCalibrationPointTitle {
            get {
                return ResourceManager.GetString("ZeroCalibrationPointTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OnLine needs a minimum of 1 balanced measured point at zero..
        /// </summary>
        public static string ZeroPointCalErrorMessage {
            get {
                return ResourceManager.GetString("ZeroPointCalErrorMessage", resourceCulture);
            }
        }
         
    }
}
