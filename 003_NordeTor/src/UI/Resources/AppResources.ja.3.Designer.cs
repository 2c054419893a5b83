namespace NordeTor.UI.Resources {
    using System;
    
    
    /// <summary>
    ///   Strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AppResources_ja {
        
        /// <summary>
        ///   Looks up a localized string similar to Sample interval: 5 min.
        /// </summary>
        public static string ConfigSingleIntervalOptionFiveMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFiveMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample interval: 4 hr.
        /// </summary>
        public static string ConfigSingleIntervalOptionFourHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFourHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample interval: 45 min.
        /// </summary>
        public static string ConfigSingleIntervalOptionFourtyFiveMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFourtyFiveMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample interval: 1 hr.
        /// </summary>
        public static string ConfigSingleIntervalOptionOneHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionOneHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample interval: 1 min.
        /// </summary>
        public static string ConfigSingleIntervalOptionOneMinute {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionOneMinute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample interval: 6 hr.
        /// </summary>
        public static string ConfigSingleIntervalOptionSixHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionSixHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample interval: 10 min.
        /// </summary>
        public static string ConfigSingleIntervalOptionTenMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTenMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample interval: 30 min.
        /// </summary>
        public static string ConfigSingleIntervalOptionThirtyMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionThirtyMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample interval: 3 hr.
        /// </summary>
        public static string ConfigSingleIntervalOptionThreeHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionThreeHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample interval: 12 hr.
        /// </summary>
        public static string ConfigSingleIntervalOptionTwelveHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTwelveHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample interval: 2 hr.
        /// </summary>
        public static string ConfigSingleIntervalOptionTwoHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTwoHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specific Conductance.
        /// </summary>
        public static string ConfigSpecificConductance {
            get {
                return ResourceManager.GetString("ConfigSpecificConductance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration completed successfully.
        /// </summary>
        public static string ConfigSuccessMessage {
            get {
                return ResourceManager.GetString("ConfigSuccessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature Coefficient (0.1 C or %).
        /// </summary>
        public static string ConfigTempCoefficient {
            get {
                return ResourceManager.GetString("ConfigTempCoefficient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature.
        /// </summary>
        public static string ConfigTemperature {
            get {
                return ResourceManager.GetString("ConfigTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To upload your logger information to Device Configuration Web, Data Logger, or MX Logger Management software, please connect to an internet connection and try again.
        ///
        ///Your logger will not start until you have connected once, with an internet connection.
        ///.
        /// </summary>
        public static string ConfigUploadWarningMessage {
            get {
                return ResourceManager.GetString("ConfigUploadWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ft.
        /// </summary>
        public static string ConfigurationNameFeet {
            get {
                return ResourceManager.GetString("ConfigurationNameFeet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to m.
        /// </summary>
        public static string ConfigurationNameMeter {
            get {
                return ResourceManager.GetString("ConfigurationNameMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Water Level = .
        /// </summary>
        public static string ConfigurationNameReferenceWaterLevel {
            get {
                return ResourceManager.GetString("ConfigurationNameReferenceWaterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Density = .
        /// </summary>
        public static string ConfigurationNameWaterDensity {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterDensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to from top of sensor to water surface = $.
        /// </summary>
        public static string ConfigurationNameWaterLevelUnit1 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to from water surface to reference point = $.
        /// </summary>
        public static string ConfigurationNameWaterLevelUnit2 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to from water surface to the bottom of sensor = $.
        /// </summary>
        public static string ConfigurationNameWaterLevelUnit3 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to from sensor to water surface = $.
        /// </summary>
        public static string ConfigurationNameWaterLevelUnit4 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration will not be saved. Data Logger  requires an internet connection to upload logger information to Device Configuration Web. Please enable wireless.
        ///
        ///Your logger will not start until you have connected once, with an internet connection.
        ///.
        /// </summary>
        public static string ConfigurationUploadMessage {
            get {
                return ResourceManager.GetString("ConfigurationUploadMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure &amp; Start.
        /// </summary>
        public static string ConfigureAndStartLabel {
            get {
                return ResourceManager.GetString("ConfigureAndStartLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure connection.
        /// </summary>
        public static string ConfigureConnectionLabel {
            get {
                return ResourceManager.GetString("ConfigureConnectionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure loggers.
        /// </summary>
        public static string ConfigureLoggers {
            get {
                return ResourceManager.GetString("ConfigureLoggers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration will not be saved. Please check that all fields are defined..
        /// </summary>
        public static string ConfigValidationMessage {
            get {
                return ResourceManager.GetString("ConfigValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passwords do not match. Please re-enter.
        /// </summary>
        public static string ConfirmPasswordMimatchError {
            get {
                return ResourceManager.GetString("ConfirmPasswordMimatchError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connected Sensors.
        /// </summary>
        public static string ConnectedSensors {
            get {
                return ResourceManager.GetString("ConnectedSensors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert Electrical Conductivity to Specific Conductance at .
        /// </summary>
        public static string ConvertElectricalConductivitytoSpecificConductanceat25 {
            get {
                return ResourceManager.GetString("ConvertElectricalConductivitytoSpecificConductanceat25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copyright © | 2023 TelnoTro | All Rights Reserved.
        /// </summary>
        public static string CopyRightInformation {
            get {
                return ResourceManager.GetString("CopyRightInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Counts.
        /// </summary>
        public static string Counts {
            get {
                return ResourceManager.GetString("Counts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter coupon code.
        /// </summary>
        public static string CouponCodePlaceHolder {
            get {
                return ResourceManager.GetString("CouponCodePlaceHolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create.
        /// </summary>
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File has already been selected..
        /// </summary>
        public static string CSVDataFileInfoDescription {
            get {
                return ResourceManager.GetString("CSVDataFileInfoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CT Size.
        /// </summary>
        public static string CTSize {
            get {
                return ResourceManager.GetString("CTSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Readings.
        /// </summary>
        public static string CurrentReadingsLabel {
            get {
                return ResourceManager.GetString("CurrentReadingsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Transformer.
        /// </summary>
        public static string CurrentTransformer {
            get {
                return ResourceManager.GetString("CurrentTransformer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daily Light Integral logging is not supported with this USB firmware. MX2201-series firmware version 8.45 or higher is required.
        ///.
        /// </summary>
        public static string DailyLightIntegralLoggingLimitationMessage {
            get {
                return ResourceManager.GetString("DailyLightIntegralLoggingLimitationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daily Solar Integral logging is not supported with this USB firmware. MX2202 firmware version 1.05 or higher is required.
        ///.
        /// </summary>
        public static string DailySolarIntegralLoggingLimitationMessage {
            get {
                return ResourceManager.GetString("DailySolarIntegralLoggingLimitationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjusted DO.
        /// </summary>
        public static string DataAssistantTypeAdjustedDO {
            get {
                return ResourceManager.GetString("DataAssistantTypeAdjustedDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while uplading file.
        /// </summary>
        public static string DataFileErrorMessage {
            get {
                return ResourceManager.GetString("DataFileErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export and share.
        /// </summary>
        public static string DataFileExportAndShare {
            get {
                return ResourceManager.GetString("DataFileExportAndShare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete  file(s)?  
        ///.
        /// </summary>
        public static string DataFileInfoDescription {
            get {
                return ResourceManager.GetString("DataFileInfoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select download file name.
        /// </summary>
        public static string DataFileInfoMessage {
            get {
                return ResourceManager.GetString("DataFileInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select file.
        /// </summary>
        public static string DataFilePickerSelectFile {
            get {
                return ResourceManager.GetString("DataFilePickerSelectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select .hobo or .csv files.
        /// </summary>
        public static string DataFilePickerTitle {
            get {
                return ResourceManager.GetString("DataFilePickerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed….
        /// </summary>
        public static string DataFileStatusFailed {
            get {
                return ResourceManager.GetString("DataFileStatusFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In progress…..
        /// </summary>
        public static string DataFileStatusInProgress {
            get {
                return ResourceManager.GetString("DataFileStatusInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsuccessful attempt..
        /// </summary>
        public static string DataFileStatusRetry {
            get {
                return ResourceManager.GetString("DataFileStatusRetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uploaded….
        /// </summary>
        public static string DataFileStatusSuccess {
            get {
                return ResourceManager.GetString("DataFileStatusSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting….
        /// </summary>
        public static string DataFileStatusWaiting {
            get {
                return ResourceManager.GetString("DataFileStatusWaiting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data plan details.
        /// </summary>
        public static string DataPlanDetailsLabel {
            get {
                return ResourceManager.GetString("DataPlanDetailsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your data plan has expired..
        /// </summary>
        public static string DataPlanExpired {
            get {
                return ResourceManager.GetString("DataPlanExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please contact your service satisfaction manager or call to purchase a new data plan..
        /// </summary>
        public static string DataPlanExpiredMessage {
            get {
                return ResourceManager.GetString("DataPlanExpiredMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your data plan expires in.
        /// </summary>
        public static string DataPlanExpiresIn {
            get {
                return ResourceManager.GetString("DataPlanExpiresIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Payload.
        /// </summary>
        public static string DataPlanMxDataText {
            get {
                return ResourceManager.GetString("DataPlanMxDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh Time.
        /// </summary>
        public static string DataPlanMxSpeedText {
            get {
                return ResourceManager.GetString("DataPlanMxSpeedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your data plan will expire in 30 days. Please contact your service satisfaction manager or call to renew your plan..
        /// </summary>
        public static string DataPlanRenewMessage {
            get {
                return ResourceManager.GetString("DataPlanRenewMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Plan will expire on.
        /// </summary>
        public static string DataPlanWillExpire {
            get {
                return ResourceManager.GetString("DataPlanWillExpire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error: Please specify either a constant barometric pressure or atmospheric pressure data source..
        /// </summary>
        public static string DataSourceConstBaroValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstBaroValMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error: Please specify either a constant salinity or barometric pressure and conductivity data sources..
        /// </summary>
        public static string DataSourceConstSalinityValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstSalinityValMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error: Please specify either a constant specific conductance or barometric pressure and conductivity data sources..
        /// </summary>
        public static string DataSourceConstSpecConductanceValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstSpecConductanceValMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Source was created for DO concentration from: .
        /// </summary>
        public static string DataSourceCreatedForDOFromMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedForDOFromMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Source was created for the Conductance calibration conversion from: .
        /// </summary>
        public static string DataSourceCreatedFromConductivityAssistantMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromConductivityAssistantMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Source was created for kWh from: .
        /// </summary>
        public static string DataSourceCreatedFromkwhAssistant {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromkwhAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Source was created from: .
        /// </summary>
        public static string DataSourceCreatedFromMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Source was created for Pulse Scaling from: .
        /// </summary>
        public static string DataSourceCreatedFromPulseScalingAssistant {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromPulseScalingAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error: Please provide the external baro source file for specific conductivity at depth..
        /// </summary>
        public static string DataSourceExternalFileMessage {
            get {
                return ResourceManager.GetString("DataSourceExternalFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Sources.
        /// </summary>
        public static string DataSourceSectionKey {
            get {
                return ResourceManager.GetString("DataSourceSectionKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Source.
        /// </summary>
        public static string DataSourceSubSection {
            get {
                return ResourceManager.GetString("DataSourceSubSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date/Time.
        /// </summary>
        public static string DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dec.
        /// </summary>
        public static string DecemberMonthLabel {
            get {
                return ResourceManager.GetString("DecemberMonthLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to °C.
        /// </summary>
        public static string DegreeCelciusSymbol {
            get {
                return ResourceManager.GetString("DegreeCelciusSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to °F.
        /// </summary>
        public static string DegreeFahrenheitSymbol {
            get {
                return ResourceManager.GetString("DegreeFahrenheitSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all content after download.
        /// </summary>
        public static string DeleteContentAfterDownload {
            get {
                return ResourceManager.GetString("DeleteContentAfterDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete file after download.
        /// </summary>
        public static string DeleteFileAfterDownload {
            get {
                return ResourceManager.GetString("DeleteFileAfterDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete File.
        /// </summary>
        public static string DeleteFileHeader {
            get {
                return ResourceManager.GetString("DeleteFileHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete file?.
        /// </summary>
        public static string DeleteFileMessage {
            get {
                return ResourceManager.GetString("DeleteFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Group.
        /// </summary>
        public static string DeleteGroupHeader {
            get {
                return ResourceManager.GetString("DeleteGroupHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete group?.
        /// </summary>
        public static string DeleteGroupMessage {
            get {
                return ResourceManager.GetString("DeleteGroupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete x.hobo file.
        /// </summary>
        public static string DeletexofyFile {
            get {
                return ResourceManager.GetString("DeletexofyFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting shuttle files....
        /// </summary>
        public static string DeletingShuttleFiles {
            get {
                return ResourceManager.GetString("DeletingShuttleFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} ({1}).
        /// </summary>
        public static string DeploymentNumAndDate {
            get {
                return ResourceManager.GetString("DeploymentNumAndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Derived series.
        /// </summary>
        public static string DerivedSeries {
            get {
                return ResourceManager.GetString("DerivedSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid, the calibration was not successful..
        /// </summary>
        public static string DescCaibrationInvalid {
            get {
                return ResourceManager.GetString("DescCaibrationInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration point has been captured and is transitioning to stable. Please wait..
        /// </summary>
        public static string DescCaibrationStablising {
            get {
                return ResourceManager.GetString("DescCaibrationStablising", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unstable. The calibration was not successful. Please verify solution concentration and temperature and retry..
        /// </summary>
        public static string DescCaibrationUnstable {
            get {
                return ResourceManager.GetString("DescCaibrationUnstable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration was successful!.
        /// </summary>
        public static string DescCaibrationValid {
            get {
                return ResourceManager.GetString("DescCaibrationValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibrated.
        /// </summary>
        public static string DescCalibrationCalibrating {
            get {
                return ResourceManager.GetString("DescCalibrationCalibrating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid..
        /// </summary>
        public static string DescCalibrationInvalidNew {
            get {
                return ResourceManager.GetString("DescCalibrationInvalidNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unstable.
        /// </summary>
        public static string DescCalibrationUnstableNew {
            get {
                return ResourceManager.GetString("DescCalibrationUnstableNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to wait until the sensor is fully submerged. Enter distance from the ground to the water surface. This distance does not need to be a whole number..
        /// </summary>
        public static string DescriptionWizardWaterLevelAbove {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelAbove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to wait until the sensor is in the air just above the water surface. Enter the distance from the ground to the bottom of the sensor. This distance does not need to be a whole number..
        /// </summary>
        public static string DescriptionWizardWaterLevelBelow {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelBelow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to wait until the sensor is fully submerged and the cover screen placed perpendicularly beneath the sensor. Enter the distance from the cover screen to the water surface..
        /// </summary>
        public static string DescriptionWizardWaterLevelHeight {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Logger access location. This is required for bluetooth communication to work..
        /// </summary>
        public static string DeviceAccessLocationPromptText {
            get {
                return ResourceManager.GetString("DeviceAccessLocationPromptText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device Type.
        /// </summary>
        public static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dismiss.
        /// </summary>
        public static string Dismiss {
            get {
                return ResourceManager.GetString("Dismiss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Always dismiss.
        /// </summary>
        public static string DismissAlways {
            get {
                return ResourceManager.GetString("DismissAlways", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dismiss connect to MX Gateway reminder?.
        /// </summary>
        public static string DismissMXGatewayReminder {
            get {
                return ResourceManager.GetString("DismissMXGatewayReminder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dismiss once.
        /// </summary>
        public static string DismissOnce {
            get {
                return ResourceManager.GetString("DismissOnce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter Pressure value greater than zero..
        /// </summary>
        public static string DOAssistantCalibPointAdjBaroValMessage {
            get {
                return ResourceManager.GetString("DOAssistantCalibPointAdjBaroValMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error: DO value can not be Zero at two point adjustment..
        /// </summary>
        public static string DOAssistantCalibPointAdjDoMeterValMessage {
            get {
                return ResourceManager.GetString("DOAssistantCalibPointAdjDoMeterValMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter DO value greater than zero..
        /// </summary>
        public static string DOBaroDataFileInfoMessage {
            get {
                return ResourceManager.GetString("DOBaroDataFileInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Calibration Date.
        /// </summary>
        public static string DOCalDateTitle {
            get {
                return ResourceManager.GetString("DOCalDateTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to adjust Gain. 
        ///.
        /// </summary>
        public static string DOCalibrationGainAdjustmentErrorMessage {
            get {
                return ResourceManager.GetString("DOCalibrationGainAdjustmentErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to adjust Offset..
        /// </summary>
        public static string DOCalibrationOffsetAdjustmentErrorMessage {
            get {
                return ResourceManager.GetString("DOCalibrationOffsetAdjustmentErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to continue?.
        /// </summary>
        public static string DOCalRessetToFactoryDefaultPopupConfirm {
            get {
                return ResourceManager.GetString("DOCalRessetToFactoryDefaultPopupConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The current user DO calibration of the logger will be replaced with Factory Default calibration.
        ///.
        /// </summary>
        public static string DOCalRessetToFactoryDefaultPopupMessage {
            get {
                return ResourceManager.GetString("DOCalRessetToFactoryDefaultPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capping cap tip must be sufficiently hydrated prior to capping (see manual). To apply field cal, press O.K.
        ///.
        /// </summary>
        public static string DOCalResultPendingPopupMessage {
            get {
                return ResourceManager.GetString("DOCalResultPendingPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optional.
        /// </summary>
        public static string DOCalResultPendingPopupTitle {
            get {
                return ResourceManager.GetString("DOCalResultPendingPopupTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Calibration.
        /// </summary>
        public static string DOCalTitle {
            get {
                return ResourceManager.GetString("DOCalTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Cap Expires.
        /// </summary>
        public static string DOCapExpiresMessage {
            get {
                return ResourceManager.GetString("DOCapExpiresMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Cap Initialized.
        /// </summary>
        public static string DOCapInitializedMessage {
            get {
                return ResourceManager.GetString("DOCapInitializedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Cap Manufactured.
        /// </summary>
        public static string DOCapManufacturedMessage {
            get {
                return ResourceManager.GetString("DOCapManufacturedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Concentration Calibration.
        /// </summary>
        public static string DOConcentrationCalTitle {
            get {
                return ResourceManager.GetString("DOConcentrationCalTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A new Data Source called Adjusted DO has been created for this data file. The Adjusted DO can be plotted and exported with this data file..
        /// </summary>
        public static string DODataAssistantAppliedMessage {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A new Data Source called Adjusted DO has been created for this data file. The Adjusted DO can be plotted and exported with this data file. This source can be converted to percent saturation (i.e., HOBO DO ref), or mg/l (i.e., HOBO DO ref, salinity, barometric) using the respective Data Source Options..
        /// </summary>
        public static string DODataAssistantAppliedMessageU26 {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedMessageU26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Source Created.
        /// </summary>
        public static string DODataAssistantAppliedTitle {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO data source created.
        /// </summary>
        public static string DODataAssistantAppliedTitleU26 {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedTitleU26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error!
        ///Error: Please provide valid barometric pressure value..
        /// </summary>
        public static string DODataAssistantFieldCalibrationBaroErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationBaroErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error!
        ///Error: Please provide valid DO values..
        /// </summary>
        public static string DODataAssistantFieldCalibrationErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error!
        ///Error: Please place at least two cursor points within the loaded data..
        /// </summary>
        public static string DODataAssistantFieldCalibrationPointsErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationPointsErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error!
        ///Error: Please select either field calibration once or between..
        /// </summary>
        public static string DODataAssistantNoActionSelectedErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantNoActionSelectedErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error! Please place at least two cursor points within the loaded data. These cursors are used as reference points for the DO sensor calibration..
        /// </summary>
        public static string DODataAssistantReportBetweenErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantReportBetweenErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Adjustment.
        /// </summary>
        public static string DODataAssistantTitleU26 {
            get {
                return ResourceManager.GetString("DODataAssistantTitleU26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No, I&apos;ll Wait.
        /// </summary>
        public static string DontStop {
            get {
                return ResourceManager.GetString("DontStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO % Saturation Calibration.
        /// </summary>
        public static string DOPctSaturationCalTitle {
            get {
                return ResourceManager.GetString("DOPctSaturationCalTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter DO value greated than zero..
        /// </summary>
        public static string DOSalinityDataFileInfoMessage {
            get {
                return ResourceManager.GetString("DOSalinityDataFileInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Cap has expired. Please replace the sensor cap. Denote the replacement by writing &quot;REPLACED&quot; in the Notes or Calibration Notes..
        /// </summary>
        public static string DOSensorCapExpiredConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredConfigPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Cap has expired. Please replace the sensor cap. Denote the replacement by writing &quot;REPLACED&quot; in the Notes or Calibration Notes..
        /// </summary>
        public static string DOSensorCapExpiredLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredLabCalibPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Cap has expired. Please replace the sensor cap. Denote the replacement by writing &quot;REPLACED&quot;. .
        /// </summary>
        public static string DOSensorCapExpiredMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Cap serial number is missing. Please enter the sensor cap serial number in the Notes or Calibration Notes..
        /// </summary>
        public static string DOSensorCapMissingConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingConfigPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Cap serial number is missing. Please enter the sensor cap serial number in the Notes or Calibration Notes..
        /// </summary>
        public static string DOSensorCapMissingLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingLabCalibPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Cap serial number is missing. Please enter the sensor cap serial number in the Notes or Calibration Notes.
        ///.
        /// </summary>
        public static string DOSensorCapMissingMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capping cap tip must be sufficiently hydrated prior to capping (see manual). To apply field cal, press O.K.
        ///.
        /// </summary>
        public static string DOSensorCapUninitializedConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedConfigPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capping cap tip must be sufficiently hydrated prior to capping (see manual). To apply field cal, press O.K.
        ///.
        /// </summary>
        public static string DOSensorCapUninitializedLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedLabCalibPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capping cap tip must be sufficiently hydrated prior to capping (see manual).
        ///.
        /// </summary>
        public static string DOSensorCapUninitializedMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download Data.
        /// </summary>
        public static string DownloadDataLabel {
            get {
                return ResourceManager.GetString("DownloadDataLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloaded.
        /// </summary>
        public static string Downloaded {
            get {
                return ResourceManager.GetString("Downloaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authentication failed! Please authenticate the download..
        /// </summary>
        public static string DownloadStatusAuthenticationFailed {
            get {
                return ResourceManager.GetString("DownloadStatusAuthenticationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Canceled….
        /// </summary>
        public static string DownloadStatusCanceled {
            get {
                return ResourceManager.GetString("DownloadStatusCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Establishing connection.
        /// </summary>
        public static string DownloadStatusConnecting {
            get {
                return ResourceManager.GetString("DownloadStatusConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download connection lost! Please move closer to the logger and try downloading again..
        /// </summary>
        public static string DownloadStatusDownloadConnectionLost {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadConnectionLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download Failed! Please change the &quot;Automatically Lock&quot; Configuration. Default value is 10 Minutes. The logger may stop communicating with the device during prepratory phase before data offload where it&apos;s completing usable data fetch operation..
        /// </summary>
        public static string DownloadStatusDownloadFailed {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download failed! Connection lost..
        /// </summary>
        public static string DownloadStatusDownloadFailedConnectionLost {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadFailedConnectionLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloading.
        /// </summary>
        public static string DownloadStatusDownloading {
            get {
                return ResourceManager.GetString("DownloadStatusDownloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloading….
        /// </summary>
        public static string DownloadStatusDownloadSucess {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadSucess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to Download..
        /// </summary>
        public static string DownloadStatusEmptyLogger {
            get {
                return ResourceManager.GetString("DownloadStatusEmptyLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsuccessful attempt..
        /// </summary>
        public static string DownloadStatusRetrying {
            get {
                return ResourceManager.GetString("DownloadStatusRetrying", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting….
        /// </summary>
        public static string DownloadStatusWaiting {
            get {
                return ResourceManager.GetString("DownloadStatusWaiting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please confirm the burst interval setting of the U30 master station. Once the U30 master station has sent the correct command it can take between 3 to 10 minutes for the dependent loggers to communitcate successfully with it. If the U30 is set to dependent, then it should store, otherwise the stored data is lost..
        /// </summary>
        public static string DurationSetConfirmationLabel {
            get {
                return ResourceManager.GetString("DurationSetConfirmationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Widget.
        /// </summary>
        public static string EditWidget {
            get {
                return ResourceManager.GetString("EditWidget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Factory Calibrated.
        /// </summary>
        public static string ElectricalConductivityFactoryCalibrated {
            get {
                return ResourceManager.GetString("ElectricalConductivityFactoryCalibrated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Calibrated.
        /// </summary>
        public static string ElectricalConductivityUserCalibrated {
            get {
                return ResourceManager.GetString("ElectricalConductivityUserCalibrated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please confirm password..
        /// </summary>
        public static string EmptyConfirmPasswordError {
            get {
                return ResourceManager.GetString("EmptyConfirmPasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password should not be empty..
        /// </summary>
        public static string EmptyPasswordError {
            get {
                return ResourceManager.GetString("EmptyPasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable analytics and collect information about my device to help improve Hobo Graph.
        ///We will collect device information that is meaningful to our business.  Hobo Data Graph does not collect or use any of your personal information in accordance with Telnotro’s privacy policy and state of Massachusetts regulations. No personal information will be shared or sold to outside parties. By clicking enable analytics, you agree and expressly consent to the transmission of data..
        /// </summary>
        public static string EnableAnalyticsDisclaimer {
            get {
                return ResourceManager.GetString("EnableAnalyticsDisclaimer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For your data to be uploaded to Hobo Graph, please enable wireless and connect to an internet connection..
        /// </summary>
        public static string EnableUploadMessage {
            get {
                return ResourceManager.GetString("EnableUploadMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1 point only.
        /// </summary>
        public static string Endcalibrationpoint {
            get {
                return ResourceManager.GetString("Endcalibrationpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End Date.
        /// </summary>
        public static string EndDateLabel {
            get {
                return ResourceManager.GetString("EndDateLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Ending Temperature or Ending Specific Conductance Value needs to be between -5 to 80 degC or 100 to 250000 μS/cm..
        /// </summary>
        public static string EndingCalibPointMeasurementInvalidMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointMeasurementInvalidMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add 2nd Calibration Point..
        /// </summary>
        public static string EndingCalibPointMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Barometric Source Data Configured..
        /// </summary>
        public static string EndingCalibPointNoBaroDataMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointNoBaroDataMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Salinity Source Data Configured..
        /// </summary>
        public static string EndingCalibPointNoSalinityDataMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointNoSalinityDataMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ending Calibration Point value of 0 is invalid. Please enter a non-zero value..
        /// </summary>
        public static string EndingCalibPointValue0Message {
            get {
                return ResourceManager.GetString("EndingCalibPointValue0Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ending Calibration Point conductance must be greater than 0..
        /// </summary>
        public static string EndingCalibrationPointConductanceMustBeGreaterThan0 {
            get {
                return ResourceManager.GetString("EndingCalibrationPointConductanceMustBeGreaterThan0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only ending calibration point will be plotted..
        /// </summary>
        public static string Endpointonly {
            get {
                return ResourceManager.GetString("Endpointonly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Energy.
        /// </summary>
        public static string Energy {
            get {
                return ResourceManager.GetString("Energy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Energy in kWh.
        /// </summary>
        public static string EnergyInkWh {
            get {
                return ResourceManager.GetString("EnergyInkWh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Energy series: .
        /// </summary>
        public static string EnergySeriesNullErrorMsg {
            get {
                return ResourceManager.GetString("EnergySeriesNullErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Energy Transducer.
        /// </summary>
        public static string EnergyTransducer {
            get {
                return ResourceManager.GetString("EnergyTransducer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter current barometric pressure value .
        /// </summary>
        public static string EnterBaroPressurePrompt {
            get {
                return ResourceManager.GetString("EnterBaroPressurePrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter code.
        /// </summary>
        public static string EnterCodeText {
            get {
                return ResourceManager.GetString("EnterCodeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to exemptions, tax status, and method of payment will be entered here later.
        /// </summary>
        public static string EnteredHereLabel {
            get {
                return ResourceManager.GetString("EnteredHereLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The MX Gateway MX2201-x16 includes two Wi-Fi access points. There will be one SSID with a name ending in -AP and another ending in -CM. The CM SSID is for joint management mode configuration. Please do not configure this logger with CM mode. .
        /// </summary>
        public static string EnterWifiDetailsManuallyMessage {
            get {
                return ResourceManager.GetString("EnterWifiDetailsManuallyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Ocurred while configuring Question SensorDO and %Saturation.
        /// </summary>
        public static string ErrorApplyingPercentSaturationAssistant {
            get {
                return ResourceManager.GetString("ErrorApplyingPercentSaturationAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Ocurred while configuring Question MAx DO pressure sensor and Water Level.
        /// </summary>
        public static string ErrorApplyingWaterLevelAssistant {
            get {
                return ResourceManager.GetString("ErrorApplyingWaterLevelAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred while authenticating device..
        /// </summary>
        public static string ErrorAuthenticateDevice {
            get {
                return ResourceManager.GetString("ErrorAuthenticateDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred while authenticating device..
        /// </summary>
        public static string ErrorAuthenticateGateway {
            get {
                return ResourceManager.GetString("ErrorAuthenticateGateway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bootload failed! Please move closer to the logger and try again..
        /// </summary>
        public static string ErrorBootloadOperationTimedout {
            get {
                return ResourceManager.GetString("ErrorBootloadOperationTimedout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter Burst configuration values.
        ///.
        /// </summary>
        public static string ErrorBurstConfigurationRequired {
            get {
                return ResourceManager.GetString("ErrorBurstConfigurationRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Burst logging interval cannot be 0..
        /// </summary>
        public static string ErrorBurstLoggingCannotBeZero {
            get {
                return ResourceManager.GetString("ErrorBurstLoggingCannotBeZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Burst Logging Interval must be less than Logging Interval..
        /// </summary>
        public static string ErrorBurstLoggingIntMustBeLessLoggingInt {
            get {
                return ResourceManager.GetString("ErrorBurstLoggingIntMustBeLessLoggingInt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Burst logging can be configured only if sampling interval is set. Please enter your sampling interval..
        /// </summary>
        public static string ErrorBurstLoggingModeSamplingInterval {
            get {
                return ResourceManager.GetString("ErrorBurstLoggingModeSamplingInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Burst logging interval should be multiple of 5..
        /// </summary>
        public static string ErrorBurstLoggngIntGreaterEqual5 {
            get {
                return ResourceManager.GetString("ErrorBurstLoggngIntGreaterEqual5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select &quot;Button push mode&quot; Type of Start.
        ///.
        /// </summary>
        public static string ErrorButtonPushOptionCannotStopTime {
            get {
                return ResourceManager.GetString("ErrorButtonPushOptionCannotStopTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select Type of Data for Reference Water Level or ref point..
        /// </summary>
        public static string ErrorCalibratingRefWaterLevel {
            get {
                return ResourceManager.GetString("ErrorCalibratingRefWaterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network could not be connected, please try again later. Please verify that you are entering correct wifi network password and that your network supports logger configuration (some networks require registration). If error still persists, .
        /// </summary>
        public static string ErrorConnectingToNetwork {
            get {
                return ResourceManager.GetString("ErrorConnectingToNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection to the device has timed out.
        ///Please ensure that the logger is detected and move closer if necessary..
        /// </summary>
        public static string ErrorConnectionTimeout {
            get {
                return ResourceManager.GetString("ErrorConnectionTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection to the device was closed.
        ///This could happen if the logger sleeps, goes out of range or is in use by another device..
        /// </summary>
        public static string ErrorConnectionToDeviceClosed {
            get {
                return ResourceManager.GetString("ErrorConnectionToDeviceClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error converting Ending Conductivity value. Please verify value is numerical..
        /// </summary>
        public static string ErrorConvertingEndingConductivityValue {
            get {
                return ResourceManager.GetString("ErrorConvertingEndingConductivityValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error converting Ending Temperature value. Please verify value is numerical..
        /// </summary>
        public static string ErrorConvertingEndingTemperatureValue {
            get {
                return ResourceManager.GetString("ErrorConvertingEndingTemperatureValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error converting Starting Conductivity value. Please verify value is numerical..
        /// </summary>
        public static string ErrorConvertingStartingConductivityValue {
            get {
                return ResourceManager.GetString("ErrorConvertingStartingConductivityValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error converting Starting Temperature value to number.
        /// </summary>
        public static string ErrorConvertingStartingTemperatureValue {
            get {
                return ResourceManager.GetString("ErrorConvertingStartingTemperatureValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data logger unable to update header configuration..
        /// </summary>
        public static string ErrorCorruptHeaderDetected {
            get {
                return ResourceManager.GetString("ErrorCorruptHeaderDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occured while corrupting header!.
        /// </summary>
        public static string ErrorCorruptingHeader {
            get {
                return ResourceManager.GetString("ErrorCorruptingHeader", resourceCulture);
            }
        }
    }
}
