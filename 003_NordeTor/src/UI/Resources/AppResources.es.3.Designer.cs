namespace NordeTor.UI.Resources {
    /// <summary>
    ///  Strongly-typed and parameterized string resources.
    /// </summary>
    public partial class AppResources_es {
        /// <summary>
        ///  Looks up a localized string similar to 5 Minutes.
        /// </summary>
        public static string ConfigSingleIntervalOptionFiveMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFiveMinutes", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to 4 Hours.
        /// </summary>
        public static string ConfigSingleIntervalOptionFourHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFourHour", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to 45 Minutes.
        /// </summary>
        public static string ConfigSingleIntervalOptionFourtyFiveMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFourtyFiveMinutes", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to 1 Hour.
        /// </summary>
        public static string ConfigSingleIntervalOptionOneHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionOneHour", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to 1 Minute.
        /// </summary>
        public static string ConfigSingleIntervalOptionOneMinute {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionOneMinute", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to 6 Hours.
        /// </summary>
        public static string ConfigSingleIntervalOptionSixHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionSixHour", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to 10 Minutes.
        /// </summary>
        public static string ConfigSingleIntervalOptionTenMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTenMinutes", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to 30 Minutes.
        /// </summary>
        public static string ConfigSingleIntervalOptionThirtyMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionThirtyMinutes", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to 3 Hours.
        /// </summary>
        public static string ConfigSingleIntervalOptionThreeHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionThreeHour", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to 12 Hours.
        /// </summary>
        public static string ConfigSingleIntervalOptionTwelveHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTwelveHour", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to 2 Hours.
        /// </summary>
        public static string ConfigSingleIntervalOptionTwoHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTwoHour", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Specific Conductance.
        /// </summary>
        public static string ConfigSpecificConductance {
            get {
                return ResourceManager.GetString("ConfigSpecificConductance", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Configuration Upload Successful.
        /// </summary>
        public static string ConfigSuccessMessage {
            get {
                return ResourceManager.GetString("ConfigSuccessMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Temp Coefficient.
        /// </summary>
        public static string ConfigTempCoefficient {
            get {
                return ResourceManager.GetString("ConfigTempCoefficient", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Temperature.
        /// </summary>
        public static string ConfigTemperature {
            get {
                return ResourceManager.GetString("ConfigTemperature", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Please download the data before uploading the configuration as it would delete the previous data..
        /// </summary>
        public static string ConfigUploadWarningMessage {
            get {
                return ResourceManager.GetString("ConfigUploadWarningMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Feet.
        /// </summary>
        public static string ConfigurationNameFeet {
            get {
                return ResourceManager.GetString("ConfigurationNameFeet", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Meter.
        /// </summary>
        public static string ConfigurationNameMeter {
            get {
                return ResourceManager.GetString("ConfigurationNameMeter", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Reference Water Level.
        /// </summary>
        public static string ConfigurationNameReferenceWaterLevel {
            get {
                return ResourceManager.GetString("ConfigurationNameReferenceWaterLevel", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Water Density.
        /// </summary>
        public static string ConfigurationNameWaterDensity {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterDensity", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Height Above Sensor to Surface of Water (H-A).
        /// </summary>
        public static string ConfigurationNameWaterLevelUnit1 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit1", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Depth of Water Above Sensor (H-B).
        /// </summary>
        public static string ConfigurationNameWaterLevelUnit2 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit2", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Effective Depth of Water (H-C).
        /// </summary>
        public static string ConfigurationNameWaterLevelUnit3 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit3", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Custom Water Level.
        /// </summary>
        public static string ConfigurationNameWaterLevelUnit4 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit4", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Please connect to your MX using wi-fi or USB Cable so that we can upload your configuration file to your MX.
        /// </summary>
        public static string ConfigurationUploadMessage {
            get {
                return ResourceManager.GetString("ConfigurationUploadMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Configure and Start.
        /// </summary>
        public static string ConfigureAndStartLabel {
            get {
                return ResourceManager.GetString("ConfigureAndStartLabel", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Configure Connection.
        /// </summary>
        public static string ConfigureConnectionLabel {
            get {
                return ResourceManager.GetString("ConfigureConnectionLabel", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Configure Loggers.
        /// </summary>
        public static string ConfigureLoggers {
            get {
                return ResourceManager.GetString("ConfigureLoggers", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Please enter a valid integer value.
        /// </summary>
        public static string ConfigValidationMessage {
            get {
                return ResourceManager.GetString("ConfigValidationMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Confirmation password does not match the password.
        /// </summary>
        public static string ConfirmPasswordMimatchError {
            get {
                return ResourceManager.GetString("ConfirmPasswordMimatchError", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to No devices connected..
        /// </summary>
        public static string ConnectedSensors {
            get {
                return ResourceManager.GetString("ConnectedSensors", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Convert Electrical Conductivity to Specific Conductance at 25.
        /// </summary>
        public static string ConvertElectricalConductivitytoSpecificConductanceat25 {
            get {
                return ResourceManager.GetString("ConvertElectricalConductivitytoSpecificConductanceat25", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to the copyright notice.
        /// </summary>
        public static string CopyRightInformation {
            get {
                return ResourceManager.GetString("CopyRightInformation", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Counts.
        /// </summary>
        public static string Counts {
            get {
                return ResourceManager.GetString("Counts", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Enter coupon code.
        /// </summary>
        public static string CouponCodePlaceHolder {
            get {
                return ResourceManager.GetString("CouponCodePlaceHolder", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Create.
        /// </summary>
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to The chosen file must be in .csv format..
        /// </summary>
        public static string CSVDataFileInfoDescription {
            get {
                return ResourceManager.GetString("CSVDataFileInfoDescription", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Current Transformer Size.
        /// </summary>
        public static string CTSize {
            get {
                return ResourceManager.GetString("CTSize", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Current Readings.
        /// </summary>
        public static string CurrentReadingsLabel {
            get {
                return ResourceManager.GetString("CurrentReadingsLabel", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Current CT.
        /// </summary>
        public static string CurrentTransformer {
            get {
                return ResourceManager.GetString("CurrentTransformer", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Your configuration was NOT successful because daily light integral is not a valid calculation when All Loggers have 1 minute logging intervals.
        /// </summary>
        public static string DailyLightIntegralLoggingLimitationMessage {
            get {
                return ResourceManager.GetString("DailyLightIntegralLoggingLimitationMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Your configuration was NOT successful because daily solar integral is not a valid calculation when All Loggers have 1 minute logging intervals.
        /// </summary>
        public static string DailySolarIntegralLoggingLimitationMessage {
            get {
                return ResourceManager.GetString("DailySolarIntegralLoggingLimitationMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Adjusted DO.
        /// </summary>
        public static string DataAssistantTypeAdjustedDO {
            get {
                return ResourceManager.GetString("DataAssistantTypeAdjustedDO", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to MX Power Data Ingest AI is unable to process the data file. Please retry in a few minutes..
        /// </summary>
        public static string DataFileErrorMessage {
            get {
                return ResourceManager.GetString("DataFileErrorMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Export and Share CSV File.
        /// </summary>
        public static string DataFileExportAndShare {
            get {
                return ResourceManager.GetString("DataFileExportAndShare", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to The Compensated DO (DOSAT) calculation has been updated to use the non-temperature corrected 1013.25MB atmospheric pressure value as specified by BOTWAY 2024 White Paper best practices. The Hobo U26 firmware still uses the older legacy calculation. If you&apos;re analyzing these different DO data streams, you will notice a slight difference since Hobo’s updated logic corrected an earlier error that caused the default sea level pressure to be 1014.431 mb when station pressure calculation was preferred..
        /// </summary>
        public static string DataFileInfoDescription {
            get {
                return ResourceManager.GetString("DataFileInfoDescription", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Upload data files from your logger or portable shuttle and then choose the desired parameters to analyze the data..
        /// </summary>
        public static string DataFileInfoMessage {
            get {
                return ResourceManager.GetString("DataFileInfoMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Select File.
        /// </summary>
        public static string DataFilePickerSelectFile {
            get {
                return ResourceManager.GetString("DataFilePickerSelectFile", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Please select your data file..
        /// </summary>
        public static string DataFilePickerTitle {
            get {
                return ResourceManager.GetString("DataFilePickerTitle", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Failed.
        /// </summary>
        public static string DataFileStatusFailed {
            get {
                return ResourceManager.GetString("DataFileStatusFailed", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to In Progress.
        /// </summary>
        public static string DataFileStatusInProgress {
            get {
                return ResourceManager.GetString("DataFileStatusInProgress", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Retry.
        /// </summary>
        public static string DataFileStatusRetry {
            get {
                return ResourceManager.GetString("DataFileStatusRetry", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Ready.
        /// </summary>
        public static string DataFileStatusSuccess {
            get {
                return ResourceManager.GetString("DataFileStatusSuccess", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Waiting.
        /// </summary>
        public static string DataFileStatusWaiting {
            get {
                return ResourceManager.GetString("DataFileStatusWaiting", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Data Plan Details.
        /// </summary>
        public static string DataPlanDetailsLabel {
            get {
                return ResourceManager.GetString("DataPlanDetailsLabel", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Your data plan has expired.
        ///Upload service is not available..
        /// </summary>
        public static string DataPlanExpired {
            get {
                return ResourceManager.GetString("DataPlanExpired", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Your data plan has expired. Please renew your subscription to continue uploading data..
        /// </summary>
        public static string DataPlanExpiredMessage {
            get {
                return ResourceManager.GetString("DataPlanExpiredMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Your data plan expires in {0}..
        /// </summary>
        public static string DataPlanExpiresIn {
            get {
                return ResourceManager.GetString("DataPlanExpiresIn", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to \n     Data Plan: Custom \n .
        /// </summary>
        public static string DataPlanMxDataText {
            get {
                return ResourceManager.GetString("DataPlanMxDataText", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to \n      Speed: Custom \n .
        /// </summary>
        public static string DataPlanMxSpeedText {
            get {
                return ResourceManager.GetString("DataPlanMxSpeedText", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Please renew your Data Plan or email support for support..
        /// </summary>
        public static string DataPlanRenewMessage {
            get {
                return ResourceManager.GetString("DataPlanRenewMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Your data plan will expire in the next {0}..
        /// </summary>
        public static string DataPlanWillExpire {
            get {
                return ResourceManager.GetString("DataPlanWillExpire", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A xlsx file generated by HOBOLINK Desktop. This file provides a constant value for barometric pressure and does not collect those values from another logger..
        /// </summary>
        public static string DataSourceConstBaroValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstBaroValMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A xlsx file generated by HOBOLINK Desktop. This file provides a constant value for salinity and does not collect those values from another logger..
        /// </summary>
        public static string DataSourceConstSalinityValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstSalinityValMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A xlsx file generated by HOBOLINK Desktop. This file provides a constant value for specific conductance and does not collect those values from another logger..
        /// </summary>
        public static string DataSourceConstSpecConductanceValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstSpecConductanceValMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A xlsx file generated by HOBOLINK Desktop with data from the dissolved oxygen assistant and external barometric and salinity data. You must click &apos;Compute&apos; to have this data source supply data to the chart..
        /// </summary>
        public static string DataSourceCreatedForDOFromMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedForDOFromMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A xlsx file generated by HOBOLINK Desktop with data from the Convert Electrical Conductivity assistant and external Electrical Conductivity data..
        /// </summary>
        public static string DataSourceCreatedFromConductivityAssistantMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromConductivityAssistantMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A xlsx file generated by HOBOLINK Desktop with data from the kWh assistant and external Current and Voltage data..
        /// </summary>
        public static string DataSourceCreatedFromkwhAssistant {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromkwhAssistant", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A xlsx file generated by HOBOLINK Desktop..
        /// </summary>
        public static string DataSourceCreatedFromMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A xlsx file generated by HOBOLINK Desktop with data from the pulse scaling assistant..
        /// </summary>
        public static string DataSourceCreatedFromPulseScalingAssistant {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromPulseScalingAssistant", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A xlsx file generated by HOBOLINK Desktop with external data..
        /// </summary>
        public static string DataSourceExternalFileMessage {
            get {
                return ResourceManager.GetString("DataSourceExternalFileMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to DATA SOURCES.
        /// </summary>
        public static string DataSourceSectionKey {
            get {
                return ResourceManager.GetString("DataSourceSectionKey", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to DataSource.
        /// </summary>
        public static string DataSourceSubSection {
            get {
                return ResourceManager.GetString("DataSourceSubSection", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Date and Time.
        /// </summary>
        public static string DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to December.
        /// </summary>
        public static string DecemberMonthLabel {
            get {
                return ResourceManager.GetString("DecemberMonthLabel", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Celsius.
        /// </summary>
        public static string DegreeCelciusSymbol {
            get {
                return ResourceManager.GetString("DegreeCelciusSymbol", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Fahrenheit.
        /// </summary>
        public static string DegreeFahrenheitSymbol {
            get {
                return ResourceManager.GetString("DegreeFahrenheitSymbol", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Delete all the data on device.
        /// </summary>
        public static string DeleteContentAfterDownload {
            get {
                return ResourceManager.GetString("DeleteContentAfterDownload", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Delete file after download?.
        /// </summary>
        public static string DeleteFileAfterDownload {
            get {
                return ResourceManager.GetString("DeleteFileAfterDownload", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Delete File.
        /// </summary>
        public static string DeleteFileHeader {
            get {
                return ResourceManager.GetString("DeleteFileHeader", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Are sure you want to delete file?.
        /// </summary>
        public static string DeleteFileMessage {
            get {
                return ResourceManager.GetString("DeleteFileMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Delete Group.
        /// </summary>
        public static string DeleteGroupHeader {
            get {
                return ResourceManager.GetString("DeleteGroupHeader", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to This action is live and is NOT a part of the configuration. Are you sure you want to delete group?.
        /// </summary>
        public static string DeleteGroupMessage {
            get {
                return ResourceManager.GetString("DeleteGroupMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Deleting xofy files.
        /// </summary>
        public static string DeletexofyFile {
            get {
                return ResourceManager.GetString("DeletexofyFile", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Please do not disconnect your shuttle from MX Service Dock or phone while the file deleting process is on going..
        /// </summary>
        public static string DeletingShuttleFiles {
            get {
                return ResourceManager.GetString("DeletingShuttleFiles", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Deployment Number and Date.
        /// </summary>
        public static string DeploymentNumAndDate {
            get {
                return ResourceManager.GetString("DeploymentNumAndDate", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Derived Series .
        /// </summary>
        public static string DerivedSeries {
            get {
                return ResourceManager.GetString("DerivedSeries", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to This calibration has missing data..
        /// </summary>
        public static string DescCaibrationInvalid {
            get {
                return ResourceManager.GetString("DescCaibrationInvalid", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Stabilizing.
        /// </summary>
        public static string DescCaibrationStablising {
            get {
                return ResourceManager.GetString("DescCaibrationStablising", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Calibration has large variations. Retry..
        /// </summary>
        public static string DescCaibrationUnstable {
            get {
                return ResourceManager.GetString("DescCaibrationUnstable", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to This calibration is valid..
        /// </summary>
        public static string DescCaibrationValid {
            get {
                return ResourceManager.GetString("DescCaibrationValid", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Calibrating.
        /// </summary>
        public static string DescCalibrationCalibrating {
            get {
                return ResourceManager.GetString("DescCalibrationCalibrating", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to This calibration is not valid because one point data is missing..
        /// </summary>
        public static string DescCalibrationInvalidNew {
            get {
                return ResourceManager.GetString("DescCalibrationInvalidNew", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to This calibration is not valid because of unstable measurements. Please retry..
        /// </summary>
        public static string DescCalibrationUnstableNew {
            get {
                return ResourceManager.GetString("DescCalibrationUnstableNew", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Calculate water level by measuring the height of the sensor above the water level..
        /// </summary>
        public static string DescriptionWizardWaterLevelAbove {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelAbove", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Calculate water level by measuring the full depth of the mounting hole and the distance you put the sensor below water level..
        /// </summary>
        public static string DescriptionWizardWaterLevelBelow {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelBelow", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Calculate water level by determining the total water height from the top of the sensor to its seafloor base (top of the hole)..
        /// </summary>
        public static string DescriptionWizardWaterLevelHeight {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelHeight", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Granting location permission helps MX Power to quickly discover nearby devices..
        /// </summary>
        public static string DeviceAccessLocationPromptText {
            get {
                return ResourceManager.GetString("DeviceAccessLocationPromptText", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Device Type.
        /// </summary>
        public static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Dismiss.
        /// </summary>
        public static string Dismiss {
            get {
                return ResourceManager.GetString("Dismiss", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Don&apos;t show again (Always).
        /// </summary>
        public static string DismissAlways {
            get {
                return ResourceManager.GetString("DismissAlways", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Dissmiss If this device is not a MX Gateway.
        /// </summary>
        public static string DismissMXGatewayReminder {
            get {
                return ResourceManager.GetString("DismissMXGatewayReminder", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Ask next time I&apos;m connected.
        /// </summary>
        public static string DismissOnce {
            get {
                return ResourceManager.GetString("DismissOnce", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Adjusted barometric value should be between 0 and 2000 mmHG..
        /// </summary>
        public static string DOAssistantCalibPointAdjBaroValMessage {
            get {
                return ResourceManager.GetString("DOAssistantCalibPointAdjBaroValMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Adjusted DO meter value should be between 0 and 100..
        /// </summary>
        public static string DOAssistantCalibPointAdjDoMeterValMessage {
            get {
                return ResourceManager.GetString("DOAssistantCalibPointAdjDoMeterValMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A xlsx file generated by HOBOLINK Desktop with a data series containing external pressure or barometric values..
        /// </summary>
        public static string DOBaroDataFileInfoMessage {
            get {
                return ResourceManager.GetString("DOBaroDataFileInfoMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Calibration Date.
        /// </summary>
        public static string DOCalDateTitle {
            get {
                return ResourceManager.GetString("DOCalDateTitle", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Gain Adjustment should be between 0 and 0.150mmHG.
        /// </summary>
        public static string DOCalibrationGainAdjustmentErrorMessage {
            get {
                return ResourceManager.GetString("DOCalibrationGainAdjustmentErrorMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Offset Adjustment should be between -100 and 100% DO.
        /// </summary>
        public static string DOCalibrationOffsetAdjustmentErrorMessage {
            get {
                return ResourceManager.GetString("DOCalibrationOffsetAdjustmentErrorMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Reset Factory Cal.
        /// </summary>
        public static string DOCalRessetToFactoryDefaultPopupConfirm {
            get {
                return ResourceManager.GetString("DOCalRessetToFactoryDefaultPopupConfirm", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Resetting the factory calibration will clear out any user entered calibration values and instead use the calibration provided at the factory..
        /// </summary>
        public static string DOCalRessetToFactoryDefaultPopupMessage {
            get {
                return ResourceManager.GetString("DOCalRessetToFactoryDefaultPopupMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Your sensor has not gone through calibration. Please complete calibration in order to record DO Measurements..
        /// </summary>
        public static string DOCalResultPendingPopupMessage {
            get {
                return ResourceManager.GetString("DOCalResultPendingPopupMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Calibration Incomplete.
        /// </summary>
        public static string DOCalResultPendingPopupTitle {
            get {
                return ResourceManager.GetString("DOCalResultPendingPopupTitle", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to %DO Calibration.
        /// </summary>
        public static string DOCalTitle {
            get {
                return ResourceManager.GetString("DOCalTitle", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Please replace the sensor cap to continue using the sensor..
        /// </summary>
        public static string DOCapExpiresMessage {
            get {
                return ResourceManager.GetString("DOCapExpiresMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Sensor cap has been initialized and is ready to use..
        /// </summary>
        public static string DOCapInitializedMessage {
            get {
                return ResourceManager.GetString("DOCapInitializedMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Sensor cap was manufactured on {0}. It is good for one year of continuous use. The remaining life of the cap must be above 25% in order to calibrate the sensor..
        /// </summary>
        public static string DOCapManufacturedMessage {
            get {
                return ResourceManager.GetString("DOCapManufacturedMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Concentration Cal.
        /// </summary>
        public static string DOConcentrationCalTitle {
            get {
                return ResourceManager.GetString("DOConcentrationCalTitle", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Hobo U26 Compensated Dissolved oxygen calculation (mg/L) has been applied. Please click Compute to see your data.
        /// </summary>
        public static string DODataAssistantAppliedMessage {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Hobo U26 Compensated Dissolved oxygen (mg/L) has been applied. Please click Compute to see your data.
        /// </summary>
        public static string DODataAssistantAppliedMessageU26 {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedMessageU26", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to DO Data Assistant Applied.
        /// </summary>
        public static string DODataAssistantAppliedTitle {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedTitle", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to U26 Applied.
        /// </summary>
        public static string DODataAssistantAppliedTitleU26 {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedTitleU26", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Selected sensor type does not support Calibrate in Air.
        /// </summary>
        public static string DODataAssistantFieldCalibrationBaroErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationBaroErrorMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Field Calibration Not Found.
        /// </summary>
        public static string DODataAssistantFieldCalibrationErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationErrorMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Calibrate in Air requires 6 Calibration Points.
        /// </summary>
        public static string DODataAssistantFieldCalibrationPointsErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationPointsErrorMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Please select an action to be applied..
        /// </summary>
        public static string DODataAssistantNoActionSelectedErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantNoActionSelectedErrorMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Report Between the Starting and Ending Calibration Points with No Gain Adjustment requires a barometer or an external Barometric Pressure Data Series..
        /// </summary>
        public static string DODataAssistantReportBetweenErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantReportBetweenErrorMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Hobo U26 Compensated Dissolved Oxygen.
        /// </summary>
        public static string DODataAssistantTitleU26 {
            get {
                return ResourceManager.GetString("DODataAssistantTitleU26", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Don&apos;t Stop.
        /// </summary>
        public static string DontStop {
            get {
                return ResourceManager.GetString("DontStop", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Saturation Cal.
        /// </summary>
        public static string DOPctSaturationCalTitle {
            get {
                return ResourceManager.GetString("DOPctSaturationCalTitle", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A xlsx file generated by HobolinkDesktop with a data series containing external salinity or conductivity values..
        /// </summary>
        public static string DOSalinityDataFileInfoMessage {
            get {
                return ResourceManager.GetString("DOSalinityDataFileInfoMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to U26 DO sensor cap has reached expiration. Data will not be logged until a new cap is equipped. Do you want to configure the logger anyway?.
        /// </summary>
        public static string DOSensorCapExpiredConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredConfigPopupMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to U26 DO sensor cap has reached expiration. Data will not be logged until a new cap is equipped..
        /// </summary>
        public static string DOSensorCapExpiredLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredLabCalibPopupMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to If the U26 DO sensor cap is equipped and you recently updated the firmware, you will need to:
        ///
        ///1) Cap the U26 DO sensor, then fill it with distilled water to just under the O-Ring.
        ///2) Hold the special key magnet to the center of the cap and click &quot;START&quot;.
        ///3) Wait for the RED LED to flash for 1 minute. Move the magnet away from the top of the cap to stop expiration. Review the measurements below by clicking Read..
        /// </summary>
        public static string DOSensorCapExpiredMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A replacement fast response sensor cap is not detected. Attach the U26 DO fast response sensor cap to the sensor. Do you want to configure the logger anyway?.
        /// </summary>
        public static string DOSensorCapMissingConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingConfigPopupMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A replacement fast response sensor cap is not detected. Attach the U26 DO fast response sensor cap to the sensor.
        ///.
        /// </summary>
        public static string DOSensorCapMissingLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingLabCalibPopupMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A replacement fast response sensor cap is not detected. Please follow the instructions below to attach a cap..
        /// </summary>
        public static string DOSensorCapMissingMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to U26 needs to have the sensor cap added to the logger first before it can be used. Do you want to configure the logger anyway?.
        /// </summary>
        public static string DOSensorCapUninitializedConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedConfigPopupMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to U26 needs to have the sensor cap added to the logger first before it can be used..
        /// </summary>
        public static string DOSensorCapUninitializedLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedLabCalibPopupMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to A new sensor cap has been properly installed on the U26 DO sensor. You must initialize it by using the Special Key Magnet. Attach the magnet to the center of the cap and wait for the red LED to flash, then the initialization will be complete. Please follow the instructions below..
        /// </summary>
        public static string DOSensorCapUninitializedMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Download.
        /// </summary>
        public static string DownloadDataLabel {
            get {
                return ResourceManager.GetString("DownloadDataLabel", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Downloaded.
        /// </summary>
        public static string Downloaded {
            get {
                return ResourceManager.GetString("Downloaded", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Authentication Failed.
        /// </summary>
        public static string DownloadStatusAuthenticationFailed {
            get {
                return ResourceManager.GetString("DownloadStatusAuthenticationFailed", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Canceled.
        /// </summary>
        public static string DownloadStatusCanceled {
            get {
                return ResourceManager.GetString("DownloadStatusCanceled", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Connecting.
        /// </summary>
        public static string DownloadStatusConnecting {
            get {
                return ResourceManager.GetString("DownloadStatusConnecting", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Download Connection Lost.
        /// </summary>
        public static string DownloadStatusDownloadConnectionLost {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadConnectionLost", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Download Failed.
        /// </summary>
        public static string DownloadStatusDownloadFailed {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadFailed", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Download Failed. Connection Lost.
        /// </summary>
        public static string DownloadStatusDownloadFailedConnectionLost {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadFailedConnectionLost", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Downloading.
        /// </summary>
        public static string DownloadStatusDownloading {
            get {
                return ResourceManager.GetString("DownloadStatusDownloading", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Download Complete.
        /// </summary>
        public static string DownloadStatusDownloadSucess {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadSucess", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Empty Logger.
        /// </summary>
        public static string DownloadStatusEmptyLogger {
            get {
                return ResourceManager.GetString("DownloadStatusEmptyLogger", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Retrying.
        /// </summary>
        public static string DownloadStatusRetrying {
            get {
                return ResourceManager.GetString("DownloadStatusRetrying", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Waiting.
        /// </summary>
        public static string DownloadStatusWaiting {
            get {
                return ResourceManager.GetString("DownloadStatusWaiting", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Launch Duration.
        /// </summary>
        public static string DurationSetConfirmationLabel {
            get {
                return ResourceManager.GetString("DurationSetConfirmationLabel", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Edit Widget.
        /// </summary>
        public static string EditWidget {
            get {
                return ResourceManager.GetString("EditWidget", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Factory Calibrated.
        /// </summary>
        public static string ElectricalConductivityFactoryCalibrated {
            get {
                return ResourceManager.GetString("ElectricalConductivityFactoryCalibrated", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Electrical Conductivity user calibrated.
        /// </summary>
        public static string ElectricalConductivityUserCalibrated {
            get {
                return ResourceManager.GetString("ElectricalConductivityUserCalibrated", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Confirmation password required..
        /// </summary>
        public static string EmptyConfirmPasswordError {
            get {
                return ResourceManager.GetString("EmptyConfirmPasswordError", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Password required..
        /// </summary>
        public static string EmptyPasswordError {
            get {
                return ResourceManager.GetString("EmptyPasswordError", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Enable Analytics.
        /// </summary>
        public static string EnableAnalyticsDisclaimer {
            get {
                return ResourceManager.GetString("EnableAnalyticsDisclaimer", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Would you like to enable upload to Hobolink.
        /// </summary>
        public static string EnableUploadMessage {
            get {
                return ResourceManager.GetString("EnableUploadMessage", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Ending Cal Point.
        /// </summary>
        public static string Endcalibrationpoint {
            get {
                return ResourceManager.GetString("Endcalibrationpoint", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Stop Date.
        /// </summary>
        public static string EndDateLabel {
            get {
                return ResourceManager.GetString("EndDateLabel", resourceCulture);
            }
        }
        /// <summary>
        ///  Looks up a localized string similar to Ending calibration point data does not satisfy the calibration conditions..
        /// </summary>
        public static string EndingCalibPointMeasurementInvalidMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointMeasurementInvalidMessage", resourceCulture);
            }
        }
        public static string EndingCalibPointMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointMessage", resourceCulture);
            }
        }
        public static string EndingCalibPointNoBaroDataMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointNoBaroDataMessage", resourceCulture);
            }
        }
        public static string EndingCalibPointNoSalinityDataMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointNoSalinityDataMessage", resourceCulture);
            }
        }
        public static string EndingCalibPointValue0Message {
            get {
                return ResourceManager.GetString("EndingCalibPointValue0Message", resourceCulture);
            }
        }
        public static string EndingCalibrationPointConductanceMustBeGreaterThan0 {
            get {
                return ResourceManager.GetString("EndingCalibrationPointConductanceMustBeGreaterThan0", resourceCulture);
            }
        }
        public static string Endpointonly {
            get {
                return ResourceManager.GetString("Endpointonly", resourceCulture);
            }
        }
        public static string Energy {
            get {
                return ResourceManager.GetString("Energy", resourceCulture);
            }
        }
        public static string EnergyInkWh {
            get {
                return ResourceManager.GetString("EnergyInkWh", resourceCulture);
            }
        }
        public static string EnergySeriesNullErrorMsg {
            get {
                return ResourceManager.GetString("EnergySeriesNullErrorMsg", resourceCulture);
            }
        }
        public static string EnergyTransducer {
            get {
                return ResourceManager.GetString("EnergyTransducer", resourceCulture);
            }
        }
        public static string EnterBaroPressurePrompt {
            get {
                return ResourceManager.GetString("EnterBaroPressurePrompt", resourceCulture);
            }
        }
        public static string EnterCodeText {
            get {
                return ResourceManager.GetString("EnterCodeText", resourceCulture);
            }
        }
        public static string EnteredHereLabel {
            get {
                return ResourceManager.GetString("EnteredHereLabel", resourceCulture);
            }
        }
        public static string EnterWifiDetailsManuallyMessage {
            get {
                return ResourceManager.GetString("EnterWifiDetailsManuallyMessage", resourceCulture);
            }
        }
        public static string ErrorApplyingPercentSaturationAssistant {
            get {
                return ResourceManager.GetString("ErrorApplyingPercentSaturationAssistant", resourceCulture);
            }
        }
        public static string ErrorApplyingWaterLevelAssistant {
            get {
                return ResourceManager.GetString("ErrorApplyingWaterLevelAssistant", resourceCulture);
            }
        }
        public static string ErrorAuthenticateDevice {
            get {
                return ResourceManager.GetString("ErrorAuthenticateDevice", resourceCulture);
            }
        }
        public static string ErrorAuthenticateGateway {
            get {
                return ResourceManager.GetString("ErrorAuthenticateGateway", resourceCulture);
            }
        }
        public static string ErrorBootloadOperationTimedout {
            get {
                return ResourceManager.GetString("ErrorBootloadOperationTimedout", resourceCulture);
            }
        }
        public static string ErrorBurstConfigurationRequired {
            get {
                return ResourceManager.GetString("ErrorBurstConfigurationRequired", resourceCulture);
            }
        }
        public static string ErrorBurstLoggingCannotBeZero {
            get {
                return ResourceManager.GetString("ErrorBurstLoggingCannotBeZero", resourceCulture);
            }
        }
        public static string ErrorBurstLoggingIntMustBeLessLoggingInt {
            get {
                return ResourceManager.GetString("ErrorBurstLoggingIntMustBeLessLoggingInt", resourceCulture);
            }
        }
        public static string ErrorBurstLoggingModeSamplingInterval {
            get {
                return ResourceManager.GetString("ErrorBurstLoggingModeSamplingInterval", resourceCulture);
            }
        }
        public static string ErrorBurstLoggngIntGreaterEqual5 {
            get {
                return ResourceManager.GetString("ErrorBurstLoggngIntGreaterEqual5", resourceCulture);
            }
        }
        public static string ErrorButtonPushOptionCannotStopTime {
            get {
                return ResourceManager.GetString("ErrorButtonPushOptionCannotStopTime", resourceCulture);
            }
        }
        public static string ErrorCalibratingRefWaterLevel {
            get {
                return ResourceManager.GetString("ErrorCalibratingRefWaterLevel", resourceCulture);
            }
        }
        public static string ErrorConnectingToNetwork {
            get {
                return ResourceManager.GetString("ErrorConnectingToNetwork", resourceCulture);
            }
        }
        public static string ErrorConnectionTimeout {
            get {
                return ResourceManager.GetString("ErrorConnectionTimeout", resourceCulture);
            }
        }
        public static string ErrorConnectionToDeviceClosed {
            get {
                return ResourceManager.GetString("ErrorConnectionToDeviceClosed", resourceCulture);
            }
        }
        public static string ErrorConvertingEndingConductivityValue {
            get {
                return ResourceManager.GetString("ErrorConvertingEndingConductivityValue", resourceCulture);
            }
        }
        public static string ErrorConvertingEndingTemperatureValue {
            get {
                return ResourceManager.GetString("ErrorConvertingEndingTemperatureValue", resourceCulture);
            }
        }
        public static string ErrorConvertingStartingConductivityValue {
            get {
                return ResourceManager.GetString("ErrorConvertingStartingConductivityValue", resourceCulture);
            }
        }
        public static string ErrorConvertingStartingTemperatureValue {
            get {
                return ResourceManager.GetString("ErrorConvertingStartingTemperatureValue", resourceCulture);
            }
        }
        public static string ErrorCorruptHeaderDetected {
            get {
                return ResourceManager.GetString("ErrorCorruptHeaderDetected", resourceCulture);
            }
        }
        public static string ErrorCorruptingHeader {
            get {
                return ResourceManager.GetString("ErrorCorruptingHeader", resourceCulture);
            }
        }
    }
}
