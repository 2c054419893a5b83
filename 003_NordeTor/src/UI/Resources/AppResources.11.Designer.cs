#pragma warning disable

namespace NordeTor.UI.Resources
{
    public partial class AppResources
    {

        public static string TitleCalibrationWarning {
            get {
                return ResourceManager.GetString("TitleCalibrationWarning", resourceCulture);
            }
        }

        public static string TitleCancelCalibration {
            get {
                return ResourceManager.GetString("TitleCancelCalibration", resourceCulture);
            }
        }

        public static string TitleCapExpired {
            get {
                return ResourceManager.GetString("TitleCapExpired", resourceCulture);
            }
        }

        public static string TitleCapNotInstalled {
            get {
                return ResourceManager.GetString("TitleCapNotInstalled", resourceCulture);
            }
        }

        public static string TitleChannelSelection {
            get {
                return ResourceManager.GetString("TitleChannelSelection", resourceCulture);
            }
        }

        public static string TitleClearData {
            get {
                return ResourceManager.GetString("TitleClearData", resourceCulture);
            }
        }

        public static string TitleConductivityCalibration {
            get {
                return ResourceManager.GetString("TitleConductivityCalibration", resourceCulture);
            }
        }

        public static string TitleConfiguration {
            get {
                return ResourceManager.GetString("TitleConfiguration", resourceCulture);
            }
        }

        public static string TitleConfigurationExist {
            get {
                return ResourceManager.GetString("TitleConfigurationExist", resourceCulture);
            }
        }

        public static string TitleConfigurationGroups {
            get {
                return ResourceManager.GetString("TitleConfigurationGroups", resourceCulture);
            }
        }

        public static string TitleConfigurationUpload {
            get {
                return ResourceManager.GetString("TitleConfigurationUpload", resourceCulture);
            }
        }

        public static string TitleConfigureDate {
            get {
                return ResourceManager.GetString("TitleConfigureDate", resourceCulture);
            }
        }

        public static string TitleConfigureQuestion {
            get {
                return ResourceManager.GetString("TitleConfigureQuestion", resourceCulture);
            }
        }

        public static string TitleConfiguring {
            get {
                return ResourceManager.GetString("TitleConfiguring", resourceCulture);
            }
        }

        public static string TitleConfirm {
            get {
                return ResourceManager.GetString("TitleConfirm", resourceCulture);
            }
        }

        public static string TitleConnectionError {
            get {
                return ResourceManager.GetString("TitleConnectionError", resourceCulture);
            }
        }

        public static string TitleCorruptHeaderDetected {
            get {
                return ResourceManager.GetString("TitleCorruptHeaderDetected", resourceCulture);
            }
        }

        public static string TitleCustomerTools {
            get {
                return ResourceManager.GetString("TitleCustomerTools", resourceCulture);
            }
        }

        public static string TitleDashboard {
            get {
                return ResourceManager.GetString("TitleDashboard", resourceCulture);
            }
        }

        public static string TitleDataFileChart {
            get {
                return ResourceManager.GetString("TitleDataFileChart", resourceCulture);
            }
        }

        public static string TitleDataFilePicker {
            get {
                return ResourceManager.GetString("TitleDataFilePicker", resourceCulture);
            }
        }

        public static string TitleDataFiles {
            get {
                return ResourceManager.GetString("TitleDataFiles", resourceCulture);
            }
        }

        public static string TitleDate {
            get {
                return ResourceManager.GetString("TitleDate", resourceCulture);
            }
        }

        public static string TitleDefaultGraphName {
            get {
                return ResourceManager.GetString("TitleDefaultGraphName", resourceCulture);
            }
        }

        public static string TitleDefaultWidgetName {
            get {
                return ResourceManager.GetString("TitleDefaultWidgetName", resourceCulture);
            }
        }

        public static string TitleDeleteWidget {
            get {
                return ResourceManager.GetString("TitleDeleteWidget", resourceCulture);
            }
        }

        public static string TitleDeploymentInfo {
            get {
                return ResourceManager.GetString("TitleDeploymentInfo", resourceCulture);
            }
        }

        public static string TitleDeploymentNumber {
            get {
                return ResourceManager.GetString("TitleDeploymentNumber", resourceCulture);
            }
        }

        public static string TitleDeveloperMode {
            get {
                return ResourceManager.GetString("TitleDeveloperMode", resourceCulture);
            }
        }

        public static string TitleDeveloperTools {
            get {
                return ResourceManager.GetString("TitleDeveloperTools", resourceCulture);
            }
        }

        public static string TitleDeviceInfo {
            get {
                return ResourceManager.GetString("TitleDeviceInfo", resourceCulture);
            }
        }

        public static string TitleDeviceMemory {
            get {
                return ResourceManager.GetString("TitleDeviceMemory", resourceCulture);
            }
        }

        public static string TitleDevices {
            get {
                return ResourceManager.GetString("TitleDevices", resourceCulture);
            }
        }

        public static string TitleDiableAlarmsAndWrap {
            get {
                return ResourceManager.GetString("TitleDiableAlarmsAndWrap", resourceCulture);
            }
        }

        public static string TitleDiagnosticsandTroubleShooting {
            get {
                return ResourceManager.GetString("TitleDiagnosticsandTroubleShooting", resourceCulture);
            }
        }

        public static string TitleDOConcentrationCalibration {
            get {
                return ResourceManager.GetString("TitleDOConcentrationCalibration", resourceCulture);
            }
        }

        public static string TitleDOPercentSaturationCalibration {
            get {
                return ResourceManager.GetString("TitleDOPercentSaturationCalibration", resourceCulture);
            }
        }

        public static string TitleDuplicateGroupName {
            get {
                return ResourceManager.GetString("TitleDuplicateGroupName", resourceCulture);
            }
        }

        public static string TitleEditConfiguration {
            get {
                return ResourceManager.GetString("TitleEditConfiguration", resourceCulture);
            }
        }

        public static string TitleEmptyHOBOFile {
            get {
                return ResourceManager.GetString("TitleEmptyHOBOFile", resourceCulture);
            }
        }

        public static string TitleEmptyLogger {
            get {
                return ResourceManager.GetString("TitleEmptyLogger", resourceCulture);
            }
        }

        public static string TitleEnableLocation {
            get {
                return ResourceManager.GetString("TitleEnableLocation", resourceCulture);
            }
        }

        public static string TitleEnvironment {
            get {
                return ResourceManager.GetString("TitleEnvironment", resourceCulture);
            }
        }

        public static string TitleError {
            get {
                return ResourceManager.GetString("TitleError", resourceCulture);
            }
        }

        public static string TitleErrorClearingHeader {
            get {
                return ResourceManager.GetString("TitleErrorClearingHeader", resourceCulture);
            }
        }

        public static string TitleErrorCorruptingHeader {
            get {
                return ResourceManager.GetString("TitleErrorCorruptingHeader", resourceCulture);
            }
        }

        public static string TitleEvents {
            get {
                return ResourceManager.GetString("TitleEvents", resourceCulture);
            }
        }

        public static string TitleExporting {
            get {
                return ResourceManager.GetString("TitleExporting", resourceCulture);
            }
        }

        public static string TitleExportType {
            get {
                return ResourceManager.GetString("TitleExportType", resourceCulture);
            }
        }

        public static string TitleFilters {
            get {
                return ResourceManager.GetString("TitleFilters", resourceCulture);
            }
        }

        public static string TitleFirmwareTransferSuccess {
            get {
                return ResourceManager.GetString("TitleFirmwareTransferSuccess", resourceCulture);
            }
        }

        public static string TitleFirmwareUpdate {
            get {
                return ResourceManager.GetString("TitleFirmwareUpdate", resourceCulture);
            }
        }

        public static string TitleFirmwareUptoDate {
            get {
                return ResourceManager.GetString("TitleFirmwareUptoDate", resourceCulture);
            }
        }

        public static string TitleFirmwareVersion {
            get {
                return ResourceManager.GetString("TitleFirmwareVersion", resourceCulture);
            }
        }

        public static string TitleFirstSampleTime {
            get {
                return ResourceManager.GetString("TitleFirstSampleTime", resourceCulture);
            }
        }

        public static string TitleFixedNormal {
            get {
                return ResourceManager.GetString("TitleFixedNormal", resourceCulture);
            }
        }

        public static string TitleGateway {
            get {
                return ResourceManager.GetString("TitleGateway", resourceCulture);
            }
        }

        public static string TitleGraphSettings {
            get {
                return ResourceManager.GetString("TitleGraphSettings", resourceCulture);
            }
        }

        public static string TitleGroupName {
            get {
                return ResourceManager.GetString("TitleGroupName", resourceCulture);
            }
        }

        public static string TitleHeaderCorrupted {
            get {
                return ResourceManager.GetString("TitleHeaderCorrupted", resourceCulture);
            }
        }

        public static string TitleHeaderCreated {
            get {
                return ResourceManager.GetString("TitleHeaderCreated", resourceCulture);
            }
        }

        public static string TitleHeaderReset {
            get {
                return ResourceManager.GetString("TitleHeaderReset", resourceCulture);
            }
        }

        public static string TitleHeaderTagEditor {
            get {
                return ResourceManager.GetString("TitleHeaderTagEditor", resourceCulture);
            }
        }

        public static string TitleHelp {
            get {
                return ResourceManager.GetString("TitleHelp", resourceCulture);
            }
        }

        public static string TitleHighAlarmValue {
            get {
                return ResourceManager.GetString("TitleHighAlarmValue", resourceCulture);
            }
        }

        public static string TitleHighBurstValue {
            get {
                return ResourceManager.GetString("TitleHighBurstValue", resourceCulture);
            }
        }

        public static string TitleHoboAccountVerificationFailed {
            get {
                return ResourceManager.GetString("TitleHoboAccountVerificationFailed", resourceCulture);
            }
        }

        public static string TitleHOBOFileViewer {
            get {
                return ResourceManager.GetString("TitleHOBOFileViewer", resourceCulture);
            }
        }

        public static string TitleIncludePDFData {
            get {
                return ResourceManager.GetString("TitleIncludePDFData", resourceCulture);
            }
        }

        public static string TitleIndex {
            get {
                return ResourceManager.GetString("TitleIndex", resourceCulture);
            }
        }

        public static string TitleInformation {
            get {
                return ResourceManager.GetString("TitleInformation", resourceCulture);
            }
        }

        public static string TitleInvalidConfiguration {
            get {
                return ResourceManager.GetString("TitleInvalidConfiguration", resourceCulture);
            }
        }

        public static string TitleInvalidData {
            get {
                return ResourceManager.GetString("TitleInvalidData", resourceCulture);
            }
        }

        public static string TitleInvalidPassword {
            get {
                return ResourceManager.GetString("TitleInvalidPassword", resourceCulture);
            }
        }

        public static string TitleInvalidWaterDensityValue {
            get {
                return ResourceManager.GetString("TitleInvalidWaterDensityValue", resourceCulture);
            }
        }

        public static string TitleInvalidWaterLevelAndWaterDensityValues {
            get {
                return ResourceManager.GetString("TitleInvalidWaterLevelAndWaterDensityValues", resourceCulture);
            }
        }

        public static string TitleInvalidWaterLevelValue {
            get {
                return ResourceManager.GetString("TitleInvalidWaterLevelValue", resourceCulture);
            }
        }

        public static string TitleLastSampleTime {
            get {
                return ResourceManager.GetString("TitleLastSampleTime", resourceCulture);
            }
        }

        public static string TitleVELRAVIKCloud {
            get {
                return ResourceManager.GetString("TitleVELRAVIKCloud", resourceCulture);
            }
        }

        public static string TitleVELRAVIKCloudAccount {
            get {
                return ResourceManager.GetString("TitleVELRAVIKCloudAccount", resourceCulture);
            }
        }

        public static string TitleVELRAVIKCloudEnvironment {
            get {
                return ResourceManager.GetString("TitleVELRAVIKCloudEnvironment", resourceCulture);
            }
        }

        public static string TitleLiveData {
            get {
                return ResourceManager.GetString("TitleLiveData", resourceCulture);
            }
        }

        public static string TitleLocation {
            get {
                return ResourceManager.GetString("TitleLocation", resourceCulture);
            }
        }

        public static string TitleLoggerReconfigured {
            get {
                return ResourceManager.GetString("TitleLoggerReconfigured", resourceCulture);
            }
        }

        public static string TitleLoggingInterval {
            get {
                return ResourceManager.GetString("TitleLoggingInterval", resourceCulture);
            }
        }

        public static string TitleLoggingMode {
            get {
                return ResourceManager.GetString("TitleLoggingMode", resourceCulture);
            }
        }

        public static string TitleLoggingStarted {
            get {
                return ResourceManager.GetString("TitleLoggingStarted", resourceCulture);
            }
        }

        public static string TitleLoggingStopped {
            get {
                return ResourceManager.GetString("TitleLoggingStopped", resourceCulture);
            }
        }

        public static string TitleLogout {
            get {
                return ResourceManager.GetString("TitleLogout", resourceCulture);
            }
        }

        public static string TitleLowAlarmValue {
            get {
                return ResourceManager.GetString("TitleLowAlarmValue", resourceCulture);
            }
        }

        public static string TitleLowBattery {
            get {
                return ResourceManager.GetString("TitleLowBattery", resourceCulture);
            }
        }

        public static string TitleLowBurstValue {
            get {
                return ResourceManager.GetString("TitleLowBurstValue", resourceCulture);
            }
        }

        public static string TitleMaintainVisualAlarmsUntil {
            get {
                return ResourceManager.GetString("TitleMaintainVisualAlarmsUntil", resourceCulture);
            }
        }

        public static string TitleManufacturer {
            get {
                return ResourceManager.GetString("TitleManufacturer", resourceCulture);
            }
        }

        public static string TitleMax {
            get {
                return ResourceManager.GetString("TitleMax", resourceCulture);
            }
        }

        public static string TitleMaximMumLoggingIntervalError {
            get {
                return ResourceManager.GetString("TitleMaximMumLoggingIntervalError", resourceCulture);
            }
        }

        public static string TitleMaximum {
            get {
                return ResourceManager.GetString("TitleMaximum", resourceCulture);
            }
        }

        public static string TitleMemory {
            get {
                return ResourceManager.GetString("TitleMemory", resourceCulture);
            }
        }

        public static string TitleMenu {
            get {
                return ResourceManager.GetString("TitleMenu", resourceCulture);
            }
        }

        public static string TitleMin {
            get {
                return ResourceManager.GetString("TitleMin", resourceCulture);
            }
        }

        public static string TitleMinimum {
            get {
                return ResourceManager.GetString("TitleMinimum", resourceCulture);
            }
        }

        public static string TitleName {
            get {
                return ResourceManager.GetString("TitleName", resourceCulture);
            }
        }

        public static string TitleNeverWrapWhenFull {
            get {
                return ResourceManager.GetString("TitleNeverWrapWhenFull", resourceCulture);
            }
        }

        public static string TitleNewDashboard {
            get {
                return ResourceManager.GetString("TitleNewDashboard", resourceCulture);
            }
        }

        public static string TitleNewFirmwareAvailable {
            get {
                return ResourceManager.GetString("TitleNewFirmwareAvailable", resourceCulture);
            }
        }

        public static string TitleNewLoggerDetected {
            get {
                return ResourceManager.GetString("TitleNewLoggerDetected", resourceCulture);
            }
        }

        public static string TitleNoCalibration {
            get {
                return ResourceManager.GetString("TitleNoCalibration", resourceCulture);
            }
        }

        public static string TitleNoDeviceSelectedForConfiguration {
            get {
                return ResourceManager.GetString("TitleNoDeviceSelectedForConfiguration", resourceCulture);
            }
        }

        public static string TitleNotice {
            get {
                return ResourceManager.GetString("TitleNotice", resourceCulture);
            }
        }

        public static string TitleNoUserNameOrPassword {
            get {
                return ResourceManager.GetString("TitleNoUserNameOrPassword", resourceCulture);
            }
        }

        public static string TitleNowCurrentTimeAbove {
            get {
                return ResourceManager.GetString("TitleNowCurrentTimeAbove", resourceCulture);
            }
        }

        public static string TitleOldCalibration {
            get {
                return ResourceManager.GetString("TitleOldCalibration", resourceCulture);
            }
        }

        public static string TitleOnButtonPush {
            get {
                return ResourceManager.GetString("TitleOnButtonPush", resourceCulture);
            }
        }

        public static string TitleOnDateTime {
            get {
                return ResourceManager.GetString("TitleOnDateTime", resourceCulture);
            }
        }

        public static string TitleOnNextLoggingInterval {
            get {
                return ResourceManager.GetString("TitleOnNextLoggingInterval", resourceCulture);
            }
        }

        public static string TitleOpeningHOBOFile {
            get {
                return ResourceManager.GetString("TitleOpeningHOBOFile", resourceCulture);
            }
        }

        public static string TitleOverview {
            get {
                return ResourceManager.GetString("TitleOverview", resourceCulture);
            }
        }

        public static string TitlePassword {
            get {
                return ResourceManager.GetString("TitlePassword", resourceCulture);
            }
        }

        public static string TitlePauseOnButtonPush {
            get {
                return ResourceManager.GetString("TitlePauseOnButtonPush", resourceCulture);
            }
        }

        public static string TitlePauseOptions {
            get {
                return ResourceManager.GetString("TitlePauseOptions", resourceCulture);
            }
        }

        public static string TitlePermission {
            get {
                return ResourceManager.GetString("TitlePermission", resourceCulture);
            }
        }

        public static string TitlePermissionRequired {
            get {
                return ResourceManager.GetString("TitlePermissionRequired", resourceCulture);
            }
        }

        public static string TitlePHCalibration {
            get {
                return ResourceManager.GetString("TitlePHCalibration", resourceCulture);
            }
        }

        public static string TitlePickDataFile {
            get {
                return ResourceManager.GetString("TitlePickDataFile", resourceCulture);
            }
        }

        public static string TitleProduct {
            get {
                return ResourceManager.GetString("TitleProduct", resourceCulture);
            }
        }

        public static string TitleQuickStartGuide {
            get {
                return ResourceManager.GetString("TitleQuickStartGuide", resourceCulture);
            }
        }

        public static string TitleReadings {
            get {
                return ResourceManager.GetString("TitleReadings", resourceCulture);
            }
        }

        public static string TitleReadout {
            get {
                return ResourceManager.GetString("TitleReadout", resourceCulture);
            }
        }

        public static string TitleReadoutCancelled {
            get {
                return ResourceManager.GetString("TitleReadoutCancelled", resourceCulture);
            }
        }

        public static string TitleReadoutFailed {
            get {
                return ResourceManager.GetString("TitleReadoutFailed", resourceCulture);
            }
        }

        public static string TitleRecoveryIsRequired {
            get {
                return ResourceManager.GetString("TitleRecoveryIsRequired", resourceCulture);
            }
        }

        public static string TitleReferenceTime {
            get {
                return ResourceManager.GetString("TitleReferenceTime", resourceCulture);
            }
        }

        public static string TitleReferenceWaterLevel {
            get {
                return ResourceManager.GetString("TitleReferenceWaterLevel", resourceCulture);
            }
        }

        public static string TitleRefWaterLevelNotSet {
            get {
                return ResourceManager.GetString("TitleRefWaterLevelNotSet", resourceCulture);
            }
        }

        public static string TitleRemovefiguration {
            get {
                return ResourceManager.GetString("TitleRemovefiguration", resourceCulture);
            }
        }

        public static string TitleRemovefigurationGroup {
            get {
                return ResourceManager.GetString("TitleRemovefigurationGroup", resourceCulture);
            }
        }

        public static string TitleSamples {
            get {
                return ResourceManager.GetString("TitleSamples", resourceCulture);
            }
        }

        public static string TitleSamplingInterval {
            get {
                return ResourceManager.GetString("TitleSamplingInterval", resourceCulture);
            }
        }

        public static string TitleSaveHOBOFile {
            get {
                return ResourceManager.GetString("TitleSaveHOBOFile", resourceCulture);
            }
        }

        public static string TitleSdkMode {
            get {
                return ResourceManager.GetString("TitleSdkMode", resourceCulture);
            }
        }

        public static string Titlesecond {
            get {
                return ResourceManager.GetString("Titlesecond", resourceCulture);
            }
        }

        public static string TitleSectionReferenceConfig {
            get {
                return ResourceManager.GetString("TitleSectionReferenceConfig", resourceCulture);
            }
        }

        public static string TitleSectionReferenceUpdate {
            get {
                return ResourceManager.GetString("TitleSectionReferenceUpdate", resourceCulture);
            }
        }

        public static string TitleSelectChannels {
            get {
                return ResourceManager.GetString("TitleSelectChannels", resourceCulture);
            }
        }

        public static string TitleSelectDefaultOrganization {
            get {
                return ResourceManager.GetString("TitleSelectDefaultOrganization", resourceCulture);
            }
        }

        public static string TitleSelectedChannels {
            get {
                return ResourceManager.GetString("TitleSelectedChannels", resourceCulture);
            }
        }

        public static string TitleSelectedSensorChanged {
            get {
                return ResourceManager.GetString("TitleSelectedSensorChanged", resourceCulture);
            }
        }

        public static string TitleSelectGroup {
            get {
                return ResourceManager.GetString("TitleSelectGroup", resourceCulture);
            }
        }

        public static string TitleSelectHOBOFile {
            get {
                return ResourceManager.GetString("TitleSelectHOBOFile", resourceCulture);
            }
        }

        public static string TitleSelectLogger {
            get {
                return ResourceManager.GetString("TitleSelectLogger", resourceCulture);
            }
        }

        public static string TitleSelectWidget {
            get {
                return ResourceManager.GetString("TitleSelectWidget", resourceCulture);
            }
        }

        public static string TitleSensorAlarmMode {
            get {
                return ResourceManager.GetString("TitleSensorAlarmMode", resourceCulture);
            }
        }

        public static string TitleSensorBarometric {
            get {
                return ResourceManager.GetString("TitleSensorBarometric", resourceCulture);
            }
        }

        public static string TitleSensorSelection {
            get {
                return ResourceManager.GetString("TitleSensorSelection", resourceCulture);
            }
        }

        public static string TitleSensorsInLimits {
            get {
                return ResourceManager.GetString("TitleSensorsInLimits", resourceCulture);
            }
        }

        public static string TitleSerialNumber {
            get {
                return ResourceManager.GetString("TitleSerialNumber", resourceCulture);
            }
        }

        public static string TitleSeries {
            get {
                return ResourceManager.GetString("TitleSeries", resourceCulture);
            }
        }

        public static string TitleSeriesStatistics {
            get {
                return ResourceManager.GetString("TitleSeriesStatistics", resourceCulture);
            }
        }

        public static string TitleSettings {
            get {
                return ResourceManager.GetString("TitleSettings", resourceCulture);
            }
        }

        public static string TitleSetupVELRAVIKCloudAccount {
            get {
                return ResourceManager.GetString("TitleSetupVELRAVIKCloudAccount", resourceCulture);
            }
        }

        public static string TitlesHOBOTags {
            get {
                return ResourceManager.GetString("TitlesHOBOTags", resourceCulture);
            }
        }

        public static string TitleShowLCD {
            get {
                return ResourceManager.GetString("TitleShowLCD", resourceCulture);
            }
        }

        public static string TitleShowLED {
            get {
                return ResourceManager.GetString("TitleShowLED", resourceCulture);
            }
        }

        public static string TitleSignalStrength {
            get {
                return ResourceManager.GetString("TitleSignalStrength", resourceCulture);
            }
        }

        public static string TitleStandardDeviation {
            get {
                return ResourceManager.GetString("TitleStandardDeviation", resourceCulture);
            }
        }

        public static string TitleStartAfterSeconds {
            get {
                return ResourceManager.GetString("TitleStartAfterSeconds", resourceCulture);
            }
        }

        public static string TitleStartLogging {
            get {
                return ResourceManager.GetString("TitleStartLogging", resourceCulture);
            }
        }

        public static string TitleStatistics {
            get {
                return ResourceManager.GetString("TitleStatistics", resourceCulture);
            }
        }

        public static string TitleStatsOnly {
            get {
                return ResourceManager.GetString("TitleStatsOnly", resourceCulture);
            }
        }

        public static string TitleStdDev {
            get {
                return ResourceManager.GetString("TitleStdDev", resourceCulture);
            }
        }

        public static string TitleStopLogging {
            get {
                return ResourceManager.GetString("TitleStopLogging", resourceCulture);
            }
        }

        public static string TitleSuccess {
            get {
                return ResourceManager.GetString("TitleSuccess", resourceCulture);
            }
        }

        public static string TitleTime {
            get {
                return ResourceManager.GetString("TitleTime", resourceCulture);
            }
        }

        public static string TitleTimeZoneInformation {
            get {
                return ResourceManager.GetString("TitleTimeZoneInformation", resourceCulture);
            }
        }

        public static string TitleUNITS {
            get {
                return ResourceManager.GetString("TitleUNITS", resourceCulture);
            }
        }

        public static string TitleUploadDataVia {
            get {
                return ResourceManager.GetString("TitleUploadDataVia", resourceCulture);
            }
        }

        public static string TitleUseMockBleImplementation {
            get {
                return ResourceManager.GetString("TitleUseMockBleImplementation", resourceCulture);
            }
        }

        public static string TitleUserId {
            get {
                return ResourceManager.GetString("TitleUserId", resourceCulture);
            }
        }

        public static string TitleUserSettings {
            get {
                return ResourceManager.GetString("TitleUserSettings", resourceCulture);
            }
        }

        public static string TitleVerifying {
            get {
                return ResourceManager.GetString("TitleVerifying", resourceCulture);
            }
        }

        public static string TitleWarning {
            get {
                return ResourceManager.GetString("TitleWarning", resourceCulture);
            }
        }

        public static string TitleWarningCannotChangeLoggingMode {
            get {
                return ResourceManager.GetString("TitleWarningCannotChangeLoggingMode", resourceCulture);
            }
        }

        public static string TitleWarningCannotEnableWrap {
            get {
                return ResourceManager.GetString("TitleWarningCannotEnableWrap", resourceCulture);
            }
        }

        public static string TitleWarningDisableBurst {
            get {
                return ResourceManager.GetString("TitleWarningDisableBurst", resourceCulture);
            }
        }

        public static string TitleWarningDisableStatistics {
            get {
                return ResourceManager.GetString("TitleWarningDisableStatistics", resourceCulture);
            }
        }

        public static string TitleWarningDisableStatisticsAndWrap {
            get {
                return ResourceManager.GetString("TitleWarningDisableStatisticsAndWrap", resourceCulture);
            }
        }

        public static string TitleWarningDisableWrap {
            get {
                return ResourceManager.GetString("TitleWarningDisableWrap", resourceCulture);
            }
        }

        public static string TitleWarningInvalidRange {
            get {
                return ResourceManager.GetString("TitleWarningInvalidRange", resourceCulture);
            }
        }

        public static string TitleWaterDensity {
            get {
                return ResourceManager.GetString("TitleWaterDensity", resourceCulture);
            }
        }

        public static string TitleWaterDensityBrackish {
            get {
                return ResourceManager.GetString("TitleWaterDensityBrackish", resourceCulture);
            }
        }

        public static string TitleWaterDensityDerived {
            get {
                return ResourceManager.GetString("TitleWaterDensityDerived", resourceCulture);
            }
        }

        public static string TitleWaterDensityFresh {
            get {
                return ResourceManager.GetString("TitleWaterDensityFresh", resourceCulture);
            }
        }

        public static string TitleWaterDensityManual {
            get {
                return ResourceManager.GetString("TitleWaterDensityManual", resourceCulture);
            }
        }

        public static string TitleWaterDensitySalt {
            get {
                return ResourceManager.GetString("TitleWaterDensitySalt", resourceCulture);
            }
        }

        public static string TitleWaterParameterInfo {
            get {
                return ResourceManager.GetString("TitleWaterParameterInfo", resourceCulture);
            }
        }

        public static string TitleWaterParameters {
            get {
                return ResourceManager.GetString("TitleWaterParameters", resourceCulture);
            }
        }

        public static string TitleWaterTempRequired {
            get {
                return ResourceManager.GetString("TitleWaterTempRequired", resourceCulture);
            }
        }

        public static string TitleWelcome {
            get {
                return ResourceManager.GetString("TitleWelcome", resourceCulture);
            }
        }

        public static string TitleWhenMemoryFills {
            get {
                return ResourceManager.GetString("TitleWhenMemoryFills", resourceCulture);
            }
        }

        public static string TitleWrapCount {
            get {
                return ResourceManager.GetString("TitleWrapCount", resourceCulture);
            }
        }

        public static string TitleWrapEnabled {
            get {
                return ResourceManager.GetString("TitleWrapEnabled", resourceCulture);
            }
        }

        public static string TMinol130 {
            get {
                return ResourceManager.GetString("TMinol130", resourceCulture);
            }
        }

        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }

        public static string Tommorrow {
            get {
                return ResourceManager.GetString("Tommorrow", resourceCulture);
            }
        }

        public static string TotalTime {
            get {
                return ResourceManager.GetString("TotalTime", resourceCulture);
            }
        }

        public static string TrueLabel {
            get {
                return ResourceManager.GetString("TrueLabel", resourceCulture);
            }
        }

        public static string U26DataAssistantAdjForBaroPressureMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantAdjForBaroPressureMessage", resourceCulture);
            }
        }

        public static string U26DataAssistantAdjForElevationMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantAdjForElevationMessage", resourceCulture);
            }
        }

        public static string U26DataAssistantAdjForSalinityMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantAdjForSalinityMessage", resourceCulture);
            }
        }

        public static string U26DataAssistantDoMeterMeasurementMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantDoMeterMeasurementMessage", resourceCulture);
            }
        }

        public static string U26DataAssistantElevationLabel {
            get {
                return ResourceManager.GetString("U26DataAssistantElevationLabel", resourceCulture);
            }
        }

        public static string U26DataAssistantFieldCalibEndMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantFieldCalibEndMessage", resourceCulture);
            }
        }

        public static string U26DataAssistantFieldCalibStartMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantFieldCalibStartMessage", resourceCulture);
            }
        }

        public static string U26DataAssistantPerformFieldCalibMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantPerformFieldCalibMessage", resourceCulture);
            }
        }

        public static string U26DataAssistantPerformFieldCalibOption1 {
            get {
                return ResourceManager.GetString("U26DataAssistantPerformFieldCalibOption1", resourceCulture);
            }
        }

        public static string U26DataAssistantPerformFieldCalibOption2 {
            get {
                return ResourceManager.GetString("U26DataAssistantPerformFieldCalibOption2", resourceCulture);
            }
        }

        public static string U26DataAssistantPerformFieldCalibOption2InfoMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantPerformFieldCalibOption2InfoMessage", resourceCulture);
            }
        }

        public static string U26DataAssistantReportBetweenSelectedPointsMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantReportBetweenSelectedPointsMessage", resourceCulture);
            }
        }

        public static string U26DOCalibKnowMyValuesMessage {
            get {
                return ResourceManager.GetString("U26DOCalibKnowMyValuesMessage", resourceCulture);
            }
        }

        public static string Units {
            get {
                return ResourceManager.GetString("Units", resourceCulture);
            }
        }

        public static string UnlockLoggerLabel {
            get {
                return ResourceManager.GetString("UnlockLoggerLabel", resourceCulture);
            }
        }

        public static string UnlockWiperLabel {
            get {
                return ResourceManager.GetString("UnlockWiperLabel", resourceCulture);
            }
        }
    }
}
#pragma warning restore
