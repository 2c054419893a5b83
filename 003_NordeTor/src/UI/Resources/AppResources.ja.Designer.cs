namespace NordeTor.UI.Resources {
    /// <summary>
    ///  Localized resources for the app interface.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class AppResources_ja {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AppResources_ja() {
        }
        
        /// <summary>
        ///  Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NordeTor.NordeTor.Resources.AppResources.ja", typeof(AppResources_ja).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Overrides the current thread's CurrentUICulture property for all
        ///  resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string _0PctPoint {
            get {
                return ResourceManager.GetString("_0PctPoint", resourceCulture);
            }
        }
        
        public static string _0PctSatDO {
            get {
                return ResourceManager.GetString("_0PctSatDO", resourceCulture);
            }
        }
        
        public static string _0PctSatTemp {
            get {
                return ResourceManager.GetString("_0PctSatTemp", resourceCulture);
            }
        }
        
        public static string _0PctSatTitle {
            get {
                return ResourceManager.GetString("_0PctSatTitle", resourceCulture);
            }
        }
        
        public static string _100PctPoint {
            get {
                return ResourceManager.GetString("_100PctPoint", resourceCulture);
            }
        }
        
        public static string _100PctSatBaroPressure {
            get {
                return ResourceManager.GetString("_100PctSatBaroPressure", resourceCulture);
            }
        }
        
        public static string _100PctSatDO {
            get {
                return ResourceManager.GetString("_100PctSatDO", resourceCulture);
            }
        }
        
        public static string _100PctSatTemp {
            get {
                return ResourceManager.GetString("_100PctSatTemp", resourceCulture);
            }
        }
        
        public static string _100PctSatTitle {
            get {
                return ResourceManager.GetString("_100PctSatTitle", resourceCulture);
            }
        }
        
        public static string AbbvrAbsolutePressure {
            get {
                return ResourceManager.GetString("AbbvrAbsolutePressure", resourceCulture);
            }
        }
        
        public static string AbbvrAccumulatedPAR {
            get {
                return ResourceManager.GetString("AbbvrAccumulatedPAR", resourceCulture);
            }
        }
        
        public static string AbbvrAccumulatedSR {
            get {
                return ResourceManager.GetString("AbbvrAccumulatedSR", resourceCulture);
            }
        }
        
        public static string AbbvrACCurrent {
            get {
                return ResourceManager.GetString("AbbvrACCurrent", resourceCulture);
            }
        }
        
        public static string AbbvrActiveEnergy {
            get {
                return ResourceManager.GetString("AbbvrActiveEnergy", resourceCulture);
            }
        }
        
        public static string AbbvrActivePower {
            get {
                return ResourceManager.GetString("AbbvrActivePower", resourceCulture);
            }
        }
        
        public static string AbbvrACVoltage {
            get {
                return ResourceManager.GetString("AbbvrACVoltage", resourceCulture);
            }
        }
        
        public static string AbbvrAirVelocity {
            get {
                return ResourceManager.GetString("AbbvrAirVelocity", resourceCulture);
            }
        }
        
        public static string AbbvrApparentPower {
            get {
                return ResourceManager.GetString("AbbvrApparentPower", resourceCulture);
            }
        }
        
        public static string AbbvrApperentDielectricPermittivity {
            get {
                return ResourceManager.GetString("AbbvrApperentDielectricPermittivity", resourceCulture);
            }
        }
        
        public static string AbbvrBarometricPressure {
            get {
                return ResourceManager.GetString("AbbvrBarometricPressure", resourceCulture);
            }
        }
        
        public static string AbbvrBattery {
            get {
                return ResourceManager.GetString("AbbvrBattery", resourceCulture);
            }
        }
        
        public static string AbbvrCO2 {
            get {
                return ResourceManager.GetString("AbbvrCO2", resourceCulture);
            }
        }
        
        public static string AbbvrCompressedAirflow {
            get {
                return ResourceManager.GetString("AbbvrCompressedAirflow", resourceCulture);
            }
        }
        
        public static string AbbvrConductivity {
            get {
                return ResourceManager.GetString("AbbvrConductivity", resourceCulture);
            }
        }
        
        public static string AbbvrCount {
            get {
                return ResourceManager.GetString("AbbvrCount", resourceCulture);
            }
        }
        
        public static string AbbvrDailyLightIntegral {
            get {
                return ResourceManager.GetString("AbbvrDailyLightIntegral", resourceCulture);
            }
        }
        
        public static string AbbvrDailySolarIntegral {
            get {
                return ResourceManager.GetString("AbbvrDailySolarIntegral", resourceCulture);
            }
        }
        
        public static string AbbvrDCCurrent {
            get {
                return ResourceManager.GetString("AbbvrDCCurrent", resourceCulture);
            }
        }
        
        public static string AbbvrDewPoint {
            get {
                return ResourceManager.GetString("AbbvrDewPoint", resourceCulture);
            }
        }
        
        public static string AbbvrDifferentialPressure {
            get {
                return ResourceManager.GetString("AbbvrDifferentialPressure", resourceCulture);
            }
        }
        
        public static string AbbvrDissolvedOxygen {
            get {
                return ResourceManager.GetString("AbbvrDissolvedOxygen", resourceCulture);
            }
        }
        
        public static string AbbvrDOFreshwater {
            get {
                return ResourceManager.GetString("AbbvrDOFreshwater", resourceCulture);
            }
        }
        
        public static string AbbvrElectricCharge {
            get {
                return ResourceManager.GetString("AbbvrElectricCharge", resourceCulture);
            }
        }
        
        public static string AbbvrEnergy {
            get {
                return ResourceManager.GetString("AbbvrEnergy", resourceCulture);
            }
        }
        
        public static string AbbvrGaugePressure {
            get {
                return ResourceManager.GetString("AbbvrGaugePressure", resourceCulture);
            }
        }
        
        public static string AbbvrHighRangeConductivity {
            get {
                return ResourceManager.GetString("AbbvrHighRangeConductivity", resourceCulture);
            }
        }
        
        public static string AbbvrHumidity {
            get {
                return ResourceManager.GetString("AbbvrHumidity", resourceCulture);
            }
        }
        
        public static string AbbvrInAirPAR {
            get {
                return ResourceManager.GetString("AbbvrInAirPAR", resourceCulture);
            }
        }
        
        public static string AbbvrLight {
            get {
                return ResourceManager.GetString("AbbvrLight", resourceCulture);
            }
        }
        
        public static string AbbvrLowRangeConductivity {
            get {
                return ResourceManager.GetString("AbbvrLowRangeConductivity", resourceCulture);
            }
        }
        
        public static string AbbvrMillivolt {
            get {
                return ResourceManager.GetString("AbbvrMillivolt", resourceCulture);
            }
        }
        
        public static string AbbvrPercentFieldCapacity {
            get {
                return ResourceManager.GetString("AbbvrPercentFieldCapacity", resourceCulture);
            }
        }
        
        public static string AbbvrPercentSaturation {
            get {
                return ResourceManager.GetString("AbbvrPercentSaturation", resourceCulture);
            }
        }
        
        public static string AbbvrpH {
            get {
                return ResourceManager.GetString("AbbvrpH", resourceCulture);
            }
        }
        
        public static string AbbvrPhotosyntheticallyActiveRadiation {
            get {
                return ResourceManager.GetString("AbbvrPhotosyntheticallyActiveRadiation", resourceCulture);
            }
        }
        
        public static string AbbvrPower {
            get {
                return ResourceManager.GetString("AbbvrPower", resourceCulture);
            }
        }
        
        public static string AbbvrPowerFactor {
            get {
                return ResourceManager.GetString("AbbvrPowerFactor", resourceCulture);
            }
        }
        
        public static string AbbvrPressure {
            get {
                return ResourceManager.GetString("AbbvrPressure", resourceCulture);
            }
        }
        
        public static string AbbvrPXFlowRate {
            get {
                return ResourceManager.GetString("AbbvrPXFlowRate", resourceCulture);
            }
        }
        
        public static string AbbvrPXPressure {
            get {
                return ResourceManager.GetString("AbbvrPXPressure", resourceCulture);
            }
        }
        
        public static string AbbvrPXRenalResistance {
            get {
                return ResourceManager.GetString("AbbvrPXRenalResistance", resourceCulture);
            }
        }
        
        public static string AbbvrReactiveEnergy {
            get {
                return ResourceManager.GetString("AbbvrReactiveEnergy", resourceCulture);
            }
        }
        
        public static string AbbvrRMSCurrent {
            get {
                return ResourceManager.GetString("AbbvrRMSCurrent", resourceCulture);
            }
        }
        
        public static string AbbvrRMSVoltage {
            get {
                return ResourceManager.GetString("AbbvrRMSVoltage", resourceCulture);
            }
        }
        
        public static string AbbvrSalinity {
            get {
                return ResourceManager.GetString("AbbvrSalinity", resourceCulture);
            }
        }
        
        public static string AbbvrSoilTemperature {
            get {
                return ResourceManager.GetString("AbbvrSoilTemperature", resourceCulture);
            }
        }
        
        public static string AbbvrSolarRadiation {
            get {
                return ResourceManager.GetString("AbbvrSolarRadiation", resourceCulture);
            }
        }
        
        public static string AbbvrSpecificConductivity {
            get {
                return ResourceManager.GetString("AbbvrSpecificConductivity", resourceCulture);
            }
        }
        
        public static string AbbvrTemperature {
            get {
                return ResourceManager.GetString("AbbvrTemperature", resourceCulture);
            }
        }
        
        public static string AbbvrThermocouple {
            get {
                return ResourceManager.GetString("AbbvrThermocouple", resourceCulture);
            }
        }
        
        public static string AbbvrTilt {
            get {
                return ResourceManager.GetString("AbbvrTilt", resourceCulture);
            }
        }
        
        public static string AbbvrTiltDirection {
            get {
                return ResourceManager.GetString("AbbvrTiltDirection", resourceCulture);
            }
        }
        
        public static string AbbvrTotalDissolvableSolids {
            get {
                return ResourceManager.GetString("AbbvrTotalDissolvableSolids", resourceCulture);
            }
        }
        
        public static string AbbvrUnderwaterAccumulatedPAR {
            get {
                return ResourceManager.GetString("AbbvrUnderwaterAccumulatedPAR", resourceCulture);
            }
        }
        
        public static string AbbvrUnderwaterDLI {
            get {
                return ResourceManager.GetString("AbbvrUnderwaterDLI", resourceCulture);
            }
        }
        
        public static string AbbvrUnderwaterPAR {
            get {
                return ResourceManager.GetString("AbbvrUnderwaterPAR", resourceCulture);
            }
        }
        
        public static string AbbvrVaporPressureDeficit {
            get {
                return ResourceManager.GetString("AbbvrVaporPressureDeficit", resourceCulture);
            }
        }
        
        public static string AbbvrVolatileOgranicCompound {
            get {
                return ResourceManager.GetString("AbbvrVolatileOgranicCompound", resourceCulture);
            }
        }
        
        public static string AbbvrVoltage {
            get {
                return ResourceManager.GetString("AbbvrVoltage", resourceCulture);
            }
        }
        
        public static string AbbvrVolumetricWaterContent {
            get {
                return ResourceManager.GetString("AbbvrVolumetricWaterContent", resourceCulture);
            }
        }
        
        public static string AbbvrVolumetricWaterContentMineral {
            get {
                return ResourceManager.GetString("AbbvrVolumetricWaterContentMineral", resourceCulture);
            }
        }
        
        public static string AbbvrVolumetricWaterContentSoilless {
            get {
                return ResourceManager.GetString("AbbvrVolumetricWaterContentSoilless", resourceCulture);
            }
        }
        
        public static string AbbvrWaterDepth {
            get {
                return ResourceManager.GetString("AbbvrWaterDepth", resourceCulture);
            }
        }
        
        public static string AbbvrWaterFlow {
            get {
                return ResourceManager.GetString("AbbvrWaterFlow", resourceCulture);
            }
        }
        
        public static string AddChannels {
            get {
                return ResourceManager.GetString("AddChannels", resourceCulture);
            }
        }
        
        public static string AddFavouriteLabel {
            get {
                return ResourceManager.GetString("AddFavouriteLabel", resourceCulture);
            }
        }
        
        public static string AdditionalLoggerInfoHeader {
            get {
                return ResourceManager.GetString("AdditionalLoggerInfoHeader", resourceCulture);
            }
        }
        
        public static string AdminModePageTitle {
            get {
                return ResourceManager.GetString("AdminModePageTitle", resourceCulture);
            }
        }
        
        public static string AdminModeWarningMessage {
            get {
                return ResourceManager.GetString("AdminModeWarningMessage", resourceCulture);
            }
        }
        
        public static string AdvancedSensorProperties {
            get {
                return ResourceManager.GetString("AdvancedSensorProperties", resourceCulture);
            }
        }
        
        public static string AlarmsLabel {
            get {
                return ResourceManager.GetString("AlarmsLabel", resourceCulture);
            }
        }
        
        public static string AmpHours {
            get {
                return ResourceManager.GetString("AmpHours", resourceCulture);
            }
        }
        
        public static string AmpHoursUnit {
            get {
                return ResourceManager.GetString("AmpHoursUnit", resourceCulture);
            }
        }
        
        public static string Amps {
            get {
                return ResourceManager.GetString("Amps", resourceCulture);
            }
        }
        
        public static string AnalogModule {
            get {
                return ResourceManager.GetString("AnalogModule", resourceCulture);
            }
        }
        
        public static string ApnPowerCycleMessage {
            get {
                return ResourceManager.GetString("ApnPowerCycleMessage", resourceCulture);
            }
        }
        
        public static string AppAnalytics {
            get {
                return ResourceManager.GetString("AppAnalytics", resourceCulture);
            }
        }
        
        public static string AppAnalyticsMessage {
            get {
                return ResourceManager.GetString("AppAnalyticsMessage", resourceCulture);
            }
        }
        
        public static string AppInfoTitle {
            get {
                return ResourceManager.GetString("AppInfoTitle", resourceCulture);
            }
        }
        
        public static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        public static string AppNameTitle {
            get {
                return ResourceManager.GetString("AppNameTitle", resourceCulture);
            }
        }
        
        public static string AppVersionTitle {
            get {
                return ResourceManager.GetString("AppVersionTitle", resourceCulture);
            }
        }
        
        public static string AprilMonthLabel {
            get {
                return ResourceManager.GetString("AprilMonthLabel", resourceCulture);
            }
        }
        
        public static string AreYouSureShuttleSyncClock {
            get {
                return ResourceManager.GetString("AreYouSureShuttleSyncClock", resourceCulture);
            }
        }
        
        public static string AugustMonthLabel {
            get {
                return ResourceManager.GetString("AugustMonthLabel", resourceCulture);
            }
        }
        
        public static string AveragePowerPerInterval {
            get {
                return ResourceManager.GetString("AveragePowerPerInterval", resourceCulture);
            }
        }
        
        public static string AverageSeriesNullErrorMsg {
            get {
                return ResourceManager.GetString("AverageSeriesNullErrorMsg", resourceCulture);
            }
        }
        
        public static string BadHeader {
            get {
                return ResourceManager.GetString("BadHeader", resourceCulture);
            }
        }
        
        public static string BaroDataFileTitle {
            get {
                return ResourceManager.GetString("BaroDataFileTitle", resourceCulture);
            }
        }
        
        public static string BaroFilePickInfoForU26Message {
            get {
                return ResourceManager.GetString("BaroFilePickInfoForU26Message", resourceCulture);
            }
        }
        
        public static string BaroPressureNumericOnlyValidation {
            get {
                return ResourceManager.GetString("BaroPressureNumericOnlyValidation", resourceCulture);
            }
        }
        
        public static string BeepLoggerLabel {
            get {
                return ResourceManager.GetString("BeepLoggerLabel", resourceCulture);
            }
        }
        
        public static string BulkConfigure {
            get {
                return ResourceManager.GetString("BulkConfigure", resourceCulture);
            }
        }
        
        public static string BulkConfigureCancelTitle {
            get {
                return ResourceManager.GetString("BulkConfigureCancelTitle", resourceCulture);
            }
        }
        
        public static string BulkConfigureFooterMessage {
            get {
                return ResourceManager.GetString("BulkConfigureFooterMessage", resourceCulture);
            }
        }
        
        public static string BulkConfigureRunningStatusMessage {
            get {
                return ResourceManager.GetString("BulkConfigureRunningStatusMessage", resourceCulture);
            }
        }
        
        public static string BulkConfigureSummaryTitle {
            get {
                return ResourceManager.GetString("BulkConfigureSummaryTitle", resourceCulture);
            }
        }
        
        public static string BulkDownloadCancelTitle {
            get {
                return ResourceManager.GetString("BulkDownloadCancelTitle", resourceCulture);
            }
        }
        
        public static string BulkDownloadFailedTitle {
            get {
                return ResourceManager.GetString("BulkDownloadFailedTitle", resourceCulture);
            }
        }
        
        public static string BulkDownloadFooterMessage {
            get {
                return ResourceManager.GetString("BulkDownloadFooterMessage", resourceCulture);
            }
        }
        
        public static string BulkDownloadLabel {
            get {
                return ResourceManager.GetString("BulkDownloadLabel", resourceCulture);
            }
        }
        
        public static string BulkDownloadProgrssTitle {
            get {
                return ResourceManager.GetString("BulkDownloadProgrssTitle", resourceCulture);
            }
        }
        
        public static string BulkDownloadQueuedTitle {
            get {
                return ResourceManager.GetString("BulkDownloadQueuedTitle", resourceCulture);
            }
        }
        
        public static string BulkDownloadSuccessfulTitle {
            get {
                return ResourceManager.GetString("BulkDownloadSuccessfulTitle", resourceCulture);
            }
        }
        
        public static string BulkDownloadSummaryTitle {
            get {
                return ResourceManager.GetString("BulkDownloadSummaryTitle", resourceCulture);
            }
        }
        
        public static string BulkExportCancelTitle {
            get {
                return ResourceManager.GetString("BulkExportCancelTitle", resourceCulture);
            }
        }
        
        public static string BulkExportCompletedStatusMessae {
            get {
                return ResourceManager.GetString("BulkExportCompletedStatusMessae", resourceCulture);
            }
        }
        
        public static string BulkExportFailedStatusMessae {
            get {
                return ResourceManager.GetString("BulkExportFailedStatusMessae", resourceCulture);
            }
        }
        
        public static string BulkExportFooterMessage {
            get {
                return ResourceManager.GetString("BulkExportFooterMessage", resourceCulture);
            }
        }
        
        public static string BulkExportRunningStatusMessae {
            get {
                return ResourceManager.GetString("BulkExportRunningStatusMessae", resourceCulture);
            }
        }
        
        public static string BulkExportShareMessage {
            get {
                return ResourceManager.GetString("BulkExportShareMessage", resourceCulture);
            }
        }
        
        public static string BulkExportSummary {
            get {
                return ResourceManager.GetString("BulkExportSummary", resourceCulture);
            }
        }
        
        public static string ButtonAboutHC {
            get {
                return ResourceManager.GetString("ButtonAboutHC", resourceCulture);
            }
        }
        
        public static string ButtonAddCalibration {
            get {
                return ResourceManager.GetString("ButtonAddCalibration", resourceCulture);
            }
        }
        
        public static string ButtoNameBack {
            get {
                return ResourceManager.GetString("ButtoNameBack", resourceCulture);
            }
        }
        
        public static string ButtonCalibrate {
            get {
                return ResourceManager.GetString("ButtonCalibrate", resourceCulture);
            }
        }
        
        public static string ButtonClose {
            get {
                return ResourceManager.GetString("ButtonClose", resourceCulture);
            }
        }
        
        public static string ButtonCloseConnection {
            get {
                return ResourceManager.GetString("ButtonCloseConnection", resourceCulture);
            }
        }
        
        public static string ButtonCompileStats {
            get {
                return ResourceManager.GetString("ButtonCompileStats", resourceCulture);
            }
        }
        
        public static string ButtonConfigure {
            get {
                return ResourceManager.GetString("ButtonConfigure", resourceCulture);
            }
        }
        
        public static string ButtonDiscard {
            get {
                return ResourceManager.GetString("ButtonDiscard", resourceCulture);
            }
        }
        
        public static string ButtonDontUpdate {
            get {
                return ResourceManager.GetString("ButtonDontUpdate", resourceCulture);
            }
        }
        
        public static string ButtonEnableBluetooth {
            get {
                return ResourceManager.GetString("ButtonEnableBluetooth", resourceCulture);
            }
        }
        
        public static string ButtonFinishCalibration {
            get {
                return ResourceManager.GetString("ButtonFinishCalibration", resourceCulture);
            }
        }
        
        public static string ButtonNameActivate {
            get {
                return ResourceManager.GetString("ButtonNameActivate", resourceCulture);
            }
        }
        
        public static string ButtonNameAdd {
            get {
                return ResourceManager.GetString("ButtonNameAdd", resourceCulture);
            }
        }
        
        public static string ButtonNameAddChannels {
            get {
                return ResourceManager.GetString("ButtonNameAddChannels", resourceCulture);
            }
        }
        
        public static string ButtonNameAddInterval {
            get {
                return ResourceManager.GetString("ButtonNameAddInterval", resourceCulture);
            }
        }
        
        public static string ButtonNameCancel {
            get {
                return ResourceManager.GetString("ButtonNameCancel", resourceCulture);
            }
        }
        
        public static string ButtonNameChoose {
            get {
                return ResourceManager.GetString("ButtonNameChoose", resourceCulture);
            }
        }
        
        public static string ButtonNameClearData {
            get {
                return ResourceManager.GetString("ButtonNameClearData", resourceCulture);
            }
        }
        
        public static string ButtonNameConfigure {
            get {
                return ResourceManager.GetString("ButtonNameConfigure", resourceCulture);
            }
        }
        
        public static string ButtonNameConfirm {
            get {
                return ResourceManager.GetString("ButtonNameConfirm", resourceCulture);
            }
        }
        
        public static string ButtonNameConnect {
            get {
                return ResourceManager.GetString("ButtonNameConnect", resourceCulture);
            }
        }
        
        public static string ButtonNameContactInformation {
            get {
                return ResourceManager.GetString("ButtonNameContactInformation", resourceCulture);
            }
        }
        
        public static string ButtonNameContinue {
            get {
                return ResourceManager.GetString("ButtonNameContinue", resourceCulture);
            }
        }
        
        public static string ButtonNameDone {
            get {
                return ResourceManager.GetString("ButtonNameDone", resourceCulture);
            }
        }
        
        public static string ButtonNameDontExport {
            get {
                return ResourceManager.GetString("ButtonNameDontExport", resourceCulture);
            }
        }
        
        public static string ButtonNameDontShowAgain {
            get {
                return ResourceManager.GetString("ButtonNameDontShowAgain", resourceCulture);
            }
        }
        
        public static string ButtonNameDontShowThisMessageAgain {
            get {
                return ResourceManager.GetString("ButtonNameDontShowThisMessageAgain", resourceCulture);
            }
        }
        
        public static string ButtonNameExportAndShare {
            get {
                return ResourceManager.GetString("ButtonNameExportAndShare", resourceCulture);
            }
        }
        
        public static string ButtonNameExportCSV {
            get {
                return ResourceManager.GetString("ButtonNameExportCSV", resourceCulture);
            }
        }
        
        public static string ButtonNameExportPNG {
            get {
                return ResourceManager.GetString("ButtonNameExportPNG", resourceCulture);
            }
        }
        
        public static string ButtonNameLicenseAgreement {
            get {
                return ResourceManager.GetString("ButtonNameLicenseAgreement", resourceCulture);
            }
        }
        
        public static string ButtonNameLogout {
            get {
                return ResourceManager.GetString("ButtonNameLogout", resourceCulture);
            }
        }
        
        public static string ButtonNameMigrate {
            get {
                return ResourceManager.GetString("ButtonNameMigrate", resourceCulture);
            }
        }
        
        public static string ButtonNameNext {
            get {
                return ResourceManager.GetString("ButtonNameNext", resourceCulture);
            }
        }
        
        public static string ButtonNameNo {
            get {
                return ResourceManager.GetString("ButtonNameNo", resourceCulture);
            }
        }
        
        public static string ButtonNameOk {
            get {
                return ResourceManager.GetString("ButtonNameOk", resourceCulture);
            }
        }
        
        public static string ButtonNameOnlineSupport {
            get {
                return ResourceManager.GetString("ButtonNameOnlineSupport", resourceCulture);
            }
        }
        
        public static string ButtonNameOpen {
            get {
                return ResourceManager.GetString("ButtonNameOpen", resourceCulture);
            }
        }
        
        public static string ButtonNamePause {
            get {
                return ResourceManager.GetString("ButtonNamePause", resourceCulture);
            }
        }
        
        public static string ButtonNamePrivacyPolicy {
            get {
                return ResourceManager.GetString("ButtonNamePrivacyPolicy", resourceCulture);
            }
        }
        
        public static string ButtonNameProceed {
            get {
                return ResourceManager.GetString("ButtonNameProceed", resourceCulture);
            }
        }
        
        public static string ButtonNameReset {
            get {
                return ResourceManager.GetString("ButtonNameReset", resourceCulture);
            }
        }
        
        public static string ButtonNameRetry {
            get {
                return ResourceManager.GetString("ButtonNameRetry", resourceCulture);
            }
        }
        
        public static string ButtonNameSave {
            get {
                return ResourceManager.GetString("ButtonNameSave", resourceCulture);
            }
        }
        
        public static string ButtonNameSet {
            get {
                return ResourceManager.GetString("ButtonNameSet", resourceCulture);
            }
        }
        
        public static string ButtonNameSkip {
            get {
                return ResourceManager.GetString("ButtonNameSkip", resourceCulture);
            }
        }
        
        public static string ButtonNameStart {
            get {
                return ResourceManager.GetString("ButtonNameStart", resourceCulture);
            }
        }
        
        public static string ButtonNameStartOver {
            get {
                return ResourceManager.GetString("ButtonNameStartOver", resourceCulture);
            }
        }
        
        public static string ButtonNameStop {
            get {
                return ResourceManager.GetString("ButtonNameStop", resourceCulture);
            }
        }
        
        public static string ButtonNameSupport {
            get {
                return ResourceManager.GetString("ButtonNameSupport", resourceCulture);
            }
        }
        
        public static string ButtonNameSupportedDevices {
            get {
                return ResourceManager.GetString("ButtonNameSupportedDevices", resourceCulture);
            }
        }
        
        public static string ButtonNameUpdateFirmware {
            get {
                return ResourceManager.GetString("ButtonNameUpdateFirmware", resourceCulture);
            }
        }
        
        public static string ButtonNameUserGuideAndManuals {
            get {
                return ResourceManager.GetString("ButtonNameUserGuideAndManuals", resourceCulture);
            }
        }
        
        public static string ButtonNameValidate {
            get {
                return ResourceManager.GetString("ButtonNameValidate", resourceCulture);
            }
        }
        
        public static string ButtonNameYes {
            get {
                return ResourceManager.GetString("ButtonNameYes", resourceCulture);
            }
        }
        
        public static string ButtonNameYesInitialize {
            get {
                return ResourceManager.GetString("ButtonNameYesInitialize", resourceCulture);
            }
        }
        
        public static string ButtonNo {
            get {
                return ResourceManager.GetString("ButtonNo", resourceCulture);
            }
        }
        
        public static string ButtonOK {
            get {
                return ResourceManager.GetString("ButtonOK", resourceCulture);
            }
        }
        
        public static string ButtonOpenDatafile {
            get {
                return ResourceManager.GetString("ButtonOpenDatafile", resourceCulture);
            }
        }
        
        public static string ButtonOpenSettings {
            get {
                return ResourceManager.GetString("ButtonOpenSettings", resourceCulture);
            }
        }
        
        public static string ButtonRecoverLogger {
            get {
                return ResourceManager.GetString("ButtonRecoverLogger", resourceCulture);
            }
        }
        
        public static string ButtonRefresh {
            get {
                return ResourceManager.GetString("ButtonRefresh", resourceCulture);
            }
        }
        
        public static string ButtonReleaseNotesHC {
            get {
                return ResourceManager.GetString("ButtonReleaseNotesHC", resourceCulture);
            }
        }
        
        public static string ButtonResetMyDevices {
            get {
                return ResourceManager.GetString("ButtonResetMyDevices", resourceCulture);
            }
        }
        
        public static string ButtonSaveData {
            get {
                return ResourceManager.GetString("ButtonSaveData", resourceCulture);
            }
        }
        
        public static string ButtonSelectCSVFile {
            get {
                return ResourceManager.GetString("ButtonSelectCSVFile", resourceCulture);
            }
        }
        
        public static string ButtonShare {
            get {
                return ResourceManager.GetString("ButtonShare", resourceCulture);
            }
        }
        
        public static string ButtonShareLogwithOnset {
            get {
                return ResourceManager.GetString("ButtonShareLogwithOnset", resourceCulture);
            }
        }
        
        public static string ButtonStartMXCTDCalibration {
            get {
                return ResourceManager.GetString("ButtonStartMXCTDCalibration", resourceCulture);
            }
        }
        
        public static string ButtonStayConnected {
            get {
                return ResourceManager.GetString("ButtonStayConnected", resourceCulture);
            }
        }
        
        public static string ButtonTextGrantPermission {
            get {
                return ResourceManager.GetString("ButtonTextGrantPermission", resourceCulture);
            }
        }
        
        public static string ButtontNameQuickStart {
            get {
                return ResourceManager.GetString("ButtontNameQuickStart", resourceCulture);
            }
        }
        
        public static string ButtonTryAgain {
            get {
                return ResourceManager.GetString("ButtonTryAgain", resourceCulture);
            }
        }
        
        public static string ButtonUpdate {
            get {
                return ResourceManager.GetString("ButtonUpdate", resourceCulture);
            }
        }
        
        public static string ButtonYes {
            get {
                return ResourceManager.GetString("ButtonYes", resourceCulture);
            }
        }
        
        public static string BypassMinLoggingIntervalMsg {
            get {
                return ResourceManager.GetString("BypassMinLoggingIntervalMsg", resourceCulture);
            }
        }
        
        public static string BypassShortInactivityTimerLabel {
            get {
                return ResourceManager.GetString("BypassShortInactivityTimerLabel", resourceCulture);
            }
        }
        
        public static string CalculatedConductanceLabel {
            get {
                return ResourceManager.GetString("CalculatedConductanceLabel", resourceCulture);
            }
        }
        
        public static string CalculatingConductanceLabel {
            get {
                return ResourceManager.GetString("CalculatingConductanceLabel", resourceCulture);
            }
        }
        
        public static string Calibratefromlogger {
            get {
                return ResourceManager.GetString("Calibratefromlogger", resourceCulture);
            }
        }
        
        public static string CalibrateLoggerLabel {
            get {
                return ResourceManager.GetString("CalibrateLoggerLabel", resourceCulture);
            }
        }
        
        public static string CalibrationConstantLabel {
            get {
                return ResourceManager.GetString("CalibrationConstantLabel", resourceCulture);
            }
        }
        
        public static string CalibrationDate {
            get {
                return ResourceManager.GetString("CalibrationDate", resourceCulture);
            }
        }
        
        public static string CalibrationErrorTitle {
            get {
                return ResourceManager.GetString("CalibrationErrorTitle", resourceCulture);
            }
        }
        
        public static string CalibrationFactor {
            get {
                return ResourceManager.GetString("CalibrationFactor", resourceCulture);
            }
        }
        
        public static string CalibrationLastCompletedOnLabel {
            get {
                return ResourceManager.GetString("CalibrationLastCompletedOnLabel", resourceCulture);
            }
        }
        
        public static string CalibrationPoints {
            get {
                return ResourceManager.GetString("CalibrationPoints", resourceCulture);
            }
        }
        
        public static string CalibrationPointSameAsPrevious {
            get {
                return ResourceManager.GetString("CalibrationPointSameAsPrevious", resourceCulture);
            }
        }
        
        public static string CalibrationResultsLabel {
            get {
                return ResourceManager.GetString("CalibrationResultsLabel", resourceCulture);
            }
        }
        
        public static string CannotOpenFile {
            get {
                return ResourceManager.GetString("CannotOpenFile", resourceCulture);
            }
        }
        
        public static string CapExpirationDateLabel {
            get {
                return ResourceManager.GetString("CapExpirationDateLabel", resourceCulture);
            }
        }
        
        public static string CapExpiredWarning {
            get {
                return ResourceManager.GetString("CapExpiredWarning", resourceCulture);
            }
        }
    }
}
