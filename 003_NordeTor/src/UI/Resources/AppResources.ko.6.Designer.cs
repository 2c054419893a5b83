#pragma warning disable 1591

namespace NordeTor.UI.Resources {
    using System;
    
    
    public partial class AppResources_ko {
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel calibration.
        /// </summary>
        public static string TitleCancelCalibration {
            get {
                return ResourceManager.GetString("TitleCancelCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cap Expired.
        /// </summary>
        public static string TitleCapExpired {
            get {
                return ResourceManager.GetString("TitleCapExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cap Not Installed.
        /// </summary>
        public static string TitleCapNotInstalled {
            get {
                return ResourceManager.GetString("TitleCapNotInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel selection.
        /// </summary>
        public static string TitleChannelSelection {
            get {
                return ResourceManager.GetString("TitleChannelSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear data.
        /// </summary>
        public static string TitleClearData {
            get {
                return ResourceManager.GetString("TitleClearData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conductivity Calibration.
        /// </summary>
        public static string TitleConductivityCalibration {
            get {
                return ResourceManager.GetString("TitleConductivityCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        public static string TitleConfiguration {
            get {
                return ResourceManager.GetString("TitleConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration Exists.
        /// </summary>
        public static string TitleConfigurationExist {
            get {
                return ResourceManager.GetString("TitleConfigurationExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration Groups.
        /// </summary>
        public static string TitleConfigurationGroups {
            get {
                return ResourceManager.GetString("TitleConfigurationGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration Upload.
        /// </summary>
        public static string TitleConfigurationUpload {
            get {
                return ResourceManager.GetString("TitleConfigurationUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure Date.
        /// </summary>
        public static string TitleConfigureDate {
            get {
                return ResourceManager.GetString("TitleConfigureDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure Question.
        /// </summary>
        public static string TitleConfigureQuestion {
            get {
                return ResourceManager.GetString("TitleConfigureQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuring.
        /// </summary>
        public static string TitleConfiguring {
            get {
                return ResourceManager.GetString("TitleConfiguring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm.
        /// </summary>
        public static string TitleConfirm {
            get {
                return ResourceManager.GetString("TitleConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection Error.
        /// </summary>
        public static string TitleConnectionError {
            get {
                return ResourceManager.GetString("TitleConnectionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Corrupt hearder detected.
        /// </summary>
        public static string TitleCorruptHeaderDetected {
            get {
                return ResourceManager.GetString("TitleCorruptHeaderDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customer tools.
        /// </summary>
        public static string TitleCustomerTools {
            get {
                return ResourceManager.GetString("TitleCustomerTools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dashboard.
        /// </summary>
        public static string TitleDashboard {
            get {
                return ResourceManager.GetString("TitleDashboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart.
        /// </summary>
        public static string TitleDataFileChart {
            get {
                return ResourceManager.GetString("TitleDataFileChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select data file.
        /// </summary>
        public static string TitleDataFilePicker {
            get {
                return ResourceManager.GetString("TitleDataFilePicker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data files.
        /// </summary>
        public static string TitleDataFiles {
            get {
                return ResourceManager.GetString("TitleDataFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string TitleDate {
            get {
                return ResourceManager.GetString("TitleDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default graph name.
        /// </summary>
        public static string TitleDefaultGraphName {
            get {
                return ResourceManager.GetString("TitleDefaultGraphName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default widget name.
        /// </summary>
        public static string TitleDefaultWidgetName {
            get {
                return ResourceManager.GetString("TitleDefaultWidgetName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete widget.
        /// </summary>
        public static string TitleDeleteWidget {
            get {
                return ResourceManager.GetString("TitleDeleteWidget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deployment info.
        /// </summary>
        public static string TitleDeploymentInfo {
            get {
                return ResourceManager.GetString("TitleDeploymentInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deployment number.
        /// </summary>
        public static string TitleDeploymentNumber {
            get {
                return ResourceManager.GetString("TitleDeploymentNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Developer mode.
        /// </summary>
        public static string TitleDeveloperMode {
            get {
                return ResourceManager.GetString("TitleDeveloperMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Developer tools.
        /// </summary>
        public static string TitleDeveloperTools {
            get {
                return ResourceManager.GetString("TitleDeveloperTools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device Info.
        /// </summary>
        public static string TitleDeviceInfo {
            get {
                return ResourceManager.GetString("TitleDeviceInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Re-deploy requires full memory erase.
        /// </summary>
        public static string TitleDeviceMemory {
            get {
                return ResourceManager.GetString("TitleDeviceMemory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Devices.
        /// </summary>
        public static string TitleDevices {
            get {
                return ResourceManager.GetString("TitleDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Wrap and LCD and LED Alarms.
        /// </summary>
        public static string TitleDiableAlarmsAndWrap {
            get {
                return ResourceManager.GetString("TitleDiableAlarmsAndWrap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagnostics and troubleshooting.
        /// </summary>
        public static string TitleDiagnosticsandTroubleShooting {
            get {
                return ResourceManager.GetString("TitleDiagnosticsandTroubleShooting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dissolved Oxygen Concentration Calibration.
        /// </summary>
        public static string TitleDOConcentrationCalibration {
            get {
                return ResourceManager.GetString("TitleDOConcentrationCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dissolved Oxygen Percent Saturation Calibration.
        /// </summary>
        public static string TitleDOPercentSaturationCalibration {
            get {
                return ResourceManager.GetString("TitleDOPercentSaturationCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplicate Group Name.
        /// </summary>
        public static string TitleDuplicateGroupName {
            get {
                return ResourceManager.GetString("TitleDuplicateGroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Configuration.
        /// </summary>
        public static string TitleEditConfiguration {
            get {
                return ResourceManager.GetString("TitleEditConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty HOBOfile.
        /// </summary>
        public static string TitleEmptyHOBOFile {
            get {
                return ResourceManager.GetString("TitleEmptyHOBOFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty Logger.
        /// </summary>
        public static string TitleEmptyLogger {
            get {
                return ResourceManager.GetString("TitleEmptyLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location Permission.
        /// </summary>
        public static string TitleEnableLocation {
            get {
                return ResourceManager.GetString("TitleEnableLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Environment.
        /// </summary>
        public static string TitleEnvironment {
            get {
                return ResourceManager.GetString("TitleEnvironment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string TitleError {
            get {
                return ResourceManager.GetString("TitleError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to while trying to clear hearder.
        /// </summary>
        public static string TitleErrorClearingHeader {
            get {
                return ResourceManager.GetString("TitleErrorClearingHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to an error occurred while attempting to corrupt the header.
        /// </summary>
        public static string TitleErrorCorruptingHeader {
            get {
                return ResourceManager.GetString("TitleErrorCorruptingHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Events.
        /// </summary>
        public static string TitleEvents {
            get {
                return ResourceManager.GetString("TitleEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting.
        /// </summary>
        public static string TitleExporting {
            get {
                return ResourceManager.GetString("TitleExporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Type.
        /// </summary>
        public static string TitleExportType {
            get {
                return ResourceManager.GetString("TitleExportType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filters.
        /// </summary>
        public static string TitleFilters {
            get {
                return ResourceManager.GetString("TitleFilters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware Transferred Successfully.
        /// </summary>
        public static string TitleFirmwareTransferSuccess {
            get {
                return ResourceManager.GetString("TitleFirmwareTransferSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware Update.
        /// </summary>
        public static string TitleFirmwareUpdate {
            get {
                return ResourceManager.GetString("TitleFirmwareUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware Up To Date.
        /// </summary>
        public static string TitleFirmwareUptoDate {
            get {
                return ResourceManager.GetString("TitleFirmwareUptoDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware version.
        /// </summary>
        public static string TitleFirmwareVersion {
            get {
                return ResourceManager.GetString("TitleFirmwareVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First Sample Time.
        /// </summary>
        public static string TitleFirstSampleTime {
            get {
                return ResourceManager.GetString("TitleFirstSampleTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fixed/Normal.
        /// </summary>
        public static string TitleFixedNormal {
            get {
                return ResourceManager.GetString("TitleFixedNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gateway.
        /// </summary>
        public static string TitleGateway {
            get {
                return ResourceManager.GetString("TitleGateway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Graph settings.
        /// </summary>
        public static string TitleGraphSettings {
            get {
                return ResourceManager.GetString("TitleGraphSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Name.
        /// </summary>
        public static string TitleGroupName {
            get {
                return ResourceManager.GetString("TitleGroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Header Corrupted.
        /// </summary>
        public static string TitleHeaderCorrupted {
            get {
                return ResourceManager.GetString("TitleHeaderCorrupted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Header Created.
        /// </summary>
        public static string TitleHeaderCreated {
            get {
                return ResourceManager.GetString("TitleHeaderCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Header reset.
        /// </summary>
        public static string TitleHeaderReset {
            get {
                return ResourceManager.GetString("TitleHeaderReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Header tag editor.
        /// </summary>
        public static string TitleHeaderTagEditor {
            get {
                return ResourceManager.GetString("TitleHeaderTagEditor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string TitleHelp {
            get {
                return ResourceManager.GetString("TitleHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High alarm value.
        /// </summary>
        public static string TitleHighAlarmValue {
            get {
                return ResourceManager.GetString("TitleHighAlarmValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High burst value.
        /// </summary>
        public static string TitleHighBurstValue {
            get {
                return ResourceManager.GetString("TitleHighBurstValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hobo account verification failed, please logout and login again..
        /// </summary>
        public static string TitleHoboAccountVerificationFailed {
            get {
                return ResourceManager.GetString("TitleHoboAccountVerificationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HOBO File Viewer.
        /// </summary>
        public static string TitleHOBOFileViewer {
            get {
                return ResourceManager.GetString("TitleHOBOFileViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include PDF Data.
        /// </summary>
        public static string TitleIncludePDFData {
            get {
                return ResourceManager.GetString("TitleIncludePDFData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Index.
        /// </summary>
        public static string TitleIndex {
            get {
                return ResourceManager.GetString("TitleIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        public static string TitleInformation {
            get {
                return ResourceManager.GetString("TitleInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Configuration.
        /// </summary>
        public static string TitleInvalidConfiguration {
            get {
                return ResourceManager.GetString("TitleInvalidConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid data.
        /// </summary>
        public static string TitleInvalidData {
            get {
                return ResourceManager.GetString("TitleInvalidData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Password.
        /// </summary>
        public static string TitleInvalidPassword {
            get {
                return ResourceManager.GetString("TitleInvalidPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid water density value.
        /// </summary>
        public static string TitleInvalidWaterDensityValue {
            get {
                return ResourceManager.GetString("TitleInvalidWaterDensityValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid water level and water density value.
        /// </summary>
        public static string TitleInvalidWaterLevelAndWaterDensityValues {
            get {
                return ResourceManager.GetString("TitleInvalidWaterLevelAndWaterDensityValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid water level value.
        /// </summary>
        public static string TitleInvalidWaterLevelValue {
            get {
                return ResourceManager.GetString("TitleInvalidWaterLevelValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Sample Time.
        /// </summary>
        public static string TitleLastSampleTime {
            get {
                return ResourceManager.GetString("TitleLastSampleTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VELRAVIK.
        /// </summary>
        public static string TitleVELRAVIKCloud {
            get {
                return ResourceManager.GetString("TitleVELRAVIKCloud", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VELRAVIK account.
        /// </summary>
        public static string TitleVELRAVIKCloudAccount {
            get {
                return ResourceManager.GetString("TitleVELRAVIKCloudAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VELRAVIK Cloud Production Environment.
        /// </summary>
        public static string TitleVELRAVIKCloudEnvironment {
            get {
                return ResourceManager.GetString("TitleVELRAVIKCloudEnvironment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Live data.
        /// </summary>
        public static string TitleLiveData {
            get {
                return ResourceManager.GetString("TitleLiveData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location services permission is required to find BLE devices. .
        /// </summary>
        public static string TitleLocation {
            get {
                return ResourceManager.GetString("TitleLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger reconfigured successfully.
        /// </summary>
        public static string TitleLoggerReconfigured {
            get {
                return ResourceManager.GetString("TitleLoggerReconfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging Interval.
        /// </summary>
        public static string TitleLoggingInterval {
            get {
                return ResourceManager.GetString("TitleLoggingInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory Mode.
        /// </summary>
        public static string TitleLoggingMode {
            get {
                return ResourceManager.GetString("TitleLoggingMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging started.
        /// </summary>
        public static string TitleLoggingStarted {
            get {
                return ResourceManager.GetString("TitleLoggingStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging stopped.
        /// </summary>
        public static string TitleLoggingStopped {
            get {
                return ResourceManager.GetString("TitleLoggingStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout.
        /// </summary>
        public static string TitleLogout {
            get {
                return ResourceManager.GetString("TitleLogout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low alarm value.
        /// </summary>
        public static string TitleLowAlarmValue {
            get {
                return ResourceManager.GetString("TitleLowAlarmValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low Battery.
        /// </summary>
        public static string TitleLowBattery {
            get {
                return ResourceManager.GetString("TitleLowBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low burst value.
        /// </summary>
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
        
        /// <summary>
        ///   Looks up a localized string similar to Max Of.
        /// </summary>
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
        
        /// <summary>
        ///   Looks up a localized string similar to Memory Mode.
        /// </summary>
        public static string TitleMemory {
            get {
                return ResourceManager.GetString("TitleMemory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Menu.
        /// </summary>
        public static string TitleMenu {
            get {
                return ResourceManager.GetString("TitleMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min.
        /// </summary>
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
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string TitleName {
            get {
                return ResourceManager.GetString("TitleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Never Wrap When Full.
        /// </summary>
        public static string TitleNeverWrapWhenFull {
            get {
                return ResourceManager.GetString("TitleNeverWrapWhenFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Dashboard.
        /// </summary>
        public static string TitleNewDashboard {
            get {
                return ResourceManager.GetString("TitleNewDashboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Firmware Available.
        /// </summary>
        public static string TitleNewFirmwareAvailable {
            get {
                return ResourceManager.GetString("TitleNewFirmwareAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Logger Detected.
        /// </summary>
        public static string TitleNewLoggerDetected {
            get {
                return ResourceManager.GetString("TitleNewLoggerDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Calibration Performed.
        /// </summary>
        public static string TitleNoCalibration {
            get {
                return ResourceManager.GetString("TitleNoCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No device selected for configuration.
        /// </summary>
        public static string TitleNoDeviceSelectedForConfiguration {
            get {
                return ResourceManager.GetString("TitleNoDeviceSelectedForConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notice.
        /// </summary>
        public static string TitleNotice {
            get {
                return ResourceManager.GetString("TitleNotice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Username/Password.
        /// </summary>
        public static string TitleNoUserNameOrPassword {
            get {
                return ResourceManager.GetString("TitleNoUserNameOrPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to on now (current time present above) Series Begins.
        /// </summary>
        public static string TitleNowCurrentTimeAbove {
            get {
                return ResourceManager.GetString("TitleNowCurrentTimeAbove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Old Calibration.
        /// </summary>
        public static string TitleOldCalibration {
            get {
                return ResourceManager.GetString("TitleOldCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On Button Push.
        /// </summary>
        public static string TitleOnButtonPush {
            get {
                return ResourceManager.GetString("TitleOnButtonPush", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to on Date / Time.
        /// </summary>
        public static string TitleOnDateTime {
            get {
                return ResourceManager.GetString("TitleOnDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to At Next Logging Interval.
        /// </summary>
        public static string TitleOnNextLoggingInterval {
            get {
                return ResourceManager.GetString("TitleOnNextLoggingInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opening Hobo File.
        /// </summary>
        public static string TitleOpeningHOBOFile {
            get {
                return ResourceManager.GetString("TitleOpeningHOBOFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overview.
        /// </summary>
        public static string TitleOverview {
            get {
                return ResourceManager.GetString("TitleOverview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string TitlePassword {
            get {
                return ResourceManager.GetString("TitlePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause On Button Push.
        /// </summary>
        public static string TitlePauseOnButtonPush {
            get {
                return ResourceManager.GetString("TitlePauseOnButtonPush", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause options.
        /// </summary>
        public static string TitlePauseOptions {
            get {
                return ResourceManager.GetString("TitlePauseOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission.
        /// </summary>
        public static string TitlePermission {
            get {
                return ResourceManager.GetString("TitlePermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission Required.
        /// </summary>
        public static string TitlePermissionRequired {
            get {
                return ResourceManager.GetString("TitlePermissionRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PH Calibration.
        /// </summary>
        public static string TitlePHCalibration {
            get {
                return ResourceManager.GetString("TitlePHCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select datafile.
        /// </summary>
        public static string TitlePickDataFile {
            get {
                return ResourceManager.GetString("TitlePickDataFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product.
        /// </summary>
        public static string TitleProduct {
            get {
                return ResourceManager.GetString("TitleProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick start guide.
        /// </summary>
        public static string TitleQuickStartGuide {
            get {
                return ResourceManager.GetString("TitleQuickStartGuide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readings.
        /// </summary>
        public static string TitleReadings {
            get {
                return ResourceManager.GetString("TitleReadings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readout.
        /// </summary>
        public static string TitleReadout {
            get {
                return ResourceManager.GetString("TitleReadout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readout Cancelled.
        /// </summary>
        public static string TitleReadoutCancelled {
            get {
                return ResourceManager.GetString("TitleReadoutCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readout Failed.
        /// </summary>
        public static string TitleReadoutFailed {
            get {
                return ResourceManager.GetString("TitleReadoutFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recovery is required..
        /// </summary>
        public static string TitleRecoveryIsRequired {
            get {
                return ResourceManager.GetString("TitleRecoveryIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Time.
        /// </summary>
        public static string TitleReferenceTime {
            get {
                return ResourceManager.GetString("TitleReferenceTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Water Level.
        /// </summary>
        public static string TitleReferenceWaterLevel {
            get {
                return ResourceManager.GetString("TitleReferenceWaterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Water Level must be set .
        /// </summary>
        public static string TitleRefWaterLevelNotSet {
            get {
                return ResourceManager.GetString("TitleRefWaterLevelNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Configuration.
        /// </summary>
        public static string TitleRemovefiguration {
            get {
                return ResourceManager.GetString("TitleRemovefiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Configuration Group.
        /// </summary>
        public static string TitleRemovefigurationGroup {
            get {
                return ResourceManager.GetString("TitleRemovefigurationGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Samples.
        /// </summary>
        public static string TitleSamples {
            get {
                return ResourceManager.GetString("TitleSamples", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sampling Interval.
        /// </summary>
        public static string TitleSamplingInterval {
            get {
                return ResourceManager.GetString("TitleSamplingInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Hobo File.
        /// </summary>
        public static string TitleSaveHOBOFile {
            get {
                return ResourceManager.GetString("TitleSaveHOBOFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SDK mode.
        /// </summary>
        public static string TitleSdkMode {
            get {
                return ResourceManager.GetString("TitleSdkMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to s.
        /// </summary>
        public static string Titlesecond {
            get {
                return ResourceManager.GetString("Titlesecond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Section Reference Configure.
        /// </summary>
        public static string TitleSectionReferenceConfig {
            get {
                return ResourceManager.GetString("TitleSectionReferenceConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Section Reference Update.
        /// </summary>
        public static string TitleSectionReferenceUpdate {
            get {
                return ResourceManager.GetString("TitleSectionReferenceUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please Select Channels.
        /// </summary>
        public static string TitleSelectChannels {
            get {
                return ResourceManager.GetString("TitleSelectChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Default Organization.
        /// </summary>
        public static string TitleSelectDefaultOrganization {
            get {
                return ResourceManager.GetString("TitleSelectDefaultOrganization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Channels.
        /// </summary>
        public static string TitleSelectedChannels {
            get {
                return ResourceManager.GetString("TitleSelectedChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Sensor Changed.
        /// </summary>
        public static string TitleSelectedSensorChanged {
            get {
                return ResourceManager.GetString("TitleSelectedSensorChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Group.
        /// </summary>
        public static string TitleSelectGroup {
            get {
                return ResourceManager.GetString("TitleSelectGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Hobo File.
        /// </summary>
        public static string TitleSelectHOBOFile {
            get {
                return ResourceManager.GetString("TitleSelectHOBOFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Logger.
        /// </summary>
        public static string TitleSelectLogger {
            get {
                return ResourceManager.GetString("TitleSelectLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Widget.
        /// </summary>
        public static string TitleSelectWidget {
            get {
                return ResourceManager.GetString("TitleSelectWidget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Alarm Mode.
        /// </summary>
        public static string TitleSensorAlarmMode {
            get {
                return ResourceManager.GetString("TitleSensorAlarmMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Barometric.
        /// </summary>
        public static string TitleSensorBarometric {
            get {
                return ResourceManager.GetString("TitleSensorBarometric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor selection.
        /// </summary>
        public static string TitleSensorSelection {
            get {
                return ResourceManager.GetString("TitleSensorSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensors In Limits.
        /// </summary>
        public static string TitleSensorsInLimits {
            get {
                return ResourceManager.GetString("TitleSensorsInLimits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial Number.
        /// </summary>
        public static string TitleSerialNumber {
            get {
                return ResourceManager.GetString("TitleSerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Series.
        /// </summary>
        public static string TitleSeries {
            get {
                return ResourceManager.GetString("TitleSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Series statistics.
        /// </summary>
        public static string TitleSeriesStatistics {
            get {
                return ResourceManager.GetString("TitleSeriesStatistics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General settings.
        /// </summary>
        public static string TitleSettings {
            get {
                return ResourceManager.GetString("TitleSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup VELRAVIK Cloud account.
        /// </summary>
        public static string TitleSetupVELRAVIKCloudAccount {
            get {
                return ResourceManager.GetString("TitleSetupVELRAVIKCloudAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contact support to have SDK tags enabled.
        /// </summary>
        public static string TitlesHOBOTags {
            get {
                return ResourceManager.GetString("TitlesHOBOTags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show LCD.
        /// </summary>
        public static string TitleShowLCD {
            get {
                return ResourceManager.GetString("TitleShowLCD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show LED.
        /// </summary>
        public static string TitleShowLED {
            get {
                return ResourceManager.GetString("TitleShowLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signal Strength (RSSI).
        /// </summary>
        public static string TitleSignalStrength {
            get {
                return ResourceManager.GetString("TitleSignalStrength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard deviation.
        /// </summary>
        public static string TitleStandardDeviation {
            get {
                return ResourceManager.GetString("TitleStandardDeviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start after seconds.
        /// </summary>
        public static string TitleStartAfterSeconds {
            get {
                return ResourceManager.GetString("TitleStartAfterSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start logging.
        /// </summary>
        public static string TitleStartLogging {
            get {
                return ResourceManager.GetString("TitleStartLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Statistics.
        /// </summary>
        public static string TitleStatistics {
            get {
                return ResourceManager.GetString("TitleStatistics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stats Only.
        /// </summary>
        public static string TitleStatsOnly {
            get {
                return ResourceManager.GetString("TitleStatsOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to std. dev.
        /// </summary>
        public static string TitleStdDev {
            get {
                return ResourceManager.GetString("TitleStdDev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop logging.
        /// </summary>
        public static string TitleStopLogging {
            get {
                return ResourceManager.GetString("TitleStopLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Success.
        /// </summary>
        public static string TitleSuccess {
            get {
                return ResourceManager.GetString("TitleSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string TitleTime {
            get {
                return ResourceManager.GetString("TitleTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time zone information.
        /// </summary>
        public static string TitleTimeZoneInformation {
            get {
                return ResourceManager.GetString("TitleTimeZoneInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Units.
        /// </summary>
        public static string TitleUNITS {
            get {
                return ResourceManager.GetString("TitleUNITS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload data via.
        /// </summary>
        public static string TitleUploadDataVia {
            get {
                return ResourceManager.GetString("TitleUploadDataVia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use mock BLE implementation.
        /// </summary>
        public static string TitleUseMockBleImplementation {
            get {
                return ResourceManager.GetString("TitleUseMockBleImplementation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User ID.
        /// </summary>
        public static string TitleUserId {
            get {
                return ResourceManager.GetString("TitleUserId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User settings.
        /// </summary>
        public static string TitleUserSettings {
            get {
                return ResourceManager.GetString("TitleUserSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verifying.
        /// </summary>
        public static string TitleVerifying {
            get {
                return ResourceManager.GetString("TitleVerifying", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string TitleWarning {
            get {
                return ResourceManager.GetString("TitleWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot Change Logging Mode.
        /// </summary>
        public static string TitleWarningCannotChangeLoggingMode {
            get {
                return ResourceManager.GetString("TitleWarningCannotChangeLoggingMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot Enable Wrap.
        /// </summary>
        public static string TitleWarningCannotEnableWrap {
            get {
                return ResourceManager.GetString("TitleWarningCannotEnableWrap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Burst.
        /// </summary>
        public static string TitleWarningDisableBurst {
            get {
                return ResourceManager.GetString("TitleWarningDisableBurst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Statistics.
        /// </summary>
        public static string TitleWarningDisableStatistics {
            get {
                return ResourceManager.GetString("TitleWarningDisableStatistics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Statistics And Wrap.
        /// </summary>
        public static string TitleWarningDisableStatisticsAndWrap {
            get {
                return ResourceManager.GetString("TitleWarningDisableStatisticsAndWrap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Wrap.
        /// </summary>
        public static string TitleWarningDisableWrap {
            get {
                return ResourceManager.GetString("TitleWarningDisableWrap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Range.
        /// </summary>
        public static string TitleWarningInvalidRange {
            get {
                return ResourceManager.GetString("TitleWarningInvalidRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water density.
        /// </summary>
        public static string TitleWaterDensity {
            get {
                return ResourceManager.GetString("TitleWaterDensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brackish.
        /// </summary>
        public static string TitleWaterDensityBrackish {
            get {
                return ResourceManager.GetString("TitleWaterDensityBrackish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Derived.
        /// </summary>
        public static string TitleWaterDensityDerived {
            get {
                return ResourceManager.GetString("TitleWaterDensityDerived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fresh.
        /// </summary>
        public static string TitleWaterDensityFresh {
            get {
                return ResourceManager.GetString("TitleWaterDensityFresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual.
        /// </summary>
        public static string TitleWaterDensityManual {
            get {
                return ResourceManager.GetString("TitleWaterDensityManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salt.
        /// </summary>
        public static string TitleWaterDensitySalt {
            get {
                return ResourceManager.GetString("TitleWaterDensitySalt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to water parameter info.
        /// </summary>
        public static string TitleWaterParameterInfo {
            get {
                return ResourceManager.GetString("TitleWaterParameterInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water parameters.
        /// </summary>
        public static string TitleWaterParameters {
            get {
                return ResourceManager.GetString("TitleWaterParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water temperature required.
        /// </summary>
        public static string TitleWaterTempRequired {
            get {
                return ResourceManager.GetString("TitleWaterTempRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Welcome.
        /// </summary>
        public static string TitleWelcome {
            get {
                return ResourceManager.GetString("TitleWelcome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When Memory Fills.
        /// </summary>
        public static string TitleWhenMemoryFills {
            get {
                return ResourceManager.GetString("TitleWhenMemoryFills", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrap count.
        /// </summary>
        public static string TitleWrapCount {
            get {
                return ResourceManager.GetString("TitleWrapCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrap enabled.
        /// </summary>
        public static string TitleWrapEnabled {
            get {
                return ResourceManager.GetString("TitleWrapEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T-Minol 130.
        /// </summary>
        public static string TMinol130 {
            get {
                return ResourceManager.GetString("TMinol130", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Today.
        /// </summary>
        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tommorrow.
        /// </summary>
        public static string Tommorrow {
            get {
                return ResourceManager.GetString("Tommorrow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total time.
        /// </summary>
        public static string TotalTime {
            get {
                return ResourceManager.GetString("TotalTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to True.
        /// </summary>
        public static string TrueLabel {
            get {
                return ResourceManager.GetString("TrueLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjust for barometric pressure according to:.
        /// </summary>
        public static string U26DataAssistantAdjForBaroPressureMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantAdjForBaroPressureMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjust for elevation according to:.
        /// </summary>
        public static string U26DataAssistantAdjForElevationMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantAdjForElevationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjust for salinity according to:.
        /// </summary>
        public static string U26DataAssistantAdjForSalinityMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantAdjForSalinityMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO meter measurement:.
        /// </summary>
        public static string U26DataAssistantDoMeterMeasurementMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantDoMeterMeasurementMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elevation:.
        /// </summary>
        public static string U26DataAssistantElevationLabel {
            get {
                return ResourceManager.GetString("U26DataAssistantElevationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field calibration end datetime:.
        /// </summary>
        public static string U26DataAssistantFieldCalibEndMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantFieldCalibEndMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field calibration start datetime:.
        /// </summary>
        public static string U26DataAssistantFieldCalibStartMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantFieldCalibStartMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to How do you want to add field calibration points?.
        /// </summary>
        public static string U26DataAssistantPerformFieldCalibMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantPerformFieldCalibMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add field calibration points from raw DO % saturation.
        /// </summary>
        public static string U26DataAssistantPerformFieldCalibOption1 {
            get {
                return ResourceManager.GetString("U26DataAssistantPerformFieldCalibOption1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter field calibration points from known values.
        /// </summary>
        public static string U26DataAssistantPerformFieldCalibOption2 {
            get {
                return ResourceManager.GetString("U26DataAssistantPerformFieldCalibOption2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can only use this option if you know calibrated DO concentration and raw DO percent saturation values from an external DO meter..
        /// </summary>
        public static string U26DataAssistantPerformFieldCalibOption2InfoMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantPerformFieldCalibOption2InfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report data between two selected calibration points..
        /// </summary>
        public static string U26DataAssistantReportBetweenSelectedPointsMessage {
            get {
                return ResourceManager.GetString("U26DataAssistantReportBetweenSelectedPointsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Known value at first field calibration point:.
        /// </summary>
        public static string U26DOCalibKnowMyValuesMessage {
            get {
                return ResourceManager.GetString("U26DOCalibKnowMyValuesMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Units.
        /// </summary>
        public static string Units {
            get {
                return ResourceManager.GetString("Units", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlock logger.
        /// </summary>
        public static string UnlockLoggerLabel {
            get {
                return ResourceManager.GetString("UnlockLoggerLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlock wiper.
        /// </summary>
        public static string UnlockWiperLabel {
            get {
                return ResourceManager.GetString("UnlockWiperLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update firmware.
        /// </summary>
        public static string UpdateFirmwareButtonText {
            get {
                return ResourceManager.GetString("UpdateFirmwareButtonText", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
