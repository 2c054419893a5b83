namespace NordeTor.UI.Resources {
    public partial class AppResources_ko {
        
        public static string MessageErrorIncompatible2001File {
            get {
                return ResourceManager.GetString("MessageErrorIncompatible2001File", resourceCulture);
            }
        }
        
        public static string MessageErrorInvalidCouponCode {
            get {
                return ResourceManager.GetString("MessageErrorInvalidCouponCode", resourceCulture);
            }
        }
        
        public static string MessageErrorInvalidFieldCapacity {
            get {
                return ResourceManager.GetString("MessageErrorInvalidFieldCapacity", resourceCulture);
            }
        }
        
        public static string MessageErrorLogs {
            get {
                return ResourceManager.GetString("MessageErrorLogs", resourceCulture);
            }
        }
        
        public static string MessageErrorNavigatingNextPage {
            get {
                return ResourceManager.GetString("MessageErrorNavigatingNextPage", resourceCulture);
            }
        }
        
        public static string MessageErrorPerformingOperation {
            get {
                return ResourceManager.GetString("MessageErrorPerformingOperation", resourceCulture);
            }
        }
        
        public static string MessageErrorReferenceConductivity {
            get {
                return ResourceManager.GetString("MessageErrorReferenceConductivity", resourceCulture);
            }
        }
        
        public static string MessageErrorSwitchingOrganization {
            get {
                return ResourceManager.GetString("MessageErrorSwitchingOrganization", resourceCulture);
            }
        }
        
        public static string MessageErrorWhileGettingOrganizations {
            get {
                return ResourceManager.GetString("MessageErrorWhileGettingOrganizations", resourceCulture);
            }
        }
        
        public static string MessageEthernetConfigCancelled {
            get {
                return ResourceManager.GetString("MessageEthernetConfigCancelled", resourceCulture);
            }
        }
        
        public static string MessageEthernetTestConnectionCancelled {
            get {
                return ResourceManager.GetString("MessageEthernetTestConnectionCancelled", resourceCulture);
            }
        }
        
        public static string MessageExportedCSV {
            get {
                return ResourceManager.GetString("MessageExportedCSV", resourceCulture);
            }
        }
        
        public static string MessageExportedPDF {
            get {
                return ResourceManager.GetString("MessageExportedPDF", resourceCulture);
            }
        }
        
        public static string MessageExportedPNG {
            get {
                return ResourceManager.GetString("MessageExportedPNG", resourceCulture);
            }
        }
        
        public static string MessageExportedXLSX {
            get {
                return ResourceManager.GetString("MessageExportedXLSX", resourceCulture);
            }
        }
        
        public static string MessageExportingToCSV {
            get {
                return ResourceManager.GetString("MessageExportingToCSV", resourceCulture);
            }
        }
        
        public static string MessageExportingToPDF {
            get {
                return ResourceManager.GetString("MessageExportingToPDF", resourceCulture);
            }
        }
        
        public static string MessageExportingToPNG {
            get {
                return ResourceManager.GetString("MessageExportingToPNG", resourceCulture);
            }
        }
        
        public static string MessageExportingToXLSX {
            get {
                return ResourceManager.GetString("MessageExportingToXLSX", resourceCulture);
            }
        }
        
        public static string MessageExportSuccessful {
            get {
                return ResourceManager.GetString("MessageExportSuccessful", resourceCulture);
            }
        }
        
        public static string MessageFilePickerInfo {
            get {
                return ResourceManager.GetString("MessageFilePickerInfo", resourceCulture);
            }
        }
        
        public static string MessageFilteringRecords {
            get {
                return ResourceManager.GetString("MessageFilteringRecords", resourceCulture);
            }
        }
        
        public static string MessageFinalisingConfiguration {
            get {
                return ResourceManager.GetString("MessageFinalisingConfiguration", resourceCulture);
            }
        }
        
        public static string MessageFinalisingFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageFinalisingFirmwareUpdate", resourceCulture);
            }
        }
        
        public static string MessageFinishingReadout {
            get {
                return ResourceManager.GetString("MessageFinishingReadout", resourceCulture);
            }
        }
        
        public static string MessageFirmwareProcessInfo {
            get {
                return ResourceManager.GetString("MessageFirmwareProcessInfo", resourceCulture);
            }
        }
        
        public static string MessageFirmwareTransferSuccess {
            get {
                return ResourceManager.GetString("MessageFirmwareTransferSuccess", resourceCulture);
            }
        }
        
        public static string MessageFirmwareTransferSuccessMX1102Specific {
            get {
                return ResourceManager.GetString("MessageFirmwareTransferSuccessMX1102Specific", resourceCulture);
            }
        }
        
        public static string MessageFirmwareUpdateLowBatteryWarning {
            get {
                return ResourceManager.GetString("MessageFirmwareUpdateLowBatteryWarning", resourceCulture);
            }
        }
        
        public static string MessageFirmwareUpdateWarning {
            get {
                return ResourceManager.GetString("MessageFirmwareUpdateWarning", resourceCulture);
            }
        }
        
        public static string MessageFirmwareUptoDate {
            get {
                return ResourceManager.GetString("MessageFirmwareUptoDate", resourceCulture);
            }
        }
        
        public static string MessageFirmwwareUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("MessageFirmwwareUpdatedSuccessfully", resourceCulture);
            }
        }
        
        public static string MessageFixingLoggerState {
            get {
                return ResourceManager.GetString("MessageFixingLoggerState", resourceCulture);
            }
        }
        
        public static string MessageForceReadingOut {
            get {
                return ResourceManager.GetString("MessageForceReadingOut", resourceCulture);
            }
        }
        
        public static string MessageFormattingColumn {
            get {
                return ResourceManager.GetString("MessageFormattingColumn", resourceCulture);
            }
        }
        
        public static string MessageGatewayConfigurationCancelled {
            get {
                return ResourceManager.GetString("MessageGatewayConfigurationCancelled", resourceCulture);
            }
        }
        
        public static string MessageGatewayConfiguredSuccessfully {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredSuccessfully", resourceCulture);
            }
        }
        
        public static string MessageGatewayConfiguredViaWifiAndEthernetFailed {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredViaWifiAndEthernetFailed", resourceCulture);
            }
        }
        
        public static string MessageGatewayConfiguredWifiErrorObtainingIPAddress {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredWifiErrorObtainingIPAddress", resourceCulture);
            }
        }
        
        public static string MessageGatewayConfiguredWifiInvalidCreds {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredWifiInvalidCreds", resourceCulture);
            }
        }
        
        public static string MessageGatewayConfiguredWifiInvalidPassword {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredWifiInvalidPassword", resourceCulture);
            }
        }
        
        public static string MessageGeneratingRequest {
            get {
                return ResourceManager.GetString("MessageGeneratingRequest", resourceCulture);
            }
        }
        
        public static string MessageGetCurrentEthernetConfig {
            get {
                return ResourceManager.GetString("MessageGetCurrentEthernetConfig", resourceCulture);
            }
        }
        
        public static string MessageGetCurrentWifiConfig {
            get {
                return ResourceManager.GetString("MessageGetCurrentWifiConfig", resourceCulture);
            }
        }
        
        public static string MessageGettingLogsToShare {
            get {
                return ResourceManager.GetString("MessageGettingLogsToShare", resourceCulture);
            }
        }
        
        public static string MessageGettingUserOrganization {
            get {
                return ResourceManager.GetString("MessageGettingUserOrganization", resourceCulture);
            }
        }
        
        public static string MessageGrantBluetoothPermission {
            get {
                return ResourceManager.GetString("MessageGrantBluetoothPermission", resourceCulture);
            }
        }
        
        public static string MessageGrantLocationPermissions {
            get {
                return ResourceManager.GetString("MessageGrantLocationPermissions", resourceCulture);
            }
        }
        
        public static string MessageHeightOfWaterAboveSensor {
            get {
                return ResourceManager.GetString("MessageHeightOfWaterAboveSensor", resourceCulture);
            }
        }
        
        public static string MessageHoboAccountNoInternet {
            get {
                return ResourceManager.GetString("MessageHoboAccountNoInternet", resourceCulture);
            }
        }
        
        public static string MessageHoboAccountVerificationFailed {
            get {
                return ResourceManager.GetString("MessageHoboAccountVerificationFailed", resourceCulture);
            }
        }
        
        public static string MessageHoboConnectStoragePermission {
            get {
                return ResourceManager.GetString("MessageHoboConnectStoragePermission", resourceCulture);
            }
        }
        
        public static string MessageHOBOFileViewerGrantStoragePermissions {
            get {
                return ResourceManager.GetString("MessageHOBOFileViewerGrantStoragePermissions", resourceCulture);
            }
        }
        
        public static string MessageHOBOFileViewerRationaleStoragePermissions {
            get {
                return ResourceManager.GetString("MessageHOBOFileViewerRationaleStoragePermissions", resourceCulture);
            }
        }
        
        public static string MessageHoboFileViewerStoragePermission {
            get {
                return ResourceManager.GetString("MessageHoboFileViewerStoragePermission", resourceCulture);
            }
        }
        
        public static string MessageInitialisingExporter {
            get {
                return ResourceManager.GetString("MessageInitialisingExporter", resourceCulture);
            }
        }
        
        public static string MessageInitiatingFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageInitiatingFirmwareUpdate", resourceCulture);
            }
        }
        
        public static string MessageInvalidBaroValue {
            get {
                return ResourceManager.GetString("MessageInvalidBaroValue", resourceCulture);
            }
        }
        
        public static string MessageInvalidCharacter {
            get {
                return ResourceManager.GetString("MessageInvalidCharacter", resourceCulture);
            }
        }
        
        public static string MessageInvalidCredentialsAppStart {
            get {
                return ResourceManager.GetString("MessageInvalidCredentialsAppStart", resourceCulture);
            }
        }
        
        public static string MessageInvalidInterval {
            get {
                return ResourceManager.GetString("MessageInvalidInterval", resourceCulture);
            }
        }
        
        public static string MessageInvalidRangeForWaterDensity {
            get {
                return ResourceManager.GetString("MessageInvalidRangeForWaterDensity", resourceCulture);
            }
        }
        
        public static string MessageInvalidRangeForWaterLevel {
            get {
                return ResourceManager.GetString("MessageInvalidRangeForWaterLevel", resourceCulture);
            }
        }
        
        public static string MessageInvalidRangeForWaterLevelOrReferenceLevel {
            get {
                return ResourceManager.GetString("MessageInvalidRangeForWaterLevelOrReferenceLevel", resourceCulture);
            }
        }
        
        public static string MessageInvalidSalinityValue {
            get {
                return ResourceManager.GetString("MessageInvalidSalinityValue", resourceCulture);
            }
        }
        
        public static string MessageInvalidWaterDensityValue {
            get {
                return ResourceManager.GetString("MessageInvalidWaterDensityValue", resourceCulture);
            }
        }
        
        public static string MessageInvalidWaterLevelAndWaterDensityValues {
            get {
                return ResourceManager.GetString("MessageInvalidWaterLevelAndWaterDensityValues", resourceCulture);
            }
        }
        
        public static string MessageInvalidWaterLevelValue {
            get {
                return ResourceManager.GetString("MessageInvalidWaterLevelValue", resourceCulture);
            }
        }
        
        public static string MessageInvalidWifiCredentials {
            get {
                return ResourceManager.GetString("MessageInvalidWifiCredentials", resourceCulture);
            }
        }
        
        public static string MessageVELRAVIKCloudAccountNotConfigured {
            get {
                return ResourceManager.GetString("MessageVELRAVIKCloudAccountNotConfigured", resourceCulture);
            }
        }
        
        public static string MessageLoading {
            get {
                return ResourceManager.GetString("MessageLoading", resourceCulture);
            }
        }
        
        public static string MessageLoadingDashboard {
            get {
                return ResourceManager.GetString("MessageLoadingDashboard", resourceCulture);
            }
        }
        
        public static string MessageLoadingWidget {
            get {
                return ResourceManager.GetString("MessageLoadingWidget", resourceCulture);
            }
        }
        
        public static string MessageLoggePausedLoggingFromDevice {
            get {
                return ResourceManager.GetString("MessageLoggePausedLoggingFromDevice", resourceCulture);
            }
        }
        
        public static string MessageLoggerConfiguredAndConfigurationUploaded {
            get {
                return ResourceManager.GetString("MessageLoggerConfiguredAndConfigurationUploaded", resourceCulture);
            }
        }
        
        public static string MessageLoggerConfiguredSuccessfully {
            get {
                return ResourceManager.GetString("MessageLoggerConfiguredSuccessfully", resourceCulture);
            }
        }
        
        public static string MessageLoggerNotCalibrated {
            get {
                return ResourceManager.GetString("MessageLoggerNotCalibrated", resourceCulture);
            }
        }
        
        public static string MessageLoggerPausedLogging {
            get {
                return ResourceManager.GetString("MessageLoggerPausedLogging", resourceCulture);
            }
        }
        
        public static string MessageLoggerResumedLogging {
            get {
                return ResourceManager.GetString("MessageLoggerResumedLogging", resourceCulture);
            }
        }
        
        public static string MessageLoggerResumedLoggingFromDevice {
            get {
                return ResourceManager.GetString("MessageLoggerResumedLoggingFromDevice", resourceCulture);
            }
        }
        
        public static string MessageLoggerStartedLogging {
            get {
                return ResourceManager.GetString("MessageLoggerStartedLogging", resourceCulture);
            }
        }
        
        public static string MessageLoggerStoppedFromDevice {
            get {
                return ResourceManager.GetString("MessageLoggerStoppedFromDevice", resourceCulture);
            }
        }
        
        public static string MessageLoggerStoppedLogging {
            get {
                return ResourceManager.GetString("MessageLoggerStoppedLogging", resourceCulture);
            }
        }
        
        public static string MessageLoggeStartedLoggingFromDevice {
            get {
                return ResourceManager.GetString("MessageLoggeStartedLoggingFromDevice", resourceCulture);
            }
        }
        
        public static string MessageLoggingFailed {
            get {
                return ResourceManager.GetString("MessageLoggingFailed", resourceCulture);
            }
        }
        
        public static string MessageLoggingGrantStoragePermissions {
            get {
                return ResourceManager.GetString("MessageLoggingGrantStoragePermissions", resourceCulture);
            }
        }
        
        public static string MessageLoggingIntervalLimitExceed {
            get {
                return ResourceManager.GetString("MessageLoggingIntervalLimitExceed", resourceCulture);
            }
        }
        
        public static string MessageLoggingIntervalTitle {
            get {
                return ResourceManager.GetString("MessageLoggingIntervalTitle", resourceCulture);
            }
        }
        
        public static string MessageLoggingRationaleStoragePermissions {
            get {
                return ResourceManager.GetString("MessageLoggingRationaleStoragePermissions", resourceCulture);
            }
        }
        
        public static string MessageLoginVELRAVIKCloudServerDown {
            get {
                return ResourceManager.GetString("MessageLoginVELRAVIKCloudServerDown", resourceCulture);
            }
        }
        
        public static string MessageLogout {
            get {
                return ResourceManager.GetString("MessageLogout", resourceCulture);
            }
        }
        
        public static string MessageLowBatteryForNonReplaceableBatteryWarning {
            get {
                return ResourceManager.GetString("MessageLowBatteryForNonReplaceableBatteryWarning", resourceCulture);
            }
        }
        
        public static string MessageLowBatteryWarning {
            get {
                return ResourceManager.GetString("MessageLowBatteryWarning", resourceCulture);
            }
        }
        
        public static string MessageLowBatteryWarningWiper {
            get {
                return ResourceManager.GetString("MessageLowBatteryWarningWiper", resourceCulture);
            }
        }
        
        public static string MessageManufacturerHeaderLoaded {
            get {
                return ResourceManager.GetString("MessageManufacturerHeaderLoaded", resourceCulture);
            }
        }
        
        public static string MessageMaxChannelAllowedLimitExceed {
            get {
                return ResourceManager.GetString("MessageMaxChannelAllowedLimitExceed", resourceCulture);
            }
        }
        
        public static string MessageMaximumChannelsForWidget {
            get {
                return ResourceManager.GetString("MessageMaximumChannelsForWidget", resourceCulture);
            }
        }
        
        public static string MessageMaximumLoggingInterval {
            get {
                return ResourceManager.GetString("MessageMaximumLoggingInterval", resourceCulture);
            }
        }
        
        public static string MessageMaximumLoggingIntervalError {
            get {
                return ResourceManager.GetString("MessageMaximumLoggingIntervalError", resourceCulture);
            }
        }
        
        public static string MessageMaximumLoggingIntervals {
            get {
                return ResourceManager.GetString("MessageMaximumLoggingIntervals", resourceCulture);
            }
        }
        
        public static string MessageMaxNumberOfSamples {
            get {
                return ResourceManager.GetString("MessageMaxNumberOfSamples", resourceCulture);
            }
        }
        
        public static string MessageMeasuredReadings {
            get {
                return ResourceManager.GetString("MessageMeasuredReadings", resourceCulture);
            }
        }
        
        public static string MessageMergedParseFileDataRangeError {
            get {
                return ResourceManager.GetString("MessageMergedParseFileDataRangeError", resourceCulture);
            }
        }
        
        public static string MessageMultipleLoggingIntervalBurstLoggingEnabled {
            get {
                return ResourceManager.GetString("MessageMultipleLoggingIntervalBurstLoggingEnabled", resourceCulture);
            }
        }
        
        public static string MessageMultipleLoggingIntervalStatisticsEnabled {
            get {
                return ResourceManager.GetString("MessageMultipleLoggingIntervalStatisticsEnabled", resourceCulture);
            }
        }
        
        public static string MessageMultipleLoggingIntervalWrapAndStatisticsEnabled {
            get {
                return ResourceManager.GetString("MessageMultipleLoggingIntervalWrapAndStatisticsEnabled", resourceCulture);
            }
        }
        
        public static string MessageMultipleLoggingIntervalWrapEnabled {
            get {
                return ResourceManager.GetString("MessageMultipleLoggingIntervalWrapEnabled", resourceCulture);
            }
        }
        
        public static string MessageMXCTDStartCalibration {
            get {
                return ResourceManager.GetString("MessageMXCTDStartCalibration", resourceCulture);
            }
        }
        
        public static string MessageNetworkNotConnectedViaEthernetAndWiFi {
            get {
                return ResourceManager.GetString("MessageNetworkNotConnectedViaEthernetAndWiFi", resourceCulture);
            }
        }
        
        public static string MessageNetworkNotConnectedViaEthernetAndWiFiCredsInvalid {
            get {
                return ResourceManager.GetString("MessageNetworkNotConnectedViaEthernetAndWiFiCredsInvalid", resourceCulture);
            }
        }
        
        public static string MessageNetworkNotConnectedViaEthernetAndWiFiIPAddressNotAssigned {
            get {
                return ResourceManager.GetString("MessageNetworkNotConnectedViaEthernetAndWiFiIPAddressNotAssigned", resourceCulture);
            }
        }
        
        public static string MessageNetworkNotConnectedViaEthernetAndWiFiPassInvalid {
            get {
                return ResourceManager.GetString("MessageNetworkNotConnectedViaEthernetAndWiFiPassInvalid", resourceCulture);
            }
        }
        
        public static string MessageNewFirmwareAvailable {
            get {
                return ResourceManager.GetString("MessageNewFirmwareAvailable", resourceCulture);
            }
        }
        
        public static string MessageNewLoggerDetected {
            get {
                return ResourceManager.GetString("MessageNewLoggerDetected", resourceCulture);
            }
        }
        
        public static string MessageNoAccount {
            get {
                return ResourceManager.GetString("MessageNoAccount", resourceCulture);
            }
        }
        
        public static string MessageNoAcountTitle {
            get {
                return ResourceManager.GetString("MessageNoAcountTitle", resourceCulture);
            }
        }
        
        public static string MessageNoCalibration {
            get {
                return ResourceManager.GetString("MessageNoCalibration", resourceCulture);
            }
        }
        
        public static string MessageNoCouponCodeSupplied {
            get {
                return ResourceManager.GetString("MessageNoCouponCodeSupplied", resourceCulture);
            }
        }
        
        public static string MessageNoDataAvailable {
            get {
                return ResourceManager.GetString("MessageNoDataAvailable", resourceCulture);
            }
        }
        
        public static string MessageNoDeviceSelectedForConfiguration {
            get {
                return ResourceManager.GetString("MessageNoDeviceSelectedForConfiguration", resourceCulture);
            }
        }
        
        public static string MessageNoDevicesFound {
            get {
                return ResourceManager.GetString("MessageNoDevicesFound", resourceCulture);
            }
        }
        
        public static string MessageNoGatewaysFound {
            get {
                return ResourceManager.GetString("MessageNoGatewaysFound", resourceCulture);
            }
        }
        
        public static string MessageNoHOBOFilePresent {
            get {
                return ResourceManager.GetString("MessageNoHOBOFilePresent", resourceCulture);
            }
        }
        
        public static string MessageNoInternet {
            get {
                return ResourceManager.GetString("MessageNoInternet", resourceCulture);
            }
        }
        
        public static string MessageNoInternetTitle {
            get {
                return ResourceManager.GetString("MessageNoInternetTitle", resourceCulture);
            }
        }
        
        public static string MessageNoLogsPresent {
            get {
                return ResourceManager.GetString("MessageNoLogsPresent", resourceCulture);
            }
        }
        
        public static string MessageNoOptionSelected {
            get {
                return ResourceManager.GetString("MessageNoOptionSelected", resourceCulture);
            }
        }
        
        public static string MessageNoPasswordSupplied {
            get {
                return ResourceManager.GetString("MessageNoPasswordSupplied", resourceCulture);
            }
        }
        
        public static string MessageNoTemperatureChannel {
            get {
                return ResourceManager.GetString("MessageNoTemperatureChannel", resourceCulture);
            }
        }
        
        public static string MessageNoWifiOrCellularDataConnected {
            get {
                return ResourceManager.GetString("MessageNoWifiOrCellularDataConnected", resourceCulture);
            }
        }
        
        public static string MessageNumberOfSamples {
            get {
                return ResourceManager.GetString("MessageNumberOfSamples", resourceCulture);
            }
        }
        
        public static string MessageObtainingIPAddress {
            get {
                return ResourceManager.GetString("MessageObtainingIPAddress", resourceCulture);
            }
        }
        
        public static string MessageOldCalibration {
            get {
                return ResourceManager.GetString("MessageOldCalibration", resourceCulture);
            }
        }
        
        public static string MessageOldConductivityCalibration {
            get {
                return ResourceManager.GetString("MessageOldConductivityCalibration", resourceCulture);
            }
        }
        
        public static string MessageTelnoTroLogs {
            get {
                return ResourceManager.GetString("MessageTelnoTroLogs", resourceCulture);
            }
        }
        
        public static string MessageOperationNotAllowed {
            get {
                return ResourceManager.GetString("MessageOperationNotAllowed", resourceCulture);
            }
        }
        
        public static string MessageParsingHOBOFile {
            get {
                return ResourceManager.GetString("MessageParsingHOBOFile", resourceCulture);
            }
        }
        
        public static string MessagePasswordChanged {
            get {
                return ResourceManager.GetString("MessagePasswordChanged", resourceCulture);
            }
        }
        
        public static string MessagePasswordReset {
            get {
                return ResourceManager.GetString("MessagePasswordReset", resourceCulture);
            }
        }
        
        public static string MessagePasswordSet {
            get {
                return ResourceManager.GetString("MessagePasswordSet", resourceCulture);
            }
        }
        
        public static string MessagePermenentChangeInHOBOFile {
            get {
                return ResourceManager.GetString("MessagePermenentChangeInHOBOFile", resourceCulture);
            }
        }
        
        public static string MessagePleaseSelect {
            get {
                return ResourceManager.GetString("MessagePleaseSelect", resourceCulture);
            }
        }
        
        public static string MessagePreparingFor100PercentCalibration {
            get {
                return ResourceManager.GetString("MessagePreparingFor100PercentCalibration", resourceCulture);
            }
        }
        
        public static string MessagePreparingForCalibration {
            get {
                return ResourceManager.GetString("MessagePreparingForCalibration", resourceCulture);
            }
        }
        
        public static string MessagePreparingForConfiguration {
            get {
                return ResourceManager.GetString("MessagePreparingForConfiguration", resourceCulture);
            }
        }
        
        public static string MessagePreparingForDOConcentrationCalibration {
            get {
                return ResourceManager.GetString("MessagePreparingForDOConcentrationCalibration", resourceCulture);
            }
        }
        
        public static string MessagePreparingForReadout {
            get {
                return ResourceManager.GetString("MessagePreparingForReadout", resourceCulture);
            }
        }
        
        public static string MessagePreparingForShuttleStart {
            get {
                return ResourceManager.GetString("MessagePreparingForShuttleStart", resourceCulture);
            }
        }
        
        public static string MessageProcessing {
            get {
                return ResourceManager.GetString("MessageProcessing", resourceCulture);
            }
        }
        
        public static string MessageProcessingDataFile {
            get {
                return ResourceManager.GetString("MessageProcessingDataFile", resourceCulture);
            }
        }
        
        public static string MessageRationaleBluetoothPermissions {
            get {
                return ResourceManager.GetString("MessageRationaleBluetoothPermissions", resourceCulture);
            }
        }
        
        public static string MessageRationaleLocationPermissions {
            get {
                return ResourceManager.GetString("MessageRationaleLocationPermissions", resourceCulture);
            }
        }
        
        public static string MessageReadFileStatusBuildingChartDataForChannels {
            get {
                return ResourceManager.GetString("MessageReadFileStatusBuildingChartDataForChannels", resourceCulture);
            }
        }
        
        public static string MessageReadFileStatusBuildingChartDataForEvents {
            get {
                return ResourceManager.GetString("MessageReadFileStatusBuildingChartDataForEvents", resourceCulture);
            }
        }
        
        public static string MessageReadFileStatusFinalising {
            get {
                return ResourceManager.GetString("MessageReadFileStatusFinalising", resourceCulture);
            }
        }
        
        public static string MessageReadFileStatusInitializing {
            get {
                return ResourceManager.GetString("MessageReadFileStatusInitializing", resourceCulture);
            }
        }
        
        public static string MessageReadFileStatusParsingChannel {
            get {
                return ResourceManager.GetString("MessageReadFileStatusParsingChannel", resourceCulture);
            }
        }
        
        public static string MessageReadFileStatusParsingEvent {
            get {
                return ResourceManager.GetString("MessageReadFileStatusParsingEvent", resourceCulture);
            }
        }
        
        public static string MessageReadingInvalidStatus {
            get {
                return ResourceManager.GetString("MessageReadingInvalidStatus", resourceCulture);
            }
        }
        
        public static string MessageReadingOut {
            get {
                return ResourceManager.GetString("MessageReadingOut", resourceCulture);
            }
        }
        
        public static string MessageReadingOutBeforeFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageReadingOutBeforeFirmwareUpdate", resourceCulture);
            }
        }
        
        public static string MessageReadingPendingStatus {
            get {
                return ResourceManager.GetString("MessageReadingPendingStatus", resourceCulture);
            }
        }
        
        public static string MessageReadingSkippedStatus {
            get {
                return ResourceManager.GetString("MessageReadingSkippedStatus", resourceCulture);
            }
        }
        
        public static string MessageReadingStableStatus {
            get {
                return ResourceManager.GetString("MessageReadingStableStatus", resourceCulture);
            }
        }
        
        public static string MessageReadingStablizingStatus {
            get {
                return ResourceManager.GetString("MessageReadingStablizingStatus", resourceCulture);
            }
        }
        
        public static string MessageReadingUnstableStatus {
            get {
                return ResourceManager.GetString("MessageReadingUnstableStatus", resourceCulture);
            }
        }
        
        public static string MessageReadoutBeforeFWUpdate {
            get {
                return ResourceManager.GetString("MessageReadoutBeforeFWUpdate", resourceCulture);
            }
        }
        
        public static string MessageReadoutCancelled {
            get {
                return ResourceManager.GetString("MessageReadoutCancelled", resourceCulture);
            }
        }
        
        public static string MessageReadoutCompleted {
            get {
                return ResourceManager.GetString("MessageReadoutCompleted", resourceCulture);
            }
        }
        
        public static string MessageReadoutGrantStoragePermissions {
            get {
                return ResourceManager.GetString("MessageReadoutGrantStoragePermissions", resourceCulture);
            }
        }
        
        public static string MessageReadoutParseFailed {
            get {
                return ResourceManager.GetString("MessageReadoutParseFailed", resourceCulture);
            }
        }
        
        public static string MessageReadoutQueueGrantStoragePermissions {
            get {
                return ResourceManager.GetString("MessageReadoutQueueGrantStoragePermissions", resourceCulture);
            }
        }
        
        public static string MessageReadoutQueueRationaleStoragePermissions {
            get {
                return ResourceManager.GetString("MessageReadoutQueueRationaleStoragePermissions", resourceCulture);
            }
        }
        
        public static string MessageReadoutRationaleStoragePermissions {
            get {
                return ResourceManager.GetString("MessageReadoutRationaleStoragePermissions", resourceCulture);
            }
        }
        
        public static string MessageReadoutServiceError {
            get {
                return ResourceManager.GetString("MessageReadoutServiceError", resourceCulture);
            }
        }
        
        public static string MessageReadoutUploadBackground {
            get {
                return ResourceManager.GetString("MessageReadoutUploadBackground", resourceCulture);
            }
        }
        
        public static string MessageReadoutUploadDeleteConfirmation {
            get {
                return ResourceManager.GetString("MessageReadoutUploadDeleteConfirmation", resourceCulture);
            }
        }
        
        public static string MessageReadoutUploadNoInternet {
            get {
                return ResourceManager.GetString("MessageReadoutUploadNoInternet", resourceCulture);
            }
        }
        
        public static string MessageReadoutUploadNoVELRAVIKCloudAccount {
            get {
                return ResourceManager.GetString("MessageReadoutUploadNoVELRAVIKCloudAccount", resourceCulture);
            }
        }
        
        public static string MessageReadoutUploadSuccessfull {
            get {
                return ResourceManager.GetString("MessageReadoutUploadSuccessfull", resourceCulture);
            }
        }
        
        public static string MessageReadoutUploadToManyItemsUpload {
            get {
                return ResourceManager.GetString("MessageReadoutUploadToManyItemsUpload", resourceCulture);
            }
        }
        
        public static string MessageRecoveryIsRequired {
            get {
                return ResourceManager.GetString("MessageRecoveryIsRequired", resourceCulture);
            }
        }
        
        public static string MessageReferenceConductivity {
            get {
                return ResourceManager.GetString("MessageReferenceConductivity", resourceCulture);
            }
        }
        
        public static string MessageReferenceReadings {
            get {
                return ResourceManager.GetString("MessageReferenceReadings", resourceCulture);
            }
        }
        
        public static string MessageRefreshingToken {
            get {
                return ResourceManager.GetString("MessageRefreshingToken", resourceCulture);
            }
        }
        
        public static string MessageRefWaterLevelSaveSuccess {
            get {
                return ResourceManager.GetString("MessageRefWaterLevelSaveSuccess", resourceCulture);
            }
        }
        
        public static string MessageRemoveConfiguration {
            get {
                return ResourceManager.GetString("MessageRemoveConfiguration", resourceCulture);
            }
        }
        
        public static string MessageRemoveConfigurationGroup {
            get {
                return ResourceManager.GetString("MessageRemoveConfigurationGroup", resourceCulture);
            }
        }
        
        public static string MessageRequestLocationPermissionForCurrentWifiNetWork {
            get {
                return ResourceManager.GetString("MessageRequestLocationPermissionForCurrentWifiNetWork", resourceCulture);
            }
        }
        
        public static string MessageResetBurstLoggingConfig {
            get {
                return ResourceManager.GetString("MessageResetBurstLoggingConfig", resourceCulture);
            }
        }
        
        public static string MessageResetCalibrationSuccess {
            get {
                return ResourceManager.GetString("MessageResetCalibrationSuccess", resourceCulture);
            }
        }
        
        public static string MessageResettingAttachedDevice {
            get {
                return ResourceManager.GetString("MessageResettingAttachedDevice", resourceCulture);
            }
        }
        
        public static string MessageResettingLogger {
            get {
                return ResourceManager.GetString("MessageResettingLogger", resourceCulture);
            }
        }
        
        public static string MessageResettingPassword {
            get {
                return ResourceManager.GetString("MessageResettingPassword", resourceCulture);
            }
        }
    }
}
