namespace NordeTor.UI.Resources {
    using System;
    
    
    public partial class AppResources_es {
        
        /// <summary>
        ///   This plan couldn&apos;t be applied. This plan has already been applied on a different kind of device or the plan has been activated in India.
        /// </summary>
        public static string MessageErrorDataPlanDeviceRegisteredWithAnotherOrg {
            get {
                return ResourceManager.GetString("MessageErrorDataPlanDeviceRegisteredWithAnotherOrg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error Occurred during NGHL Login
        /// </summary>
        public static string MessageErrorDuringNghlLogin {
            get {
                return ResourceManager.GetString("MessageErrorDuringNghlLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   This file is incompatible. HOBOware P51 (1.7.2) or lower shuttled data cannot use the apps. Plug the logger into a Shuttle to convert this P51 (1.7.2) or lower data to a supported format and try again.
        /// </summary>
        public static string MessageErrorIncompatible2001File {
            get {
                return ResourceManager.GetString("MessageErrorIncompatible2001File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Invalid promotional code
        /// </summary>
        public static string MessageErrorInvalidCouponCode {
            get {
                return ResourceManager.GetString("MessageErrorInvalidCouponCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The New Mote you are trying to configure has Invalid field capacity, Change it and Try again.
        /// </summary>
        public static string MessageErrorInvalidFieldCapacity {
            get {
                return ResourceManager.GetString("MessageErrorInvalidFieldCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   An error occurred while fetching data for sharing.
        /// </summary>
        public static string MessageErrorLogs {
            get {
                return ResourceManager.GetString("MessageErrorLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error Navigating to Next Page
        /// </summary>
        public static string MessageErrorNavigatingNextPage {
            get {
                return ResourceManager.GetString("MessageErrorNavigatingNextPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Operation failed.
        /// </summary>
        public static string MessageErrorPerformingOperation {
            get {
                return ResourceManager.GetString("MessageErrorPerformingOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error while setting Reference Conductivity
        /// </summary>
        public static string MessageErrorReferenceConductivity {
            get {
                return ResourceManager.GetString("MessageErrorReferenceConductivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error Occurred while Switching Organization
        /// </summary>
        public static string MessageErrorSwitchingOrganization {
            get {
                return ResourceManager.GetString("MessageErrorSwitchingOrganization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error occurred while trying to fetch organization
        /// </summary>
        public static string MessageErrorWhileGettingOrganizations {
            get {
                return ResourceManager.GetString("MessageErrorWhileGettingOrganizations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Action cancelled
        /// </summary>
        public static string MessageEthernetConfigCancelled {
            get {
                return ResourceManager.GetString("MessageEthernetConfigCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Action canceled
        /// </summary>
        public static string MessageEthernetTestConnectionCancelled {
            get {
                return ResourceManager.GetString("MessageEthernetTestConnectionCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Successfully exported to the file.
        /// </summary>
        public static string MessageExportedCSV {
            get {
                return ResourceManager.GetString("MessageExportedCSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Successfully exported to the file.
        /// </summary>
        public static string MessageExportedPDF {
            get {
                return ResourceManager.GetString("MessageExportedPDF", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Successfully exported to the file.
        /// </summary>
        public static string MessageExportedPNG {
            get {
                return ResourceManager.GetString("MessageExportedPNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Successfully exported to the file.
        /// </summary>
        public static string MessageExportedXLSX {
            get {
                return ResourceManager.GetString("MessageExportedXLSX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Exporting to CSV...
        /// </summary>
        public static string MessageExportingToCSV {
            get {
                return ResourceManager.GetString("MessageExportingToCSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Exporting to PDF...
        /// </summary>
        public static string MessageExportingToPDF {
            get {
                return ResourceManager.GetString("MessageExportingToPDF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Exporting to PNG...
        /// </summary>
        public static string MessageExportingToPNG {
            get {
                return ResourceManager.GetString("MessageExportingToPNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Exporting to XLSX...
        /// </summary>
        public static string MessageExportingToXLSX {
            get {
                return ResourceManager.GetString("MessageExportingToXLSX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Export successful.
        /// </summary>
        public static string MessageExportSuccessful {
            get {
                return ResourceManager.GetString("MessageExportSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   To share the logs, please select an Options file
        /// </summary>
        public static string MessageFilePickerInfo {
            get {
                return ResourceManager.GetString("MessageFilePickerInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Filtering records...
        /// </summary>
        public static string MessageFilteringRecords {
            get {
                return ResourceManager.GetString("MessageFilteringRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Finalising configuration...
        /// </summary>
        public static string MessageFinalisingConfiguration {
            get {
                return ResourceManager.GetString("MessageFinalisingConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Finalizing firmware validation...
        /// </summary>
        public static string MessageFinalisingFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageFinalisingFirmwareUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Finishing readout...
        /// </summary>
        public static string MessageFinishingReadout {
            get {
                return ResourceManager.GetString("MessageFinishingReadout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The service will exit once the update is complete
        /// </summary>
        public static string MessageFirmwareProcessInfo {
            get {
                return ResourceManager.GetString("MessageFirmwareProcessInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Success
        /// </summary>
        public static string MessageFirmwareTransferSuccess {
            get {
                return ResourceManager.GetString("MessageFirmwareTransferSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Success, To test if you have a successful transfer, Launch the MX1102 sensor setup wizard. In the Sensors Configurator step, Click Scan for Sensors.  Verify that the MX1102 appears in the list and the Status column is marked Success.
        /// </summary>
        public static string MessageFirmwareTransferSuccessMX1102Specific {
            get {
                return ResourceManager.GetString("MessageFirmwareTransferSuccessMX1102Specific", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Low Battery for non replaceable battery! Kindly charge the battery.
        /// </summary>
        public static string MessageFirmwareUpdateLowBatteryWarning {
            get {
                return ResourceManager.GetString("MessageFirmwareUpdateLowBatteryWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please do not disconnect the logger from the mobile device.
        /// </summary>
        public static string MessageFirmwareUpdateWarning {
            get {
                return ResourceManager.GetString("MessageFirmwareUpdateWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Your device is using the latest firmware available.
        /// </summary>
        public static string MessageFirmwareUptoDate {
            get {
                return ResourceManager.GetString("MessageFirmwareUptoDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logger firmware has been updated successfully
        /// </summary>
        public static string MessageFirmwwareUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("MessageFirmwwareUpdatedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Attempting to fix logger state...
        /// </summary>
        public static string MessageFixingLoggerState {
            get {
                return ResourceManager.GetString("MessageFixingLoggerState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Force reading out...
        /// </summary>
        public static string MessageForceReadingOut {
            get {
                return ResourceManager.GetString("MessageForceReadingOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Formatting column...
        /// </summary>
        public static string MessageFormattingColumn {
            get {
                return ResourceManager.GetString("MessageFormattingColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gateway configuration cancelled.
        /// </summary>
        public static string MessageGatewayConfigurationCancelled {
            get {
                return ResourceManager.GetString("MessageGatewayConfigurationCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Successfully configured the gateway.
        /// </summary>
        public static string MessageGatewayConfiguredSuccessfully {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gateway configured via both WiFi and Ethernet configurations failed. Please try again.
        /// </summary>
        public static string MessageGatewayConfiguredViaWifiAndEthernetFailed {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredViaWifiAndEthernetFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gateway configured via WiFi failed. Unable to obtain IP address. Tap to retry.
        /// </summary>
        public static string MessageGatewayConfiguredWifiErrorObtainingIPAddress {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredWifiErrorObtainingIPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error connecting to the wifi. Invalid credentials.
        /// </summary>
        public static string MessageGatewayConfiguredWifiInvalidCreds {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredWifiInvalidCreds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error connecting to the wifi. Invalid password.
        /// </summary>
        public static string MessageGatewayConfiguredWifiInvalidPassword {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredWifiInvalidPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Generating request...
        /// </summary>
        public static string MessageGeneratingRequest {
            get {
                return ResourceManager.GetString("MessageGeneratingRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Fetching ethernet confs...
        /// </summary>
        public static string MessageGetCurrentEthernetConfig {
            get {
                return ResourceManager.GetString("MessageGetCurrentEthernetConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Fetching wifi confs..
        /// </summary>
        public static string MessageGetCurrentWifiConfig {
            get {
                return ResourceManager.GetString("MessageGetCurrentWifiConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Getting and zipping the last 3 days worth of log files
        /// </summary>
        public static string MessageGettingLogsToShare {
            get {
                return ResourceManager.GetString("MessageGettingLogsToShare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Fetching user organizations...
        /// </summary>
        public static string MessageGettingUserOrganization {
            get {
                return ResourceManager.GetString("MessageGettingUserOrganization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please grant Bluetooth connect and scan to be able to continue
        /// </summary>
        public static string MessageGrantBluetoothPermission {
            get {
                return ResourceManager.GetString("MessageGrantBluetoothPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please grant location permissions to be able to continue
        /// </summary>
        public static string MessageGrantLocationPermissions {
            get {
                return ResourceManager.GetString("MessageGrantLocationPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Height of water above sensor
        /// </summary>
        public static string MessageHeightOfWaterAboveSensor {
            get {
                return ResourceManager.GetString("MessageHeightOfWaterAboveSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No internet connection, please connect to an internet connection for the HOBOlink login.
        /// </summary>
        public static string MessageHoboAccountNoInternet {
            get {
                return ResourceManager.GetString("MessageHoboAccountNoInternet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Something went wrong with the HOBOlink login. Please try again later.
        /// </summary>
        public static string MessageHoboAccountVerificationFailed {
            get {
                return ResourceManager.GetString("MessageHoboAccountVerificationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please grant Storage, Camera and Notifications permissions to be able to connect to HOBOlink.
        /// </summary>
        public static string MessageHoboConnectStoragePermission {
            get {
                return ResourceManager.GetString("MessageHoboConnectStoragePermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please grant storage permissions to its settings to be able to load the HOBOFile
        /// </summary>
        public static string MessageHOBOFileViewerGrantStoragePermissions {
            get {
                return ResourceManager.GetString("MessageHOBOFileViewerGrantStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   App needs access to storage to load HOBOFile
        /// </summary>
        public static string MessageHOBOFileViewerRationaleStoragePermissions {
            get {
                return ResourceManager.GetString("MessageHOBOFileViewerRationaleStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please grant storage access to be able to load HOBO File
        /// </summary>
        public static string MessageHoboFileViewerStoragePermission {
            get {
                return ResourceManager.GetString("MessageHoboFileViewerStoragePermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Initialising exporter...
        /// </summary>
        public static string MessageInitialisingExporter {
            get {
                return ResourceManager.GetString("MessageInitialisingExporter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Initiating firmware validation and transfer...
        /// </summary>
        public static string MessageInitiatingFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageInitiatingFirmwareUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Invalid Baro Value
        /// </summary>
        public static string MessageInvalidBaroValue {
            get {
                return ResourceManager.GetString("MessageInvalidBaroValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   HOBOfile comment is to long!
        /// </summary>
        public static string MessageInvalidCharacter {
            get {
                return ResourceManager.GetString("MessageInvalidCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   App Settings file is not set with HOBOlink credentials. You will not be able to connect to
        ///		  HOBOlink without it.
        /// </summary>
        public static string MessageInvalidCredentialsAppStart {
            get {
                return ResourceManager.GetString("MessageInvalidCredentialsAppStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Interval is too long!
        /// </summary>
        public static string MessageInvalidInterval {
            get {
                return ResourceManager.GetString("MessageInvalidInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Invalid range for water density value, Density value should be between 900 to 1000
        /// </summary>
        public static string MessageInvalidRangeForWaterDensity {
            get {
                return ResourceManager.GetString("MessageInvalidRangeForWaterDensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Invalid range for water level value, Water level should be between 0 to 60
        /// </summary>
        public static string MessageInvalidRangeForWaterLevel {
            get {
                return ResourceManager.GetString("MessageInvalidRangeForWaterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Invalid range for water level or reference level
        /// </summary>
        public static string MessageInvalidRangeForWaterLevelOrReferenceLevel {
            get {
                return ResourceManager.GetString("MessageInvalidRangeForWaterLevelOrReferenceLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Invalid Salinity Value
        /// </summary>
        public static string MessageInvalidSalinityValue {
            get {
                return ResourceManager.GetString("MessageInvalidSalinityValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Invalid Water Density Value
        /// </summary>
        public static string MessageInvalidWaterDensityValue {
            get {
                return ResourceManager.GetString("MessageInvalidWaterDensityValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Invalid Water level and water density values
        /// </summary>
        public static string MessageInvalidWaterLevelAndWaterDensityValues {
            get {
                return ResourceManager.GetString("MessageInvalidWaterLevelAndWaterDensityValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Invalid Water Level Value
        /// </summary>
        public static string MessageInvalidWaterLevelValue {
            get {
                return ResourceManager.GetString("MessageInvalidWaterLevelValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please enter both password and WiFi network name or select none for open network.
        /// </summary>
        public static string MessageInvalidWifiCredentials {
            get {
                return ResourceManager.GetString("MessageInvalidWifiCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Selected VELRAVIK cloud account is not configured for OTA updates. Please contact VELRAVIK support to configure your account for OTA updates.
        /// </summary>
        public static string MessageVELRAVIKCloudAccountNotConfigured {
            get {
                return ResourceManager.GetString("MessageVELRAVIKCloudAccountNotConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please wait while the report is loading
        /// </summary>
        public static string MessageLoading {
            get {
                return ResourceManager.GetString("MessageLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please wait while your Dashboard is loading
        /// </summary>
        public static string MessageLoadingDashboard {
            get {
                return ResourceManager.GetString("MessageLoadingDashboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please wait while widget is loading
        /// </summary>
        public static string MessageLoadingWidget {
            get {
                return ResourceManager.GetString("MessageLoadingWidget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logger has paused from physical device.
        /// </summary>
        public static string MessageLoggePausedLoggingFromDevice {
            get {
                return ResourceManager.GetString("MessageLoggePausedLoggingFromDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Configured the logger and 3-part configuration file uploaded successfully. Check the configuration file name, If you need to upload the 3-part configuration file again.
        ///	</summary>
        public static string MessageLoggerConfiguredAndConfigurationUploaded {
            get {
                return ResourceManager.GetString("MessageLoggerConfiguredAndConfigurationUploaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Configured the logger Successfully
        /// </summary>
        public static string MessageLoggerConfiguredSuccessfully {
            get {
                return ResourceManager.GetString("MessageLoggerConfiguredSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   This logger has not been calibrating
        /// </summary>
        public static string MessageLoggerNotCalibrated {
            get {
                return ResourceManager.GetString("MessageLoggerNotCalibrated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logger has paused.
        /// </summary>
        public static string MessageLoggerPausedLogging {
            get {
                return ResourceManager.GetString("MessageLoggerPausedLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logger has resumed.
        /// </summary>
        public static string MessageLoggerResumedLogging {
            get {
                return ResourceManager.GetString("MessageLoggerResumedLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logger has resumed from physical device.
        /// </summary>
        public static string MessageLoggerResumedLoggingFromDevice {
            get {
                return ResourceManager.GetString("MessageLoggerResumedLoggingFromDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logger has started..
        /// </summary>
        public static string MessageLoggerStartedLogging {
            get {
                return ResourceManager.GetString("MessageLoggerStartedLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logger has stopped from physical device.
        /// </summary>
        public static string MessageLoggerStoppedFromDevice {
            get {
                return ResourceManager.GetString("MessageLoggerStoppedFromDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logger has stopped.
        /// </summary>
        public static string MessageLoggerStoppedLogging {
            get {
                return ResourceManager.GetString("MessageLoggerStoppedLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logger has started from physical device
        /// </summary>
        public static string MessageLoggeStartedLoggingFromDevice {
            get {
                return ResourceManager.GetString("MessageLoggeStartedLoggingFromDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logging Failed
        /// </summary>
        public static string MessageLoggingFailed {
            get {
                return ResourceManager.GetString("MessageLoggingFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please grant storage permissions to its settings to be able to start logging
        /// </summary>
        public static string MessageLoggingGrantStoragePermissions {
            get {
                return ResourceManager.GetString("MessageLoggingGrantStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The total sampling for one interval cannot exceed {0}.
        /// </summary>
        public static string MessageLoggingIntervalLimitExceed {
            get {
                return ResourceManager.GetString("MessageLoggingIntervalLimitExceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Multiple Logging Interval
        /// </summary>
        public static string MessageLoggingIntervalTitle {
            get {
                return ResourceManager.GetString("MessageLoggingIntervalTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   App needs storage access to start logging
        /// </summary>
        public static string MessageLoggingRationaleStoragePermissions {
            get {
                return ResourceManager.GetString("MessageLoggingRationaleStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Unable to reach VELRAVIK Cloud server at this time, please check your internet connection and try again later.
        /// </summary>
        public static string MessageLoginVELRAVIKCloudServerDown {
            get {
                return ResourceManager.GetString("MessageLoginVELRAVIKCloudServerDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logged out successfully
        /// </summary>
        public static string MessageLogout {
            get {
                return ResourceManager.GetString("MessageLogout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Low Battery for non replaceable battery! Logger will stop logging with less than 5% battery. Before logging again please ensure the 5% battery.
        /// </summary>
        public static string MessageLowBatteryForNonReplaceableBatteryWarning {
            get {
                return ResourceManager.GetString("MessageLowBatteryForNonReplaceableBatteryWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Low battery! Logger will stop logging with less than 5% battery.
        /// </summary>
        public static string MessageLowBatteryWarning {
            get {
                return ResourceManager.GetString("MessageLowBatteryWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Low battery! Logger will stop logging sample with less than 5% battery. First wait for data logging to complete or use pendant button to terminate data logging.
        /// </summary>
        public static string MessageLowBatteryWarningWiper {
            get {
                return ResourceManager.GetString("MessageLowBatteryWarningWiper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Manufacturer header loaded
        /// </summary>
        public static string MessageManufacturerHeaderLoaded {
            get {
                return ResourceManager.GetString("MessageManufacturerHeaderLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Only {0} logging channels are allowed.
        /// </summary>
        public static string MessageMaxChannelAllowedLimitExceed {
            get {
                return ResourceManager.GetString("MessageMaxChannelAllowedLimitExceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   You are able to add up to 4 Channels per Widget.
        /// </summary>
        public static string MessageMaximumChannelsForWidget {
            get {
                return ResourceManager.GetString("MessageMaximumChannelsForWidget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The maximum logger interval is limited depending on the number of sensors and channels added.
        /// </summary>
        public static string MessageMaximumLoggingInterval {
            get {
                return ResourceManager.GetString("MessageMaximumLoggingInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Maximum Logging Interval
        /// </summary>
        public static string MessageMaximumLoggingIntervalError {
            get {
                return ResourceManager.GetString("MessageMaximumLoggingIntervalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The maximum logger interval can have is limited when multiple interval logging is configured. Multiple interval logging has a maximum sporadic/burst time limit, and can have a maximum number of logging intervals depending on the channel configuration and number of channels added.
        /// </summary>
        public static string MessageMaximumLoggingIntervals {
            get {
                return ResourceManager.GetString("MessageMaximumLoggingIntervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Multiple Logging Interval hold up to 70,400 readings.
        /// </summary>
        public static string MessageMaxNumberOfSamples {
            get {
                return ResourceManager.GetString("MessageMaxNumberOfSamples", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Measured Readings
        /// </summary>
        public static string MessageMeasuredReadings {
            get {
                return ResourceManager.GetString("MessageMeasuredReadings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed to parse the HOBO file as the sample index range I found is not valid
        /// </summary>
        public static string MessageMergedParseFileDataRangeError {
            get {
                return ResourceManager.GetString("MessageMergedParseFileDataRangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Multiple logging interval with burst logging option enabled is not supported on this logger.
        /// </summary>
        public static string MessageMultipleLoggingIntervalBurstLoggingEnabled {
            get {
                return ResourceManager.GetString("MessageMultipleLoggingIntervalBurstLoggingEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Multiple logging interval with statistics option enabled is not supported on this logger.
        /// </summary>
        public static string MessageMultipleLoggingIntervalStatisticsEnabled {
            get {
                return ResourceManager.GetString("MessageMultipleLoggingIntervalStatisticsEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Multiple logging interval with wrap and statistics option enabled is not supported on this logger.
        /// </summary>
        public static string MessageMultipleLoggingIntervalWrapAndStatisticsEnabled {
            get {
                return ResourceManager.GetString("MessageMultipleLoggingIntervalWrapAndStatisticsEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Multiple logging interval with wrap option enabled is not supported on this logger.
        /// </summary>
        public static string MessageMultipleLoggingIntervalWrapEnabled {
            get {
                return ResourceManager.GetString("MessageMultipleLoggingIntervalWrapEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ensure MX CTD is on and running in Calibration mode (Start → Stop/Up/Down → Mat CAL).
        /// </summary>
        public static string MessageMXCTDStartCalibration {
            get {
                return ResourceManager.GetString("MessageMXCTDStartCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed to get network connection via both ethernet and wifi configurations. Please try again later.
        /// </summary>
        public static string MessageNetworkNotConnectedViaEthernetAndWiFi {
            get {
                return ResourceManager.GetString("MessageNetworkNotConnectedViaEthernetAndWiFi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed to get network connection via both ethernet and wifi configurations. Invalid wifi creds and Failed to assign IP Address to the ethernet dongle.
        /// </summary>
        public static string MessageNetworkNotConnectedViaEthernetAndWiFiCredsInvalid {
            get {
                return ResourceManager.GetString("MessageNetworkNotConnectedViaEthernetAndWiFiCredsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed to get network connection via both ethernet and wifi configurations. Failed to obtain IP Address for both ethernet and wifi.
        /// </summary>
        public static string MessageNetworkNotConnectedViaEthernetAndWiFiIPAddressNotAssigned {
            get {
                return ResourceManager.GetString("MessageNetworkNotConnectedViaEthernetAndWiFiIPAddressNotAssigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed to get network connection via both ethernet and wifi configurations. Invalid wifi password and Failed to assign IP Address to the ethernet dongle.
        /// </summary>
        public static string MessageNetworkNotConnectedViaEthernetAndWiFiPassInvalid {
            get {
                return ResourceManager.GetString("MessageNetworkNotConnectedViaEthernetAndWiFiPassInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   New Firmware {0} available.
        /// </summary>
        public static string MessageNewFirmwareAvailable {
            get {
                return ResourceManager.GetString("MessageNewFirmwareAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Newly detected logger Serial Number {0} is different from the original logger's Serial Number {1}.
        /// </summary>
        public static string MessageNewLoggerDetected {
            get {
                return ResourceManager.GetString("MessageNewLoggerDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please add logger manually, Logger is configured without HOBOlink account.
        /// </summary>
        public static string MessageNoAccount {
            get {
                return ResourceManager.GetString("MessageNoAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No Account
        /// </summary>
        public static string MessageNoAcountTitle {
            get {
                return ResourceManager.GetString("MessageNoAcountTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   This logger has not been calibrated!
        /// </summary>
        public static string MessageNoCalibration {
            get {
                return ResourceManager.GetString("MessageNoCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   You haven&apos;t entered a promotional code. To get started, enter a valid promotional code.
        /// </summary>
        public static string MessageNoCouponCodeSupplied {
            get {
                return ResourceManager.GetString("MessageNoCouponCodeSupplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No data available.
        /// </summary>
        public static string MessageNoDataAvailable {
            get {
                return ResourceManager.GetString("MessageNoDataAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No devices are selected for configuration!
        /// </summary>
        public static string MessageNoDeviceSelectedForConfiguration {
            get {
                return ResourceManager.GetString("MessageNoDeviceSelectedForConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No devices found in your HOBOlink account, please add a logger.
        /// </summary>
        public static string MessageNoDevicesFound {
            get {
                return ResourceManager.GetString("MessageNoDevicesFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No X Gateways found!
        /// </summary>
        public static string MessageNoGatewaysFound {
            get {
                return ResourceManager.GetString("MessageNoGatewaysFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No HOBO Files present try UnitMenu for loading them to shuttle
        /// </summary>
        public static string MessageNoHOBOFilePresent {
            get {
                return ResourceManager.GetString("MessageNoHOBOFilePresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No internet connection.
        /// </summary>
        public static string MessageNoInternet {
            get {
                return ResourceManager.GetString("MessageNoInternet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No Internet
        /// </summary>
        public static string MessageNoInternetTitle {
            get {
                return ResourceManager.GetString("MessageNoInternetTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No logs present in the sharing folder under Documents.
        ///	</summary>
        public static string MessageNoLogsPresent {
            get {
                return ResourceManager.GetString("MessageNoLogsPresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No option selected. Please select an option.
        /// </summary>
        public static string MessageNoOptionSelected {
            get {
                return ResourceManager.GetString("MessageNoOptionSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No password supplied.
        /// </summary>
        public static string MessageNoPasswordSupplied {
            get {
                return ResourceManager.GetString("MessageNoPasswordSupplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Temperature Channel is not added!
        /// </summary>
        public static string MessageNoTemperatureChannel {
            get {
                return ResourceManager.GetString("MessageNoTemperatureChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Unable to get any internet connection, please connect to wifi or turn on cellular data on.
        /// </summary>
        public static string MessageNoWifiOrCellularDataConnected {
            get {
                return ResourceManager.GetString("MessageNoWifiOrCellularDataConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sample Count =
        /// </summary>
        public static string MessageNumberOfSamples {
            get {
                return ResourceManager.GetString("MessageNumberOfSamples", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Obtaining IP Address...
        /// </summary>
        public static string MessageObtainingIPAddress {
            get {
                return ResourceManager.GetString("MessageObtainingIPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   This logger was last calibrated on
        /// </summary>
        public static string MessageOldCalibration {
            get {
                return ResourceManager.GetString("MessageOldCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Conductivity sensor was calibrated on
        /// </summary>
        public static string MessageOldConductivityCalibration {
            get {
                return ResourceManager.GetString("MessageOldConductivityCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logs available in the app.
        /// </summary>
        public static string MessageOnSetLogs {
            get {
                return ResourceManager.GetString("MessageOnSetLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Operation not allowed
        /// </summary>
        public static string MessageOperationNotAllowed {
            get {
                return ResourceManager.GetString("MessageOperationNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Parsing hobo file...
        /// </summary>
        public static string MessageParsingHOBOFile {
            get {
                return ResourceManager.GetString("MessageParsingHOBOFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Password changed.
        /// </summary>
        public static string MessagePasswordChanged {
            get {
                return ResourceManager.GetString("MessagePasswordChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Password reset.
        /// </summary>
        public static string MessagePasswordReset {
            get {
                return ResourceManager.GetString("MessagePasswordReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Password set.
        /// </summary>
        public static string MessagePasswordSet {
            get {
                return ResourceManager.GetString("MessagePasswordSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Permanent changes occurred in the HOBOfile loaded from {0}.
        /// </summary>
        public static string MessagePermenentChangeInHOBOFile {
            get {
                return ResourceManager.GetString("MessagePermenentChangeInHOBOFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please Select
        /// </summary>
        public static string MessagePleaseSelect {
            get {
                return ResourceManager.GetString("MessagePleaseSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preparing for 100% Calibration
        /// </summary>
        public static string MessagePreparingFor100PercentCalibration {
            get {
                return ResourceManager.GetString("MessagePreparingFor100PercentCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preparing for calibration...
        /// </summary>
        public static string MessagePreparingForCalibration {
            get {
                return ResourceManager.GetString("MessagePreparingForCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preparing for configuration and resetting the logging status...
        /// </summary>
        public static string MessagePreparingForConfiguration {
            get {
                return ResourceManager.GetString("MessagePreparingForConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preparing for DO Concentration Calibration
        /// </summary>
        public static string MessagePreparingForDOConcentrationCalibration {
            get {
                return ResourceManager.GetString("MessagePreparingForDOConcentrationCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preparing for readout...
        /// </summary>
        public static string MessagePreparingForReadout {
            get {
                return ResourceManager.GetString("MessagePreparingForReadout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Preparing for shuttle start thread..
        /// </summary>
        public static string MessagePreparingForShuttleStart {
            get {
                return ResourceManager.GetString("MessagePreparingForShuttleStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Processing
        /// </summary>
        public static string MessageProcessing {
            get {
                return ResourceManager.GetString("MessageProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Processing data file...
        /// </summary>
        public static string MessageProcessingDataFile {
            get {
                return ResourceManager.GetString("MessageProcessingDataFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OTA Service needs bluetooth connect and scan permissions to work in the background.
        /// </summary>
        public static string MessageRationaleBluetoothPermissions {
            get {
                return ResourceManager.GetString("MessageRationaleBluetoothPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   App needs location access to be able to configure the WiFi gateway
        /// </summary>
        public static string MessageRationaleLocationPermissions {
            get {
                return ResourceManager.GetString("MessageRationaleLocationPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Building chart data for channels...
        /// </summary>
        public static string MessageReadFileStatusBuildingChartDataForChannels {
            get {
                return ResourceManager.GetString("MessageReadFileStatusBuildingChartDataForChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Building chart data for events...
        /// </summary>
        public static string MessageReadFileStatusBuildingChartDataForEvents {
            get {
                return ResourceManager.GetString("MessageReadFileStatusBuildingChartDataForEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Finalising reading file...
        /// </summary>
        public static string MessageReadFileStatusFinalising {
            get {
                return ResourceManager.GetString("MessageReadFileStatusFinalising", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Initializing reading file...
        /// </summary>
        public static string MessageReadFileStatusInitializing {
            get {
                return ResourceManager.GetString("MessageReadFileStatusInitializing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Parsing channel...
        /// </summary>
        public static string MessageReadFileStatusParsingChannel {
            get {
                return ResourceManager.GetString("MessageReadFileStatusParsingChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Parsing events...
        /// </summary>
        public static string MessageReadFileStatusParsingEvent {
            get {
                return ResourceManager.GetString("MessageReadFileStatusParsingEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Readout status is invalid, please try again.
        /// </summary>
        public static string MessageReadingInvalidStatus {
            get {
                return ResourceManager.GetString("MessageReadingInvalidStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Reading out...
        /// </summary>
        public static string MessageReadingOut {
            get {
                return ResourceManager.GetString("MessageReadingOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The logger needs a readout before the firmware update, please readout./&gt;Ripple/&gt;Note: You can close the dialog and clear a Lasso 2.6 tag.
        /// </summary>
        public static string MessageReadingOutBeforeFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageReadingOutBeforeFirmwareUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Generating readout status is pending, Check after a few minutes.
        /// </summary>
        public static string MessageReadingPendingStatus {
            get {
                return ResourceManager.GetString("MessageReadingPendingStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Reading Skipped status is not valid, there are no readings in the logger. Start, take a few samples and stop to get a valid status.
        /// </summary>
        public static string MessageReadingSkippedStatus {
            get {
                return ResourceManager.GetString("MessageReadingSkippedStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The readout is stable and there are no issues reading out the logger.
        /// </summary>
        public static string MessageReadingStableStatus {
            get {
                return ResourceManager.GetString("MessageReadingStableStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The logger is still logging, please stop it before a readout.
        /// </summary>
        public static string MessageReadingStablizingStatus {
            get {
                return ResourceManager.GetString("MessageReadingStablizingStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Status: The readout is unstable and may have problems. Please try readout again or update to the latest logger firmware.
        /// </summary>
        public static string MessageReadingUnstableStatus {
            get {
                return ResourceManager.GetString("MessageReadingUnstableStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The logger needs a readout before the firmware update, please readout
        /// </summary>
        public static string MessageReadoutBeforeFWUpdate {
            get {
                return ResourceManager.GetString("MessageReadoutBeforeFWUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Readout has been cancelled.
        /// </summary>
        public static string MessageReadoutCancelled {
            get {
                return ResourceManager.GetString("MessageReadoutCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Readout has been completed.
        /// </summary>
        public static string MessageReadoutCompleted {
            get {
                return ResourceManager.GetString("MessageReadoutCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please grant storage permissions to its settings to be able to start readout.
        /// </summary>
        public static string MessageReadoutGrantStoragePermissions {
            get {
                return ResourceManager.GetString("MessageReadoutGrantStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   An error occurred while parsing the readout file. The file may be corrupt
        /// </summary>
        public static string MessageReadoutParseFailed {
            get {
                return ResourceManager.GetString("MessageReadoutParseFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please grant storage permissions to its settings to be able to readout queue
        /// </summary>
        public static string MessageReadoutQueueGrantStoragePermissions {
            get {
                return ResourceManager.GetString("MessageReadoutQueueGrantStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   App needs storage access to readout queue
        /// </summary>
        public static string MessageReadoutQueueRationaleStoragePermissions {
            get {
                return ResourceManager.GetString("MessageReadoutQueueRationaleStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   App needs storage access to start readout
        /// </summary>
        public static string MessageReadoutRationaleStoragePermissions {
            get {
                return ResourceManager.GetString("MessageReadoutRationaleStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Unable to readout logger at this time, there was an error in the service. Please reboot your mobile device and try again. If the issue persists, please reach out to support.
        /// </summary>
        public static string MessageReadoutServiceError {
            get {
                return ResourceManager.GetString("MessageReadoutServiceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   This job will continue running while the app is in the background
        /// </summary>
        public static string MessageReadoutUploadBackground {
            get {
                return ResourceManager.GetString("MessageReadoutUploadBackground", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Are you sure you want to delete this item?
        /// </summary>
        public static string MessageReadoutUploadDeleteConfirmation {
            get {
                return ResourceManager.GetString("MessageReadoutUploadDeleteConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Readout queued! But no internet connection. Please have internet connection to upload the readouts.
        /// </summary>
        public static string MessageReadoutUploadNoInternet {
            get {
                return ResourceManager.GetString("MessageReadoutUploadNoInternet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Readout queued! But No VELRAVIKCloud account present. Please login to VELRAVIKCloud account to upload the readouts.
        /// </summary>
        public static string MessageReadoutUploadNoVELRAVIKCloudAccount {
            get {
                return ResourceManager.GetString("MessageReadoutUploadNoVELRAVIKCloudAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Successfully added 1 logger readout to the upload queue!
        /// </summary>
        public static string MessageReadoutUploadSuccessfull {
            get {
                return ResourceManager.GetString("MessageReadoutUploadSuccessfull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Too many pending upload items, please try again later
        /// </summary>
        public static string MessageReadoutUploadToManyItemsUpload {
            get {
                return ResourceManager.GetString("MessageReadoutUploadToManyItemsUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Logger is corrupted and requires full reset. Tap here to reset the logger and continue with the device discovery process.
        /// </summary>
        public static string MessageRecoveryIsRequired {
            get {
                return ResourceManager.GetString("MessageRecoveryIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Reference Conductivity
        /// </summary>
        public static string MessageReferenceConductivity {
            get {
                return ResourceManager.GetString("MessageReferenceConductivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Reference Readings
        /// </summary>
        public static string MessageReferenceReadings {
            get {
                return ResourceManager.GetString("MessageReferenceReadings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please stand by refreshing the access token
        /// </summary>
        public static string MessageRefreshingToken {
            get {
                return ResourceManager.GetString("MessageRefreshingToken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Reference Water Level saved successfully
        /// </summary>
        public static string MessageRefWaterLevelSaveSuccess {
            get {
                return ResourceManager.GetString("MessageRefWaterLevelSaveSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Are you sure you want to remove &apos;{0}&apos;?
        /// </summary>
        public static string MessageRemoveConfiguration {
            get {
                return ResourceManager.GetString("MessageRemoveConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Are you sure you want to remove &apos;{0}&apos; configuration group?
        /// </summary>
        public static string MessageRemoveConfigurationGroup {
            get {
                return ResourceManager.GetString("MessageRemoveConfigurationGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Please allow the Location Permission to be able to select the current network
        /// </summary>
        public static string MessageRequestLocationPermissionForCurrentWifiNetWork {
            get {
                return ResourceManager.GetString("MessageRequestLocationPermissionForCurrentWifiNetWork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Reset burst logging config success.
        /// </summary>
        public static string MessageResetBurstLoggingConfig {
            get {
                return ResourceManager.GetString("MessageResetBurstLoggingConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Calibration Reset Success.
        /// </summary>
        public static string MessageResetCalibrationSuccess {
            get {
                return ResourceManager.GetString("MessageResetCalibrationSuccess", resourceCulture);
            }
        }
    }
}
