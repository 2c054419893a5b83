namespace NordeTor.UI.Resources {
    using System;
    
    
    public partial class AppResources_zh_Hant {
        
        public static global::System.String ConfigSingleIntervalOptionFiveMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFiveMinutes", resourceCulture);
            }
        }
        
        public static global::System.String ConfigSingleIntervalOptionFourHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFourHour", resourceCulture);
            }
        }
        
        public static global::System.String ConfigSingleIntervalOptionFourtyFiveMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFourtyFiveMinutes", resourceCulture);
            }
        }
        
        public static global::System.String ConfigSingleIntervalOptionOneHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionOneHour", resourceCulture);
            }
        }
        
        public static global::System.String ConfigSingleIntervalOptionOneMinute {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionOneMinute", resourceCulture);
            }
        }
        
        public static global::System.String ConfigSingleIntervalOptionSixHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionSixHour", resourceCulture);
            }
        }
        
        public static global::System.String ConfigSingleIntervalOptionTenMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTenMinutes", resourceCulture);
            }
        }
        
        public static global::System.String ConfigSingleIntervalOptionThirtyMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionThirtyMinutes", resourceCulture);
            }
        }
        
        public static global::System.String ConfigSingleIntervalOptionThreeHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionThreeHour", resourceCulture);
            }
        }
        
        public static global::System.String ConfigSingleIntervalOptionTwelveHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTwelveHour", resourceCulture);
            }
        }
        
        public static global::System.String ConfigSingleIntervalOptionTwoHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTwoHour", resourceCulture);
            }
        }
        
        public static global::System.String ConfigSpecificConductance {
            get {
                return ResourceManager.GetString("ConfigSpecificConductance", resourceCulture);
            }
        }
        
        public static global::System.String ConfigSuccessMessage {
            get {
                return ResourceManager.GetString("ConfigSuccessMessage", resourceCulture);
            }
        }
        
        public static global::System.String ConfigTempCoefficient {
            get {
                return ResourceManager.GetString("ConfigTempCoefficient", resourceCulture);
            }
        }
        
        public static global::System.String ConfigTemperature {
            get {
                return ResourceManager.GetString("ConfigTemperature", resourceCulture);
            }
        }
        
        public static global::System.String ConfigUploadWarningMessage {
            get {
                return ResourceManager.GetString("ConfigUploadWarningMessage", resourceCulture);
            }
        }
        
        public static global::System.String ConfigurationNameFeet {
            get {
                return ResourceManager.GetString("ConfigurationNameFeet", resourceCulture);
            }
        }
        
        public static global::System.String ConfigurationNameMeter {
            get {
                return ResourceManager.GetString("ConfigurationNameMeter", resourceCulture);
            }
        }
        
        public static global::System.String ConfigurationNameReferenceWaterLevel {
            get {
                return ResourceManager.GetString("ConfigurationNameReferenceWaterLevel", resourceCulture);
            }
        }
        
        public static global::System.String ConfigurationNameWaterDensity {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterDensity", resourceCulture);
            }
        }
        
        public static global::System.String ConfigurationNameWaterLevelUnit1 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit1", resourceCulture);
            }
        }
        
        public static global::System.String ConfigurationNameWaterLevelUnit2 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit2", resourceCulture);
            }
        }
        
        public static global::System.String ConfigurationNameWaterLevelUnit3 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit3", resourceCulture);
            }
        }
        
        public static global::System.String ConfigurationNameWaterLevelUnit4 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit4", resourceCulture);
            }
        }
        
        public static global::System.String ConfigurationUploadMessage {
            get {
                return ResourceManager.GetString("ConfigurationUploadMessage", resourceCulture);
            }
        }
        
        public static global::System.String ConfigureAndStartLabel {
            get {
                return ResourceManager.GetString("ConfigureAndStartLabel", resourceCulture);
            }
        }
        
        public static global::System.String ConfigureConnectionLabel {
            get {
                return ResourceManager.GetString("ConfigureConnectionLabel", resourceCulture);
            }
        }
        
        public static global::System.String ConfigureLoggers {
            get {
                return ResourceManager.GetString("ConfigureLoggers", resourceCulture);
            }
        }
        
        public static global::System.String ConfigValidationMessage {
            get {
                return ResourceManager.GetString("ConfigValidationMessage", resourceCulture);
            }
        }
        
        public static global::System.String ConfirmPasswordMimatchError {
            get {
                return ResourceManager.GetString("ConfirmPasswordMimatchError", resourceCulture);
            }
        }
        
        public static global::System.String ConnectedSensors {
            get {
                return ResourceManager.GetString("ConnectedSensors", resourceCulture);
            }
        }
        
        public static global::System.String ConvertElectricalConductivitytoSpecificConductanceat25 {
            get {
                return ResourceManager.GetString("ConvertElectricalConductivitytoSpecificConductanceat25", resourceCulture);
            }
        }
        
        public static global::System.String CopyRightInformation {
            get {
                return ResourceManager.GetString("CopyRightInformation", resourceCulture);
            }
        }
        
        public static global::System.String Counts {
            get {
                return ResourceManager.GetString("Counts", resourceCulture);
            }
        }
        
        public static global::System.String CouponCodePlaceHolder {
            get {
                return ResourceManager.GetString("CouponCodePlaceHolder", resourceCulture);
            }
        }
        
        public static global::System.String Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        public static global::System.String CSVDataFileInfoDescription {
            get {
                return ResourceManager.GetString("CSVDataFileInfoDescription", resourceCulture);
            }
        }
        
        public static global::System.String CTSize {
            get {
                return ResourceManager.GetString("CTSize", resourceCulture);
            }
        }
        
        public static global::System.String CurrentReadingsLabel {
            get {
                return ResourceManager.GetString("CurrentReadingsLabel", resourceCulture);
            }
        }
        
        public static global::System.String CurrentTransformer {
            get {
                return ResourceManager.GetString("CurrentTransformer", resourceCulture);
            }
        }
        
        public static global::System.String DailyLightIntegralLoggingLimitationMessage {
            get {
                return ResourceManager.GetString("DailyLightIntegralLoggingLimitationMessage", resourceCulture);
            }
        }
        
        public static global::System.String DailySolarIntegralLoggingLimitationMessage {
            get {
                return ResourceManager.GetString("DailySolarIntegralLoggingLimitationMessage", resourceCulture);
            }
        }
        
        public static global::System.String DataAssistantTypeAdjustedDO {
            get {
                return ResourceManager.GetString("DataAssistantTypeAdjustedDO", resourceCulture);
            }
        }
        
        public static global::System.String DataFileErrorMessage {
            get {
                return ResourceManager.GetString("DataFileErrorMessage", resourceCulture);
            }
        }
        
        public static global::System.String DataFileExportAndShare {
            get {
                return ResourceManager.GetString("DataFileExportAndShare", resourceCulture);
            }
        }
        
        public static global::System.String DataFileInfoDescription {
            get {
                return ResourceManager.GetString("DataFileInfoDescription", resourceCulture);
            }
        }
        
        public static global::System.String DataFileInfoMessage {
            get {
                return ResourceManager.GetString("DataFileInfoMessage", resourceCulture);
            }
        }
        
        public static global::System.String DataFilePickerSelectFile {
            get {
                return ResourceManager.GetString("DataFilePickerSelectFile", resourceCulture);
            }
        }
        
        public static global::System.String DataFilePickerTitle {
            get {
                return ResourceManager.GetString("DataFilePickerTitle", resourceCulture);
            }
        }
        
        public static global::System.String DataFileStatusFailed {
            get {
                return ResourceManager.GetString("DataFileStatusFailed", resourceCulture);
            }
        }
        
        public static global::System.String DataFileStatusInProgress {
            get {
                return ResourceManager.GetString("DataFileStatusInProgress", resourceCulture);
            }
        }
        
        public static global::System.String DataFileStatusRetry {
            get {
                return ResourceManager.GetString("DataFileStatusRetry", resourceCulture);
            }
        }
        
        public static global::System.String DataFileStatusSuccess {
            get {
                return ResourceManager.GetString("DataFileStatusSuccess", resourceCulture);
            }
        }
        
        public static global::System.String DataFileStatusWaiting {
            get {
                return ResourceManager.GetString("DataFileStatusWaiting", resourceCulture);
            }
        }
        
        public static global::System.String DataPlanDetailsLabel {
            get {
                return ResourceManager.GetString("DataPlanDetailsLabel", resourceCulture);
            }
        }
        
        public static global::System.String DataPlanExpired {
            get {
                return ResourceManager.GetString("DataPlanExpired", resourceCulture);
            }
        }
        
        public static global::System.String DataPlanExpiredMessage {
            get {
                return ResourceManager.GetString("DataPlanExpiredMessage", resourceCulture);
            }
        }
        
        public static global::System.String DataPlanExpiresIn {
            get {
                return ResourceManager.GetString("DataPlanExpiresIn", resourceCulture);
            }
        }
        
        public static global::System.String DataPlanMxDataText {
            get {
                return ResourceManager.GetString("DataPlanMxDataText", resourceCulture);
            }
        }
        
        public static global::System.String DataPlanMxSpeedText {
            get {
                return ResourceManager.GetString("DataPlanMxSpeedText", resourceCulture);
            }
        }
        
        public static global::System.String DataPlanRenewMessage {
            get {
                return ResourceManager.GetString("DataPlanRenewMessage", resourceCulture);
            }
        }
        
        public static global::System.String DataPlanWillExpire {
            get {
                return ResourceManager.GetString("DataPlanWillExpire", resourceCulture);
            }
        }
        
        public static global::System.String DataSourceConstBaroValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstBaroValMessage", resourceCulture);
            }
        }
        
        public static global::System.String DataSourceConstSalinityValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstSalinityValMessage", resourceCulture);
            }
        }
        
        public static global::System.String DataSourceConstSpecConductanceValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstSpecConductanceValMessage", resourceCulture);
            }
        }
        
        public static global::System.String DataSourceCreatedForDOFromMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedForDOFromMessage", resourceCulture);
            }
        }
        
        public static global::System.String DataSourceCreatedFromConductivityAssistantMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromConductivityAssistantMessage", resourceCulture);
            }
        }
        
        public static global::System.String DataSourceCreatedFromkwhAssistant {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromkwhAssistant", resourceCulture);
            }
        }
        
        public static global::System.String DataSourceCreatedFromMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromMessage", resourceCulture);
            }
        }
        
        public static global::System.String DataSourceCreatedFromPulseScalingAssistant {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromPulseScalingAssistant", resourceCulture);
            }
        }
        
        public static global::System.String DataSourceExternalFileMessage {
            get {
                return ResourceManager.GetString("DataSourceExternalFileMessage", resourceCulture);
            }
        }
        
        public static global::System.String DataSourceSectionKey {
            get {
                return ResourceManager.GetString("DataSourceSectionKey", resourceCulture);
            }
        }
        
        public static global::System.String DataSourceSubSection {
            get {
                return ResourceManager.GetString("DataSourceSubSection", resourceCulture);
            }
        }
        
        public static global::System.String DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }
        
        public static global::System.String DecemberMonthLabel {
            get {
                return ResourceManager.GetString("DecemberMonthLabel", resourceCulture);
            }
        }
        
        public static global::System.String DegreeCelciusSymbol {
            get {
                return ResourceManager.GetString("DegreeCelciusSymbol", resourceCulture);
            }
        }
        
        public static global::System.String DegreeFahrenheitSymbol {
            get {
                return ResourceManager.GetString("DegreeFahrenheitSymbol", resourceCulture);
            }
        }
        
        public static global::System.String DeleteContentAfterDownload {
            get {
                return ResourceManager.GetString("DeleteContentAfterDownload", resourceCulture);
            }
        }
        
        public static global::System.String DeleteFileAfterDownload {
            get {
                return ResourceManager.GetString("DeleteFileAfterDownload", resourceCulture);
            }
        }
        
        public static global::System.String DeleteFileHeader {
            get {
                return ResourceManager.GetString("DeleteFileHeader", resourceCulture);
            }
        }
        
        public static global::System.String DeleteFileMessage {
            get {
                return ResourceManager.GetString("DeleteFileMessage", resourceCulture);
            }
        }
        
        public static global::System.String DeleteGroupHeader {
            get {
                return ResourceManager.GetString("DeleteGroupHeader", resourceCulture);
            }
        }
        
        public static global::System.String DeleteGroupMessage {
            get {
                return ResourceManager.GetString("DeleteGroupMessage", resourceCulture);
            }
        }
        
        public static global::System.String DeletexofyFile {
            get {
                return ResourceManager.GetString("DeletexofyFile", resourceCulture);
            }
        }
        
        public static global::System.String DeletingShuttleFiles {
            get {
                return ResourceManager.GetString("DeletingShuttleFiles", resourceCulture);
            }
        }
        
        public static global::System.String DeploymentNumAndDate {
            get {
                return ResourceManager.GetString("DeploymentNumAndDate", resourceCulture);
            }
        }
        
        public static global::System.String DerivedSeries {
            get {
                return ResourceManager.GetString("DerivedSeries", resourceCulture);
            }
        }
        
        public static global::System.String DescCaibrationInvalid {
            get {
                return ResourceManager.GetString("DescCaibrationInvalid", resourceCulture);
            }
        }
        
        public static global::System.String DescCaibrationStablising {
            get {
                return ResourceManager.GetString("DescCaibrationStablising", resourceCulture);
            }
        }
        
        public static global::System.String DescCaibrationUnstable {
            get {
                return ResourceManager.GetString("DescCaibrationUnstable", resourceCulture);
            }
        }
        
        public static global::System.String DescCaibrationValid {
            get {
                return ResourceManager.GetString("DescCaibrationValid", resourceCulture);
            }
        }
        
        public static global::System.String DescCalibrationCalibrating {
            get {
                return ResourceManager.GetString("DescCalibrationCalibrating", resourceCulture);
            }
        }
        
        public static global::System.String DescCalibrationInvalidNew {
            get {
                return ResourceManager.GetString("DescCalibrationInvalidNew", resourceCulture);
            }
        }
        
        public static global::System.String DescCalibrationUnstableNew {
            get {
                return ResourceManager.GetString("DescCalibrationUnstableNew", resourceCulture);
            }
        }
        
        public static global::System.String DescriptionWizardWaterLevelAbove {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelAbove", resourceCulture);
            }
        }
        
        public static global::System.String DescriptionWizardWaterLevelBelow {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelBelow", resourceCulture);
            }
        }
        
        public static global::System.String DescriptionWizardWaterLevelHeight {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelHeight", resourceCulture);
            }
        }
        
        public static global::System.String DeviceAccessLocationPromptText {
            get {
                return ResourceManager.GetString("DeviceAccessLocationPromptText", resourceCulture);
            }
        }
        
        public static global::System.String DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        
        public static global::System.String Dismiss {
            get {
                return ResourceManager.GetString("Dismiss", resourceCulture);
            }
        }
        
        public static global::System.String DismissAlways {
            get {
                return ResourceManager.GetString("DismissAlways", resourceCulture);
            }
        }
        
        public static global::System.String DismissMXGatewayReminder {
            get {
                return ResourceManager.GetString("DismissMXGatewayReminder", resourceCulture);
            }
        }
        
        public static global::System.String DismissOnce {
            get {
                return ResourceManager.GetString("DismissOnce", resourceCulture);
            }
        }
        
        public static global::System.String DOAssistantCalibPointAdjBaroValMessage {
            get {
                return ResourceManager.GetString("DOAssistantCalibPointAdjBaroValMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOAssistantCalibPointAdjDoMeterValMessage {
            get {
                return ResourceManager.GetString("DOAssistantCalibPointAdjDoMeterValMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOBaroDataFileInfoMessage {
            get {
                return ResourceManager.GetString("DOBaroDataFileInfoMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOCalDateTitle {
            get {
                return ResourceManager.GetString("DOCalDateTitle", resourceCulture);
            }
        }
        
        public static global::System.String DOCalibrationGainAdjustmentErrorMessage {
            get {
                return ResourceManager.GetString("DOCalibrationGainAdjustmentErrorMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOCalibrationOffsetAdjustmentErrorMessage {
            get {
                return ResourceManager.GetString("DOCalibrationOffsetAdjustmentErrorMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOCalRessetToFactoryDefaultPopupConfirm {
            get {
                return ResourceManager.GetString("DOCalRessetToFactoryDefaultPopupConfirm", resourceCulture);
            }
        }
        
        public static global::System.String DOCalRessetToFactoryDefaultPopupMessage {
            get {
                return ResourceManager.GetString("DOCalRessetToFactoryDefaultPopupMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOCalResultPendingPopupMessage {
            get {
                return ResourceManager.GetString("DOCalResultPendingPopupMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOCalResultPendingPopupTitle {
            get {
                return ResourceManager.GetString("DOCalResultPendingPopupTitle", resourceCulture);
            }
        }
        
        public static global::System.String DOCalTitle {
            get {
                return ResourceManager.GetString("DOCalTitle", resourceCulture);
            }
        }
        
        public static global::System.String DOCapExpiresMessage {
            get {
                return ResourceManager.GetString("DOCapExpiresMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOCapInitializedMessage {
            get {
                return ResourceManager.GetString("DOCapInitializedMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOCapManufacturedMessage {
            get {
                return ResourceManager.GetString("DOCapManufacturedMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOConcentrationCalTitle {
            get {
                return ResourceManager.GetString("DOConcentrationCalTitle", resourceCulture);
            }
        }
        
        public static global::System.String DODataAssistantAppliedMessage {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedMessage", resourceCulture);
            }
        }
        
        public static global::System.String DODataAssistantAppliedMessageU26 {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedMessageU26", resourceCulture);
            }
        }
        
        public static global::System.String DODataAssistantAppliedTitle {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedTitle", resourceCulture);
            }
        }
        
        public static global::System.String DODataAssistantAppliedTitleU26 {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedTitleU26", resourceCulture);
            }
        }
        
        public static global::System.String DODataAssistantFieldCalibrationBaroErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationBaroErrorMessage", resourceCulture);
            }
        }
        
        public static global::System.String DODataAssistantFieldCalibrationErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationErrorMessage", resourceCulture);
            }
        }
        
        public static global::System.String DODataAssistantFieldCalibrationPointsErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationPointsErrorMessage", resourceCulture);
            }
        }
        
        public static global::System.String DODataAssistantNoActionSelectedErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantNoActionSelectedErrorMessage", resourceCulture);
            }
        }
        
        public static global::System.String DODataAssistantReportBetweenErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantReportBetweenErrorMessage", resourceCulture);
            }
        }
        
        public static global::System.String DODataAssistantTitleU26 {
            get {
                return ResourceManager.GetString("DODataAssistantTitleU26", resourceCulture);
            }
        }
        
        public static global::System.String DontStop {
            get {
                return ResourceManager.GetString("DontStop", resourceCulture);
            }
        }
        
        public static global::System.String DOPctSaturationCalTitle {
            get {
                return ResourceManager.GetString("DOPctSaturationCalTitle", resourceCulture);
            }
        }
        
        public static global::System.String DOSalinityDataFileInfoMessage {
            get {
                return ResourceManager.GetString("DOSalinityDataFileInfoMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOSensorCapExpiredConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredConfigPopupMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOSensorCapExpiredLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredLabCalibPopupMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOSensorCapExpiredMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOSensorCapMissingConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingConfigPopupMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOSensorCapMissingLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingLabCalibPopupMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOSensorCapMissingMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOSensorCapUninitializedConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedConfigPopupMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOSensorCapUninitializedLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedLabCalibPopupMessage", resourceCulture);
            }
        }
        
        public static global::System.String DOSensorCapUninitializedMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedMessage", resourceCulture);
            }
        }
        
        public static global::System.String DownloadDataLabel {
            get {
                return ResourceManager.GetString("DownloadDataLabel", resourceCulture);
            }
        }
        
        public static global::System.String Downloaded {
            get {
                return ResourceManager.GetString("Downloaded", resourceCulture);
            }
        }
        
        public static global::System.String DownloadStatusAuthenticationFailed {
            get {
                return ResourceManager.GetString("DownloadStatusAuthenticationFailed", resourceCulture);
            }
        }
        
        public static global::System.String DownloadStatusCanceled {
            get {
                return ResourceManager.GetString("DownloadStatusCanceled", resourceCulture);
            }
        }
        
        public static global::System.String DownloadStatusConnecting {
            get {
                return ResourceManager.GetString("DownloadStatusConnecting", resourceCulture);
            }
        }
        
        public static global::System.String DownloadStatusDownloadConnectionLost {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadConnectionLost", resourceCulture);
            }
        }
        
        public static global::System.String DownloadStatusDownloadFailed {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadFailed", resourceCulture);
            }
        }
        
        public static global::System.String DownloadStatusDownloadFailedConnectionLost {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadFailedConnectionLost", resourceCulture);
            }
        }
        
        public static global::System.String DownloadStatusDownloading {
            get {
                return ResourceManager.GetString("DownloadStatusDownloading", resourceCulture);
            }
        }
        
        public static global::System.String DownloadStatusDownloadSucess {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadSucess", resourceCulture);
            }
        }
        
        public static global::System.String DownloadStatusEmptyLogger {
            get {
                return ResourceManager.GetString("DownloadStatusEmptyLogger", resourceCulture);
            }
        }
        
        public static global::System.String DownloadStatusRetrying {
            get {
                return ResourceManager.GetString("DownloadStatusRetrying", resourceCulture);
            }
        }
        
        public static global::System.String DownloadStatusWaiting {
            get {
                return ResourceManager.GetString("DownloadStatusWaiting", resourceCulture);
            }
        }
        
        public static global::System.String DurationSetConfirmationLabel {
            get {
                return ResourceManager.GetString("DurationSetConfirmationLabel", resourceCulture);
            }
        }
        
        public static global::System.String EditWidget {
            get {
                return ResourceManager.GetString("EditWidget", resourceCulture);
            }
        }
        
        public static global::System.String ElectricalConductivityFactoryCalibrated {
            get {
                return ResourceManager.GetString("ElectricalConductivityFactoryCalibrated", resourceCulture);
            }
        }
        
        public static global::System.String ElectricalConductivityUserCalibrated {
            get {
                return ResourceManager.GetString("ElectricalConductivityUserCalibrated", resourceCulture);
            }
        }
        
        public static global::System.String EmptyConfirmPasswordError {
            get {
                return ResourceManager.GetString("EmptyConfirmPasswordError", resourceCulture);
            }
        }
        
        public static global::System.String EmptyPasswordError {
            get {
                return ResourceManager.GetString("EmptyPasswordError", resourceCulture);
            }
        }
        
        public static global::System.String EnableAnalyticsDisclaimer {
            get {
                return ResourceManager.GetString("EnableAnalyticsDisclaimer", resourceCulture);
            }
        }
        
        public static global::System.String EnableUploadMessage {
            get {
                return ResourceManager.GetString("EnableUploadMessage", resourceCulture);
            }
        }
        
        public static global::System.String Endcalibrationpoint {
            get {
                return ResourceManager.GetString("Endcalibrationpoint", resourceCulture);
            }
        }
        
        public static global::System.String EndDateLabel {
            get {
                return ResourceManager.GetString("EndDateLabel", resourceCulture);
            }
        }
        
        public static global::System.String EndingCalibPointMeasurementInvalidMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointMeasurementInvalidMessage", resourceCulture);
            }
        }
        
        public static global::System.String EndingCalibPointMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointMessage", resourceCulture);
            }
        }
        
        public static global::System.String EndingCalibPointNoBaroDataMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointNoBaroDataMessage", resourceCulture);
            }
        }
        
        public static global::System.String EndingCalibPointNoSalinityDataMessage {
            get {
                return ResourceManager.GetString("EndingCalibPointNoSalinityDataMessage", resourceCulture);
            }
        }
        
        public static global::System.String EndingCalibPointValue0Message {
            get {
                return ResourceManager.GetString("EndingCalibPointValue0Message", resourceCulture);
            }
        }
        
        public static global::System.String EndingCalibrationPointConductanceMustBeGreaterThan0 {
            get {
                return ResourceManager.GetString("EndingCalibrationPointConductanceMustBeGreaterThan0", resourceCulture);
            }
        }
        
        public static global::System.String Endpointonly {
            get {
                return ResourceManager.GetString("Endpointonly", resourceCulture);
            }
        }
        
        public static global::System.String Energy {
            get {
                return ResourceManager.GetString("Energy", resourceCulture);
            }
        }
        
        public static global::System.String EnergyInkWh {
            get {
                return ResourceManager.GetString("EnergyInkWh", resourceCulture);
            }
        }
        
        public static global::System.String EnergySeriesNullErrorMsg {
            get {
                return ResourceManager.GetString("EnergySeriesNullErrorMsg", resourceCulture);
            }
        }
        
        public static global::System.String EnergyTransducer {
            get {
                return ResourceManager.GetString("EnergyTransducer", resourceCulture);
            }
        }
        
        public static global::System.String EnterBaroPressurePrompt {
            get {
                return ResourceManager.GetString("EnterBaroPressurePrompt", resourceCulture);
            }
        }
        
        public static global::System.String EnterCodeText {
            get {
                return ResourceManager.GetString("EnterCodeText", resourceCulture);
            }
        }
        
        public static global::System.String EnteredHereLabel {
            get {
                return ResourceManager.GetString("EnteredHereLabel", resourceCulture);
            }
        }
        
        public static global::System.String EnterWifiDetailsManuallyMessage {
            get {
                return ResourceManager.GetString("EnterWifiDetailsManuallyMessage", resourceCulture);
            }
        }
        
        public static global::System.String ErrorApplyingPercentSaturationAssistant {
            get {
                return ResourceManager.GetString("ErrorApplyingPercentSaturationAssistant", resourceCulture);
            }
        }
        
        public static global::System.String ErrorApplyingWaterLevelAssistant {
            get {
                return ResourceManager.GetString("ErrorApplyingWaterLevelAssistant", resourceCulture);
            }
        }
        
        public static global::System.String ErrorAuthenticateDevice {
            get {
                return ResourceManager.GetString("ErrorAuthenticateDevice", resourceCulture);
            }
        }
        
        public static global::System.String ErrorAuthenticateGateway {
            get {
                return ResourceManager.GetString("ErrorAuthenticateGateway", resourceCulture);
            }
        }
        
        public static global::System.String ErrorBootloadOperationTimedout {
            get {
                return ResourceManager.GetString("ErrorBootloadOperationTimedout", resourceCulture);
            }
        }
        
        public static global::System.String ErrorBurstConfigurationRequired {
            get {
                return ResourceManager.GetString("ErrorBurstConfigurationRequired", resourceCulture);
            }
        }
        
        public static global::System.String ErrorBurstLoggingCannotBeZero {
            get {
                return ResourceManager.GetString("ErrorBurstLoggingCannotBeZero", resourceCulture);
            }
        }
        
        public static global::System.String ErrorBurstLoggingIntMustBeLessLoggingInt {
            get {
                return ResourceManager.GetString("ErrorBurstLoggingIntMustBeLessLoggingInt", resourceCulture);
            }
        }
        
        public static global::System.String ErrorBurstLoggingModeSamplingInterval {
            get {
                return ResourceManager.GetString("ErrorBurstLoggingModeSamplingInterval", resourceCulture);
            }
        }
        
        public static global::System.String ErrorBurstLoggngIntGreaterEqual5 {
            get {
                return ResourceManager.GetString("ErrorBurstLoggngIntGreaterEqual5", resourceCulture);
            }
        }
        
        public static global::System.String ErrorButtonPushOptionCannotStopTime {
            get {
                return ResourceManager.GetString("ErrorButtonPushOptionCannotStopTime", resourceCulture);
            }
        }
        
        public static global::System.String ErrorCalibratingRefWaterLevel {
            get {
                return ResourceManager.GetString("ErrorCalibratingRefWaterLevel", resourceCulture);
            }
        }
        
        public static global::System.String ErrorConnectingToNetwork {
            get {
                return ResourceManager.GetString("ErrorConnectingToNetwork", resourceCulture);
            }
        }
        
        public static global::System.String ErrorConnectionTimeout {
            get {
                return ResourceManager.GetString("ErrorConnectionTimeout", resourceCulture);
            }
        }
        
        public static global::System.String ErrorConnectionToDeviceClosed {
            get {
                return ResourceManager.GetString("ErrorConnectionToDeviceClosed", resourceCulture);
            }
        }
        
        public static global::System.String ErrorConvertingEndingConductivityValue {
            get {
                return ResourceManager.GetString("ErrorConvertingEndingConductivityValue", resourceCulture);
            }
        }
        
        public static global::System.String ErrorConvertingEndingTemperatureValue {
            get {
                return ResourceManager.GetString("ErrorConvertingEndingTemperatureValue", resourceCulture);
            }
        }
        
        public static global::System.String ErrorConvertingStartingConductivityValue {
            get {
                return ResourceManager.GetString("ErrorConvertingStartingConductivityValue", resourceCulture);
            }
        }
        
        public static global::System.String ErrorConvertingStartingTemperatureValue {
            get {
                return ResourceManager.GetString("ErrorConvertingStartingTemperatureValue", resourceCulture);
            }
        }
        
        public static global::System.String ErrorCorruptHeaderDetected {
            get {
                return ResourceManager.GetString("ErrorCorruptHeaderDetected", resourceCulture);
            }
        }
        
        public static global::System.String ErrorCorruptingHeader {
            get {
                return ResourceManager.GetString("ErrorCorruptingHeader", resourceCulture);
            }
        }
    }
}
