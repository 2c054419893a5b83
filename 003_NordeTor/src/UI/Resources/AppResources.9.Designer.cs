namespace NordeTor.UI.Resources {
    public partial class AppResources {
        
        public static string MessageResettingPassword {
            get {
                return ResourceManager.GetString("MessageResettingPassword", resourceCulture);
            }
        }
        
        public static string MessageResettingStats {
            get {
                return ResourceManager.GetString("MessageResettingStats", resourceCulture);
            }
        }
        
        public static string MessageRestartAppForRemoteBle {
            get {
                return ResourceManager.GetString("MessageRestartAppForRemoteBle", resourceCulture);
            }
        }
        
        public static string MessageRestartAppToUseMockBleImplementation {
            get {
                return ResourceManager.GetString("MessageRestartAppToUseMockBleImplementation", resourceCulture);
            }
        }
        
        public static string MessageRetryLoginIn {
            get {
                return ResourceManager.GetString("MessageRetryLoginIn", resourceCulture);
            }
        }
        
        public static string MessageRinseElectrode {
            get {
                return ResourceManager.GetString("MessageRinseElectrode", resourceCulture);
            }
        }
        
        public static string MessageSavingCalibration {
            get {
                return ResourceManager.GetString("MessageSavingCalibration", resourceCulture);
            }
        }
        
        public static string MessageSavingCalibrationPoint {
            get {
                return ResourceManager.GetString("MessageSavingCalibrationPoint", resourceCulture);
            }
        }
        
        public static string MessageSavingFile {
            get {
                return ResourceManager.GetString("MessageSavingFile", resourceCulture);
            }
        }
        
        public static string MessageScanningForAllDevice {
            get {
                return ResourceManager.GetString("MessageScanningForAllDevice", resourceCulture);
            }
        }
        
        public static string MessageScanningForOnsetGateway {
            get {
                return ResourceManager.GetString("MessageScanningForOnsetGateway", resourceCulture);
            }
        }
        
        public static string MessageScanningForOnsetGatewayAndLogger {
            get {
                return ResourceManager.GetString("MessageScanningForOnsetGatewayAndLogger", resourceCulture);
            }
        }
        
        public static string MessageScanningForOnsetLogger {
            get {
                return ResourceManager.GetString("MessageScanningForOnsetLogger", resourceCulture);
            }
        }
        
        public static string MessageScanningForUsbLoggers {
            get {
                return ResourceManager.GetString("MessageScanningForUsbLoggers", resourceCulture);
            }
        }
        
        public static string MessageScopeStorageChange {
            get {
                return ResourceManager.GetString("MessageScopeStorageChange", resourceCulture);
            }
        }
        
        public static string MessageSearch {
            get {
                return ResourceManager.GetString("MessageSearch", resourceCulture);
            }
        }
        
        public static string MessageSensorBootloading {
            get {
                return ResourceManager.GetString("MessageSensorBootloading", resourceCulture);
            }
        }
        
        public static string MessageSensorDisabled {
            get {
                return ResourceManager.GetString("MessageSensorDisabled", resourceCulture);
            }
        }
        
        public static string MessageSensorFWUpdateComplete {
            get {
                return ResourceManager.GetString("MessageSensorFWUpdateComplete", resourceCulture);
            }
        }
        
        public static string MessageSettingCalibration {
            get {
                return ResourceManager.GetString("MessageSettingCalibration", resourceCulture);
            }
        }
        
        public static string MessageSettingPassword {
            get {
                return ResourceManager.GetString("MessageSettingPassword", resourceCulture);
            }
        }
        
        public static string MessageSettingsSaved {
            get {
                return ResourceManager.GetString("MessageSettingsSaved", resourceCulture);
            }
        }
        
        public static string MessageSetupVELRAVIKCloudAccount {
            get {
                return ResourceManager.GetString("MessageSetupVELRAVIKCloudAccount", resourceCulture);
            }
        }
        
        public static string MessageShareLogsWithOnset {
            get {
                return ResourceManager.GetString("MessageShareLogsWithOnset", resourceCulture);
            }
        }
        
        public static string MessageShareLogsWithOnsetMa {
            get {
                return ResourceManager.GetString("MessageShareLogsWithOnsetMa", resourceCulture);
            }
        }
        
        public static string MessageShareLogsWithOnsetMac {
            get {
                return ResourceManager.GetString("MessageShareLogsWithOnsetMac", resourceCulture);
            }
        }
        
        public static string MessageShareWithTechnicalSupport {
            get {
                return ResourceManager.GetString("MessageShareWithTechnicalSupport", resourceCulture);
            }
        }
        
        public static string MessageSharingDiagnosticsUserExperience {
            get {
                return ResourceManager.GetString("MessageSharingDiagnosticsUserExperience", resourceCulture);
            }
        }
        
        public static string MessageStartFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageStartFirmwareUpdate", resourceCulture);
            }
        }
        
        public static string MessageStartingFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageStartingFirmwareUpdate", resourceCulture);
            }
        }
        
        public static string MessageStartingShuttle {
            get {
                return ResourceManager.GetString("MessageStartingShuttle", resourceCulture);
            }
        }
        
        public static string MessageStartShuttleWhenFilesAreReadout {
            get {
                return ResourceManager.GetString("MessageStartShuttleWhenFilesAreReadout", resourceCulture);
            }
        }
        
        public static string MessageStatistics {
            get {
                return ResourceManager.GetString("MessageStatistics", resourceCulture);
            }
        }
        
        public static string MessageStatsOnlyNotAllowed {
            get {
                return ResourceManager.GetString("MessageStatsOnlyNotAllowed", resourceCulture);
            }
        }
        
        public static string MessageStopLoggingFailed {
            get {
                return ResourceManager.GetString("MessageStopLoggingFailed", resourceCulture);
            }
        }
        
        public static string MessageStoppingLogger {
            get {
                return ResourceManager.GetString("MessageStoppingLogger", resourceCulture);
            }
        }
        
        public static string MessageSuccessCalibrationCompleted {
            get {
                return ResourceManager.GetString("MessageSuccessCalibrationCompleted", resourceCulture);
            }
        }
        
        public static string MessageSwitchingOrganization {
            get {
                return ResourceManager.GetString("MessageSwitchingOrganization", resourceCulture);
            }
        }
        
        public static string MessageTagSelectedTag {
            get {
                return ResourceManager.GetString("MessageTagSelectedTag", resourceCulture);
            }
        }
        
        public static string MessageTapToCancel {
            get {
                return ResourceManager.GetString("MessageTapToCancel", resourceCulture);
            }
        }
        
        public static string MessageTapToContinue {
            get {
                return ResourceManager.GetString("MessageTapToContinue", resourceCulture);
            }
        }
        
        public static string MessageTapToViewDetails {
            get {
                return ResourceManager.GetString("MessageTapToViewDetails", resourceCulture);
            }
        }
        
        public static string MessageTheLoggerContains {
            get {
                return ResourceManager.GetString("MessageTheLoggerContains", resourceCulture);
            }
        }
        
        public static string MessageTimedOutCloseConnection {
            get {
                return ResourceManager.GetString("MessageTimedOutCloseConnection", resourceCulture);
            }
        }
        
        public static string MessageTitleInvalidCredentialsAppStart {
            get {
                return ResourceManager.GetString("MessageTitleInvalidCredentialsAppStart", resourceCulture);
            }
        }
        
        public static string MessageTitleTimedOutCloseConnection {
            get {
                return ResourceManager.GetString("MessageTitleTimedOutCloseConnection", resourceCulture);
            }
        }
        
        public static string MessageToknowMoreAboutOnsetProducts {
            get {
                return ResourceManager.GetString("MessageToknowMoreAboutOnsetProducts", resourceCulture);
            }
        }
        
        public static string MessageTRaiseAlarmWhenSensorOutOfRange {
            get {
                return ResourceManager.GetString("MessageTRaiseAlarmWhenSensorOutOfRange", resourceCulture);
            }
        }
        
        public static string MessageUpdateDefaultProfile {
            get {
                return ResourceManager.GetString("MessageUpdateDefaultProfile", resourceCulture);
            }
        }
        
        public static string MessageUpdateWaterLevelLowBattery {
            get {
                return ResourceManager.GetString("MessageUpdateWaterLevelLowBattery", resourceCulture);
            }
        }
        
        public static string MessageUpdateWaterLevelNotice {
            get {
                return ResourceManager.GetString("MessageUpdateWaterLevelNotice", resourceCulture);
            }
        }
        
        public static string MessageUpdatingFirmware {
            get {
                return ResourceManager.GetString("MessageUpdatingFirmware", resourceCulture);
            }
        }
        
        public static string MessageUpdatingFirmwareMayTakeFewMinutes {
            get {
                return ResourceManager.GetString("MessageUpdatingFirmwareMayTakeFewMinutes", resourceCulture);
            }
        }
        
        public static string MessageUpdatingGraph {
            get {
                return ResourceManager.GetString("MessageUpdatingGraph", resourceCulture);
            }
        }
        
        public static string MessageUploadedCorruptHeader {
            get {
                return ResourceManager.GetString("MessageUploadedCorruptHeader", resourceCulture);
            }
        }
        
        public static string MessageUploadFailedInvalidCredentials {
            get {
                return ResourceManager.GetString("MessageUploadFailedInvalidCredentials", resourceCulture);
            }
        }
        
        public static string MessageUploadFailedInvalidCredentialsTitle {
            get {
                return ResourceManager.GetString("MessageUploadFailedInvalidCredentialsTitle", resourceCulture);
            }
        }
        
        public static string MessageUploadingConfiguration {
            get {
                return ResourceManager.GetString("MessageUploadingConfiguration", resourceCulture);
            }
        }
        
        public static string MessageUploadingCorruptHeader {
            get {
                return ResourceManager.GetString("MessageUploadingCorruptHeader", resourceCulture);
            }
        }
        
        public static string MessageUploadingManifactureHeader {
            get {
                return ResourceManager.GetString("MessageUploadingManifactureHeader", resourceCulture);
            }
        }
        
        public static string MessageUploadingSensorFWImage {
            get {
                return ResourceManager.GetString("MessageUploadingSensorFWImage", resourceCulture);
            }
        }
        
        public static string MessageUploadReadoutFailedInvalidCredentials {
            get {
                return ResourceManager.GetString("MessageUploadReadoutFailedInvalidCredentials", resourceCulture);
            }
        }
        
        public static string MessageUSBPowered {
            get {
                return ResourceManager.GetString("MessageUSBPowered", resourceCulture);
            }
        }
        
        public static string MessageUSBSession {
            get {
                return ResourceManager.GetString("MessageUSBSession", resourceCulture);
            }
        }
        
        public static string MessageUsernameAndPassword {
            get {
                return ResourceManager.GetString("MessageUsernameAndPassword", resourceCulture);
            }
        }
        
        public static string MessageUserNamePasswordBlank {
            get {
                return ResourceManager.GetString("MessageUserNamePasswordBlank", resourceCulture);
            }
        }
        
        public static string MessageValidating {
            get {
                return ResourceManager.GetString("MessageValidating", resourceCulture);
            }
        }
        
        public static string MessageValidSensorNotSelectedForBurst {
            get {
                return ResourceManager.GetString("MessageValidSensorNotSelectedForBurst", resourceCulture);
            }
        }
        
        public static string MessageValidSensorNotSelectedForFixed {
            get {
                return ResourceManager.GetString("MessageValidSensorNotSelectedForFixed", resourceCulture);
            }
        }
        
        public static string MessageVerifyingAccount {
            get {
                return ResourceManager.GetString("MessageVerifyingAccount", resourceCulture);
            }
        }
        
        public static string MessageVerifyingEthernetConnection {
            get {
                return ResourceManager.GetString("MessageVerifyingEthernetConnection", resourceCulture);
            }
        }
        
        public static string MessageWaitingForNetwork {
            get {
                return ResourceManager.GetString("MessageWaitingForNetwork", resourceCulture);
            }
        }
        
        public static string MessageWaterDensityDerivedError {
            get {
                return ResourceManager.GetString("MessageWaterDensityDerivedError", resourceCulture);
            }
        }
        
        public static string MessageWaterDepthSensorDisconnected {
            get {
                return ResourceManager.GetString("MessageWaterDepthSensorDisconnected", resourceCulture);
            }
        }
        
        public static string MessageWaterLevelAboveReferencePoint {
            get {
                return ResourceManager.GetString("MessageWaterLevelAboveReferencePoint", resourceCulture);
            }
        }
        
        public static string MessageWaterLevelBelowReferencePoint {
            get {
                return ResourceManager.GetString("MessageWaterLevelBelowReferencePoint", resourceCulture);
            }
        }
        
        public static string MessageWaterLevelChangeLimitsConfig {
            get {
                return ResourceManager.GetString("MessageWaterLevelChangeLimitsConfig", resourceCulture);
            }
        }
        
        public static string MessageWaterLevelChangeLimitsIntro {
            get {
                return ResourceManager.GetString("MessageWaterLevelChangeLimitsIntro", resourceCulture);
            }
        }
        
        public static string MessageWaterLevelChangeLimitsUpdate {
            get {
                return ResourceManager.GetString("MessageWaterLevelChangeLimitsUpdate", resourceCulture);
            }
        }
        
        public static string MessageWaterRefAlarmsChanged {
            get {
                return ResourceManager.GetString("MessageWaterRefAlarmsChanged", resourceCulture);
            }
        }
        
        public static string MessageWaterTempRequired {
            get {
                return ResourceManager.GetString("MessageWaterTempRequired", resourceCulture);
            }
        }
        
        public static string MessageWeakBLESignalStrength {
            get {
                return ResourceManager.GetString("MessageWeakBLESignalStrength", resourceCulture);
            }
        }
        
        public static string MessageWeakLoggerBattery {
            get {
                return ResourceManager.GetString("MessageWeakLoggerBattery", resourceCulture);
            }
        }
        
        public static string MessageWeakMobileBattery {
            get {
                return ResourceManager.GetString("MessageWeakMobileBattery", resourceCulture);
            }
        }
        
        public static string MessageWeakWiFiSignaleStrength {
            get {
                return ResourceManager.GetString("MessageWeakWiFiSignaleStrength", resourceCulture);
            }
        }
        
        public static string MessageWelcome {
            get {
                return ResourceManager.GetString("MessageWelcome", resourceCulture);
            }
        }
        
        public static string MessageWifiConfigCancelled {
            get {
                return ResourceManager.GetString("MessageWifiConfigCancelled", resourceCulture);
            }
        }
        
        public static string MessageWifiIpAddressCouldNotbeObtained {
            get {
                return ResourceManager.GetString("MessageWifiIpAddressCouldNotbeObtained", resourceCulture);
            }
        }
        
        public static string MessageWifiTestConnectionCancelled {
            get {
                return ResourceManager.GetString("MessageWifiTestConnectionCancelled", resourceCulture);
            }
        }
        
        public static string MessageWiperConfiguredSuccessfully {
            get {
                return ResourceManager.GetString("MessageWiperConfiguredSuccessfully", resourceCulture);
            }
        }
        
        public static string MessageWiperStartedWiping {
            get {
                return ResourceManager.GetString("MessageWiperStartedWiping", resourceCulture);
            }
        }
        
        public static string MessageWiperStoppedWiping {
            get {
                return ResourceManager.GetString("MessageWiperStoppedWiping", resourceCulture);
            }
        }
        
        public static string MessageWritingColumn {
            get {
                return ResourceManager.GetString("MessageWritingColumn", resourceCulture);
            }
        }
        
        public static string MessageWritingData {
            get {
                return ResourceManager.GetString("MessageWritingData", resourceCulture);
            }
        }
        
        public static string MessageWritingRow {
            get {
                return ResourceManager.GetString("MessageWritingRow", resourceCulture);
            }
        }
        
        public static string MessgeInternetConnectivityRequired {
            get {
                return ResourceManager.GetString("MessgeInternetConnectivityRequired", resourceCulture);
            }
        }

        public static string Min {
            get {
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }

        public static string MinBurstIntervalError {
            get {
                return ResourceManager.GetString("MinBurstIntervalError", resourceCulture);
            }
        }

        public static string MinLoggingIntervalError {
            get {
                return ResourceManager.GetString("MinLoggingIntervalError", resourceCulture);
            }
        }

        public static string Mins {
            get {
                return ResourceManager.GetString("Mins", resourceCulture);
            }
        }

        public static string MinSensitivity {
            get {
                return ResourceManager.GetString("MinSensitivity", resourceCulture);
            }
        }

        public static string ModbusModule {
            get {
                return ResourceManager.GetString("ModbusModule", resourceCulture);
            }
        }

        public static string Module {
            get {
                return ResourceManager.GetString("Module", resourceCulture);
            }
        }

        public static string MsgSavingRefWaterLevel {
            get {
                return ResourceManager.GetString("MsgSavingRefWaterLevel", resourceCulture);
            }
        }

        public static string NetworkTypeMismatchStatus {
            get {
                return ResourceManager.GetString("NetworkTypeMismatchStatus", resourceCulture);
            }
        }

        public static string NewGainAdjustmentLabel {
            get {
                return ResourceManager.GetString("NewGainAdjustmentLabel", resourceCulture);
            }
        }

        public static string NewOffsetAdjustmentLabel {
            get {
                return ResourceManager.GetString("NewOffsetAdjustmentLabel", resourceCulture);
            }
        }

        public static string NghlGatewayConfigurationWarningMessage {
            get {
                return ResourceManager.GetString("NghlGatewayConfigurationWarningMessage", resourceCulture);
            }
        }

        public static string NghlGatewayWarningMessage {
            get {
                return ResourceManager.GetString("NghlGatewayWarningMessage", resourceCulture);
            }
        }

        public static string NghlLaunchDevSettings {
            get {
                return ResourceManager.GetString("NghlLaunchDevSettings", resourceCulture);
            }
        }

        public static string NghlMigrationCompleteMessage {
            get {
                return ResourceManager.GetString("NghlMigrationCompleteMessage", resourceCulture);
            }
        }

        public static string NghlMigrationInProgressMessage {
            get {
                return ResourceManager.GetString("NghlMigrationInProgressMessage", resourceCulture);
            }
        }

        public static string NoCapInstalledWarning {
            get {
                return ResourceManager.GetString("NoCapInstalledWarning", resourceCulture);
            }
        }

        public static string NoDerivedSeries {
            get {
                return ResourceManager.GetString("NoDerivedSeries", resourceCulture);
            }
        }

        public static string NoFilesAvailableOnShuttle {
            get {
                return ResourceManager.GetString("NoFilesAvailableOnShuttle", resourceCulture);
            }
        }

        public static string NoMeasuredCalibrationPointsSelected {
            get {
                return ResourceManager.GetString("NoMeasuredCalibrationPointsSelected", resourceCulture);
            }
        }

        public static string NominalConductanceLabel {
            get {
                return ResourceManager.GetString("NominalConductanceLabel", resourceCulture);
            }
        }

        public static string NominalConductivityLabel {
            get {
                return ResourceManager.GetString("NominalConductivityLabel", resourceCulture);
            }
        }

        public static string NonlinearNaturalWaterCompensationperEN27888 {
            get {
                return ResourceManager.GetString("NonlinearNaturalWaterCompensationperEN27888", resourceCulture);
            }
        }

        public static string NonlinearSeaWaterCompensationbasedonPSS78 {
            get {
                return ResourceManager.GetString("NonlinearSeaWaterCompensationbasedonPSS78", resourceCulture);
            }
        }

        public static string NonZeroCalibrationPointTitle {
            get {
                return ResourceManager.GetString("NonZeroCalibrationPointTitle", resourceCulture);
            }
        }

        public static string NonZeroCalibrationPointValueError {
            get {
                return ResourceManager.GetString("NonZeroCalibrationPointValueError", resourceCulture);
            }
        }

        public static string NoOfSamplesInfoLabel {
            get {
                return ResourceManager.GetString("NoOfSamplesInfoLabel", resourceCulture);
            }
        }

        public static string NoSensorMessage {
            get {
                return ResourceManager.GetString("NoSensorMessage", resourceCulture);
            }
        }

        public static string NoSensorTitle {
            get {
                return ResourceManager.GetString("NoSensorTitle", resourceCulture);
            }
        }

        public static string NotDownloaded {
            get {
                return ResourceManager.GetString("NotDownloaded", resourceCulture);
            }
        }

        public static string NoTempErrorApplyingPctSatAssistant {
            get {
                return ResourceManager.GetString("NoTempErrorApplyingPctSatAssistant", resourceCulture);
            }
        }

        public static string NotInitialized {
            get {
                return ResourceManager.GetString("NotInitialized", resourceCulture);
            }
        }

        public static string NotNow {
            get {
                return ResourceManager.GetString("NotNow", resourceCulture);
            }
        }

        public static string NovemberMonthLabel {
            get {
                return ResourceManager.GetString("NovemberMonthLabel", resourceCulture);
            }
        }

        public static string NumberOfTransitionsTo {
            get {
                return ResourceManager.GetString("NumberOfTransitionsTo", resourceCulture);
            }
        }

        public static string ObusModule {
            get {
                return ResourceManager.GetString("ObusModule", resourceCulture);
            }
        }

        public static string OctoberMonthLabel {
            get {
                return ResourceManager.GetString("OctoberMonthLabel", resourceCulture);
            }
        }

        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }

        public static string OffsetAdjustmentLabel {
            get {
                return ResourceManager.GetString("OffsetAdjustmentLabel", resourceCulture);
            }
        }

        public static string OldCalibrationFoundMessage {
            get {
                return ResourceManager.GetString("OldCalibrationFoundMessage", resourceCulture);
            }
        }

        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }

        public static string Option_Advertisement_Received {
            get {
                return ResourceManager.GetString("Option_Advertisement_Received", resourceCulture);
            }
        }

        public static string Option_DiscoveryTime {
            get {
                return ResourceManager.GetString("Option_DiscoveryTime", resourceCulture);
            }
        }

        public static string Option_Group {
            get {
                return ResourceManager.GetString("Option_Group", resourceCulture);
            }
        }

        public static string Option_Model {
            get {
                return ResourceManager.GetString("Option_Model", resourceCulture);
            }
        }

        public static string Option_Name {
            get {
                return ResourceManager.GetString("Option_Name", resourceCulture);
            }
        }

        public static string Option_SerialNumber {
            get {
                return ResourceManager.GetString("Option_SerialNumber", resourceCulture);
            }
        }

        public static string OptionSelectEmptyMessageText {
            get {
                return ResourceManager.GetString("OptionSelectEmptyMessageText", resourceCulture);
            }
        }

        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }

        public static string OtherManualInputLabel {
            get {
                return ResourceManager.GetString("OtherManualInputLabel", resourceCulture);
            }
        }

        public static string OutputSeries {
            get {
                return ResourceManager.GetString("OutputSeries", resourceCulture);
            }
        }

        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }

        public static string ParkPosition1ErrorMessage {
            get {
                return ResourceManager.GetString("ParkPosition1ErrorMessage", resourceCulture);
            }
        }

        public static string ParkPosition1Text {
            get {
                return ResourceManager.GetString("ParkPosition1Text", resourceCulture);
            }
        }

        public static string ParkPosition2ErrorMessage {
            get {
                return ResourceManager.GetString("ParkPosition2ErrorMessage", resourceCulture);
            }
        }

        public static string ParkPosition2Text {
            get {
                return ResourceManager.GetString("ParkPosition2Text", resourceCulture);
            }
        }

        public static string ParseCSVFileTitle {
            get {
                return ResourceManager.GetString("ParseCSVFileTitle", resourceCulture);
            }
        }

        public static string PasswordNote {
            get {
                return ResourceManager.GetString("PasswordNote", resourceCulture);
            }
        }

        public static string PasswordProtectConfigLabel {
            get {
                return ResourceManager.GetString("PasswordProtectConfigLabel", resourceCulture);
            }
        }

        public static string PauseIntervalLabel {
            get {
                return ResourceManager.GetString("PauseIntervalLabel", resourceCulture);
            }
        }

        public static string PDFAlarmLabel {
            get {
                return ResourceManager.GetString("PDFAlarmLabel", resourceCulture);
            }
        }

        public static string PDFAlarmReportTitle {
            get {
                return ResourceManager.GetString("PDFAlarmReportTitle", resourceCulture);
            }
        }

        public static string PDFAlarmStateNo {
            get {
                return ResourceManager.GetString("PDFAlarmStateNo", resourceCulture);
            }
        }

        public static string PDFAlarmStateYes {
            get {
                return ResourceManager.GetString("PDFAlarmStateYes", resourceCulture);
            }
        }

        public static string PDFAuditReportTitle {
            get {
                return ResourceManager.GetString("PDFAuditReportTitle", resourceCulture);
            }
        }

        public static string PDFConsecutiveLabel {
            get {
                return ResourceManager.GetString("PDFConsecutiveLabel", resourceCulture);
            }
        }

        public static string PDFCumulativeLabel {
            get {
                return ResourceManager.GetString("PDFCumulativeLabel", resourceCulture);
            }
        }

        public static string PDFDailyStatsTitle {
            get {
                return ResourceManager.GetString("PDFDailyStatsTitle", resourceCulture);
            }
        }

        public static string PDFEndDateAlarmLabel {
            get {
                return ResourceManager.GetString("PDFEndDateAlarmLabel", resourceCulture);
            }
        }

        public static string PDFFirstSampleLabel {
            get {
                return ResourceManager.GetString("PDFFirstSampleLabel", resourceCulture);
            }
        }

        public static string PDFHumidityAlarmReportTitle {
            get {
                return ResourceManager.GetString("PDFHumidityAlarmReportTitle", resourceCulture);
            }
        }

        public static string PDFNoAlarmLabel {
            get {
                return ResourceManager.GetString("PDFNoAlarmLabel", resourceCulture);
            }
        }

        public static string PDFStartDateAlarmLabel {
            get {
                return ResourceManager.GetString("PDFStartDateAlarmLabel", resourceCulture);
            }
        }

        public static string PDFStatisticsTitle {
            get {
                return ResourceManager.GetString("PDFStatisticsTitle", resourceCulture);
            }
        }

        public static string PDFTableAlarmTypeLabel {
            get {
                return ResourceManager.GetString("PDFTableAlarmTypeLabel", resourceCulture);
            }
        }

        public static string PDFTableAmbientLabel {
            get {
                return ResourceManager.GetString("PDFTableAmbientLabel", resourceCulture);
            }
        }

        public static string PDFTableDateTimeLabel {
            get {
                return ResourceManager.GetString("PDFTableDateTimeLabel", resourceCulture);
            }
        }

        public static string PDFTableDurationLabel {
            get {
                return ResourceManager.GetString("PDFTableDurationLabel", resourceCulture);
            }
        }

        public static string PDFTableEventLabel {
            get {
                return ResourceManager.GetString("PDFTableEventLabel", resourceCulture);
            }
        }

        public static string PDFTableInRangeLabel {
            get {
                return ResourceManager.GetString("PDFTableInRangeLabel", resourceCulture);
            }
        }

        public static string PDFTableLatLabel {
            get {
                return ResourceManager.GetString("PDFTableLatLabel", resourceCulture);
            }
        }

        public static string PDFTableLongLabel {
            get {
                return ResourceManager.GetString("PDFTableLongLabel", resourceCulture);
            }
        }

        public static string PDFTableMaximumLabel {
            get {
                return ResourceManager.GetString("PDFTableMaximumLabel", resourceCulture);
            }
        }

        public static string PDFTableMeanAvgLabel {
            get {
                return ResourceManager.GetString("PDFTableMeanAvgLabel", resourceCulture);
            }
        }

        public static string PDFTableMeanKineticTempLabel {
            get {
                return ResourceManager.GetString("PDFTableMeanKineticTempLabel", resourceCulture);
            }
        }

        public static string PDFTableMinimumLabel {
            get {
                return ResourceManager.GetString("PDFTableMinimumLabel", resourceCulture);
            }
        }

        public static string PDFTableMinMaxLabel {
            get {
                return ResourceManager.GetString("PDFTableMinMaxLabel", resourceCulture);
            }
        }

        public static string PDFTableOutRangeLabel {
            get {
                return ResourceManager.GetString("PDFTableOutRangeLabel", resourceCulture);
            }
        }

        public static string PDFTableStatisticsLabel {
            get {
                return ResourceManager.GetString("PDFTableStatisticsLabel", resourceCulture);
            }
        }

        public static string PDFTableStdDevLabel {
            get {
                return ResourceManager.GetString("PDFTableStdDevLabel", resourceCulture);
            }
        }

        public static string PDFTableUserLabel {
            get {
                return ResourceManager.GetString("PDFTableUserLabel", resourceCulture);
            }
        }

        public static string PDFTemperatureAlarmReportTitle {
            get {
                return ResourceManager.GetString("PDFTemperatureAlarmReportTitle", resourceCulture);
            }
        }

        public static string Percent0SaturationMeasuredLabel {
            get {
                return ResourceManager.GetString("Percent0SaturationMeasuredLabel", resourceCulture);
            }
        }

        public static string Percent0SaturationResultLabel {
            get {
                return ResourceManager.GetString("Percent0SaturationResultLabel", resourceCulture);
            }
        }

        public static string Percent100SaturationCalculatedLabel {
            get {
                return ResourceManager.GetString("Percent100SaturationCalculatedLabel", resourceCulture);
            }
        }

        public static string Percent100SaturationMeasuredLabel {
            get {
                return ResourceManager.GetString("Percent100SaturationMeasuredLabel", resourceCulture);
            }
        }

        public static string Percent100SaturationResultLabel {
            get {
                return ResourceManager.GetString("Percent100SaturationResultLabel", resourceCulture);
            }
        }

        public static string PercentTime {
            get {
                return ResourceManager.GetString("PercentTime", resourceCulture);
            }
        }
        
        public static string PickerSelectionErrorMessage {
            get {
                return ResourceManager.GetString("PickerSelectionErrorMessage", resourceCulture);
            }
        }

        public static string PlaceLoggerIn0SaturedEnvironmentMessage {
            get {
                return ResourceManager.GetString("PlaceLoggerIn0SaturedEnvironmentMessage", resourceCulture);
            }
        }

        public static string PlaceLoggerIn100SaturedEnvironmentMessage {
            get {
                return ResourceManager.GetString("PlaceLoggerIn100SaturedEnvironmentMessage", resourceCulture);
            }
        }

        public static string PlanNameLabel {
            get {
                return ResourceManager.GetString("PlanNameLabel", resourceCulture);
            }
        }

        public static string PleaseEnterValue {
            get {
                return ResourceManager.GetString("PleaseEnterValue", resourceCulture);
            }
        }

        public static string PreCalConductivityLabel {
            get {
                return ResourceManager.GetString("PreCalConductivityLabel", resourceCulture);
            }
        }

        public static string ProbeAlarmTypeLabel {
            get {
                return ResourceManager.GetString("ProbeAlarmTypeLabel", resourceCulture);
            }
        }

        public static string ProbeNote {
            get {
                return ResourceManager.GetString("ProbeNote", resourceCulture);
            }
        }

        public static string ProceedToCalButton {
            get {
                return ResourceManager.GetString("ProceedToCalButton", resourceCulture);
            }
        }

        public static string PSCompensationAssistanLabel {
            get {
                return ResourceManager.GetString("PSCompensationAssistanLabel", resourceCulture);
            }
        }

        public static string PSUText {
            get {
                return ResourceManager.GetString("PSUText", resourceCulture);
            }
        }

        public static string PulseRange {
            get {
                return ResourceManager.GetString("PulseRange", resourceCulture);
            }
        }

        public static string PulseScalingAssistant {
            get {
                return ResourceManager.GetString("PulseScalingAssistant", resourceCulture);
            }
        }

        public static string PulseScalingDataAssistantAppliedMessage {
            get {
                return ResourceManager.GetString("PulseScalingDataAssistantAppliedMessage", resourceCulture);
            }
        }

        public static string PulseScalingDataAssistantAppliedTitle {
            get {
                return ResourceManager.GetString("PulseScalingDataAssistantAppliedTitle", resourceCulture);
            }
        }

        public static string PulseSeries {
            get {
                return ResourceManager.GetString("PulseSeries", resourceCulture);
            }
        }
    }
}
