namespace NordeTor.UI.Resources {
    using System;
    
    public partial class AppResources_ko {
        
        public static string UploadAuthorizedLabelText {
            get {
                return ResourceManager.GetString("UploadAuthorizedLabelText", resourceCulture);
            }
        }
        
        public static string UploadFilesButtonText {
            get {
                return ResourceManager.GetString("UploadFilesButtonText", resourceCulture);
            }
        }
        
        public static string UploadingConfiguration {
            get {
                return ResourceManager.GetString("UploadingConfiguration", resourceCulture);
            }
        }
        
        public static string UploadReadoutWhenWiFi {
            get {
                return ResourceManager.GetString("UploadReadoutWhenWiFi", resourceCulture);
            }
        }
        
        public static string UploadStatusTitle {
            get {
                return ResourceManager.GetString("UploadStatusTitle", resourceCulture);
            }
        }
        
        public static string UploadViaVELRAVIKCloudMsgNotConnected {
            get {
                return ResourceManager.GetString("UploadViaVELRAVIKCloudMsgNotConnected", resourceCulture);
            }
        }
        
        public static string UsageCost {
            get {
                return ResourceManager.GetString("UsageCost", resourceCulture);
            }
        }
        
        public static string UsageCostSeriesNullErrorMsg {
            get {
                return ResourceManager.GetString("UsageCostSeriesNullErrorMsg", resourceCulture);
            }
        }
        
        public static string UseConstBaroPressureMessage {
            get {
                return ResourceManager.GetString("UseConstBaroPressureMessage", resourceCulture);
            }
        }
        
        public static string UseConstSalinityMessage {
            get {
                return ResourceManager.GetString("UseConstSalinityMessage", resourceCulture);
            }
        }
        
        public static string UseConstSpecCondMessage {
            get {
                return ResourceManager.GetString("UseConstSpecCondMessage", resourceCulture);
            }
        }
        
        public static string Usefactorycalibrationonly {
            get {
                return ResourceManager.GetString("Usefactorycalibrationonly", resourceCulture);
            }
        }
        
        public static string Usemearsuredpointsforcalibration {
            get {
                return ResourceManager.GetString("Usemearsuredpointsforcalibration", resourceCulture);
            }
        }
        
        public static string UserCalibInfo {
            get {
                return ResourceManager.GetString("UserCalibInfo", resourceCulture);
            }
        }
        
        public static string UserCalibInfoDescription {
            get {
                return ResourceManager.GetString("UserCalibInfoDescription", resourceCulture);
            }
        }
        
        public static string UserCalibrationFactor {
            get {
                return ResourceManager.GetString("UserCalibrationFactor", resourceCulture);
            }
        }
        
        public static string UserCalibrationFactorSet {
            get {
                return ResourceManager.GetString("UserCalibrationFactorSet", resourceCulture);
            }
        }
        
        public static string UserCalibResetAfterVelravikCalibrationMessage {
            get {
                return ResourceManager.GetString("UserCalibResetAfterVelravikCalibrationMessage", resourceCulture);
            }
        }
        
        public static string UserCalibResetFailedAfterVelravikCalibrationMessage {
            get {
                return ResourceManager.GetString("UserCalibResetFailedAfterVelravikCalibrationMessage", resourceCulture);
            }
        }
        
        public static string UWPLoggersSettingsMsg {
            get {
                return ResourceManager.GetString("UWPLoggersSettingsMsg", resourceCulture);
            }
        }
        
        public static string ValueBetweenValidationMessage {
            get {
                return ResourceManager.GetString("ValueBetweenValidationMessage", resourceCulture);
            }
        }
        
        public static string ValueCannotBeEmpty {
            get {
                return ResourceManager.GetString("ValueCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string Veris {
            get {
                return ResourceManager.GetString("Veris", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string ViewLiveDataLabel {
            get {
                return ResourceManager.GetString("ViewLiveDataLabel", resourceCulture);
            }
        }
        
        public static string WaitingForActivationStatus {
            get {
                return ResourceManager.GetString("WaitingForActivationStatus", resourceCulture);
            }
        }
        
        public static string WaitingForInternetStatus {
            get {
                return ResourceManager.GetString("WaitingForInternetStatus", resourceCulture);
            }
        }
        
        public static string WarningCompatibleAppNotFound {
            get {
                return ResourceManager.GetString("WarningCompatibleAppNotFound", resourceCulture);
            }
        }
        
        public static string WarningCustomScalingNotUsed {
            get {
                return ResourceManager.GetString("WarningCustomScalingNotUsed", resourceCulture);
            }
        }
        
        public static string WarningInvalidRawValuesRange {
            get {
                return ResourceManager.GetString("WarningInvalidRawValuesRange", resourceCulture);
            }
        }
        
        public static string WarningInvalidScaledUnitsMessage {
            get {
                return ResourceManager.GetString("WarningInvalidScaledUnitsMessage", resourceCulture);
            }
        }
        
        public static string WarningNoDataAvailable {
            get {
                return ResourceManager.GetString("WarningNoDataAvailable", resourceCulture);
            }
        }
        
        public static string WarningOutOfLimitRawValues {
            get {
                return ResourceManager.GetString("WarningOutOfLimitRawValues", resourceCulture);
            }
        }
        
        public static string WarningPowerSavingModeOn {
            get {
                return ResourceManager.GetString("WarningPowerSavingModeOn", resourceCulture);
            }
        }
        
        public static string WarningUploadDataTurnOffCancelQueue {
            get {
                return ResourceManager.GetString("WarningUploadDataTurnOffCancelQueue", resourceCulture);
            }
        }
        
        public static string WarningWifiOnlyTurnedOnCancelQueue {
            get {
                return ResourceManager.GetString("WarningWifiOnlyTurnedOnCancelQueue", resourceCulture);
            }
        }
        
        public static string WaterDetectIn {
            get {
                return ResourceManager.GetString("WaterDetectIn", resourceCulture);
            }
        }
        
        public static string WaterDetectOut {
            get {
                return ResourceManager.GetString("WaterDetectOut", resourceCulture);
            }
        }
        
        public static string WaterFlow {
            get {
                return ResourceManager.GetString("WaterFlow", resourceCulture);
            }
        }
        
        public static string WaterFlowUnit {
            get {
                return ResourceManager.GetString("WaterFlowUnit", resourceCulture);
            }
        }
        
        public static string WaterLevelAssistantLabel {
            get {
                return ResourceManager.GetString("WaterLevelAssistantLabel", resourceCulture);
            }
        }
        
        public static string WaterLevelDataAssistantAppliedMessage {
            get {
                return ResourceManager.GetString("WaterLevelDataAssistantAppliedMessage", resourceCulture);
            }
        }
        
        public static string WaterLevelDataAssistantAppliedTitle {
            get {
                return ResourceManager.GetString("WaterLevelDataAssistantAppliedTitle", resourceCulture);
            }
        }
        
        public static string WattNode {
            get {
                return ResourceManager.GetString("WattNode", resourceCulture);
            }
        }
        
        public static string WhPulse {
            get {
                return ResourceManager.GetString("WhPulse", resourceCulture);
            }
        }
        
        public static string WhPulsePerCTRatedAmp {
            get {
                return ResourceManager.GetString("WhPulsePerCTRatedAmp", resourceCulture);
            }
        }
        
        public static string WiperBusyMessage {
            get {
                return ResourceManager.GetString("WiperBusyMessage", resourceCulture);
            }
        }
        
        public static string WiperCapacity {
            get {
                return ResourceManager.GetString("WiperCapacity", resourceCulture);
            }
        }
        
        public static string WiperDeploymentInformation {
            get {
                return ResourceManager.GetString("WiperDeploymentInformation", resourceCulture);
            }
        }
        
        public static string WiperIncorrectParameterDescription {
            get {
                return ResourceManager.GetString("WiperIncorrectParameterDescription", resourceCulture);
            }
        }
        
        public static string WiperIncorrectParameterMessage {
            get {
                return ResourceManager.GetString("WiperIncorrectParameterMessage", resourceCulture);
            }
        }
        
        public static string WiperObstructionInfoMessage {
            get {
                return ResourceManager.GetString("WiperObstructionInfoMessage", resourceCulture);
            }
        }
        
        public static string WiperObstructionTitle {
            get {
                return ResourceManager.GetString("WiperObstructionTitle", resourceCulture);
            }
        }
        
        public static string WiperShouldBeStoppedMessage {
            get {
                return ResourceManager.GetString("WiperShouldBeStoppedMessage", resourceCulture);
            }
        }
        
        public static string WiperStoppedFailedMessage {
            get {
                return ResourceManager.GetString("WiperStoppedFailedMessage", resourceCulture);
            }
        }
        
        public static string WiperStoppedFailedTitle {
            get {
                return ResourceManager.GetString("WiperStoppedFailedTitle", resourceCulture);
            }
        }
        
        public static string WiperStoppedMessage {
            get {
                return ResourceManager.GetString("WiperStoppedMessage", resourceCulture);
            }
        }
        
        public static string WiperStoppedTitle {
            get {
                return ResourceManager.GetString("WiperStoppedTitle", resourceCulture);
            }
        }
        
        public static string WipingCapacityInfoMessage {
            get {
                return ResourceManager.GetString("WipingCapacityInfoMessage", resourceCulture);
            }
        }
        
        public static string WipingCapacityInfoTitle {
            get {
                return ResourceManager.GetString("WipingCapacityInfoTitle", resourceCulture);
            }
        }
        
        public static string WirelessModule {
            get {
                return ResourceManager.GetString("WirelessModule", resourceCulture);
            }
        }
        
        public static string WithUnits {
            get {
                return ResourceManager.GetString("WithUnits", resourceCulture);
            }
        }
        
        public static string WritingCalibrationLoadingMessage {
            get {
                return ResourceManager.GetString("WritingCalibrationLoadingMessage", resourceCulture);
            }
        }
        
        public static string xofybanksUsed {
            get {
                return ResourceManager.GetString("xofybanksUsed", resourceCulture);
            }
        }
        
        public static string ZeroCalibrationPointTitle {
            get {
                return ResourceManager.GetString("ZeroCalibrationPointTitle", resourceCulture);
            }
        }
        
        public static string ZeroPointCalErrorMessage {
            get {
                return ResourceManager.GetString("ZeroPointCalErrorMessage", resourceCulture);
            }
        }
    }
}
