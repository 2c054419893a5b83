namespace NordeTor.UI.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AppResources_zh_CN {
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to apply data service plan updates. Please ensure your Data Service Plan have sufficient space or that your device is registered to the current organization..
        /// </summary>
        public static string MessageErrorDataPlanActivation {
            get {
                return ResourceManager.GetString("MessageErrorDataPlanActivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device is already registered with another organization. Please remove device and try again..
        /// </summary>
        public static string MessageErrorDataPlanDeviceRegisteredWithAnotherOrg {
            get {
                return ResourceManager.GetString("MessageErrorDataPlanDeviceRegisteredWithAnotherOrg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was an error during login: {0}.
        /// </summary>
        public static string MessageErrorDuringNghlLogin {
            get {
                return ResourceManager.GetString("MessageErrorDuringNghlLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software version on the data logger is incompatible with software version in the .nc2001 file. Please connect to a different data logger and try again.
        /// </summary>
        public static string MessageErrorIncompatible2001File {
            get {
                return ResourceManager.GetString("MessageErrorIncompatible2001File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Coupon Code. Please check the code and try again..
        /// </summary>
        public static string MessageErrorInvalidCouponCode {
            get {
                return ResourceManager.GetString("MessageErrorInvalidCouponCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field capacity cannot be empty.
        /// </summary>
        public static string MessageErrorInvalidFieldCapacity {
            get {
                return ResourceManager.GetString("MessageErrorInvalidFieldCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was an error logging this action..
        /// </summary>
        public static string MessageErrorLogs {
            get {
                return ResourceManager.GetString("MessageErrorLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred navigating following action: {0}.
        /// </summary>
        public static string MessageErrorNavigatingNextPage {
            get {
                return ResourceManager.GetString("MessageErrorNavigatingNextPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was an error performing this operation..
        /// </summary>
        public static string MessageErrorPerformingOperation {
            get {
                return ResourceManager.GetString("MessageErrorPerformingOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference conductivity cannot be empty.
        /// </summary>
        public static string MessageErrorReferenceConductivity {
            get {
                return ResourceManager.GetString("MessageErrorReferenceConductivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred while switching organizations..
        /// </summary>
        public static string MessageErrorSwitchingOrganization {
            get {
                return ResourceManager.GetString("MessageErrorSwitchingOrganization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to retrieve organizations due to an error..
        /// </summary>
        public static string MessageErrorWhileGettingOrganizations {
            get {
                return ResourceManager.GetString("MessageErrorWhileGettingOrganizations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ethernet configuration has been cancelled..
        /// </summary>
        public static string MessageEthernetConfigCancelled {
            get {
                return ResourceManager.GetString("MessageEthernetConfigCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Testing Ethernet connection has been cancelled..
        /// </summary>
        public static string MessageEthernetTestConnectionCancelled {
            get {
                return ResourceManager.GetString("MessageEthernetTestConnectionCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CSV Exported to: {0}.
        /// </summary>
        public static string MessageExportedCSV {
            get {
                return ResourceManager.GetString("MessageExportedCSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PDF Exported to: {0}.
        /// </summary>
        public static string MessageExportedPDF {
            get {
                return ResourceManager.GetString("MessageExportedPDF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PNG Exported to: {0}.
        /// </summary>
        public static string MessageExportedPNG {
            get {
                return ResourceManager.GetString("MessageExportedPNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exported .nc2001, _data and all associated files to: {0}.
        /// </summary>
        public static string MessageExportedXLSX {
            get {
                return ResourceManager.GetString("MessageExportedXLSX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting CSV....
        /// </summary>
        public static string MessageExportingToCSV {
            get {
                return ResourceManager.GetString("MessageExportingToCSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting PDF....
        /// </summary>
        public static string MessageExportingToPDF {
            get {
                return ResourceManager.GetString("MessageExportingToPDF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting PNG....
        /// </summary>
        public static string MessageExportingToPNG {
            get {
                return ResourceManager.GetString("MessageExportingToPNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting data format....
        /// </summary>
        public static string MessageExportingToXLSX {
            get {
                return ResourceManager.GetString("MessageExportingToXLSX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data exported successfully.
        /// </summary>
        public static string MessageExportSuccessful {
            get {
                return ResourceManager.GetString("MessageExportSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a .nc2001 file. Following file is a not a valid .nc2001 file..
        /// </summary>
        public static string MessageFilePickerInfo {
            get {
                return ResourceManager.GetString("MessageFilePickerInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filtering Records....
        /// </summary>
        public static string MessageFilteringRecords {
            get {
                return ResourceManager.GetString("MessageFilteringRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finalising configuration....
        /// </summary>
        public static string MessageFinalisingConfiguration {
            get {
                return ResourceManager.GetString("MessageFinalisingConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finalising firmware update....
        /// </summary>
        public static string MessageFinalisingFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageFinalisingFirmwareUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finishing readout....
        /// </summary>
        public static string MessageFinishingReadout {
            get {
                return ResourceManager.GetString("MessageFinishingReadout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware can only be updated by HOBOware 4.0.9+ or HOBO Mobile app 3.5.3+..
        /// </summary>
        public static string MessageFirmwareProcessInfo {
            get {
                return ResourceManager.GetString("MessageFirmwareProcessInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware transferred successfully. Logger will restart and any unsaved data will be lost. Please donot remove batteries..
        /// </summary>
        public static string MessageFirmwareTransferSuccess {
            get {
                return ResourceManager.GetString("MessageFirmwareTransferSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware transferred successfully. Logger will restart and any unsaved data will be lost. Please donot remove batteries. If needed, removing of batteries and reinserting is supported..
        /// </summary>
        public static string MessageFirmwareTransferSuccessMX1102Specific {
            get {
                return ResourceManager.GetString("MessageFirmwareTransferSuccessMX1102Specific", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning, logger has low battery. Update cannot be performed..
        /// </summary>
        public static string MessageFirmwareUpdateLowBatteryWarning {
            get {
                return ResourceManager.GetString("MessageFirmwareUpdateLowBatteryWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning, interrupting firmware transfer process could make logger inoperable..
        /// </summary>
        public static string MessageFirmwareUpdateWarning {
            get {
                return ResourceManager.GetString("MessageFirmwareUpdateWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are using the latest firmware..
        /// </summary>
        public static string MessageFirmwareUptoDate {
            get {
                return ResourceManager.GetString("MessageFirmwareUptoDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware updated successfully..
        /// </summary>
        public static string MessageFirmwwareUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("MessageFirmwwareUpdatedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fixing logger state and recovering logged data. {0} readings recovered so far..
        /// </summary>
        public static string MessageFixingLoggerState {
            get {
                return ResourceManager.GetString("MessageFixingLoggerState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Force reading out will read logged data without performing a safe stop. Force reading out could cause data logger to malfunction..
        /// </summary>
        public static string MessageForceReadingOut {
            get {
                return ResourceManager.GetString("MessageForceReadingOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Formatting Column....
        /// </summary>
        public static string MessageFormattingColumn {
            get {
                return ResourceManager.GetString("MessageFormattingColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gateway configuration has been cancelled..
        /// </summary>
        public static string MessageGatewayConfigurationCancelled {
            get {
                return ResourceManager.GetString("MessageGatewayConfigurationCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gateway configured successfully..
        /// </summary>
        public static string MessageGatewayConfiguredSuccessfully {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The gateway uses WiFi to connect to the internet. Once configured, please disconnect the Ethernet cable..
        /// </summary>
        public static string MessageGatewayConfiguredViaWifiAndEthernetFailed {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredViaWifiAndEthernetFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to obtain IP address from this network. Please try again later..
        /// </summary>
        public static string MessageGatewayConfiguredWifiErrorObtainingIPAddress {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredWifiErrorObtainingIPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The WiFi name or password are invalid..
        /// </summary>
        public static string MessageGatewayConfiguredWifiInvalidCreds {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredWifiInvalidCreds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The WiFi password is invalid..
        /// </summary>
        public static string MessageGatewayConfiguredWifiInvalidPassword {
            get {
                return ResourceManager.GetString("MessageGatewayConfiguredWifiInvalidPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generating Data Transfer Request....
        /// </summary>
        public static string MessageGeneratingRequest {
            get {
                return ResourceManager.GetString("MessageGeneratingRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occured while reading out the current Ethernet config from gateway. Make sure a device is connected via Bluetooth. If you are not physically close to the gateway, please perform configuration on VELRAVIK Inception Cloud account..
        /// </summary>
        public static string MessageGetCurrentEthernetConfig {
            get {
                return ResourceManager.GetString("MessageGetCurrentEthernetConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occured while reading out the current WiFi config from gateway. Make sure a device is connected via Bluetooth. If you are not physically close to the gateway, please perform configuration on VELRAVIK Inception Cloud account..
        /// </summary>
        public static string MessageGetCurrentWifiConfig {
            get {
                return ResourceManager.GetString("MessageGetCurrentWifiConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting logs to Share....
        /// </summary>
        public static string MessageGettingLogsToShare {
            get {
                return ResourceManager.GetString("MessageGettingLogsToShare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting organizations....
        /// </summary>
        public static string MessageGettingUserOrganization {
            get {
                return ResourceManager.GetString("MessageGettingUserOrganization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bluetooth Permission has been blocked. Please enable Bluetooth permission in Settings..
        /// </summary>
        public static string MessageGrantBluetoothPermission {
            get {
                return ResourceManager.GetString("MessageGrantBluetoothPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location permissions are required for scanning WiFi networks. Please enable Location permissions from Settings..
        /// </summary>
        public static string MessageGrantLocationPermissions {
            get {
                return ResourceManager.GetString("MessageGrantLocationPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height of water above the sensor.
        /// </summary>
        public static string MessageHeightOfWaterAboveSensor {
            get {
                return ResourceManager.GetString("MessageHeightOfWaterAboveSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No internet connectivity. Cannot verify current HOBO account..
        /// </summary>
        public static string MessageHoboAccountNoInternet {
            get {
                return ResourceManager.GetString("MessageHoboAccountNoInternet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your HOBO account could not be verified. Please log in..
        /// </summary>
        public static string MessageHoboAccountVerificationFailed {
            get {
                return ResourceManager.GetString("MessageHoboAccountVerificationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Granting Storage Permission is essential to access the directory &apos;HOBO Configuration&apos;..
        /// </summary>
        public static string MessageHoboConnectStoragePermission {
            get {
                return ResourceManager.GetString("MessageHoboConnectStoragePermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Granting Storage Permission is essential to access &apos;HOBO files&apos; directory..
        /// </summary>
        public static string MessageHOBOFileViewerGrantStoragePermissions {
            get {
                return ResourceManager.GetString("MessageHOBOFileViewerGrantStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage permissions are required to access HOBO downloaded .hobo files. Grant Storage Permission to Read or Modify External directory..
        /// </summary>
        public static string MessageHOBOFileViewerRationaleStoragePermissions {
            get {
                return ResourceManager.GetString("MessageHOBOFileViewerRationaleStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage Permission has been blocked. Please enable read and write from settings..
        /// </summary>
        public static string MessageHoboFileViewerStoragePermission {
            get {
                return ResourceManager.GetString("MessageHoboFileViewerStoragePermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initialising SQLite....
        /// </summary>
        public static string MessageInitialisingExporter {
            get {
                return ResourceManager.GetString("MessageInitialisingExporter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initialising firmware update....
        /// </summary>
        public static string MessageInitiatingFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageInitiatingFirmwareUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter barometric values between 0.399609273 inHg and 42.52078392 inHg / 13.5259 hPa and 1439.34 hPa..
        /// </summary>
        public static string MessageInvalidBaroValue {
            get {
                return ResourceManager.GetString("MessageInvalidBaroValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid character. Please enter a valid number..
        /// </summary>
        public static string MessageInvalidCharacter {
            get {
                return ResourceManager.GetString("MessageInvalidCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid credentials supplied at app start. Refresh VELRAVIKCloud account..
        /// </summary>
        public static string MessageInvalidCredentialsAppStart {
            get {
                return ResourceManager.GetString("MessageInvalidCredentialsAppStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid interval. Please enter a valid interval..
        /// </summary>
        public static string MessageInvalidInterval {
            get {
                return ResourceManager.GetString("MessageInvalidInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water density values should be between 993.651 kg/m3 and 1000 kg/m3 for a freshwater or 994.807 kg/m3 and 1020.49 kg/m3 for seawater..
        /// </summary>
        public static string MessageInvalidRangeForWaterDensity {
            get {
                return ResourceManager.GetString("MessageInvalidRangeForWaterDensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water level values should be between 0 and 50 m..
        /// </summary>
        public static string MessageInvalidRangeForWaterLevel {
            get {
                return ResourceManager.GetString("MessageInvalidRangeForWaterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference water level should be between -100 m and 100 m..
        /// </summary>
        public static string MessageInvalidRangeForWaterLevelOrReferenceLevel {
            get {
                return ResourceManager.GetString("MessageInvalidRangeForWaterLevelOrReferenceLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter salinity values between 0 mS/cm and 70 mS/cm..
        /// </summary>
        public static string MessageInvalidSalinityValue {
            get {
                return ResourceManager.GetString("MessageInvalidSalinityValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter water density values between 0.99365111 g/ml and 2.04981775 g/ml..
        /// </summary>
        public static string MessageInvalidWaterDensityValue {
            get {
                return ResourceManager.GetString("MessageInvalidWaterDensityValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter water level values between 0 m and 164 Ft and water density value between canonical seawater 1020.49 kg/m3 and freshwater 993.651 kg/m3..
        /// </summary>
        public static string MessageInvalidWaterLevelAndWaterDensityValues {
            get {
                return ResourceManager.GetString("MessageInvalidWaterLevelAndWaterDensityValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter water level between 0 m and 164 Ft..
        /// </summary>
        public static string MessageInvalidWaterLevelValue {
            get {
                return ResourceManager.GetString("MessageInvalidWaterLevelValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid WiFi name or password supplied. Check credentials and try again..
        /// </summary>
        public static string MessageInvalidWifiCredentials {
            get {
                return ResourceManager.GetString("MessageInvalidWifiCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VELRAVIK Cloud is not configured on this device. You have the option to quickly setup and auto register your device to the VELRAVIK Cloud. Please connect to internet and log in / create your account., Please note: After you log in, you will also get helpful VELRAVIK suggestions via email about potential Data Service Plans. Don&apos;t worry, you can opt out of these emails in your data plan..
        /// </summary>
        public static string MessageVELRAVIKCloudAccountNotConfigured {
            get {
                return ResourceManager.GetString("MessageVELRAVIKCloudAccountNotConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading....
        /// </summary>
        public static string MessageLoading {
            get {
                return ResourceManager.GetString("MessageLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading dashboard....
        /// </summary>
        public static string MessageLoadingDashboard {
            get {
                return ResourceManager.GetString("MessageLoadingDashboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading widget....
        /// </summary>
        public static string MessageLoadingWidget {
            get {
                return ResourceManager.GetString("MessageLoadingWidget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger Paused Logging from device.
        /// </summary>
        public static string MessageLoggePausedLoggingFromDevice {
            get {
                return ResourceManager.GetString("MessageLoggePausedLoggingFromDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger configured and configuration uploaded..
        /// </summary>
        public static string MessageLoggerConfiguredAndConfigurationUploaded {
            get {
                return ResourceManager.GetString("MessageLoggerConfiguredAndConfigurationUploaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger configured successfully..
        /// </summary>
        public static string MessageLoggerConfiguredSuccessfully {
            get {
                return ResourceManager.GetString("MessageLoggerConfiguredSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger not calibrated..
        /// </summary>
        public static string MessageLoggerNotCalibrated {
            get {
                return ResourceManager.GetString("MessageLoggerNotCalibrated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger paused logging..
        /// </summary>
        public static string MessageLoggerPausedLogging {
            get {
                return ResourceManager.GetString("MessageLoggerPausedLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger resumed logging..
        /// </summary>
        public static string MessageLoggerResumedLogging {
            get {
                return ResourceManager.GetString("MessageLoggerResumedLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger resumed logging from device..
        /// </summary>
        public static string MessageLoggerResumedLoggingFromDevice {
            get {
                return ResourceManager.GetString("MessageLoggerResumedLoggingFromDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger started logging, it will take {0} to run the logger for the first time..
        /// </summary>
        public static string MessageLoggerStartedLogging {
            get {
                return ResourceManager.GetString("MessageLoggerStartedLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger stopped by device.
        /// </summary>
        public static string MessageLoggerStoppedFromDevice {
            get {
                return ResourceManager.GetString("MessageLoggerStoppedFromDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger stopped logging..
        /// </summary>
        public static string MessageLoggerStoppedLogging {
            get {
                return ResourceManager.GetString("MessageLoggerStoppedLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger Started Logging from device.
        /// </summary>
        public static string MessageLoggeStartedLoggingFromDevice {
            get {
                return ResourceManager.GetString("MessageLoggeStartedLoggingFromDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging Failed: {0}.
        /// </summary>
        public static string MessageLoggingFailed {
            get {
                return ResourceManager.GetString("MessageLoggingFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Granting Storage Permission is essential for logging on app..
        /// </summary>
        public static string MessageLoggingGrantStoragePermissions {
            get {
                return ResourceManager.GetString("MessageLoggingGrantStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging Interval exceeding max logging interval for selected data logger. Please select a lower interval..
        /// </summary>
        public static string MessageLoggingIntervalLimitExceed {
            get {
                return ResourceManager.GetString("MessageLoggingIntervalLimitExceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max Number of Samples.
        /// </summary>
        public static string MessageLoggingIntervalTitle {
            get {
                return ResourceManager.GetString("MessageLoggingIntervalTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging via HOBO Mobile App requires Storage Permission to store .nc2001 and .dat files. Grant Storage Permission to Read or Modify External directory..
        /// </summary>
        public static string MessageLoggingRationaleStoragePermissions {
            get {
                return ResourceManager.GetString("MessageLoggingRationaleStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection to VELRAVIK Cloud server has failed. This could either be because the remote server is inaccessible or your registered device is attached to another organization. Please try again shortly..
        /// </summary>
        public static string MessageLoginVELRAVIKCloudServerDown {
            get {
                return ResourceManager.GetString("MessageLoginVELRAVIKCloudServerDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to log out of your HOBO account?.
        /// </summary>
        public static string MessageLogout {
            get {
                return ResourceManager.GetString("MessageLogout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Battery may not be powerful enough to stop logging. Please change batteries by running logger low battery procedure and moving logger to Memory 3 (Unit running state)..
        /// </summary>
        public static string MessageLowBatteryForNonReplaceableBatteryWarning {
            get {
                return ResourceManager.GetString("MessageLowBatteryForNonReplaceableBatteryWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Battery may not be powerful enough to stop logging. Please change batteries before trying to read out..
        /// </summary>
        public static string MessageLowBatteryWarning {
            get {
                return ResourceManager.GetString("MessageLowBatteryWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The battery may not be powerful enough for logging. You might experience additional cost on HOBOshuttle. Please change batteries advised by battery type calculator in software..
        /// </summary>
        public static string MessageLowBatteryWarningWiper {
            get {
                return ResourceManager.GetString("MessageLowBatteryWarningWiper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manufacturer Header Loaded..
        /// </summary>
        public static string MessageManufacturerHeaderLoaded {
            get {
                return ResourceManager.GetString("MessageManufacturerHeaderLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Channels selected exceeds {0} for {1}. Please remove channels..
        /// </summary>
        public static string MessageMaxChannelAllowedLimitExceed {
            get {
                return ResourceManager.GetString("MessageMaxChannelAllowedLimitExceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum of {0} allowed. Please remove a channel.
        /// </summary>
        public static string MessageMaximumChannelsForWidget {
            get {
                return ResourceManager.GetString("MessageMaximumChannelsForWidget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max Logging Interval.
        /// </summary>
        public static string MessageMaximumLoggingInterval {
            get {
                return ResourceManager.GetString("MessageMaximumLoggingInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum allowed for {0} is {1}..
        /// </summary>
        public static string MessageMaximumLoggingIntervalError {
            get {
                return ResourceManager.GetString("MessageMaximumLoggingIntervalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum of {0} sequential intervals.
        /// </summary>
        public static string MessageMaximumLoggingIntervals {
            get {
                return ResourceManager.GetString("MessageMaximumLoggingIntervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max number of Samples.
        /// </summary>
        public static string MessageMaxNumberOfSamples {
            get {
                return ResourceManager.GetString("MessageMaxNumberOfSamples", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measured Readings.
        /// </summary>
        public static string MessageMeasuredReadings {
            get {
                return ResourceManager.GetString("MessageMeasuredReadings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data logger and data from CSV file have incompatible software versions. Please retry using a different CSV..
        /// </summary>
        public static string MessageMergedParseFileDataRangeError {
            get {
                return ResourceManager.GetString("MessageMergedParseFileDataRangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not enough memory available for configuration. Please Disable Multiple Burst Logging Intervals and try again.
        /// </summary>
        public static string MessageMultipleLoggingIntervalBurstLoggingEnabled {
            get {
                return ResourceManager.GetString("MessageMultipleLoggingIntervalBurstLoggingEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not enough memory available for configuration. Please Disable Multiple Burst Logging Intervals and try again.
        /// </summary>
        public static string MessageMultipleLoggingIntervalStatisticsEnabled {
            get {
                return ResourceManager.GetString("MessageMultipleLoggingIntervalStatisticsEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not enough memory available for configuration. Please Disable Multiple Burst Logging Intervals and try again.
        /// </summary>
        public static string MessageMultipleLoggingIntervalWrapAndStatisticsEnabled {
            get {
                return ResourceManager.GetString("MessageMultipleLoggingIntervalWrapAndStatisticsEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrap When Full is not available with Multiple Burst Logging Intervals enabled. Please disable Multiple Burst Logging Intervals and try again.
        /// </summary>
        public static string MessageMultipleLoggingIntervalWrapEnabled {
            get {
                return ResourceManager.GetString("MessageMultipleLoggingIntervalWrapEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An active calibration is in progress. Don&apos;t change settings unless asked to.
        /// </summary>
        public static string MessageMXCTDStartCalibration {
            get {
                return ResourceManager.GetString("MessageMXCTDStartCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to configure network. Please try configuring a new gateway..
        /// </summary>
        public static string MessageNetworkNotConnectedViaEthernetAndWiFi {
            get {
                return ResourceManager.GetString("MessageNetworkNotConnectedViaEthernetAndWiFi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The WiFi name or password is invalid. Please reconfigure your device with the correct credentials again..
        /// </summary>
        public static string MessageNetworkNotConnectedViaEthernetAndWiFiCredsInvalid {
            get {
                return ResourceManager.GetString("MessageNetworkNotConnectedViaEthernetAndWiFiCredsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to obtain IP Address from WiFi network. Please try again later or configure a different WiFi network..
        /// </summary>
        public static string MessageNetworkNotConnectedViaEthernetAndWiFiIPAddressNotAssigned {
            get {
                return ResourceManager.GetString("MessageNetworkNotConnectedViaEthernetAndWiFiIPAddressNotAssigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The WiFi password is invalid. Please reconfigure your gateway with the correct credentials..
        /// </summary>
        public static string MessageNetworkNotConnectedViaEthernetAndWiFiPassInvalid {
            get {
                return ResourceManager.GetString("MessageNetworkNotConnectedViaEthernetAndWiFiPassInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New firmware available..
        /// </summary>
        public static string MessageNewFirmwareAvailable {
            get {
                return ResourceManager.GetString("MessageNewFirmwareAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New data logger detected..
        /// </summary>
        public static string MessageNewLoggerDetected {
            get {
                return ResourceManager.GetString("MessageNewLoggerDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No VELRAVIK Account. To upload your readout to the VELRAVIK cloud you must create an account..
        /// </summary>
        public static string MessageNoAccount {
            get {
                return ResourceManager.GetString("MessageNoAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Account.
        /// </summary>
        public static string MessageNoAcountTitle {
            get {
                return ResourceManager.GetString("MessageNoAcountTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Calibration.
        /// </summary>
        public static string MessageNoCalibration {
            get {
                return ResourceManager.GetString("MessageNoCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Coupon Code supplied, please try again..
        /// </summary>
        public static string MessageNoCouponCodeSupplied {
            get {
                return ResourceManager.GetString("MessageNoCouponCodeSupplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No data available. Please select data area to view data..
        /// </summary>
        public static string MessageNoDataAvailable {
            get {
                return ResourceManager.GetString("MessageNoDataAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Device connected or selected for configuration..
        /// </summary>
        public static string MessageNoDeviceSelectedForConfiguration {
            get {
                return ResourceManager.GetString("MessageNoDeviceSelectedForConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No devices found..
        /// </summary>
        public static string MessageNoDevicesFound {
            get {
                return ResourceManager.GetString("MessageNoDevicesFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No gateways found. Make sure a gateway is already powered on and in discoverable mode (press the &apos;discover&apos; button to make the gateway discoverable)..
        /// </summary>
        public static string MessageNoGatewaysFound {
            get {
                return ResourceManager.GetString("MessageNoGatewaysFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No HOBO file present..
        /// </summary>
        public static string MessageNoHOBOFilePresent {
            get {
                return ResourceManager.GetString("MessageNoHOBOFilePresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Internet connectivity. Connect to the data logger wifi or cellular data of device..
        /// </summary>
        public static string MessageNoInternet {
            get {
                return ResourceManager.GetString("MessageNoInternet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Internet Connectivity.
        /// </summary>
        public static string MessageNoInternetTitle {
            get {
                return ResourceManager.GetString("MessageNoInternetTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No logs present..
        /// </summary>
        public static string MessageNoLogsPresent {
            get {
                return ResourceManager.GetString("MessageNoLogsPresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No option selected..
        /// </summary>
        public static string MessageNoOptionSelected {
            get {
                return ResourceManager.GetString("MessageNoOptionSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Password supplied, please try again..
        /// </summary>
        public static string MessageNoPasswordSupplied {
            get {
                return ResourceManager.GetString("MessageNoPasswordSupplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The probe selected does not contain a temperature channel..
        /// </summary>
        public static string MessageNoTemperatureChannel {
            get {
                return ResourceManager.GetString("MessageNoTemperatureChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Wifi or Cellular Data Connected..
        /// </summary>
        public static string MessageNoWifiOrCellularDataConnected {
            get {
                return ResourceManager.GetString("MessageNoWifiOrCellularDataConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Samples.
        /// </summary>
        public static string MessageNumberOfSamples {
            get {
                return ResourceManager.GetString("MessageNumberOfSamples", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Obtaining IP address from network..
        /// </summary>
        public static string MessageObtainingIPAddress {
            get {
                return ResourceManager.GetString("MessageObtainingIPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Old Calibration.
        /// </summary>
        public static string MessageOldCalibration {
            get {
                return ResourceManager.GetString("MessageOldCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Old Conductivity Calibration from Logger. This will erase your one point calibration. DO you wish to proceed further?.
        /// </summary>
        public static string MessageOldConductivityCalibration {
            get {
                return ResourceManager.GetString("MessageOldConductivityCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All logs on HOBOMobile are saved in.
        /// </summary>
        public static string MessageOnSetLogs {
            get {
                return ResourceManager.GetString("MessageOnSetLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger must be connected to perform this operation..
        /// </summary>
        public static string MessageOperationNotAllowed {
            get {
                return ResourceManager.GetString("MessageOperationNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parsing HOBO File....
        /// </summary>
        public static string MessageParsingHOBOFile {
            get {
                return ResourceManager.GetString("MessageParsingHOBOFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password changed successfully..
        /// </summary>
        public static string MessagePasswordChanged {
            get {
                return ResourceManager.GetString("MessagePasswordChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger password at a logger has been reset to default..
        /// </summary>
        public static string MessagePasswordReset {
            get {
                return ResourceManager.GetString("MessagePasswordReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password set successfully..
        /// </summary>
        public static string MessagePasswordSet {
            get {
                return ResourceManager.GetString("MessagePasswordSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permanent Changes made in HOBOshuttle File using HOBO Mobile app cannot be undone with HOBOware..
        /// </summary>
        public static string MessagePermenentChangeInHOBOFile {
            get {
                return ResourceManager.GetString("MessagePermenentChangeInHOBOFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select.
        /// </summary>
        public static string MessagePleaseSelect {
            get {
                return ResourceManager.GetString("MessagePleaseSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing for 100% Calibration....
        /// </summary>
        public static string MessagePreparingFor100PercentCalibration {
            get {
                return ResourceManager.GetString("MessagePreparingFor100PercentCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing for calibration....
        /// </summary>
        public static string MessagePreparingForCalibration {
            get {
                return ResourceManager.GetString("MessagePreparingForCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing for configuration....
        /// </summary>
        public static string MessagePreparingForConfiguration {
            get {
                return ResourceManager.GetString("MessagePreparingForConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing for DO concentration Calibration....
        /// </summary>
        public static string MessagePreparingForDOConcentrationCalibration {
            get {
                return ResourceManager.GetString("MessagePreparingForDOConcentrationCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing for readout....
        /// </summary>
        public static string MessagePreparingForReadout {
            get {
                return ResourceManager.GetString("MessagePreparingForReadout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing for logger start, please to not remove battery, waiting 4 seconds between readings....
        /// </summary>
        public static string MessagePreparingForShuttleStart {
            get {
                return ResourceManager.GetString("MessagePreparingForShuttleStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing....
        /// </summary>
        public static string MessageProcessing {
            get {
                return ResourceManager.GetString("MessageProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing Data file....
        /// </summary>
        public static string MessageProcessingDataFile {
            get {
                return ResourceManager.GetString("MessageProcessingDataFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bluetooth permissions are required for scanning and connecting to data logger via Bluetooth technology..
        /// </summary>
        public static string MessageRationaleBluetoothPermissions {
            get {
                return ResourceManager.GetString("MessageRationaleBluetoothPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location permission is required for scanning nearby Bluetooth devices..
        /// </summary>
        public static string MessageRationaleLocationPermissions {
            get {
                return ResourceManager.GetString("MessageRationaleLocationPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Building chart data for channels....
        /// </summary>
        public static string MessageReadFileStatusBuildingChartDataForChannels {
            get {
                return ResourceManager.GetString("MessageReadFileStatusBuildingChartDataForChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Building chart data for events....
        /// </summary>
        public static string MessageReadFileStatusBuildingChartDataForEvents {
            get {
                return ResourceManager.GetString("MessageReadFileStatusBuildingChartDataForEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finalising....
        /// </summary>
        public static string MessageReadFileStatusFinalising {
            get {
                return ResourceManager.GetString("MessageReadFileStatusFinalising", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initialising....
        /// </summary>
        public static string MessageReadFileStatusInitializing {
            get {
                return ResourceManager.GetString("MessageReadFileStatusInitializing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parsing Channel....
        /// </summary>
        public static string MessageReadFileStatusParsingChannel {
            get {
                return ResourceManager.GetString("MessageReadFileStatusParsingChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parsing Event....
        /// </summary>
        public static string MessageReadFileStatusParsingEvent {
            get {
                return ResourceManager.GetString("MessageReadFileStatusParsingEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HOBOshuttle is in error state. HOBO Mobile app can confirm error state or initialise readout request..
        /// </summary>
        public static string MessageReadingInvalidStatus {
            get {
                return ResourceManager.GetString("MessageReadingInvalidStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading out device, please close any configuration details..
        /// </summary>
        public static string MessageReadingOut {
            get {
                return ResourceManager.GetString("MessageReadingOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading out logger before firmware update ....
        /// </summary>
        public static string MessageReadingOutBeforeFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageReadingOutBeforeFirmwareUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HOBOshuttle is currently off or not finished stopping. HOBO Mobile app can resume if device is on or retry readout after shuttle has stopped..
        /// </summary>
        public static string MessageReadingPendingStatus {
            get {
                return ResourceManager.GetString("MessageReadingPendingStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HOBOshuttle logging is currently skipped and stopped. Auto resume will initialise when logger temperature is stable..
        /// </summary>
        public static string MessageReadingSkippedStatus {
            get {
                return ResourceManager.GetString("MessageReadingSkippedStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HOBOshuttle logging can be resumed, its currently stopped and is at a stable temperature..
        /// </summary>
        public static string MessageReadingStableStatus {
            get {
                return ResourceManager.GetString("MessageReadingStableStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HOBOshuttle is currently running and stabilizing to a temperature. Stop logging to obtain readout or wait to resume logging..
        /// </summary>
        public static string MessageReadingStablizingStatus {
            get {
                return ResourceManager.GetString("MessageReadingStablizingStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HOBOshuttle logging can be resumed, its currently stopped and is unstable..
        /// </summary>
        public static string MessageReadingUnstableStatus {
            get {
                return ResourceManager.GetString("MessageReadingUnstableStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware Update....
        /// </summary>
        public static string MessageReadoutBeforeFWUpdate {
            get {
                return ResourceManager.GetString("MessageReadoutBeforeFWUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readout has been cancelelled....
        /// </summary>
        public static string MessageReadoutCancelled {
            get {
                return ResourceManager.GetString("MessageReadoutCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readout has been completed..
        /// </summary>
        public static string MessageReadoutCompleted {
            get {
                return ResourceManager.GetString("MessageReadoutCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Granting Storage Permission is essential to store logged data..
        /// </summary>
        public static string MessageReadoutGrantStoragePermissions {
            get {
                return ResourceManager.GetString("MessageReadoutGrantStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was an error during the readout process. This shuttle might not be parsed due to potential loss in communication..
        /// </summary>
        public static string MessageReadoutParseFailed {
            get {
                return ResourceManager.GetString("MessageReadoutParseFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Granting Storage Permission is essential to add app to readout queue..
        /// </summary>
        public static string MessageReadoutQueueGrantStoragePermissions {
            get {
                return ResourceManager.GetString("MessageReadoutQueueGrantStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adding app to readout queue requires Storage permissions. Please grant permissions in settings..
        /// </summary>
        public static string MessageReadoutQueueRationaleStoragePermissions {
            get {
                return ResourceManager.GetString("MessageReadoutQueueRationaleStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage permissions are required to store data to Read or Modify External directory..
        /// </summary>
        public static string MessageReadoutRationaleStoragePermissions {
            get {
                return ResourceManager.GetString("MessageReadoutRationaleStoragePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to NH2001; Unable to create reading configuration; Unable to create recovery configuration; Unable to create start stop time configuration; Unable to create trip threshold configuration; Unable to create button configuration; Unable to create burst configuration; Unable to create fast sample configuration; Unable to create battery type config; Unable to create analog channel config; Unable to create pulse channel 1 config; Unable to create pulse channel 2 config; Unable to create different logging intervals config; Unable to create multiple logging intervals config; Unable to create channel triggered logging config; Unable to create conductivity config; Unable to create permanent changes config; Unable to create switch deployment config; Unable to create external magnet switch config; Unable to create external logger detatch config; Unable to create device name config; Unable to upload config to logger; Unable to upload recovery config to logger; Unable to create old config to logger; Unable to generate config data for ST Pro; Unable to generate config data for HOBOnet; Unable to create custom setting configuration; Unable to create naming format configuration; Unable to create customer name configuration; Unable to create company name configuration; Unable to create case id configuration; Unable to create overwite file name configuration; Unable to parse login token response; Error Parsing Offset Calibration; Error Reading Calibration; Error downloading firmware; Error parsing hex to byte; Unable to parse login response; Unable to parse device details response; Unable to parse device details response; Unable to parse apple configuration response; Generic device read out error; Generic device config write error; Generic invalid value error; Cannot read or write device state when battery level is low; Battery level is 0; Received a null/invalid response; Unable to form send command request; Readout not completed; Offset calibration values are invalid; Error occured while processing response from formatting;  Error response from logger or Aynchronous command executed incorrectly; Generic network error; Generic web request error; Generic file error; Generic shuttle download/ recover error; Invalid interval configuration; Sending command Failed; Data plan didnt apply to device or encountered error; Error uploading file; Error downloading file; Network timeout; Logger time mis match; Need to relocate logger to open air due to continuous loss of readings during readout; Generic Bluetooth connect error; Permission not granted. Cannot upload data logged via HOBOBluetoothMobileApp until you grant access to read or modify external directory; Cannot set download password on logger; Eula has not been accepted at data logger; Cannot accept eula at data logger; Firmware transfer was cancelled; Device disconnected due to issues at hardware level; Error calculating range for advacned custom calibration.
        /// </summary>
        public static string MessageReadoutServiceError {
            get {
                return ResourceManager.GetString("MessageReadoutServiceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readout uploading data is in background. A notification will pop up if there is any problem with the upload..
        /// </summary>
        public static string MessageReadoutUploadBackground {
            get {
                return ResourceManager.GetString("MessageReadoutUploadBackground", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readout uploaded successfully. Are you sure you want to delete the readout source files to conserve space?.
        /// </summary>
        public static string MessageReadoutUploadDeleteConfirmation {
            get {
                return ResourceManager.GetString("MessageReadoutUploadDeleteConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enable cellular data or Wi-Fi to sync. Readout will be automatically synced once your phone is connected to the internet..
        /// </summary>
        public static string MessageReadoutUploadNoInternet {
            get {
                return ResourceManager.GetString("MessageReadoutUploadNoInternet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must be logged in to a registered VELRAVIK cloud account in order to sync data..
        /// </summary>
        public static string MessageReadoutUploadNoVELRAVIKCloudAccount {
            get {
                return ResourceManager.GetString("MessageReadoutUploadNoVELRAVIKCloudAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Readout successfully queued for uploading..
        /// </summary>
        public static string MessageReadoutUploadSuccessfull {
            get {
                return ResourceManager.GetString("MessageReadoutUploadSuccessfull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of uploads reached, please wait 5 minutes and try again..
        /// </summary>
        public static string MessageReadoutUploadToManyItemsUpload {
            get {
                return ResourceManager.GetString("MessageReadoutUploadToManyItemsUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logger recovery is required, this could result in data loss. Please retry readout to recover..
        /// </summary>
        public static string MessageRecoveryIsRequired {
            get {
                return ResourceManager.GetString("MessageRecoveryIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Conductivity.
        /// </summary>
        public static string MessageReferenceConductivity {
            get {
                return ResourceManager.GetString("MessageReferenceConductivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Water Level Values.
        /// </summary>
        public static string MessageReferenceReadings {
            get {
                return ResourceManager.GetString("MessageReferenceReadings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refreshing token....
        /// </summary>
        public static string MessageRefreshingToken {
            get {
                return ResourceManager.GetString("MessageRefreshingToken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully updated Reference Water Level Values..
        /// </summary>
        public static string MessageRefWaterLevelSaveSuccess {
            get {
                return ResourceManager.GetString("MessageRefWaterLevelSaveSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Configuration?.
        /// </summary>
        public static string MessageRemoveConfiguration {
            get {
                return ResourceManager.GetString("MessageRemoveConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Folder?.
        /// </summary>
        public static string MessageRemoveConfigurationGroup {
            get {
                return ResourceManager.GetString("MessageRemoveConfigurationGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Showing current WiFi Network requires Location permissions. Please enable Locations permissions from Settings..
        /// </summary>
        public static string MessageRequestLocationPermissionForCurrentWifiNetWork {
            get {
                return ResourceManager.GetString("MessageRequestLocationPermissionForCurrentWifiNetWork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset Burst Logging Config.
        /// </summary>
        public static string MessageResetBurstLoggingConfig {
            get {
                return ResourceManager.GetString("MessageResetBurstLoggingConfig", resourceCulture);
            }
        }
    }
}
