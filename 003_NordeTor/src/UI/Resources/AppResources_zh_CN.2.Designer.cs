namespace NordeTor.UI.Resources {
    using System;

    public partial class AppResources_zh_CN {

        public static string ConfigSingleIntervalOptionFiveMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFiveMinutes", resourceCulture);
            }
        }

        public static string ConfigSingleIntervalOptionFourHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFourHour", resourceCulture);
            }
        }

        public static string ConfigSingleIntervalOptionFourtyFiveMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFourtyFiveMinutes", resourceCulture);
            }
        }

        public static string ConfigSingleIntervalOptionOneHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionOneHour", resourceCulture);
            }
        }

        public static string ConfigSingleIntervalOptionOneMinute {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionOneMinute", resourceCulture);
            }
        }

        public static string ConfigSingleIntervalOptionSixHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionSixHour", resourceCulture);
            }
        }

        public static string ConfigSingleIntervalOptionTenMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTenMinutes", resourceCulture);
            }
        }

        public static string ConfigSingleIntervalOptionThirtyMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionThirtyMinutes", resourceCulture);
            }
        }

        public static string ConfigSingleIntervalOptionThreeHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionThreeHour", resourceCulture);
            }
        }

        public static string ConfigSingleIntervalOptionTwelveHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTwelveHour", resourceCulture);
            }
        }

        public static string ConfigSingleIntervalOptionTwoHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionTwoHour", resourceCulture);
            }
        }

        public static string ConfigSpecificConductance {
            get {
                return ResourceManager.GetString("ConfigSpecificConductance", resourceCulture);
            }
        }

        public static string ConfigSuccessMessage {
            get {
                return ResourceManager.GetString("ConfigSuccessMessage", resourceCulture);
            }
        }

        public static string ConfigTempCoefficient {
            get {
                return ResourceManager.GetString("ConfigTempCoefficient", resourceCulture);
            }
        }

        public static string ConfigTemperature {
            get {
                return ResourceManager.GetString("ConfigTemperature", resourceCulture);
            }
        }

        public static string ConfigUploadWarningMessage {
            get {
                return ResourceManager.GetString("ConfigUploadWarningMessage", resourceCulture);
            }
        }

        public static string ConfigurationNameFeet {
            get {
                return ResourceManager.GetString("ConfigurationNameFeet", resourceCulture);
            }
        }

        public static string ConfigurationNameMeter {
            get {
                return ResourceManager.GetString("ConfigurationNameMeter", resourceCulture);
            }
        }

        public static string ConfigurationNameReferenceWaterLevel {
            get {
                return ResourceManager.GetString("ConfigurationNameReferenceWaterLevel", resourceCulture);
            }
        }

        public static string ConfigurationNameWaterDensity {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterDensity", resourceCulture);
            }
        }

        public static string ConfigurationNameWaterLevelUnit1 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit1", resourceCulture);
            }
        }

        public static string ConfigurationNameWaterLevelUnit2 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit2", resourceCulture);
            }
        }

        public static string ConfigurationNameWaterLevelUnit3 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit3", resourceCulture);
            }
        }

        public static string ConfigurationNameWaterLevelUnit4 {
            get {
                return ResourceManager.GetString("ConfigurationNameWaterLevelUnit4", resourceCulture);
            }
        }

        public static string ConfigurationUploadMessage {
            get {
                return ResourceManager.GetString("ConfigurationUploadMessage", resourceCulture);
            }
        }

        public static string ConfigureAndStartLabel {
            get {
                return ResourceManager.GetString("ConfigureAndStartLabel", resourceCulture);
            }
        }

        public static string ConfigureConnectionLabel {
            get {
                return ResourceManager.GetString("ConfigureConnectionLabel", resourceCulture);
            }
        }

        public static string ConfigureLoggers {
            get {
                return ResourceManager.GetString("ConfigureLoggers", resourceCulture);
            }
        }

        public static string ConfigValidationMessage {
            get {
                return ResourceManager.GetString("ConfigValidationMessage", resourceCulture);
            }
        }

        public static string ConfirmPasswordMimatchError {
            get {
                return ResourceManager.GetString("ConfirmPasswordMimatchError", resourceCulture);
            }
        }

        public static string ConnectedSensors {
            get {
                return ResourceManager.GetString("ConnectedSensors", resourceCulture);
            }
        }

        public static string ConvertElectricalConductivitytoSpecificConductanceat25 {
            get {
                return ResourceManager.GetString("ConvertElectricalConductivitytoSpecificConductanceat25", resourceCulture);
            }
        }

        public static string CopyRightInformation {
            get {
                return ResourceManager.GetString("CopyRightInformation", resourceCulture);
            }
        }

        public static string Counts {
            get {
                return ResourceManager.GetString("Counts", resourceCulture);
            }
        }

        public static string CouponCodePlaceHolder {
            get {
                return ResourceManager.GetString("CouponCodePlaceHolder", resourceCulture);
            }
        }

        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }

        public static string CSVDataFileInfoDescription {
            get {
                return ResourceManager.GetString("CSVDataFileInfoDescription", resourceCulture);
            }
        }

        public static string CTSize {
            get {
                return ResourceManager.GetString("CTSize", resourceCulture);
            }
        }

        public static string CurrentReadingsLabel {
            get {
                return ResourceManager.GetString("CurrentReadingsLabel", resourceCulture);
            }
        }

        public static string CurrentTransformer {
            get {
                return ResourceManager.GetString("CurrentTransformer", resourceCulture);
            }
        }

        public static string DailyLightIntegralLoggingLimitationMessage {
            get {
                return ResourceManager.GetString("DailyLightIntegralLoggingLimitationMessage", resourceCulture);
            }
        }

        public static string DailySolarIntegralLoggingLimitationMessage {
            get {
                return ResourceManager.GetString("DailySolarIntegralLoggingLimitationMessage", resourceCulture);
            }
        }

        public static string DataAssistantTypeAdjustedDO {
            get {
                return ResourceManager.GetString("DataAssistantTypeAdjustedDO", resourceCulture);
            }
        }

        public static string DataFileErrorMessage {
            get {
                return ResourceManager.GetString("DataFileErrorMessage", resourceCulture);
            }
        }

        public static string DataFileExportAndShare {
            get {
                return ResourceManager.GetString("DataFileExportAndShare", resourceCulture);
            }
        }

        public static string DataFileInfoDescription {
            get {
                return ResourceManager.GetString("DataFileInfoDescription", resourceCulture);
            }
        }

        public static string DataFileInfoMessage {
            get {
                return ResourceManager.GetString("DataFileInfoMessage", resourceCulture);
            }
        }

        public static string DataFilePickerSelectFile {
            get {
                return ResourceManager.GetString("DataFilePickerSelectFile", resourceCulture);
            }
        }

        public static string DataFilePickerTitle {
            get {
                return ResourceManager.GetString("DataFilePickerTitle", resourceCulture);
            }
        }

        public static string DataFileStatusFailed {
            get {
                return ResourceManager.GetString("DataFileStatusFailed", resourceCulture);
            }
        }

        public static string DataFileStatusInProgress {
            get {
                return ResourceManager.GetString("DataFileStatusInProgress", resourceCulture);
            }
        }

        public static string DataFileStatusRetry {
            get {
                return ResourceManager.GetString("DataFileStatusRetry", resourceCulture);
            }
        }

        public static string DataFileStatusSuccess {
            get {
                return ResourceManager.GetString("DataFileStatusSuccess", resourceCulture);
            }
        }

        public static string DataFileStatusWaiting {
            get {
                return ResourceManager.GetString("DataFileStatusWaiting", resourceCulture);
            }
        }

        public static string DataPlanDetailsLabel {
            get {
                return ResourceManager.GetString("DataPlanDetailsLabel", resourceCulture);
            }
        }

        public static string DataPlanExpired {
            get {
                return ResourceManager.GetString("DataPlanExpired", resourceCulture);
            }
        }

        public static string DataPlanExpiredMessage {
            get {
                return ResourceManager.GetString("DataPlanExpiredMessage", resourceCulture);
            }
        }

        public static string DataPlanExpiresIn {
            get {
                return ResourceManager.GetString("DataPlanExpiresIn", resourceCulture);
            }
        }

        public static string DataPlanMxDataText {
            get {
                return ResourceManager.GetString("DataPlanMxDataText", resourceCulture);
            }
        }

        public static string DataPlanMxSpeedText {
            get {
                return ResourceManager.GetString("DataPlanMxSpeedText", resourceCulture);
            }
        }

        public static string DataPlanRenewMessage {
            get {
                return ResourceManager.GetString("DataPlanRenewMessage", resourceCulture);
            }
        }

        public static string DataPlanWillExpire {
            get {
                return ResourceManager.GetString("DataPlanWillExpire", resourceCulture);
            }
        }

        public static string DataSourceConstBaroValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstBaroValMessage", resourceCulture);
            }
        }

        public static string DataSourceConstSalinityValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstSalinityValMessage", resourceCulture);
            }
        }

        public static string DataSourceConstSpecConductanceValMessage {
            get {
                return ResourceManager.GetString("DataSourceConstSpecConductanceValMessage", resourceCulture);
            }
        }

        public static string DataSourceCreatedForDOFromMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedForDOFromMessage", resourceCulture);
            }
        }

        public static string DataSourceCreatedFromConductivityAssistantMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromConductivityAssistantMessage", resourceCulture);
            }
        }

        public static string DataSourceCreatedFromkwhAssistant {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromkwhAssistant", resourceCulture);
            }
        }

        public static string DataSourceCreatedFromMessage {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromMessage", resourceCulture);
            }
        }

        public static string DataSourceCreatedFromPulseScalingAssistant {
            get {
                return ResourceManager.GetString("DataSourceCreatedFromPulseScalingAssistant", resourceCulture);
            }
        }

        public static string DataSourceExternalFileMessage {
            get {
                return ResourceManager.GetString("DataSourceExternalFileMessage", resourceCulture);
            }
        }

        public static string DataSourceSectionKey {
            get {
                return ResourceManager.GetString("DataSourceSectionKey", resourceCulture);
            }
        }

        public static string DataSourceSubSection {
            get {
                return ResourceManager.GetString("DataSourceSubSection", resourceCulture);
            }
        }

        public static string DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }

        public static string DecemberMonthLabel {
            get {
                return ResourceManager.GetString("DecemberMonthLabel", resourceCulture);
            }
        }

        public static string DegreeCelciusSymbol {
            get {
                return ResourceManager.GetString("DegreeCelciusSymbol", resourceCulture);
            }
        }

        public static string DegreeFahrenheitSymbol {
            get {
                return ResourceManager.GetString("DegreeFahrenheitSymbol", resourceCulture);
            }
        }

        public static string DeleteContentAfterDownload {
            get {
                return ResourceManager.GetString("DeleteContentAfterDownload", resourceCulture);
            }
        }

        public static string DeleteFileAfterDownload {
            get {
                return ResourceManager.GetString("DeleteFileAfterDownload", resourceCulture);
            }
        }

        public static string DeleteFileHeader {
            get {
                return ResourceManager.GetString("DeleteFileHeader", resourceCulture);
            }
        }

        public static string DeleteFileMessage {
            get {
                return ResourceManager.GetString("DeleteFileMessage", resourceCulture);
            }
        }

        public static string DeleteGroupHeader {
            get {
                return ResourceManager.GetString("DeleteGroupHeader", resourceCulture);
            }
        }

        public static string DeleteGroupMessage {
            get {
                return ResourceManager.GetString("DeleteGroupMessage", resourceCulture);
            }
        }

        public static string DeletexofyFile {
            get {
                return ResourceManager.GetString("DeletexofyFile", resourceCulture);
            }
        }

        public static string DeletingShuttleFiles {
            get {
                return ResourceManager.GetString("DeletingShuttleFiles", resourceCulture);
            }
        }

        public static string DeploymentNumAndDate {
            get {
                return ResourceManager.GetString("DeploymentNumAndDate", resourceCulture);
            }
        }

        public static string DerivedSeries {
            get {
                return ResourceManager.GetString("DerivedSeries", resourceCulture);
            }
        }

        public static string DescCaibrationInvalid {
            get {
                return ResourceManager.GetString("DescCaibrationInvalid", resourceCulture);
            }
        }

        public static string DescCaibrationStablising {
            get {
                return ResourceManager.GetString("DescCaibrationStablising", resourceCulture);
            }
        }

        public static string DescCaibrationUnstable {
            get {
                return ResourceManager.GetString("DescCaibrationUnstable", resourceCulture);
            }
        }

        public static string DescCaibrationValid {
            get {
                return ResourceManager.GetString("DescCaibrationValid", resourceCulture);
            }
        }

        public static string DescCalibrationCalibrating {
            get {
                return ResourceManager.GetString("DescCalibrationCalibrating", resourceCulture);
            }
        }

        public static string DescCalibrationInvalidNew {
            get {
                return ResourceManager.GetString("DescCalibrationInvalidNew", resourceCulture);
            }
        }

        public static string DescCalibrationUnstableNew {
            get {
                return ResourceManager.GetString("DescCalibrationUnstableNew", resourceCulture);
            }
        }

        public static string DescriptionWizardWaterLevelAbove {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelAbove", resourceCulture);
            }
        }

        public static string DescriptionWizardWaterLevelBelow {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelBelow", resourceCulture);
            }
        }

        public static string DescriptionWizardWaterLevelHeight {
            get {
                return ResourceManager.GetString("DescriptionWizardWaterLevelHeight", resourceCulture);
            }
        }

        public static string DeviceAccessLocationPromptText {
            get {
                return ResourceManager.GetString("DeviceAccessLocationPromptText", resourceCulture);
            }
        }

        public static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }

        public static string Dismiss {
            get {
                return ResourceManager.GetString("Dismiss", resourceCulture);
            }
        }

        public static string DismissAlways {
            get {
                return ResourceManager.GetString("DismissAlways", resourceCulture);
            }
        }

        public static string DismissMXGatewayReminder {
            get {
                return ResourceManager.GetString("DismissMXGatewayReminder", resourceCulture);
            }
        }

        public static string DismissOnce {
            get {
                return ResourceManager.GetString("DismissOnce", resourceCulture);
            }
        }

        public static string DOAssistantCalibPointAdjBaroValMessage {
            get {
                return ResourceManager.GetString("DOAssistantCalibPointAdjBaroValMessage", resourceCulture);
            }
        }

        public static string DOAssistantCalibPointAdjDoMeterValMessage {
            get {
                return ResourceManager.GetString("DOAssistantCalibPointAdjDoMeterValMessage", resourceCulture);
            }
        }

        public static string DOBaroDataFileInfoMessage {
            get {
                return ResourceManager.GetString("DOBaroDataFileInfoMessage", resourceCulture);
            }
        }

        public static string DOCalDateTitle {
            get {
                return ResourceManager.GetString("DOCalDateTitle", resourceCulture);
            }
        }

        public static string DOCalibrationGainAdjustmentErrorMessage {
            get {
                return ResourceManager.GetString("DOCalibrationGainAdjustmentErrorMessage", resourceCulture);
            }
        }

        public static string DOCalibrationOffsetAdjustmentErrorMessage {
            get {
                return ResourceManager.GetString("DOCalibrationOffsetAdjustmentErrorMessage", resourceCulture);
            }
        }

        public static string DOCalRessetToFactoryDefaultPopupConfirm {
            get {
                return ResourceManager.GetString("DOCalRessetToFactoryDefaultPopupConfirm", resourceCulture);
            }
        }

        public static string DOCalRessetToFactoryDefaultPopupMessage {
            get {
                return ResourceManager.GetString("DOCalRessetToFactoryDefaultPopupMessage", resourceCulture);
            }
        }

        public static string DOCalResultPendingPopupMessage {
            get {
                return ResourceManager.GetString("DOCalResultPendingPopupMessage", resourceCulture);
            }
        }

        public static string DOCalResultPendingPopupTitle {
            get {
                return ResourceManager.GetString("DOCalResultPendingPopupTitle", resourceCulture);
            }
        }

        public static string DOCalTitle {
            get {
                return ResourceManager.GetString("DOCalTitle", resourceCulture);
            }
        }

        public static string DOCapExpiresMessage {
            get {
                return ResourceManager.GetString("DOCapExpiresMessage", resourceCulture);
            }
        }

        public static string DOCapInitializedMessage {
            get {
                return ResourceManager.GetString("DOCapInitializedMessage", resourceCulture);
            }
        }

        public static string DOCapManufacturedMessage {
            get {
                return ResourceManager.GetString("DOCapManufacturedMessage", resourceCulture);
            }
        }

        public static string DOConcentrationCalTitle {
            get {
                return ResourceManager.GetString("DOConcentrationCalTitle", resourceCulture);
            }
        }

        public static string DODataAssistantAppliedMessage {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedMessage", resourceCulture);
            }
        }

        public static string DODataAssistantAppliedMessageU26 {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedMessageU26", resourceCulture);
            }
        }

        public static string DODataAssistantAppliedTitle {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedTitle", resourceCulture);
            }
        }

        public static string DODataAssistantAppliedTitleU26 {
            get {
                return ResourceManager.GetString("DODataAssistantAppliedTitleU26", resourceCulture);
            }
        }

        public static string DODataAssistantFieldCalibrationBaroErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationBaroErrorMessage", resourceCulture);
            }
        }

        public static string DODataAssistantFieldCalibrationErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationErrorMessage", resourceCulture);
            }
        }

        public static string DODataAssistantFieldCalibrationPointsErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantFieldCalibrationPointsErrorMessage", resourceCulture);
            }
        }

        public static string DODataAssistantNoActionSelectedErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantNoActionSelectedErrorMessage", resourceCulture);
            }
        }

        public static string DODataAssistantReportBetweenErrorMessage {
            get {
                return ResourceManager.GetString("DODataAssistantReportBetweenErrorMessage", resourceCulture);
            }
        }

        public static string DODataAssistantTitleU26 {
            get {
                return ResourceManager.GetString("DODataAssistantTitleU26", resourceCulture);
            }
        }

        public static string DontStop {
            get {
                return ResourceManager.GetString("DontStop", resourceCulture);
            }
        }

        public static string DOPctSaturationCalTitle {
            get {
                return ResourceManager.GetString("DOPctSaturationCalTitle", resourceCulture);
            }
        }

        public static string DOSalinityDataFileInfoMessage {
            get {
                return ResourceManager.GetString("DOSalinityDataFileInfoMessage", resourceCulture);
            }
        }

        public static string DOSensorCapExpiredConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredConfigPopupMessage", resourceCulture);
            }
        }

        public static string DOSensorCapExpiredLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredLabCalibPopupMessage", resourceCulture);
            }
        }

        public static string DOSensorCapExpiredMessage {
            get {
                return ResourceManager.GetString("DOSensorCapExpiredMessage", resourceCulture);
            }
        }

        public static string DOSensorCapMissingConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingConfigPopupMessage", resourceCulture);
            }
        }

        public static string DOSensorCapMissingLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingLabCalibPopupMessage", resourceCulture);
            }
        }

        public static string DOSensorCapMissingMessage {
            get {
                return ResourceManager.GetString("DOSensorCapMissingMessage", resourceCulture);
            }
        }

        public static string DOSensorCapUninitializedConfigPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedConfigPopupMessage", resourceCulture);
            }
        }

        public static string DOSensorCapUninitializedLabCalibPopupMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedLabCalibPopupMessage", resourceCulture);
            }
        }

        public static string DOSensorCapUninitializedMessage {
            get {
                return ResourceManager.GetString("DOSensorCapUninitializedMessage", resourceCulture);
            }
        }

        public static string DownloadDataLabel {
            get {
                return ResourceManager.GetString("DownloadDataLabel", resourceCulture);
            }
        }

        public static string Downloaded {
            get {
                return ResourceManager.GetString("Downloaded", resourceCulture);
            }
        }

        public static string DownloadStatusAuthenticationFailed {
            get {
                return ResourceManager.GetString("DownloadStatusAuthenticationFailed", resourceCulture);
            }
        }

        public static string DownloadStatusCanceled {
            get {
                return ResourceManager.GetString("DownloadStatusCanceled", resourceCulture);
            }
        }

        public static string DownloadStatusConnecting {
            get {
                return ResourceManager.GetString("DownloadStatusConnecting", resourceCulture);
            }
        }

        public static string DownloadStatusDownloadConnectionLost {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadConnectionLost", resourceCulture);
            }
        }

        public static string DownloadStatusDownloadFailed {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadFailed", resourceCulture);
            }
        }

        public static string DownloadStatusDownloadFailedConnectionLost {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadFailedConnectionLost", resourceCulture);
            }
        }

        public static string DownloadStatusDownloading {
            get {
                return ResourceManager.GetString("DownloadStatusDownloading", resourceCulture);
            }
        }

        public static string DownloadStatusDownloadSucess {
            get {
                return ResourceManager.GetString("DownloadStatusDownloadSucess", resourceCulture);
            }
        }

        public static string DownloadStatusEmptyLogger {
            get {
                return ResourceManager.GetString("DownloadStatusEmptyLogger", resourceCulture);
            }
        }

        public static string DownloadStatusRetrying {
            get {
                return ResourceManager.GetString("DownloadStatusRetrying", resourceCulture);
            }
        }

        public static string DownloadStatusWaiting {
            get {
                return ResourceManager.GetString("DownloadStatusWaiting", resourceCulture);
            }
        }

        public static string DurationSetConfirmationLabel {
            get {
                return ResourceManager.GetString("DurationSetConfirmationLabel", resourceCulture);
            }
        }

        public static string EditWidget {
            get {
                return ResourceManager.GetString("EditWidget", resourceCulture);
            }
        }

        public static string ElectricalConductivityFactoryCalibrated {
            get {
                return ResourceManager.GetString("ElectricalConductivityFactoryCalibrated", resourceCulture);
            }
        }

        public static string ElectricalConductivityUserCalibrated {
            get {
                return ResourceManager.GetString("ElectricalConductivityUserCalibrated", resourceCulture);
            }
        }

        public static string EmptyConfirmPasswordError {
            get {
                return ResourceManager.GetString("EmptyConfirmPasswordError", resourceCulture);
            }
        }

        public static string EmptyPasswordError {
            get {
                return ResourceManager.GetString("EmptyPasswordError", resourceCulture);
            }
        }

        public static string EnableAnalyticsDisclaimer {
            get {
                return ResourceManager.GetString("EnableAnalyticsDisclaimer", resourceCulture);
            }
        }

        public static string EnableUploadMessage {
            get {
                return ResourceManager.GetString("EnableUploadMessage", resourceCulture);
            }
        }

        public static string Endcalibrationpoint {
            get {
                return ResourceManager.GetString("Endcalibrationpoint", resourceCulture);
            }
        }

        public static string EndDateLabel {
            get {
                return ResourceManager.GetString("EndDateLabel", resourceCulture);
            }
        }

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
