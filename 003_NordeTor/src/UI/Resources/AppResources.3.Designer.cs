namespace NordeTor.UI.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AppResources {
        
        /// <summary>
        ///   Looks up a localized string similar to 5 Minutes.
        /// </summary>
        public static string ConfigSingleIntervalOptionFiveMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFiveMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 4 Hours.
        /// </summary>
        public static string ConfigSingleIntervalOptionFourHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFourHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 45 Minutes.
        /// </summary>
        public static string ConfigSingleIntervalOptionFourtyFiveMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFourtyFiveMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1 Hour.
        /// </summary>
        public static string ConfigSingleIntervalOptionOneHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionOneHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1 Minute.
        /// </summary>
        public static string ConfigSingleIntervalOptionOneMinute {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionOneMinute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 6 Hours.
        /// </summary>
        public static string ConfigSingleIntervalOptionSixHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionSixHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 10 Minutes.
        /// </summary>
        public static string ConfigSingleIntervalOptionTenMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTenMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 30 Minutes.
        /// </summary>
        public static string ConfigSingleIntervalOptionThirtyMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionThirtyMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3 Hours.
        /// </summary>
        public static string ConfigSingleIntervalOptionThreeHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionThreeHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 12 Hours.
        /// </summary>
        public static string ConfigSingleIntervalOptionTwelveHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTwelveHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2 Hours.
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
        ///   Looks up a localized string similar to Successfully configured logger(s) {0}.
        /// </summary>
        public static string ConfigSuccessMessage {
            get {
                return ResourceManager.GetString("ConfigSuccessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature Coefficient.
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
        ///   Looks up a localized string similar to Please do not disconnect the logger(s) until configurations has finished successfully. Do not cancel or exit app during this process..
        /// </summary>
        public static string ConfigUploadWarningMessage {
            get {
                return ResourceManager.GetString("ConfigUploadWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ft (feet).
        /// </summary>
        public static string ConfigurationNameFeet {
            get {
                return ResourceManager.GetString("ConfigurationNameFeet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to m (meter).
        /// </summary>
        public static string ConfigurationNameMeter {
            get {
                return ResourceManager.GetString("ConfigurationNameMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Water Level.
        /// </summary>
        public static string ConfigurationNameReferenceWaterLevel {
            get {
                return ResourceManager.GetString("ConfigurationNameReferenceWaterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water Density.
        /// </summary>
        public static string ConfigurationNameWaterDensity {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterDensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ft (feet).
        /// </summary>
        public static string ConfigurationNameWaterLevelUnit1 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to m (meter).
        /// </summary>
        public static string ConfigurationNameWaterLevelUnit2 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to psi (pounds per immerce inch).
        /// </summary>
        public static string ConfigurationNameWaterLevelUnit3 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kPa (kilopascals).
        /// </summary>
        public static string ConfigurationNameWaterLevelUnit4 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration upload might take more than a minute..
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
        ///   Looks up a localized string similar to Configure Connection.
        /// </summary>
        public static string ConfigureConnectionLabel {
            get {
                return ResourceManager.GetString("ConfigureConnectionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure Loggers.
        /// </summary>
        public static string ConfigureLoggers {
            get {
                return ResourceManager.GetString("ConfigureLoggers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to to start logging please add at least one value.
        /// </summary>
        public static string ConfigValidationMessage {
            get {
                return ResourceManager.GetString("ConfigValidationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password and Confirmed Password mismatch..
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
        ///   Looks up a localized string similar to Convert electrical conductivity data to specific conductance calculated at 25°C..
        /// </summary>
        public static string ConvertElectricalConductivitytoSpecificConductanceat25 {
            get {
                return ResourceManager.GetString("ConvertElectricalConductivitytoSpecificConductanceat25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized copyright notice.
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
        ///   Looks up a localized string similar to If you have one enter it here.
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
        ///   Looks up a localized string similar to The data file will have columns that represent Calculated LCO[ppm], Calculated ZPS[ppm], Calculated LCO24[mmol/L], Temperature[°C].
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
        ///   Looks up a localized string similar to CurrentTransformer.
        /// </summary>
        public static string CurrentTransformer {
            get {
                return ResourceManager.GetString("CurrentTransformer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daily light integral log will be enabled only for a Intervals where intervals that are greater than or equal to 60 minutes..
        /// </summary>
        public static string DailyLightIntegralLoggingLimitationMessage {
            get {
                return ResourceManager.GetString("DailyLightIntegralLoggingLimitationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daily solar integral log will be enabled only for a Intervals where intervals that are greater than or equal to 120 minutes..
        /// </summary>
        public static string DailySolarIntegralLoggingLimitationMessage {
            get {
                return ResourceManager.GetString("DailySolarIntegralLoggingLimitationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DataAssistantTypeAdjustedDO.
        /// </summary>
        public static string DataAssistantTypeAdjustedDO {
            get {
                return ResourceManager.GetString("DataAssistantTypeAdjustedDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checksum check failed. Please try again..
        /// </summary>
        public static string DataFileErrorMessage {
            get {
                return ResourceManager.GetString("DataFileErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export and Share.
        /// </summary>
        public static string DataFileExportAndShare {
            get {
                return ResourceManager.GetString("DataFileExportAndShare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data file will have columns that represent DO [%CalSat], Temperature[°C], DO[mg/L], and Time.
        /// </summary>
        public static string DataFileInfoDescription {
            get {
                return ResourceManager.GetString("DataFileInfoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file format is Shuttle Lotek(.slc) and your data has been organized by serial number and timestamp. Here you will have all your deployments..
        /// </summary>
        public static string DataFileInfoMessage {
            get {
                return ResourceManager.GetString("DataFileInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a file in the .slc format.
        /// </summary>
        public static string DataFilePickerSelectFile {
            get {
                return ResourceManager.GetString("DataFilePickerSelectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Raw Data File.
        /// </summary>
        public static string DataFilePickerTitle {
            get {
                return ResourceManager.GetString("DataFilePickerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Regular Sync Failed.
        /// </summary>
        public static string DataFileStatusFailed {
            get {
                return ResourceManager.GetString("DataFileStatusFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloading&amp; Syncing.
        /// </summary>
        public static string DataFileStatusInProgress {
            get {
                return ResourceManager.GetString("DataFileStatusInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  No Internet Connection.
        /// </summary>
        public static string DataFileStatusRetry {
            get {
                return ResourceManager.GetString("DataFileStatusRetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Syncing Complete.
        /// </summary>
        public static string DataFileStatusSuccess {
            get {
                return ResourceManager.GetString("DataFileStatusSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing Files.
        /// </summary>
        public static string DataFileStatusWaiting {
            get {
                return ResourceManager.GetString("DataFileStatusWaiting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string DataPlanDetailsLabel {
            get {
                return ResourceManager.GetString("DataPlanDetailsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Plan Expired.
        /// </summary>
        public static string DataPlanExpired {
            get {
                return ResourceManager.GetString("DataPlanExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your Data Plan has expired. Please set up a new carrier plan with your provider or switch to a new carrier..
        /// </summary>
        public static string DataPlanExpiredMessage {
            get {
                return ResourceManager.GetString("DataPlanExpiredMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Plan expires in.
        /// </summary>
        public static string DataPlanExpiresIn {
            get {
                return ResourceManager.GetString("DataPlanExpiresIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmits up to.
        /// </summary>
        public static string DataPlanMxDataText {
            get {
                return ResourceManager.GetString("DataPlanMxDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speed.
        /// </summary>
        public static string DataPlanMxSpeedText {
            get {
                return ResourceManager.GetString("DataPlanMxSpeedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please follow the data plan carrier rules to renew the data plan..
        /// </summary>
        public static string DataPlanRenewMessage {
            get {
                return ResourceManager.GetString("DataPlanRenewMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Plan Usage will expire on.
        /// </summary>
        public static string DataPlanWillExpire {
            get {
                return ResourceManager.GetString("DataPlanWillExpire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter a constant barometric pressure between 0.00 and 45.00.
        /// </summary>
        public static string DataSourceConstBaroValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstBaroValMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salinity data source.
        /// </summary>
        public static string DataSourceConstSalinityValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstSalinityValMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specific Conductance data source.
        /// </summary>
        public static string DataSourceConstSpecConductanceValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstSpecConductanceValMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO data source is created for DO from (to): [1] and DO (mg/L): [2]..
        /// </summary>
        public static string DataSourceCreatedForDOFromMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedForDOFromMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Created From Data Assistant and is applied to {0} channel.
        /// </summary>
        public static string DataSourceCreatedFromConductivityAssistantMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromConductivityAssistantMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Created from kWh Assistant[convert and store]: [1].
        /// </summary>
        public static string DataSourceCreatedFromkwhAssistant {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromkwhAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Created from data in file [1]: {0} [2].
        /// </summary>
        public static string DataSourceCreatedFromMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Created from Pulse Input Assistant.
        /// </summary>
        public static string DataSourceCreatedFromPulseScalingAssistant {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromPulseScalingAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External [2] channel 1 [3]..
        /// </summary>
        public static string DataSourceExternalFileMessage {
            get {
                return ResourceManager.GetString("DataSourceExternalFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DATA SOURCE.
        /// </summary>
        public static string DataSourceSectionKey {
            get {
                return ResourceManager.GetString("DataSourceSectionKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Source Details.
        /// </summary>
        public static string DataSourceSubSection {
            get {
                return ResourceManager.GetString("DataSourceSubSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date &amp; Time.
        /// </summary>
        public static string DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DEC.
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
        ///   Looks up a localized string similar to Delete content after download.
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
        ///   Looks up a localized string similar to Delete this file?.
        /// </summary>
        public static string DeleteFileHeader {
            get {
                return ResourceManager.GetString("DeleteFileHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this file: [{0}?.
        /// </summary>
        public static string DeleteFileMessage {
            get {
                return ResourceManager.GetString("DeleteFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete this group?.
        /// </summary>
        public static string DeleteGroupHeader {
            get {
                return ResourceManager.GetString("DeleteGroupHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this group: [{0}?.
        /// </summary>
        public static string DeleteGroupMessage {
            get {
                return ResourceManager.GetString("DeleteGroupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete {0} file.
        /// </summary>
        public static string DeletexofyFile {
            get {
                return ResourceManager.GetString("DeletexofyFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting Files.
        /// </summary>
        public static string DeletingShuttleFiles {
            get {
                return ResourceManager.GetString("DeletingShuttleFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to #{0}, {1}.
        /// </summary>
        public static string DeploymentNumAndDate {
            get {
                return ResourceManager.GetString("DeploymentNumAndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Derived Series.
        /// </summary>
        public static string DerivedSeries {
            get {
                return ResourceManager.GetString("DerivedSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration is invalid. Cannot calibrate..
        /// </summary>
        public static string DescCaibrationInvalid {
            get {
                return ResourceManager.GetString("DescCaibrationInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration is stabalizing...
        /// </summary>
        public static string DescCaibrationStablising {
            get {
                return ResourceManager.GetString("DescCaibrationStablising", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration is not stable...
        /// </summary>
        public static string DescCaibrationUnstable {
            get {
                return ResourceManager.GetString("DescCaibrationUnstable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration is valid...
        /// </summary>
        public static string DescCaibrationValid {
            get {
                return ResourceManager.GetString("DescCaibrationValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration is valid. Calibrating logger will take two minutes..
        /// </summary>
        public static string DescCalibrationCalibrating {
            get {
                return ResourceManager.GetString("DescCalibrationCalibrating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration is Invalid. Cannot Calibrate..
        /// </summary>
        public static string DescCalibrationInvalidNew {
            get {
                return ResourceManager.GetString("DescCalibrationInvalidNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration is not stable -  Calibrating not complete..
        /// </summary>
        public static string DescCalibrationUnstableNew {
            get {
                return ResourceManager.GetString("DescCalibrationUnstableNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the height (distance) between the top of the pipe and the Water Level..
        /// </summary>
        public static string DescriptionWizardWaterLevelAbove {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelAbove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the depth (distance) between the bottom of the pipe and the bottom of the creek/stream..
        /// </summary>
        public static string DescriptionWizardWaterLevelBelow {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelBelow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the inside diameter of the pipe..
        /// </summary>
        public static string DescriptionWizardWaterLevelHeight {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please turn on &apos;Device Access Location&apos; Permission in-order to detect wifi from hotspot..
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
        ///   Looks up a localized string similar to Dismiss always.
        /// </summary>
        public static string DismissAlways {
            get {
                return ResourceManager.GetString("DismissAlways", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Don&apos;t remind me of installing MX850 Gateway Android App again.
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
        ///   Looks up a localized string similar to Please enter a value greater than 0.
        /// </summary>
        public static string DOAssistantCalibPointAdjBaroValMessage {
            get {
                return ResourceManager.GetString("DOAssistantCalibPointAdjBaroValMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a value greater than 0.
        /// </summary>
        public static string DOAssistantCalibPointAdjDoMeterValMessage {
            get {
                return ResourceManager.GetString("DOAssistantCalibPointAdjDoMeterValMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pressure data file.
        /// </summary>
        public static string DOBaroDataFileInfoMessage {
            get {
                return ResourceManager.GetString("DOBaroDataFileInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start and end points dates cannot be the same..
        /// </summary>
        public static string DOCalDateTitle {
            get {
                return ResourceManager.GetString("DOCalDateTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gain value cannot exceed 1.000..
        /// </summary>
        public static string DOCalibrationGainAdjustmentErrorMessage {
            get {
                return ResourceManager.GetString("DOCalibrationGainAdjustmentErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset value cannot be negative..
        /// </summary>
        public static string DOCalibrationOffsetAdjustmentErrorMessage {
            get {
                return ResourceManager.GetString("DOCalibrationOffsetAdjustmentErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to restore the factory default values?.
        /// </summary>
        public static string DOCalRessetToFactoryDefaultPopupConfirm {
            get {
                return ResourceManager.GetString("DOCalRessetToFactoryDefaultPopupConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset to factory default will set the logger to the original map mode and factory default gain and offset.
        /// </summary>
        public static string DOCalRessetToFactoryDefaultPopupMessage {
            get {
                return ResourceManager.GetString("DOCalRessetToFactoryDefaultPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration is valid..
        /// </summary>
        public static string DOCalResultPendingPopupMessage {
            get {
                return ResourceManager.GetString("DOCalResultPendingPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration In-Progress.
        /// </summary>
        public static string DOCalResultPendingPopupTitle {
            get {
                return ResourceManager.GetString("DOCalResultPendingPopupTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calibration.
        /// </summary>
        public static string DOCalTitle {
            get {
                return ResourceManager.GetString("DOCalTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Sensor Cap expires on {0}..
        /// </summary>
        public static string DOCapExpiresMessage {
            get {
                return ResourceManager.GetString("DOCapExpiresMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Sensor Cap is initialized but not yet recorded in the software. Please Connect this logger to the internet as soon as possible using the configuration page..
        /// </summary>
        public static string DOCapInitializedMessage {
            get {
                return ResourceManager.GetString("DOCapInitializedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Sensor Cap is in its manufactured state, and is ready to initialize. Please configure this logger to initialize it for Lab Calibration or for Field Data collection..
        /// </summary>
        public static string DOCapManufacturedMessage {
            get {
                return ResourceManager.GetString("DOCapManufacturedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Calibration. mg/L.
        /// </summary>
        public static string DOConcentrationCalTitle {
            get {
                return ResourceManager.GetString("DOConcentrationCalTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Data has been adjusted to {0} channel..
        /// </summary>
        public static string DODataAssistantAppliedMessage {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Data has been adjusted..
        /// </summary>
        public static string DODataAssistantAppliedMessageU26 {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedMessageU26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Data Assistant.
        /// </summary>
        public static string DODataAssistantAppliedTitle {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Sensor Cap.
        /// </summary>
        public static string DODataAssistantAppliedTitleU26 {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedTitleU26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please see DayLight Savings of {0} Timezone for DST crossing from within the CSV File..
        /// </summary>
        public static string DODataAssistantFieldCalibrationBaroErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationBaroErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please see DayLight Savings of {0} Timezone for DST crossing from within the CSV File..
        /// </summary>
        public static string DODataAssistantFieldCalibrationErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please see DayLight Savings of {0} Timezone for DST crossing from within the CSV File..
        /// </summary>
        public static string DODataAssistantFieldCalibrationPointsErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationPointsErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a correction option..
        /// </summary>
        public static string DODataAssistantNoActionSelectedErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantNoActionSelectedErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a value between {0} and {1}..
        /// </summary>
        public static string DODataAssistantReportBetweenErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantReportBetweenErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Adjustment Assistant.
        /// </summary>
        public static string DODataAssistantTitleU26 {
            get {
                return ResourceManager.GetString("DODataAssistantTitleU26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keep logger running?.
        /// </summary>
        public static string DontStop {
            get {
                return ResourceManager.GetString("DontStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %DO Concentration cal.
        /// </summary>
        public static string DOPctSaturationCalTitle {
            get {
                return ResourceManager.GetString("DOPctSaturationCalTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salinity data file as columns.
        /// </summary>
        public static string DOSalinityDataFileInfoMessage {
            get {
                return ResourceManager.GetString("DOSalinityDataFileInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The sensor cap has expired.  Please configure this logger with a new cap (or mark the SAP with the logger ID [{1}]). Note that the DO logger will no longer log to secure, ISO-compliant memory unless it is configured to do so and paired with a valid cap..
        /// </summary>
        public static string DOSensorCapExpiredConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredConfigPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please configure this logger with a new cap (or mark the SAP with the logger ID [{1}]). Note that the logger will no longer log to secure, ISO-compliant memory unless it is configured to do so and paired with a valid cap..
        /// </summary>
        public static string DOSensorCapExpiredLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredLabCalibPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Sensor Cap has expired. Please configure this logger with a new cap (or mark the SAP with the logger ID [{1}]).  Note that the DO logger will no longer log to secure, ISO-compliant memory unless it is configured to do so and paired with a valid cap..
        /// </summary>
        public static string DOSensorCapExpiredMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The logger is missing a functional Sensor Cap (&apos;amazon chip&apos;). Please configure this logger with a new cap (or mark the SAP with the logger ID [{1}]).  Note that the DO logger will no longer log to secure, ISO-compliant memory unless it is configured to do so and paired with a valid cap..
        /// </summary>
        public static string DOSensorCapMissingConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingConfigPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The logger is missing a functional Sensor Cap (&apos;amazon chip&apos;). Please configure this logger with a new cap (or mark the SAP with the logger G2 ID [{1}]).  Note that the logger will no longer log to secure, ISO-compliant memory unless it is configured to do so and paired with a valid cap..
        /// </summary>
        public static string DOSensorCapMissingLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingLabCalibPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Sensor Cap is not detected. Please configure this logger with a new cap (or mark the SAP with the logger ID [{1}]).  Note that the DO logger will no longer log to secure, ISO-compliant memory unless it is configured to do so and paired with a valid cap..
        /// </summary>
        public static string DOSensorCapMissingMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The logger is missing a functional Sensor Cap (&apos;amazon chip&apos;). Please configure this logger with a new cap (or mark the SAP with the logger ID [{1}]).  Note that the DO logger will no longer log to secure, ISO-compliant memory unless it is configured to do so and paired with a valid cap..
        /// </summary>
        public static string DOSensorCapUninitializedConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedConfigPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please configure this logger with a new cap (or mark the SAP with the logger ID [{1}]).  Note that the logger is not running, and will not log any data, until it has been configured with a new cap.(original DO DATA will be lost, will have to install a new CAP for configuring and logging). If this logger is configured for BURST logging, it will need a new CAP to properly collect data.
        /// </summary>
        public static string DOSensorCapUninitializedLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedLabCalibPopupMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO Sensor Cap is not recorded in the software. Please Connect this logger to the internet as soon as possible using the configuration page..
        /// </summary>
        public static string DOSensorCapUninitializedMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download data.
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
        ///   Looks up a localized string similar to Authentication Failed..
        /// </summary>
        public static string DownloadStatusAuthenticationFailed {
            get {
                return ResourceManager.GetString("DownloadStatusAuthenticationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download Canceled.
        /// </summary>
        public static string DownloadStatusCanceled {
            get {
                return ResourceManager.GetString("DownloadStatusCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting...
        /// </summary>
        public static string DownloadStatusConnecting {
            get {
                return ResourceManager.GetString("DownloadStatusConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download fail, Connection lost..
        /// </summary>
        public static string DownloadStatusDownloadConnectionLost {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadConnectionLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download Failed.
        /// </summary>
        public static string DownloadStatusDownloadFailed {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download failed. Connection lost..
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
        ///   Looks up a localized string similar to Download success.
        /// </summary>
        public static string DownloadStatusDownloadSucess {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadSucess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty Logger. No file found..
        /// </summary>
        public static string DownloadStatusEmptyLogger {
            get {
                return ResourceManager.GetString("DownloadStatusEmptyLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retrying Download...
        /// </summary>
        public static string DownloadStatusRetrying {
            get {
                return ResourceManager.GetString("DownloadStatusRetrying", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting...
        /// </summary>
        public static string DownloadStatusWaiting {
            get {
                return ResourceManager.GetString("DownloadStatusWaiting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The duration has been set. Start &amp; End times are set automatically.
        /// </summary>
        public static string DurationSetConfirmationLabel {
            get {
                return ResourceManager.GetString("DurationSetConfirmationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Widget Series (watermarked).
        /// </summary>
        public static string EditWidget {
            get {
                return ResourceManager.GetString("EditWidget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The logger has an electrical conductivity sensor which is factory calibrated..
        /// </summary>
        public static string ElectricalConductivityFactoryCalibrated {
            get {
                return ResourceManager.GetString("ElectricalConductivityFactoryCalibrated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The logger has an electrical conductivity sensor which was user calibrated..
        /// </summary>
        public static string ElectricalConductivityUserCalibrated {
            get {
                return ResourceManager.GetString("ElectricalConductivityUserCalibrated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmed password cannot be empty..
        /// </summary>
        public static string EmptyConfirmPasswordError {
            get {
                return ResourceManager.GetString("EmptyConfirmPasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password cannot be empty..
        /// </summary>
        public static string EmptyPasswordError {
            get {
                return ResourceManager.GetString("EmptyPasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabling analytics may overwrite the current logger&apos;s configuration. A popup will notify you if this occurs..
        /// </summary>
        public static string EnableAnalyticsDisclaimer {
            get {
                return ResourceManager.GetString("EnableAnalyticsDisclaimer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload might take a few more seconds..
        /// </summary>
        public static string EnableUploadMessage {
            get {
                return ResourceManager.GetString("EnableUploadMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End calibration point.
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
        ///   Looks up a localized string similar to The conductivity value must be &gt; 0..
        /// </summary>
        public static string EndingCalibPointMeasurementInvalidMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointMeasurementInvalidMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ending Cal Point [{1}].
        /// </summary>
        public static string EndingCalibPointMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No barometric pressure data exists.
        /// </summary>
        public static string EndingCalibPointNoBaroDataMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointNoBaroDataMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No salinity data exists.
        /// </summary>
        public static string EndingCalibPointNoSalinityDataMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointNoSalinityDataMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read Ending Calibration Point. A value of 0 mS/cm may indicate: (1) sensor not submerged in conductivity standard, (2) DO meter failed to update during calibration..
        /// </summary>
        public static string EndingCalibPointValue0Message {
            get {
                return ResourceManager.GetString("EndingCalibPointValue0Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conductance must be greater than 0..
        /// </summary>
        public static string EndingCalibrationPointConductanceMustBeGreaterThan0 {
            get {
                return ResourceManager.GetString("EndingCalibrationPointConductanceMustBeGreaterThan0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End point only..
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
        ///   Looks up a localized string similar to Energy [kWh].
        /// </summary>
        public static string EnergyInkWh {
            get {
                return ResourceManager.GetString("EnergyInkWh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Energy Channel found for pairing..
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
        ///   Looks up a localized string similar to Enter a constant barometric pressure between [0.00 and 45.00].
        /// </summary>
        public static string EnterBaroPressurePrompt {
            get {
                return ResourceManager.GetString("EnterBaroPressurePrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you have one enter it here.
        /// </summary>
        public static string EnterCodeText {
            get {
                return ResourceManager.GetString("EnterCodeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Entered Here.
        /// </summary>
        public static string EnteredHereLabel {
            get {
                return ResourceManager.GetString("EnteredHereLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your locked down? Pick &apos;Join Other&apos; to join manually..
        /// </summary>
        public static string EnterWifiDetailsManuallyMessage {
            get {
                return ResourceManager.GetString("EnterWifiDetailsManuallyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in applying Pct Sat Assistant..
        /// </summary>
        public static string ErrorApplyingPercentSaturationAssistant {
            get {
                return ResourceManager.GetString("ErrorApplyingPercentSaturationAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in applying Water Level Assistant..
        /// </summary>
        public static string ErrorApplyingWaterLevelAssistant {
            get {
                return ResourceManager.GetString("ErrorApplyingWaterLevelAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Authenticating Device, Please Contact Support..
        /// </summary>
        public static string ErrorAuthenticateDevice {
            get {
                return ResourceManager.GetString("ErrorAuthenticateDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Authenticating Gateway, Please Contact Support..
        /// </summary>
        public static string ErrorAuthenticateGateway {
            get {
                return ResourceManager.GetString("ErrorAuthenticateGateway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bootload Operation Timedout. Please Try Again..
        /// </summary>
        public static string ErrorBootloadOperationTimedout {
            get {
                return ResourceManager.GetString("ErrorBootloadOperationTimedout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Burst Configurations required. Configurations could not be saved..
        /// </summary>
        public static string ErrorBurstConfigurationRequired {
            get {
                return ResourceManager.GetString("ErrorBurstConfigurationRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Burst Logging Cannot be 0.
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
        ///   Looks up a localized string similar to Burst Logging Mode Sampling Interval must be greater than 0..
        /// </summary>
        public static string ErrorBurstLoggingModeSamplingInterval {
            get {
                return ResourceManager.GetString("ErrorBurstLoggingModeSamplingInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Burst Logging Interval should be &gt;= 5 seconds..
        /// </summary>
        public static string ErrorBurstLoggngIntGreaterEqual5 {
            get {
                return ResourceManager.GetString("ErrorBurstLoggngIntGreaterEqual5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Push button to stop may not be selected if End option is Time..
        /// </summary>
        public static string ErrorButtonPushOptionCannotStopTime {
            get {
                return ResourceManager.GetString("ErrorButtonPushOptionCannotStopTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in Calibrating Reference Water Level..
        /// </summary>
        public static string ErrorCalibratingRefWaterLevel {
            get {
                return ResourceManager.GetString("ErrorCalibratingRefWaterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error connecting to Network, Please Contact Support..
        /// </summary>
        public static string ErrorConnectingToNetwork {
            get {
                return ResourceManager.GetString("ErrorConnectingToNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection Timeout. Device Not Found..
        /// </summary>
        public static string ErrorConnectionTimeout {
            get {
                return ResourceManager.GetString("ErrorConnectionTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred. Connection to device closed..
        /// </summary>
        public static string ErrorConnectionToDeviceClosed {
            get {
                return ResourceManager.GetString("ErrorConnectionToDeviceClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in Converting Ending Conductivity Value..
        /// </summary>
        public static string ErrorConvertingEndingConductivityValue {
            get {
                return ResourceManager.GetString("ErrorConvertingEndingConductivityValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in Converting Ending Temperature Value..
        /// </summary>
        public static string ErrorConvertingEndingTemperatureValue {
            get {
                return ResourceManager.GetString("ErrorConvertingEndingTemperatureValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in Converting Starting Conductivity Value..
        /// </summary>
        public static string ErrorConvertingStartingConductivityValue {
            get {
                return ResourceManager.GetString("ErrorConvertingStartingConductivityValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in Converting Starting Temperature Value..
        /// </summary>
        public static string ErrorConvertingStartingTemperatureValue {
            get {
                return ResourceManager.GetString("ErrorConvertingStartingTemperatureValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download fail, corrupt header detected..
        /// </summary>
        public static string ErrorCorruptHeaderDetected {
            get {
                return ResourceManager.GetString("ErrorCorruptHeaderDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Corrupting Header.
        /// </summary>
        public static string ErrorCorruptingHeader {
            get {
                return ResourceManager.GetString("ErrorCorruptingHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data and time option may not be selected if start and end options are logger button..
        /// </summary>
        public static string ErrorDateOptionCannotBeSelectedWhenlogger {
            get {
                return ResourceManager.GetString("ErrorDateOptionCannotBeSelectedWhenlogger", resourceCulture);
            }
        }
    }
}
