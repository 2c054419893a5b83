namespace NordeTor.UI.Resources {
    public partial class AppResources_fr {

        public static string PulseSeries {
            get {
                return ResourceManager.GetString("PulseSeries", resourceCulture);
            }
        }
        
        public static string PulseSeriesNullErrorMsg {
            get {
                return ResourceManager.GetString("PulseSeriesNullErrorMsg", resourceCulture);
            }
        }
        
        public static string Raw {
            get {
                return ResourceManager.GetString("Raw", resourceCulture);
            }
        }
        
        public static string RawPulse {
            get {
                return ResourceManager.GetString("RawPulse", resourceCulture);
            }
        }
        
        public static string RawPulseSensorUnits {
            get {
                return ResourceManager.GetString("RawPulseSensorUnits", resourceCulture);
            }
        }
        
        public static string RawSeries {
            get {
                return ResourceManager.GetString("RawSeries", resourceCulture);
            }
        }
        
        public static string ReactiveEnergyUnit {
            get {
                return ResourceManager.GetString("ReactiveEnergyUnit", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageFailedToUpload {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageFailedToUpload", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageHOBOAccountCredentialsInvalid {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageHOBOAccountCredentialsInvalid", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageHoboFileCorrupt {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageHoboFileCorrupt", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageNoDataToUpload {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageNoDataToUpload", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageNoHOBOAccountSet {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageNoHOBOAccountSet", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageNoInternet {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageNoInternet", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageNoPendingUploads {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageNoPendingUploads", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageNoWifiConnected {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageNoWifiConnected", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessagePendingUploads {
            get {
                return ResourceManager.GetString("ReadoutQueueMessagePendingUploads", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageServerBusy {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageServerBusy", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageStoragePermissionRequired {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageStoragePermissionRequired", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageUnknown {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageUnknown", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageUploadDataOff {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageUploadDataOff", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageUploadInProgress {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageUploadInProgress", resourceCulture);
            }
        }
        
        public static string ReadoutQueueMessageWebServiceDown {
            get {
                return ResourceManager.GetString("ReadoutQueueMessageWebServiceDown", resourceCulture);
            }
        }
        
        public static string RealEnergy {
            get {
                return ResourceManager.GetString("RealEnergy", resourceCulture);
            }
        }
        
        public static string RealEnergyUnit {
            get {
                return ResourceManager.GetString("RealEnergyUnit", resourceCulture);
            }
        }
        
        public static string RecentlyCreatedAccountMessage {
            get {
                return ResourceManager.GetString("RecentlyCreatedAccountMessage", resourceCulture);
            }
        }
        
        public static string RefWaterLevelNotSetWarning {
            get {
                return ResourceManager.GetString("RefWaterLevelNotSetWarning", resourceCulture);
            }
        }
        
        public static string RelayModule {
            get {
                return ResourceManager.GetString("RelayModule", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_1_1Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_1_1Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_1_2Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_1_2Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_2_1Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_2_1Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_2_3Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_2_3Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_2_4Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_2_4Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_3_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_3_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_4_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_4_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_5_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_5_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_6_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_6_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_6_1Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_6_1Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_6_2Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_6_2Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_7_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_7_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote1_8_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote1_8_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_0_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_0_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_1_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_1_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_10_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_10_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_11_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_11_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_11_1Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_11_1Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_2_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_2_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_2_1Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_2_1Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_3_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_3_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_4_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_4_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_5_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_5_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_6_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_6_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_7_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_7_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_7_0Label_Desktop {
            get {
                return ResourceManager.GetString("ReleaseNote2_7_0Label_Desktop", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_8_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_8_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_8_0Label_Desktop {
            get {
                return ResourceManager.GetString("ReleaseNote2_8_0Label_Desktop", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_8_1Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_8_1Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_9_0Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_9_0Label", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_9_0Label_Desktop {
            get {
                return ResourceManager.GetString("ReleaseNote2_9_0Label_Desktop", resourceCulture);
            }
        }
        
        public static string ReleaseNote2_9_1Label {
            get {
                return ResourceManager.GetString("ReleaseNote2_9_1Label", resourceCulture);
            }
        }
        
        public static string RemoveFavouriteLabel {
            get {
                return ResourceManager.GetString("RemoveFavouriteLabel", resourceCulture);
            }
        }
        
        public static string RepeaterModule {
            get {
                return ResourceManager.GetString("RepeaterModule", resourceCulture);
            }
        }
        
        public static string RepeatIntervalLabel {
            get {
                return ResourceManager.GetString("RepeatIntervalLabel", resourceCulture);
            }
        }
        
        public static string RepeatIntervalsConfirmationLabel {
            get {
                return ResourceManager.GetString("RepeatIntervalsConfirmationLabel", resourceCulture);
            }
        }
        
        public static string ReportDataBetweenSelectedPoints {
            get {
                return ResourceManager.GetString("ReportDataBetweenSelectedPoints", resourceCulture);
            }
        }
        
        public static string ReportForEntireSeries {
            get {
                return ResourceManager.GetString("ReportForEntireSeries", resourceCulture);
            }
        }
        
        public static string ResetCalibrationFactor {
            get {
                return ResourceManager.GetString("ResetCalibrationFactor", resourceCulture);
            }
        }
        
        public static string ResetConductivityCalibrationLabel {
            get {
                return ResourceManager.GetString("ResetConductivityCalibrationLabel", resourceCulture);
            }
        }
        
        public static string ResetConductivityCalibrationMessage {
            get {
                return ResourceManager.GetString("ResetConductivityCalibrationMessage", resourceCulture);
            }
        }
        
        public static string ResetConductivityCalibrationSuccessMessage {
            get {
                return ResourceManager.GetString("ResetConductivityCalibrationSuccessMessage", resourceCulture);
            }
        }
        
        public static string ResettingVelravikCalibrationConstantMessage {
            get {
                return ResourceManager.GetString("ResettingVelravikCalibrationConstantMessage", resourceCulture);
            }
        }
        
        public static string ResettingUserCalibrationFactorMessage {
            get {
                return ResourceManager.GetString("ResettingUserCalibrationFactorMessage", resourceCulture);
            }
        }
        
        public static string ResetToDefaultLabel {
            get {
                return ResourceManager.GetString("ResetToDefaultLabel", resourceCulture);
            }
        }
        
        public static string ResultantSeries {
            get {
                return ResourceManager.GetString("ResultantSeries", resourceCulture);
            }
        }
        
        public static string ResultantSeriesName {
            get {
                return ResourceManager.GetString("ResultantSeriesName", resourceCulture);
            }
        }
        
        public static string RetryValidationMessage {
            get {
                return ResourceManager.GetString("RetryValidationMessage", resourceCulture);
            }
        }
        
        public static string ReuploadMessage {
            get {
                return ResourceManager.GetString("ReuploadMessage", resourceCulture);
            }
        }
        
        public static string RotateMessage {
            get {
                return ResourceManager.GetString("RotateMessage", resourceCulture);
            }
        }
        
        public static string RXCellullarConfigMissingAPNMessage {
            get {
                return ResourceManager.GetString("RXCellullarConfigMissingAPNMessage", resourceCulture);
            }
        }
        
        public static string RXCellullarConfigUserPasswordMessage {
            get {
                return ResourceManager.GetString("RXCellullarConfigUserPasswordMessage", resourceCulture);
            }
        }
        
        public static string RxDataInformationMessageLabel {
            get {
                return ResourceManager.GetString("RxDataInformationMessageLabel", resourceCulture);
            }
        }
        
        public static string RXStationBusyMessage1 {
            get {
                return ResourceManager.GetString("RXStationBusyMessage1", resourceCulture);
            }
        }
        
        public static string RXStationBusyMessage2 {
            get {
                return ResourceManager.GetString("RXStationBusyMessage2", resourceCulture);
            }
        }
        
        public static string RXStationBusyMessage3 {
            get {
                return ResourceManager.GetString("RXStationBusyMessage3", resourceCulture);
            }
        }
        
        public static string RXStationBusyMessage4 {
            get {
                return ResourceManager.GetString("RXStationBusyMessage4", resourceCulture);
            }
        }
        
        public static string RXStationBusyMessage5 {
            get {
                return ResourceManager.GetString("RXStationBusyMessage5", resourceCulture);
            }
        }
        
        public static string RXStationBusyTitle {
            get {
                return ResourceManager.GetString("RXStationBusyTitle", resourceCulture);
            }
        }
        
        public static string RXUnsupportedModelMessage {
            get {
                return ResourceManager.GetString("RXUnsupportedModelMessage", resourceCulture);
            }
        }
        
        public static string Salinity {
            get {
                return ResourceManager.GetString("Salinity", resourceCulture);
            }
        }
        
        public static string SalinityDataFileInfoDescription {
            get {
                return ResourceManager.GetString("SalinityDataFileInfoDescription", resourceCulture);
            }
        }
        
        public static string SalinityDataFileTitle {
            get {
                return ResourceManager.GetString("SalinityDataFileTitle", resourceCulture);
            }
        }
        
        public static string SalinityFilePickInfoDescription {
            get {
                return ResourceManager.GetString("SalinityFilePickInfoDescription", resourceCulture);
            }
        }
        
        public static string SalinityFilePickInfoForU26Message {
            get {
                return ResourceManager.GetString("SalinityFilePickInfoForU26Message", resourceCulture);
            }
        }
        
        public static string SameSeriesNameWarningMessage {
            get {
                return ResourceManager.GetString("SameSeriesNameWarningMessage", resourceCulture);
            }
        }
        
        public static string SamplesNotMatchinggDurationError {
            get {
                return ResourceManager.GetString("SamplesNotMatchinggDurationError", resourceCulture);
            }
        }
        
        public static string SavedConfigHeader {
            get {
                return ResourceManager.GetString("SavedConfigHeader", resourceCulture);
            }
        }
        
        public static string SavedConfigTooltipDetails {
            get {
                return ResourceManager.GetString("SavedConfigTooltipDetails", resourceCulture);
            }
        }
        
        public static string SavingConfigurationMessage {
            get {
                return ResourceManager.GetString("SavingConfigurationMessage", resourceCulture);
            }
        }
        
        public static string SavingUserCalibrationFactorMessage {
            get {
                return ResourceManager.GetString("SavingUserCalibrationFactorMessage", resourceCulture);
            }
        }
        
        public static string Scaled {
            get {
                return ResourceManager.GetString("Scaled", resourceCulture);
            }
        }
        
        public static string ScalingFactor {
            get {
                return ResourceManager.GetString("ScalingFactor", resourceCulture);
            }
        }
        
        public static string ScalingInfo {
            get {
                return ResourceManager.GetString("ScalingInfo", resourceCulture);
            }
        }
        
        public static string SDI_12Module {
            get {
                return ResourceManager.GetString("SDI-12Module", resourceCulture);
            }
        }
        
        public static string SelectAlreadyDownloadedFiles {
            get {
                return ResourceManager.GetString("SelectAlreadyDownloadedFiles", resourceCulture);
            }
        }
        
        public static string SelectBaroDataSourceLabel {
            get {
                return ResourceManager.GetString("SelectBaroDataSourceLabel", resourceCulture);
            }
        }
        
        public static string SelectColumnName {
            get {
                return ResourceManager.GetString("SelectColumnName", resourceCulture);
            }
        }
        
        public static string SelectDataSeries {
            get {
                return ResourceManager.GetString("SelectDataSeries", resourceCulture);
            }
        }
        
        public static string SelectHOBOFilesButtonText {
            get {
                return ResourceManager.GetString("SelectHOBOFilesButtonText", resourceCulture);
            }
        }
        
        public static string SelectNewFiles {
            get {
                return ResourceManager.GetString("SelectNewFiles", resourceCulture);
            }
        }
        
        public static string SelectTimeZoneCSVFile {
            get {
                return ResourceManager.GetString("SelectTimeZoneCSVFile", resourceCulture);
            }
        }
        
        public static string SelectUnitName {
            get {
                return ResourceManager.GetString("SelectUnitName", resourceCulture);
            }
        }
        
        public static string Sensor {
            get {
                return ResourceManager.GetString("Sensor", resourceCulture);
            }
        }
        
        public static string SensorCapInfoSection {
            get {
                return ResourceManager.GetString("SensorCapInfoSection", resourceCulture);
            }
        }
        
        public static string SensorCapInitializationFailureMessage {
            get {
                return ResourceManager.GetString("SensorCapInitializationFailureMessage", resourceCulture);
            }
        }
        
        public static string SensorCapInitializationFailureTitle {
            get {
                return ResourceManager.GetString("SensorCapInitializationFailureTitle", resourceCulture);
            }
        }
        
        public static string SensorConfigChangedMessage {
            get {
                return ResourceManager.GetString("SensorConfigChangedMessage", resourceCulture);
            }
        }
        
        public static string SensorInfo {
            get {
                return ResourceManager.GetString("SensorInfo", resourceCulture);
            }
        }
        
        public static string SensorNameAmbient {
            get {
                return ResourceManager.GetString("SensorNameAmbient", resourceCulture);
            }
        }
        
        public static string SensorNameBattery {
            get {
                return ResourceManager.GetString("SensorNameBattery", resourceCulture);
            }
        }
        
        public static string SensorNameIntegrated {
            get {
                return ResourceManager.GetString("SensorNameIntegrated", resourceCulture);
            }
        }
        
        public static string SensorNameProbe {
            get {
                return ResourceManager.GetString("SensorNameProbe", resourceCulture);
            }
        }
        
        public static string SensorNameRH {
            get {
                return ResourceManager.GetString("SensorNameRH", resourceCulture);
            }
        }
        
        public static string SensorNameTemp {
            get {
                return ResourceManager.GetString("SensorNameTemp", resourceCulture);
            }
        }
        
        public static string SensorProperties {
            get {
                return ResourceManager.GetString("SensorProperties", resourceCulture);
            }
        }
        
        public static string SensorTypeItem {
            get {
                return ResourceManager.GetString("SensorTypeItem", resourceCulture);
            }
        }
        
        public static string SensorTypeNotSelected {
            get {
                return ResourceManager.GetString("SensorTypeNotSelected", resourceCulture);
            }
        }
        
        public static string SensorTypeNotSelectedErrorMessage {
            get {
                return ResourceManager.GetString("SensorTypeNotSelectedErrorMessage", resourceCulture);
            }
        }
        
        public static string SensorTypeSubItem {
            get {
                return ResourceManager.GetString("SensorTypeSubItem", resourceCulture);
            }
        }
        
        public static string SensorTypeSubItemWithoutUnits {
            get {
                return ResourceManager.GetString("SensorTypeSubItemWithoutUnits", resourceCulture);
            }
        }
        
        public static string SensorTypeWithScaling {
            get {
                return ResourceManager.GetString("SensorTypeWithScaling", resourceCulture);
            }
        }
        
        public static string SeptemberMonthLabel {
            get {
                return ResourceManager.GetString("SeptemberMonthLabel", resourceCulture);
            }
        }
        
        public static string Setup {
            get {
                return ResourceManager.GetString("Setup", resourceCulture);
            }
        }
        
        public static string ShareLocalDB {
            get {
                return ResourceManager.GetString("ShareLocalDB", resourceCulture);
            }
        }
        
        public static string ShowDevelopmentConfigurationOptionsLabel {
            get {
                return ResourceManager.GetString("ShowDevelopmentConfigurationOptionsLabel", resourceCulture);
            }
        }
        
        public static string ShuttleClockAhead {
            get {
                return ResourceManager.GetString("ShuttleClockAhead", resourceCulture);
            }
        }
        
        public static string ShuttleClockBehind {
            get {
                return ResourceManager.GetString("ShuttleClockBehind", resourceCulture);
            }
        }
        
        public static string ShuttleClockMatches {
            get {
                return ResourceManager.GetString("ShuttleClockMatches", resourceCulture);
            }
        }
        
        public static string ShuttleClockSyncFailed {
            get {
                return ResourceManager.GetString("ShuttleClockSyncFailed", resourceCulture);
            }
        }
        
        public static string ShuttleClockSyncSuccess {
            get {
                return ResourceManager.GetString("ShuttleClockSyncSuccess", resourceCulture);
            }
        }
        
        public static string ShuttleDownloadCancelTitle {
            get {
                return ResourceManager.GetString("ShuttleDownloadCancelTitle", resourceCulture);
            }
        }
        
        public static string ShuttleDownloadFile {
            get {
                return ResourceManager.GetString("ShuttleDownloadFile", resourceCulture);
            }
        }
        
        public static string ShuttleDownloadProgressTitle {
            get {
                return ResourceManager.GetString("ShuttleDownloadProgressTitle", resourceCulture);
            }
        }
        
        public static string ShuttleStart {
            get {
                return ResourceManager.GetString("ShuttleStart", resourceCulture);
            }
        }
        
        public static string ShuttleSyncClock {
            get {
                return ResourceManager.GetString("ShuttleSyncClock", resourceCulture);
            }
        }
        
        public static string SinglePassText {
            get {
                return ResourceManager.GetString("SinglePassText", resourceCulture);
            }
        }
        
        public static string SkipToFinishLabel {
            get {
                return ResourceManager.GetString("SkipToFinishLabel", resourceCulture);
            }
        }
        
        public static string SNFromCertificate {
            get {
                return ResourceManager.GetString("SNFromCertificate", resourceCulture);
            }
        }
        
        public static string SNText {
            get {
                return ResourceManager.GetString("SNText", resourceCulture);
            }
        }
        
        public static string SpecCondDataFileTitle {
            get {
                return ResourceManager.GetString("SpecCondDataFileTitle", resourceCulture);
            }
        }
        
        public static string SpecificConductance {
            get {
                return ResourceManager.GetString("SpecificConductance", resourceCulture);
            }
        }
        
        public static string SpecificConductanceDataFileTitle {
            get {
                return ResourceManager.GetString("SpecificConductanceDataFileTitle", resourceCulture);
            }
        }
        
        public static string SpecificConductanceFilePickInfoDescription {
            get {
                return ResourceManager.GetString("SpecificConductanceFilePickInfoDescription", resourceCulture);
            }
        }
        
        public static string SpecificConductanceUserCalibrated {
            get {
                return ResourceManager.GetString("SpecificConductanceUserCalibrated", resourceCulture);
            }
        }
        
        public static string Start0PctCalButton {
            get {
                return ResourceManager.GetString("Start0PctCalButton", resourceCulture);
            }
        }
        
        public static string StartDateLabel {
            get {
                return ResourceManager.GetString("StartDateLabel", resourceCulture);
            }
        }
        
        public static string StartingCalibPointMeasurementInvalidMessage {
            get {
                return ResourceManager.GetString("StartingCalibPointMeasurementInvalidMessage", resourceCulture);
            }
        }
        
        public static string StartingCalibPointMessage {
            get {
                return ResourceManager.GetString("StartingCalibPointMessage", resourceCulture);
            }
        }
        
        public static string StartingCalibPointNoBaroDataMessage {
            get {
                return ResourceManager.GetString("StartingCalibPointNoBaroDataMessage", resourceCulture);
            }
        }
        
        public static string StartingCalibPointNoSalinityDataMessage {
            get {
                return ResourceManager.GetString("StartingCalibPointNoSalinityDataMessage", resourceCulture);
            }
        }
        
        public static string StartingCalibPointValue0Message {
            get {
                return ResourceManager.GetString("StartingCalibPointValue0Message", resourceCulture);
            }
        }
        
        public static string Startingcalibrationpoint {
            get {
                return ResourceManager.GetString("Startingcalibrationpoint", resourceCulture);
            }
        }
        
        public static string StartingCalibrationPointConductanceMustBeGreaterThan0 {
            get {
                return ResourceManager.GetString("StartingCalibrationPointConductanceMustBeGreaterThan0", resourceCulture);
            }
        }
        
        public static string StartLoggerLabel {
            get {
                return ResourceManager.GetString("StartLoggerLabel", resourceCulture);
            }
        }
        
        public static string StartOnDateTimeMaxErrorMessage {
            get {
                return ResourceManager.GetString("StartOnDateTimeMaxErrorMessage", resourceCulture);
            }
        }
        
        public static string StartpointandEndpoint {
            get {
                return ResourceManager.GetString("StartpointandEndpoint", resourceCulture);
            }
        }
        
        public static string Startpointonly {
            get {
                return ResourceManager.GetString("Startpointonly", resourceCulture);
            }
        }
        
        public static string StartShuttleCompleted {
            get {
                return ResourceManager.GetString("StartShuttleCompleted", resourceCulture);
            }
        }
        
        public static string StartValidationMessage {
            get {
                return ResourceManager.GetString("StartValidationMessage", resourceCulture);
            }
        }
        
        public static string StartWiperLabel {
            get {
                return ResourceManager.GetString("StartWiperLabel", resourceCulture);
            }
        }
        
        public static string StartWithDefaultProfileText {
            get {
                return ResourceManager.GetString("StartWithDefaultProfileText", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string StatusCheckMessage {
            get {
                return ResourceManager.GetString("StatusCheckMessage", resourceCulture);
            }
        }
        
        public static string Step0PrevCalInfo {
            get {
                return ResourceManager.GetString("Step0PrevCalInfo", resourceCulture);
            }
        }
        
        public static string Step1PercentSat100 {
            get {
                return ResourceManager.GetString("Step1PercentSat100", resourceCulture);
            }
        }
        
        public static string Step2PercentSat0 {
            get {
                return ResourceManager.GetString("Step2PercentSat0", resourceCulture);
            }
        }
        
        public static string Step3Finish {
            get {
                return ResourceManager.GetString("Step3Finish", resourceCulture);
            }
        }
        
        public static string StopLoggerLabel {
            get {
                return ResourceManager.GetString("StopLoggerLabel", resourceCulture);
            }
        }
        
        public static string StopWiperLabel {
            get {
                return ResourceManager.GetString("StopWiperLabel", resourceCulture);
            }
        }
        
        public static string TempAdjustmentConductanceMessage {
            get {
                return ResourceManager.GetString("TempAdjustmentConductanceMessage", resourceCulture);
            }
        }
        
        public static string TempCompensationMode {
            get {
                return ResourceManager.GetString("TempCompensationMode", resourceCulture);
            }
        }
        
        public static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }
        
        public static string TestWipeButtonText {
            get {
                return ResourceManager.GetString("TestWipeButtonText", resourceCulture);
            }
        }
        
        public static string TestWipeFailedTitle {
            get {
                return ResourceManager.GetString("TestWipeFailedTitle", resourceCulture);
            }
        }
        
        public static string TextInterval {
            get {
                return ResourceManager.GetString("TextInterval", resourceCulture);
            }
        }
        
        public static string TextNotConfigured {
            get {
                return ResourceManager.GetString("TextNotConfigured", resourceCulture);
            }
        }
        
        public static string TextOffset {
            get {
                return ResourceManager.GetString("TextOffset", resourceCulture);
            }
        }
        
        public static string TextSample {
            get {
                return ResourceManager.GetString("TextSample", resourceCulture);
            }
        }
        
        public static string TextSamples {
            get {
                return ResourceManager.GetString("TextSamples", resourceCulture);
            }
        }
        
        public static string TextSeries {
            get {
                return ResourceManager.GetString("TextSeries", resourceCulture);
            }
        }
        
        public static string TextSlope {
            get {
                return ResourceManager.GetString("TextSlope", resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string TitleAccessCode {
            get {
                return ResourceManager.GetString("TitleAccessCode", resourceCulture);
            }
        }
        
        public static string TitleAccessDeveloperTool {
            get {
                return ResourceManager.GetString("TitleAccessDeveloperTool", resourceCulture);
            }
        }
        
        public static string TitleActivateDataPlan {
            get {
                return ResourceManager.GetString("TitleActivateDataPlan", resourceCulture);
            }
        }
        
        public static string TitleAddWidget {
            get {
                return ResourceManager.GetString("TitleAddWidget", resourceCulture);
            }
        }
        
        public static string TitleAdvancedDeveloperTools {
            get {
                return ResourceManager.GetString("TitleAdvancedDeveloperTools", resourceCulture);
            }
        }
        
        public static string TitleAfter {
            get {
                return ResourceManager.GetString("TitleAfter", resourceCulture);
            }
        }
        
        public static string TitleAlarmButtonPressed {
            get {
                return ResourceManager.GetString("TitleAlarmButtonPressed", resourceCulture);
            }
        }
        
        public static string TitleAlarmDuration {
            get {
                return ResourceManager.GetString("TitleAlarmDuration", resourceCulture);
            }
        }
        
        public static string TitleAlarmSettings {
            get {
                return ResourceManager.GetString("TitleAlarmSettings", resourceCulture);
            }
        }
        
        public static string TitleAllowButtonRestart {
            get {
                return ResourceManager.GetString("TitleAllowButtonRestart", resourceCulture);
            }
        }
        
        public static string TitleApplicationSettings {
            get {
                return ResourceManager.GetString("TitleApplicationSettings", resourceCulture);
            }
        }
        
        public static string TitleAudibleAlarmConfirmation {
            get {
                return ResourceManager.GetString("TitleAudibleAlarmConfirmation", resourceCulture);
            }
        }
        
        public static string TitleAudibleAlarms {
            get {
                return ResourceManager.GetString("TitleAudibleAlarms", resourceCulture);
            }
        }
        
        public static string TitleAverage {
            get {
                return ResourceManager.GetString("TitleAverage", resourceCulture);
            }
        }
        
        public static string TitleAvg {
            get {
                return ResourceManager.GetString("TitleAvg", resourceCulture);
            }
        }
        
        public static string TitleBattery {
            get {
                return ResourceManager.GetString("TitleBattery", resourceCulture);
            }
        }
        
        public static string TitleBluetoothAlwaysOn {
            get {
                return ResourceManager.GetString("TitleBluetoothAlwaysOn", resourceCulture);
            }
        }
        
        public static string TitleBuffer10 {
            get {
                return ResourceManager.GetString("TitleBuffer10", resourceCulture);
            }
        }
        
        public static string TitleBuffer4 {
            get {
                return ResourceManager.GetString("TitleBuffer4", resourceCulture);
            }
        }
        
        public static string TitleBuffer7 {
            get {
                return ResourceManager.GetString("TitleBuffer7", resourceCulture);
            }
        }
        
        public static string TitleBurstLoggingMode {
            get {
                return ResourceManager.GetString("TitleBurstLoggingMode", resourceCulture);
            }
        }
        
        public static string TitleBurstSettings {
            get {
                return ResourceManager.GetString("TitleBurstSettings", resourceCulture);
            }
        }
        
        public static string TitleCalibration {
            get {
                return ResourceManager.GetString("TitleCalibration", resourceCulture);
            }
        }
        
        public static string TitleCalibrationCompleted {
            get {
                return ResourceManager.GetString("TitleCalibrationCompleted", resourceCulture);
            }
        }
    }
}
