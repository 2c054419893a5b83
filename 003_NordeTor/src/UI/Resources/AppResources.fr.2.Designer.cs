namespace NordeTor.UI.Resources {
    public partial class AppResources_fr {
        
        public static string InternetNotConnectedTitle {
            get {
                return ResourceManager.GetString("InternetNotConnectedTitle", resourceCulture);
            }
        }
        
        public static string InvalidGainPopupTitle {
            get {
                return ResourceManager.GetString("InvalidGainPopupTitle", resourceCulture);
            }
        }
        
        public static string InvalidinputPleaseenteravalidnumber {
            get {
                return ResourceManager.GetString("InvalidinputPleaseenteravalidnumber", resourceCulture);
            }
        }
        
        public static string InvalidMigrationFilesMessage {
            get {
                return ResourceManager.GetString("InvalidMigrationFilesMessage", resourceCulture);
            }
        }
        
        public static string InvalidOffsetPopupTitle {
            get {
                return ResourceManager.GetString("InvalidOffsetPopupTitle", resourceCulture);
            }
        }
        
        public static string InvalidPasswordError {
            get {
                return ResourceManager.GetString("InvalidPasswordError", resourceCulture);
            }
        }
        
        public static string InvalidTimeMessage {
            get {
                return ResourceManager.GetString("InvalidTimeMessage", resourceCulture);
            }
        }
        
        public static string JanuaryMonthLabel {
            get {
                return ResourceManager.GetString("JanuaryMonthLabel", resourceCulture);
            }
        }
        
        public static string JulyMonthLabel {
            get {
                return ResourceManager.GetString("JulyMonthLabel", resourceCulture);
            }
        }
        
        public static string JuneMonthLabel {
            get {
                return ResourceManager.GetString("JuneMonthLabel", resourceCulture);
            }
        }
        
        public static string kWh {
            get {
                return ResourceManager.GetString("kWh", resourceCulture);
            }
        }
        
        public static string KwhAssistant {
            get {
                return ResourceManager.GetString("KwhAssistant", resourceCulture);
            }
        }
        
        public static string kWhAssistantAppliedMessage {
            get {
                return ResourceManager.GetString("kWhAssistantAppliedMessage", resourceCulture);
            }
        }
        
        public static string kWhDataAssistantAppliedTitle {
            get {
                return ResourceManager.GetString("kWhDataAssistantAppliedTitle", resourceCulture);
            }
        }
        
        public static string kWhPulse {
            get {
                return ResourceManager.GetString("kWhPulse", resourceCulture);
            }
        }
        
        public static string KwhScalingAssistant {
            get {
                return ResourceManager.GetString("KwhScalingAssistant", resourceCulture);
            }
        }
        
        public static string Label {
            get {
                return ResourceManager.GetString("Label", resourceCulture);
            }
        }
        
        public static string Label_AWAITING_BUTTON_RESTART {
            get {
                return ResourceManager.GetString("Label_AWAITING_BUTTON_RESTART", resourceCulture);
            }
        }
        
        public static string Label_AWAITING_BUTTON_START {
            get {
                return ResourceManager.GetString("Label_AWAITING_BUTTON_START", resourceCulture);
            }
        }
        
        public static string Label_AWAITING_COUPLER_START {
            get {
                return ResourceManager.GetString("Label_AWAITING_COUPLER_START", resourceCulture);
            }
        }
        
        public static string Label_AWAITING_DELAYED_START {
            get {
                return ResourceManager.GetString("Label_AWAITING_DELAYED_START", resourceCulture);
            }
        }
        
        public static string Label_CONFIGURED {
            get {
                return ResourceManager.GetString("Label_CONFIGURED", resourceCulture);
            }
        }
        
        public static string Label_CONFIGURED_LOGGING {
            get {
                return ResourceManager.GetString("Label_CONFIGURED_LOGGING", resourceCulture);
            }
        }
        
        public static string Label_GATEWAY_NOT_CONFIGURED {
            get {
                return ResourceManager.GetString("Label_GATEWAY_NOT_CONFIGURED", resourceCulture);
            }
        }
        
        public static string Label_GATEWAY_RUNNING {
            get {
                return ResourceManager.GetString("Label_GATEWAY_RUNNING", resourceCulture);
            }
        }
        
        public static string Label_GATEWAY_STOPPED {
            get {
                return ResourceManager.GetString("Label_GATEWAY_STOPPED", resourceCulture);
            }
        }
        
        public static string Label_LOGGING {
            get {
                return ResourceManager.GetString("Label_LOGGING", resourceCulture);
            }
        }
        
        public static string Label_STOPPED {
            get {
                return ResourceManager.GetString("Label_STOPPED", resourceCulture);
            }
        }
        
        public static string Label_STOPPED_POWER_RESET {
            get {
                return ResourceManager.GetString("Label_STOPPED_POWER_RESET", resourceCulture);
            }
        }
        
        public static string Label_WIPING {
            get {
                return ResourceManager.GetString("Label_WIPING", resourceCulture);
            }
        }
        
        public static string Label0 {
            get {
                return ResourceManager.GetString("Label0", resourceCulture);
            }
        }
        
        public static string Label1 {
            get {
                return ResourceManager.GetString("Label1", resourceCulture);
            }
        }
        
        public static string LabelAboveOffTag {
            get {
                return ResourceManager.GetString("LabelAboveOffTag", resourceCulture);
            }
        }
        
        public static string LabelAboveTag {
            get {
                return ResourceManager.GetString("LabelAboveTag", resourceCulture);
            }
        }
        
        public static string LabelAboveUnavailable {
            get {
                return ResourceManager.GetString("LabelAboveUnavailable", resourceCulture);
            }
        }
        
        public static string LabelAccount {
            get {
                return ResourceManager.GetString("LabelAccount", resourceCulture);
            }
        }
        
        public static string LabelAddConfiguration {
            get {
                return ResourceManager.GetString("LabelAddConfiguration", resourceCulture);
            }
        }
        
        public static string LabelAddConfigurationGroup {
            get {
                return ResourceManager.GetString("LabelAddConfigurationGroup", resourceCulture);
            }
        }
        
        public static string LabelAddress {
            get {
                return ResourceManager.GetString("LabelAddress", resourceCulture);
            }
        }
        
        public static string LabelAddressCity {
            get {
                return ResourceManager.GetString("LabelAddressCity", resourceCulture);
            }
        }
        
        public static string LabelAddressCityStateZIP {
            get {
                return ResourceManager.GetString("LabelAddressCityStateZIP", resourceCulture);
            }
        }
        
        public static string LabelAddressLineOne {
            get {
                return ResourceManager.GetString("LabelAddressLineOne", resourceCulture);
            }
        }
        
        public static string LabelAddressPostalCode {
            get {
                return ResourceManager.GetString("LabelAddressPostalCode", resourceCulture);
            }
        }
        
        public static string LabelAddressState {
            get {
                return ResourceManager.GetString("LabelAddressState", resourceCulture);
            }
        }
        
        public static string LabelAddWidgets {
            get {
                return ResourceManager.GetString("LabelAddWidgets", resourceCulture);
            }
        }
        
        public static string LabelAfter {
            get {
                return ResourceManager.GetString("LabelAfter", resourceCulture);
            }
        }
        
        public static string LabelAlarmCleared {
            get {
                return ResourceManager.GetString("LabelAlarmCleared", resourceCulture);
            }
        }
        
        public static string LabelAlarmInRange {
            get {
                return ResourceManager.GetString("LabelAlarmInRange", resourceCulture);
            }
        }
        
        public static string LabelAlarmOutOfRange {
            get {
                return ResourceManager.GetString("LabelAlarmOutOfRange", resourceCulture);
            }
        }
        
        public static string LabelAlarmRange {
            get {
                return ResourceManager.GetString("LabelAlarmRange", resourceCulture);
            }
        }
        
        public static string LabelAlarmSettings {
            get {
                return ResourceManager.GetString("LabelAlarmSettings", resourceCulture);
            }
        }
        
        public static string LabelAlarmTripped {
            get {
                return ResourceManager.GetString("LabelAlarmTripped", resourceCulture);
            }
        }
        
        public static string LabelAll {
            get {
                return ResourceManager.GetString("LabelAll", resourceCulture);
            }
        }
        
        public static string LabelAllMode {
            get {
                return ResourceManager.GetString("LabelAllMode", resourceCulture);
            }
        }
        
        public static string LabelAllowConnectToNghlLogger {
            get {
                return ResourceManager.GetString("LabelAllowConnectToNghlLogger", resourceCulture);
            }
        }
        
        public static string LabelAllowNghlLogin {
            get {
                return ResourceManager.GetString("LabelAllowNghlLogin", resourceCulture);
            }
        }
        
        public static string LabelAltitude {
            get {
                return ResourceManager.GetString("LabelAltitude", resourceCulture);
            }
        }
        
        public static string LabelAltitudeCompensation {
            get {
                return ResourceManager.GetString("LabelAltitudeCompensation", resourceCulture);
            }
        }
        
        public static string LabelAmbient {
            get {
                return ResourceManager.GetString("LabelAmbient", resourceCulture);
            }
        }
        
        public static string LabelAuto {
            get {
                return ResourceManager.GetString("LabelAuto", resourceCulture);
            }
        }
        
        public static string LabelAutomatic {
            get {
                return ResourceManager.GetString("LabelAutomatic", resourceCulture);
            }
        }
        
        public static string LabelAutomaticAndManual {
            get {
                return ResourceManager.GetString("LabelAutomaticAndManual", resourceCulture);
            }
        }
        
        public static string LabelAverage {
            get {
                return ResourceManager.GetString("LabelAverage", resourceCulture);
            }
        }
        
        public static string LabelAwaitingDelayedStart {
            get {
                return ResourceManager.GetString("LabelAwaitingDelayedStart", resourceCulture);
            }
        }
        
        public static string LabelBasicConfiguration {
            get {
                return ResourceManager.GetString("LabelBasicConfiguration", resourceCulture);
            }
        }
        
        public static string LabelBatchSize {
            get {
                return ResourceManager.GetString("LabelBatchSize", resourceCulture);
            }
        }
        
        public static string LabelBatteryAvailable {
            get {
                return ResourceManager.GetString("LabelBatteryAvailable", resourceCulture);
            }
        }
        
        public static string LabelBelowOffTag {
            get {
                return ResourceManager.GetString("LabelBelowOffTag", resourceCulture);
            }
        }
        
        public static string LabelBelowTag {
            get {
                return ResourceManager.GetString("LabelBelowTag", resourceCulture);
            }
        }
        
        public static string LabelBelowUnavailable {
            get {
                return ResourceManager.GetString("LabelBelowUnavailable", resourceCulture);
            }
        }
        
        public static string LabelBLEDesktop {
            get {
                return ResourceManager.GetString("LabelBLEDesktop", resourceCulture);
            }
        }
        
        public static string LabelBrackishWater {
            get {
                return ResourceManager.GetString("LabelBrackishWater", resourceCulture);
            }
        }
        
        public static string LabelBurstLoggingInterval {
            get {
                return ResourceManager.GetString("LabelBurstLoggingInterval", resourceCulture);
            }
        }
        
        public static string LabelBurstModeEnabled {
            get {
                return ResourceManager.GetString("LabelBurstModeEnabled", resourceCulture);
            }
        }
        
        public static string LabelBurstRange {
            get {
                return ResourceManager.GetString("LabelBurstRange", resourceCulture);
            }
        }
        
        public static string LabelCALIBRATION {
            get {
                return ResourceManager.GetString("LabelCALIBRATION", resourceCulture);
            }
        }
        
        public static string LabelCALIBRATIONMODE {
            get {
                return ResourceManager.GetString("LabelCALIBRATIONMODE", resourceCulture);
            }
        }
        
        public static string LabelCalibrationPoint {
            get {
                return ResourceManager.GetString("LabelCalibrationPoint", resourceCulture);
            }
        }
        
        public static string LabelCall {
            get {
                return ResourceManager.GetString("LabelCall", resourceCulture);
            }
        }
        
        public static string LabelCallNumber {
            get {
                return ResourceManager.GetString("LabelCallNumber", resourceCulture);
            }
        }
        
        public static string LabelCellularAPN {
            get {
                return ResourceManager.GetString("LabelCellularAPN", resourceCulture);
            }
        }
        
        public static string LabelCellularPassword {
            get {
                return ResourceManager.GetString("LabelCellularPassword", resourceCulture);
            }
        }
        
        public static string LabelCellularPhoneNumber {
            get {
                return ResourceManager.GetString("LabelCellularPhoneNumber", resourceCulture);
            }
        }
        
        public static string LabelCellularSetting {
            get {
                return ResourceManager.GetString("LabelCellularSetting", resourceCulture);
            }
        }
        
        public static string LabelCellularUserName {
            get {
                return ResourceManager.GetString("LabelCellularUserName", resourceCulture);
            }
        }
        
        public static string LabelChangeVELRAVIKCloudHost {
            get {
                return ResourceManager.GetString("LabelChangeVELRAVIKCloudHost", resourceCulture);
            }
        }
        
        public static string LabelChannels {
            get {
                return ResourceManager.GetString("LabelChannels", resourceCulture);
            }
        }
        
        public static string LabelChannelsLoading {
            get {
                return ResourceManager.GetString("LabelChannelsLoading", resourceCulture);
            }
        }
        
        public static string LabelCheckedBy {
            get {
                return ResourceManager.GetString("LabelCheckedBy", resourceCulture);
            }
        }
        
        public static string LabelCommands {
            get {
                return ResourceManager.GetString("LabelCommands", resourceCulture);
            }
        }
        
        public static string LabelCompressUploadData {
            get {
                return ResourceManager.GetString("LabelCompressUploadData", resourceCulture);
            }
        }
        
        public static string LabelConfguredBy {
            get {
                return ResourceManager.GetString("LabelConfguredBy", resourceCulture);
            }
        }
        
        public static string LabelConfigurationLock {
            get {
                return ResourceManager.GetString("LabelConfigurationLock", resourceCulture);
            }
        }
        
        public static string LabelConfigurationPassword {
            get {
                return ResourceManager.GetString("LabelConfigurationPassword", resourceCulture);
            }
        }
        
        public static string LabelConfigured {
            get {
                return ResourceManager.GetString("LabelConfigured", resourceCulture);
            }
        }
        
        public static string LabelConfiguredAwaitingButtonStart {
            get {
                return ResourceManager.GetString("LabelConfiguredAwaitingButtonStart", resourceCulture);
            }
        }
        
        public static string LabelConfiguredAwaitingDelayedStart {
            get {
                return ResourceManager.GetString("LabelConfiguredAwaitingDelayedStart", resourceCulture);
            }
        }
        
        public static string LabelConfiguredLogging {
            get {
                return ResourceManager.GetString("LabelConfiguredLogging", resourceCulture);
            }
        }
        
        public static string LabelConfiguredStopped {
            get {
                return ResourceManager.GetString("LabelConfiguredStopped", resourceCulture);
            }
        }
        
        public static string LabelConfiguredStoppedPowerReset {
            get {
                return ResourceManager.GetString("LabelConfiguredStoppedPowerReset", resourceCulture);
            }
        }
        
        public static string LabelConnected {
            get {
                return ResourceManager.GetString("LabelConnected", resourceCulture);
            }
        }
        
        public static string LabelConnectHLAccount {
            get {
                return ResourceManager.GetString("LabelConnectHLAccount", resourceCulture);
            }
        }
        
        public static string LabelConsSamples {
            get {
                return ResourceManager.GetString("LabelConsSamples", resourceCulture);
            }
        }
        
        public static string LabelContactInformation {
            get {
                return ResourceManager.GetString("LabelContactInformation", resourceCulture);
            }
        }
        
        public static string LabelCreatedOn {
            get {
                return ResourceManager.GetString("LabelCreatedOn", resourceCulture);
            }
        }
        
        public static string LabelCreateNewGroup {
            get {
                return ResourceManager.GetString("LabelCreateNewGroup", resourceCulture);
            }
        }
        
        public static string LabelCreateNewHLAccount {
            get {
                return ResourceManager.GetString("LabelCreateNewHLAccount", resourceCulture);
            }
        }
        
        public static string LabelCSV {
            get {
                return ResourceManager.GetString("LabelCSV", resourceCulture);
            }
        }
        
        public static string LabelCumSamples {
            get {
                return ResourceManager.GetString("LabelCumSamples", resourceCulture);
            }
        }
        
        public static string LabelCurrentNetwork {
            get {
                return ResourceManager.GetString("LabelCurrentNetwork", resourceCulture);
            }
        }
        
        public static string LabelCurrentOrg {
            get {
                return ResourceManager.GetString("LabelCurrentOrg", resourceCulture);
            }
        }
        
        public static string LabelCurrentProcessingFile {
            get {
                return ResourceManager.GetString("LabelCurrentProcessingFile", resourceCulture);
            }
        }
        
        public static string LabelCurrentReadingAtLoggingInterval {
            get {
                return ResourceManager.GetString("LabelCurrentReadingAtLoggingInterval", resourceCulture);
            }
        }
        
        public static string LabelCurrentUploadingFile {
            get {
                return ResourceManager.GetString("LabelCurrentUploadingFile", resourceCulture);
            }
        }
        
        public static string LabelCustomRange {
            get {
                return ResourceManager.GetString("LabelCustomRange", resourceCulture);
            }
        }
        
        public static string LabelCustomUrl {
            get {
                return ResourceManager.GetString("LabelCustomUrl", resourceCulture);
            }
        }
        
        public static string LabelCxMode {
            get {
                return ResourceManager.GetString("LabelCxMode", resourceCulture);
            }
        }
        
        public static string LabelDaily {
            get {
                return ResourceManager.GetString("LabelDaily", resourceCulture);
            }
        }
        
        public static string LabelDailyAverage {
            get {
                return ResourceManager.GetString("LabelDailyAverage", resourceCulture);
            }
        }
        
        public static string LabelDailyMaximum {
            get {
                return ResourceManager.GetString("LabelDailyMaximum", resourceCulture);
            }
        }
        
        public static string LabelDailyMinimum {
            get {
                return ResourceManager.GetString("LabelDailyMinimum", resourceCulture);
            }
        }
        
        public static string LabelDarkMode {
            get {
                return ResourceManager.GetString("LabelDarkMode", resourceCulture);
            }
        }
        
        public static string LabelDay {
            get {
                return ResourceManager.GetString("LabelDay", resourceCulture);
            }
        }
        
        public static string LabelDays {
            get {
                return ResourceManager.GetString("LabelDays", resourceCulture);
            }
        }
        
        public static string LabelDefaultConfigTimeZone {
            get {
                return ResourceManager.GetString("LabelDefaultConfigTimeZone", resourceCulture);
            }
        }
        
        public static string LabelDefaultExportFormat {
            get {
                return ResourceManager.GetString("LabelDefaultExportFormat", resourceCulture);
            }
        }
        
        public static string LabelDelete {
            get {
                return ResourceManager.GetString("LabelDelete", resourceCulture);
            }
        }
        
        public static string LabelDeploymentInfoForUSB {
            get {
                return ResourceManager.GetString("LabelDeploymentInfoForUSB", resourceCulture);
            }
        }
        
        public static string LabelDeploymentInformation {
            get {
                return ResourceManager.GetString("LabelDeploymentInformation", resourceCulture);
            }
        }
        
        public static string LabelDetails {
            get {
                return ResourceManager.GetString("LabelDetails", resourceCulture);
            }
        }
        
        public static string LabelDevelopment {
            get {
                return ResourceManager.GetString("LabelDevelopment", resourceCulture);
            }
        }
        
        public static string LabelDevelopmentReleaseCandidate {
            get {
                return ResourceManager.GetString("LabelDevelopmentReleaseCandidate", resourceCulture);
            }
        }
        
        public static string LabelDevQA {
            get {
                return ResourceManager.GetString("LabelDevQA", resourceCulture);
            }
        }
        
        public static string LabelDHCP {
            get {
                return ResourceManager.GetString("LabelDHCP", resourceCulture);
            }
        }
        
        public static string LabelDHCPEnabled {
            get {
                return ResourceManager.GetString("LabelDHCPEnabled", resourceCulture);
            }
        }
        
        public static string LabelDisabled {
            get {
                return ResourceManager.GetString("LabelDisabled", resourceCulture);
            }
        }
        
        public static string LabelDisableLogging {
            get {
                return ResourceManager.GetString("LabelDisableLogging", resourceCulture);
            }
        }
        
        public static string LabelDisableLoggingQuestion {
            get {
                return ResourceManager.GetString("LabelDisableLoggingQuestion", resourceCulture);
            }
        }
        
        public static string LabelDNSMask {
            get {
                return ResourceManager.GetString("LabelDNSMask", resourceCulture);
            }
        }
        
        public static string LabelDnsMaskOptional {
            get {
                return ResourceManager.GetString("LabelDnsMaskOptional", resourceCulture);
            }
        }
        
        public static string LabelDonothaveCouponCode {
            get {
                return ResourceManager.GetString("LabelDonothaveCouponCode", resourceCulture);
            }
        }
        
        public static string LabelDownload {
            get {
                return ResourceManager.GetString("LabelDownload", resourceCulture);
            }
        }
        
        public static string LabelDownloadedBy {
            get {
                return ResourceManager.GetString("LabelDownloadedBy", resourceCulture);
            }
        }
        
        public static string LabelDoYouWantStopPauseLoggerMessage {
            get {
                return ResourceManager.GetString("LabelDoYouWantStopPauseLoggerMessage", resourceCulture);
            }
        }
        
        public static string LabelDuration {
            get {
                return ResourceManager.GetString("LabelDuration", resourceCulture);
            }
        }
        
        public static string LabelEnableAltitudeCompensation {
            get {
                return ResourceManager.GetString("LabelEnableAltitudeCompensation", resourceCulture);
            }
        }
        
        public static string LabelEnableAnalytics {
            get {
                return ResourceManager.GetString("LabelEnableAnalytics", resourceCulture);
            }
        }
        
        public static string LabelEnabled {
            get {
                return ResourceManager.GetString("LabelEnabled", resourceCulture);
            }
        }
        
        public static string LabelEnableLogging {
            get {
                return ResourceManager.GetString("LabelEnableLogging", resourceCulture);
            }
        }
        
        public static string LabelEnableLoggingQuestion {
            get {
                return ResourceManager.GetString("LabelEnableLoggingQuestion", resourceCulture);
            }
        }
        
        public static string LabelErrorFoundInLoggerConfiguration {
            get {
                return ResourceManager.GetString("LabelErrorFoundInLoggerConfiguration", resourceCulture);
            }
        }
        
        public static string LabelErrorLoggerDataCorrupt {
            get {
                return ResourceManager.GetString("LabelErrorLoggerDataCorrupt", resourceCulture);
            }
        }
        
        public static string LabelErrorTestingEthernetConnection {
            get {
                return ResourceManager.GetString("LabelErrorTestingEthernetConnection", resourceCulture);
            }
        }
        
        public static string LabelErrorTestingWifiConnection {
            get {
                return ResourceManager.GetString("LabelErrorTestingWifiConnection", resourceCulture);
            }
        }
        
        public static string LabelEthernet {
            get {
                return ResourceManager.GetString("LabelEthernet", resourceCulture);
            }
        }
        
        public static string LabelEthernetConfigurationError {
            get {
                return ResourceManager.GetString("LabelEthernetConfigurationError", resourceCulture);
            }
        }
        
        public static string LabelEthernetConnectionNotReachable {
            get {
                return ResourceManager.GetString("LabelEthernetConnectionNotReachable", resourceCulture);
            }
        }
        
        public static string LabelEthernetSetting {
            get {
                return ResourceManager.GetString("LabelEthernetSetting", resourceCulture);
            }
        }
        
        public static string LabelEthernetSettingSavedErrorTestingEthernetConnection {
            get {
                return ResourceManager.GetString("LabelEthernetSettingSavedErrorTestingEthernetConnection", resourceCulture);
            }
        }
        
        public static string LabelEventChecked {
            get {
                return ResourceManager.GetString("LabelEventChecked", resourceCulture);
            }
        }
        
        public static string LabelEventConfigured {
            get {
                return ResourceManager.GetString("LabelEventConfigured", resourceCulture);
            }
        }
        
        public static string LabelEventDownloaded {
            get {
                return ResourceManager.GetString("LabelEventDownloaded", resourceCulture);
            }
        }
        
        public static string LabelEventsData {
            get {
                return ResourceManager.GetString("LabelEventsData", resourceCulture);
            }
        }
        
        public static string LabelEventStarted {
            get {
                return ResourceManager.GetString("LabelEventStarted", resourceCulture);
            }
        }
        
        public static string LabelFavorite {
            get {
                return ResourceManager.GetString("LabelFavorite", resourceCulture);
            }
        }
        
        public static string LabelFax {
            get {
                return ResourceManager.GetString("LabelFax", resourceCulture);
            }
        }
        
        public static string LabelFaxNumber {
            get {
                return ResourceManager.GetString("LabelFaxNumber", resourceCulture);
            }
        }
        
        public static string LabelFaxNumberInfo {
            get {
                return ResourceManager.GetString("LabelFaxNumberInfo", resourceCulture);
            }
        }
        
        public static string Labelfeet {
            get {
                return ResourceManager.GetString("Labelfeet", resourceCulture);
            }
        }
        
        public static string LabelFilterDuplicateData {
            get {
                return ResourceManager.GetString("LabelFilterDuplicateData", resourceCulture);
            }
        }
        
        public static string LabelFirmwareUpdatePending {
            get {
                return ResourceManager.GetString("LabelFirmwareUpdatePending", resourceCulture);
            }
        }
        
        public static string LabelFixed {
            get {
                return ResourceManager.GetString("LabelFixed", resourceCulture);
            }
        }
        
        public static string LabelFormat {
            get {
                return ResourceManager.GetString("LabelFormat", resourceCulture);
            }
        }
        
        public static string LabelFreshWater {
            get {
                return ResourceManager.GetString("LabelFreshWater", resourceCulture);
            }
        }
        
        public static string LabelFreshWaterAdjustedForTemp {
            get {
                return ResourceManager.GetString("LabelFreshWaterAdjustedForTemp", resourceCulture);
            }
        }
        
        public static string LabelFWUpdateAvailable {
            get {
                return ResourceManager.GetString("LabelFWUpdateAvailable", resourceCulture);
            }
        }
        
        public static string LabelGatewayAddress {
            get {
                return ResourceManager.GetString("LabelGatewayAddress", resourceCulture);
            }
        }
        
        public static string LabelGatewayInfo {
            get {
                return ResourceManager.GetString("LabelGatewayInfo", resourceCulture);
            }
        }
        
        public static string LabelGateways {
            get {
                return ResourceManager.GetString("LabelGateways", resourceCulture);
            }
        }
        
        public static string LabelGraph {
            get {
                return ResourceManager.GetString("LabelGraph", resourceCulture);
            }
        }
        
        public static string LabelGroupName {
            get {
                return ResourceManager.GetString("LabelGroupName", resourceCulture);
            }
        }
        
        public static string LabelHideCharacters {
            get {
                return ResourceManager.GetString("LabelHideCharacters", resourceCulture);
            }
        }
        
        public static string LabelHigh {
            get {
                return ResourceManager.GetString("LabelHigh", resourceCulture);
            }
        }
        
        public static string LabelHOBO {
            get {
                return ResourceManager.GetString("LabelHOBO", resourceCulture);
            }
        }
        
        public static string LabelHOBOData {
            get {
                return ResourceManager.GetString("LabelHOBOData", resourceCulture);
            }
        }
        
        public static string LabelHostURL {
            get {
                return ResourceManager.GetString("LabelHostURL", resourceCulture);
            }
        }
        
        public static string LabelHour {
            get {
                return ResourceManager.GetString("LabelHour", resourceCulture);
            }
        }
        
        public static string LabelHours {
            get {
                return ResourceManager.GetString("LabelHours", resourceCulture);
            }
        }
        
        public static string LabelInactive {
            get {
                return ResourceManager.GetString("LabelInactive", resourceCulture);
            }
        }
        
        public static string LabelIPAddress {
            get {
                return ResourceManager.GetString("LabelIPAddress", resourceCulture);
            }
        }
        
        public static string LabelLinear {
            get {
                return ResourceManager.GetString("LabelLinear", resourceCulture);
            }
        }
        
        public static string LabelLoggerNotConfiguredForButtonRestart {
            get {
                return ResourceManager.GetString("LabelLoggerNotConfiguredForButtonRestart", resourceCulture);
            }
        }
        
        public static string LabelLoggers {
            get {
                return ResourceManager.GetString("LabelLoggers", resourceCulture);
            }
        }
        
        public static string LabelLoggerSetup {
            get {
                return ResourceManager.GetString("LabelLoggerSetup", resourceCulture);
            }
        }
        
        public static string LabelLoggersInRange {
            get {
                return ResourceManager.GetString("LabelLoggersInRange", resourceCulture);
            }
        }
        
        public static string LabelLogging {
            get {
                return ResourceManager.GetString("LabelLogging", resourceCulture);
            }
        }
        
        public static string LabelLoggingMode {
            get {
                return ResourceManager.GetString("LabelLoggingMode", resourceCulture);
            }
        }
        
        public static string LabelLow {
            get {
                return ResourceManager.GetString("LabelLow", resourceCulture);
            }
        }
        
        public static string LabelMACAddress {
            get {
                return ResourceManager.GetString("LabelMACAddress", resourceCulture);
            }
        }
        
        public static string LabelManual {
            get {
                return ResourceManager.GetString("LabelManual", resourceCulture);
            }
        }
        
        public static string LabelManualInput {
            get {
                return ResourceManager.GetString("LabelManualInput", resourceCulture);
            }
        }
        
        public static string LabelMaximum {
            get {
                return ResourceManager.GetString("LabelMaximum", resourceCulture);
            }
        }
        
        public static string LabelMemoryUnknown {
            get {
                return ResourceManager.GetString("LabelMemoryUnknown", resourceCulture);
            }
        }
        
        public static string LabelMemoryUsed {
            get {
                return ResourceManager.GetString("LabelMemoryUsed", resourceCulture);
            }
        }
        
        public static string LabelMemoryWrapping {
            get {
                return ResourceManager.GetString("LabelMemoryWrapping", resourceCulture);
            }
        }
        
        public static string Labelmeters {
            get {
                return ResourceManager.GetString("Labelmeters", resourceCulture);
            }
        }
        
        public static string LabelMigrateOldHoboFiles {
            get {
                return ResourceManager.GetString("LabelMigrateOldHoboFiles", resourceCulture);
            }
        }
        
        public static string LabelMiliSeconds {
            get {
                return ResourceManager.GetString("LabelMiliSeconds", resourceCulture);
            }
        }
        
        public static string LabelMinimum {
            get {
                return ResourceManager.GetString("LabelMinimum", resourceCulture);
            }
        }
        
        public static string LabelMinute {
            get {
                return ResourceManager.GetString("LabelMinute", resourceCulture);
            }
        }
        
        public static string LabelMinutes {
            get {
                return ResourceManager.GetString("LabelMinutes", resourceCulture);
            }
        }
        
        public static string LabelMxMode {
            get {
                return ResourceManager.GetString("LabelMxMode", resourceCulture);
            }
        }
        
        public static string LabelMyDevices {
            get {
                return ResourceManager.GetString("LabelMyDevices", resourceCulture);
            }
        }
        
        public static string LabelMyOrganisationDevices {
            get {
                return ResourceManager.GetString("LabelMyOrganisationDevices", resourceCulture);
            }
        }
        
        public static string LabelNetMask {
            get {
                return ResourceManager.GetString("LabelNetMask", resourceCulture);
            }
        }
        
        public static string LabelNetworkName {
            get {
                return ResourceManager.GetString("LabelNetworkName", resourceCulture);
            }
        }
        
        public static string LabelNetworkPassword {
            get {
                return ResourceManager.GetString("LabelNetworkPassword", resourceCulture);
            }
        }
        
        public static string LabelNetworkSettings {
            get {
                return ResourceManager.GetString("LabelNetworkSettings", resourceCulture);
            }
        }
        
        public static string LabelNever {
            get {
                return ResourceManager.GetString("LabelNever", resourceCulture);
            }
        }
        
        public static string LabelNGHLDev {
            get {
                return ResourceManager.GetString("LabelNGHLDev", resourceCulture);
            }
        }
        
        public static string LabelNGHLProduction {
            get {
                return ResourceManager.GetString("LabelNGHLProduction", resourceCulture);
            }
        }
        
        public static string LabelNGHLStaging {
            get {
                return ResourceManager.GetString("LabelNGHLStaging", resourceCulture);
            }
        }
        
        public static string LabelNoFileSelected {
            get {
                return ResourceManager.GetString("LabelNoFileSelected", resourceCulture);
            }
        }
        
        public static string LabelNone {
            get {
                return ResourceManager.GetString("LabelNone", resourceCulture);
            }
        }
        
        public static string LabelNoneSelected {
            get {
                return ResourceManager.GetString("LabelNoneSelected", resourceCulture);
            }
        }
        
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
    }
}
