namespace NordeTor.UI.Resources {
    public partial class AppResources_fr {
        
        public static string CDFromCertificate {
            get {
                return ResourceManager.GetString("CDFromCertificate", resourceCulture);
            }
        }
        
        public static string CellularConnectionSettingsLabel {
            get {
                return ResourceManager.GetString("CellularConnectionSettingsLabel", resourceCulture);
            }
        }
        
        public static string ChannelParameters {
            get {
                return ResourceManager.GetString("ChannelParameters", resourceCulture);
            }
        }
        
        public static string ChannelSelectionErrorMessage {
            get {
                return ResourceManager.GetString("ChannelSelectionErrorMessage", resourceCulture);
            }
        }
        
        public static string CheckUncheckAll {
            get {
                return ResourceManager.GetString("CheckUncheckAll", resourceCulture);
            }
        }
        
        public static string ChooseCalibration {
            get {
                return ResourceManager.GetString("ChooseCalibration", resourceCulture);
            }
        }
        
        public static string ChooseHoboFile {
            get {
                return ResourceManager.GetString("ChooseHoboFile", resourceCulture);
            }
        }
        
        public static string ChooseTimeOutValue {
            get {
                return ResourceManager.GetString("ChooseTimeOutValue", resourceCulture);
            }
        }
        
        public static string ClearAudibleAlarmText {
            get {
                return ResourceManager.GetString("ClearAudibleAlarmText", resourceCulture);
            }
        }
        
        public static string ClearLoggerAlarmsLabel {
            get {
                return ResourceManager.GetString("ClearLoggerAlarmsLabel", resourceCulture);
            }
        }
        
        public static string CloseLabCalButton {
            get {
                return ResourceManager.GetString("CloseLabCalButton", resourceCulture);
            }
        }
        
        public static string CoefficientLabel {
            get {
                return ResourceManager.GetString("CoefficientLabel", resourceCulture);
            }
        }
        
        public static string CompensationLinearValue {
            get {
                return ResourceManager.GetString("CompensationLinearValue", resourceCulture);
            }
        }
        
        public static string ComputerClock {
            get {
                return ResourceManager.GetString("ComputerClock", resourceCulture);
            }
        }
        
        public static string CondictivityDataAssistantAppliedMessage {
            get {
                return ResourceManager.GetString("CondictivityDataAssistantAppliedMessage", resourceCulture);
            }
        }
        
        public static string ConductanceCalibrationParameters {
            get {
                return ResourceManager.GetString("ConductanceCalibrationParameters", resourceCulture);
            }
        }
        
        public static string Conductivity {
            get {
                return ResourceManager.GetString("Conductivity", resourceCulture);
            }
        }
        
        public static string ConductivityAssistant {
            get {
                return ResourceManager.GetString("ConductivityAssistant", resourceCulture);
            }
        }
        
        public static string ConductivityCalibrationDate {
            get {
                return ResourceManager.GetString("ConductivityCalibrationDate", resourceCulture);
            }
        }
        
        public static string ConductivityCalibrationExpiredMessage {
            get {
                return ResourceManager.GetString("ConductivityCalibrationExpiredMessage", resourceCulture);
            }
        }
        
        public static string ConductivityCalibrationUncalibratedMessage {
            get {
                return ResourceManager.GetString("ConductivityCalibrationUncalibratedMessage", resourceCulture);
            }
        }
        
        public static string ConductivityDataAssistantAppliedTitle {
            get {
                return ResourceManager.GetString("ConductivityDataAssistantAppliedTitle", resourceCulture);
            }
        }
        
        public static string ConductivityHighRange {
            get {
                return ResourceManager.GetString("ConductivityHighRange", resourceCulture);
            }
        }
        
        public static string ConductivityLowRange {
            get {
                return ResourceManager.GetString("ConductivityLowRange", resourceCulture);
            }
        }
        
        public static string ConductivitySeries {
            get {
                return ResourceManager.GetString("ConductivitySeries", resourceCulture);
            }
        }
        
        public static string ConductivitySolutionPickerLabel {
            get {
                return ResourceManager.GetString("ConductivitySolutionPickerLabel", resourceCulture);
            }
        }
        
        public static string ConfigActiveEnergy {
            get {
                return ResourceManager.GetString("ConfigActiveEnergy", resourceCulture);
            }
        }
        
        public static string ConfigActivePower {
            get {
                return ResourceManager.GetString("ConfigActivePower", resourceCulture);
            }
        }
        
        public static string ConfigApparentPower {
            get {
                return ResourceManager.GetString("ConfigApparentPower", resourceCulture);
            }
        }
        
        public static string ConfigCalibrationPoint {
            get {
                return ResourceManager.GetString("ConfigCalibrationPoint", resourceCulture);
            }
        }
        
        public static string ConfigCalibrationSolution {
            get {
                return ResourceManager.GetString("ConfigCalibrationSolution", resourceCulture);
            }
        }
        
        public static string ConfigLoggingIntervalMultiple {
            get {
                return ResourceManager.GetString("ConfigLoggingIntervalMultiple", resourceCulture);
            }
        }
        
        public static string ConfigMeasuredConductivity {
            get {
                return ResourceManager.GetString("ConfigMeasuredConductivity", resourceCulture);
            }
        }
        
        public static string ConfigMeasuredDissolvedOxygen {
            get {
                return ResourceManager.GetString("ConfigMeasuredDissolvedOxygen", resourceCulture);
            }
        }
        
        public static string ConfigNameAudibleAlarm {
            get {
                return ResourceManager.GetString("ConfigNameAudibleAlarm", resourceCulture);
            }
        }
        
        public static string ConfigNameBatteryType {
            get {
                return ResourceManager.GetString("ConfigNameBatteryType", resourceCulture);
            }
        }
        
        public static string ConfigNameBluetoothAlwaysOff {
            get {
                return ResourceManager.GetString("ConfigNameBluetoothAlwaysOff", resourceCulture);
            }
        }
        
        public static string ConfigNameButtonOptions {
            get {
                return ResourceManager.GetString("ConfigNameButtonOptions", resourceCulture);
            }
        }
        
        public static string ConfigNameCO2SensorAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNameCO2SensorAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameCO2SensorAltitudeSettings {
            get {
                return ResourceManager.GetString("ConfigNameCO2SensorAltitudeSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameCO2SensorLogging {
            get {
                return ResourceManager.GetString("ConfigNameCO2SensorLogging", resourceCulture);
            }
        }
        
        public static string ConfigNameConductivityAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNameConductivityAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameConfigurationDate {
            get {
                return ResourceManager.GetString("ConfigNameConfigurationDate", resourceCulture);
            }
        }
        
        public static string ConfigNameCTDWaterLevelCalibration {
            get {
                return ResourceManager.GetString("ConfigNameCTDWaterLevelCalibration", resourceCulture);
            }
        }
        
        public static string ConfigNameDEPermittivitySensorAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNameDEPermittivitySensorAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameDeploymentNumber {
            get {
                return ResourceManager.GetString("ConfigNameDeploymentNumber", resourceCulture);
            }
        }
        
        public static string ConfigNameDielectricPermittivitySensorAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNameDielectricPermittivitySensorAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameElectricalConductivityAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNameElectricalConductivityAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameEthernetConfig {
            get {
                return ResourceManager.GetString("ConfigNameEthernetConfig", resourceCulture);
            }
        }
        
        public static string ConfigNameEvent {
            get {
                return ResourceManager.GetString("ConfigNameEvent", resourceCulture);
            }
        }
        
        public static string ConfigNameExternalInputLogging {
            get {
                return ResourceManager.GetString("ConfigNameExternalInputLogging", resourceCulture);
            }
        }
        
        public static string ConfigNameExternalLogging {
            get {
                return ResourceManager.GetString("ConfigNameExternalLogging", resourceCulture);
            }
        }
        
        public static string ConfigNameFieldCapacity {
            get {
                return ResourceManager.GetString("ConfigNameFieldCapacity", resourceCulture);
            }
        }
        
        public static string ConfigNameFieldCapacityEnabled {
            get {
                return ResourceManager.GetString("ConfigNameFieldCapacityEnabled", resourceCulture);
            }
        }
        
        public static string ConfigNameFieldCapacityPlaceholder {
            get {
                return ResourceManager.GetString("ConfigNameFieldCapacityPlaceholder", resourceCulture);
            }
        }
        
        public static string ConfigNameGroup {
            get {
                return ResourceManager.GetString("ConfigNameGroup", resourceCulture);
            }
        }
        
        public static string ConfigNameInternalLight {
            get {
                return ResourceManager.GetString("ConfigNameInternalLight", resourceCulture);
            }
        }
        
        public static string ConfigNameInternalLogging {
            get {
                return ResourceManager.GetString("ConfigNameInternalLogging", resourceCulture);
            }
        }
        
        public static string ConfigNameInternalMotorSensorLogging {
            get {
                return ResourceManager.GetString("ConfigNameInternalMotorSensorLogging", resourceCulture);
            }
        }
        
        public static string ConfigNameVELRAVIKCloudIntegrationEnabled {
            get {
                return ResourceManager.GetString("ConfigNameVELRAVIKCloudIntegrationEnabled", resourceCulture);
            }
        }
        
        public static string ConfigNameLightIntensityAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNameLightIntensityAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameLightIntensityLogging {
            get {
                return ResourceManager.GetString("ConfigNameLightIntensityLogging", resourceCulture);
            }
        }
        
        public static string ConfigNameLoggingInterval {
            get {
                return ResourceManager.GetString("ConfigNameLoggingInterval", resourceCulture);
            }
        }
        
        public static string ConfigNameLoggingMode {
            get {
                return ResourceManager.GetString("ConfigNameLoggingMode", resourceCulture);
            }
        }
        
        public static string ConfigNameMaintainVisualAlarm {
            get {
                return ResourceManager.GetString("ConfigNameMaintainVisualAlarm", resourceCulture);
            }
        }
        
        public static string ConfigNameMXCTDCalibration {
            get {
                return ResourceManager.GetString("ConfigNameMXCTDCalibration", resourceCulture);
            }
        }
        
        public static string ConfigNameName {
            get {
                return ResourceManager.GetString("ConfigNameName", resourceCulture);
            }
        }
        
        public static string ConfigNameNetworkSettings {
            get {
                return ResourceManager.GetString("ConfigNameNetworkSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameOccupancyLogging {
            get {
                return ResourceManager.GetString("ConfigNameOccupancyLogging", resourceCulture);
            }
        }
        
        public static string ConfigNamePercenTime {
            get {
                return ResourceManager.GetString("ConfigNamePercenTime", resourceCulture);
            }
        }
        
        public static string ConfigNamepHAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNamepHAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNamePHCalibration {
            get {
                return ResourceManager.GetString("ConfigNamePHCalibration", resourceCulture);
            }
        }
        
        public static string ConfigNamePowerSavingMode {
            get {
                return ResourceManager.GetString("ConfigNamePowerSavingMode", resourceCulture);
            }
        }
        
        public static string ConfigNamePracticalSalinityAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNamePracticalSalinityAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNamePulse {
            get {
                return ResourceManager.GetString("ConfigNamePulse", resourceCulture);
            }
        }
        
        public static string ConfigNameRHSensorAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNameRHSensorAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameRHSensorLogging {
            get {
                return ResourceManager.GetString("ConfigNameRHSensorLogging", resourceCulture);
            }
        }
        
        public static string ConfigNameRuntime {
            get {
                return ResourceManager.GetString("ConfigNameRuntime", resourceCulture);
            }
        }
        
        public static string ConfigNameSalinitySettings {
            get {
                return ResourceManager.GetString("ConfigNameSalinitySettings", resourceCulture);
            }
        }
        
        public static string ConfigNameShowLCD {
            get {
                return ResourceManager.GetString("ConfigNameShowLCD", resourceCulture);
            }
        }
        
        public static string ConfigNameShowLED {
            get {
                return ResourceManager.GetString("ConfigNameShowLED", resourceCulture);
            }
        }
        
        public static string ConfigNameSoilType {
            get {
                return ResourceManager.GetString("ConfigNameSoilType", resourceCulture);
            }
        }
        
        public static string ConfigNameSpecificConductivityAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNameSpecificConductivityAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameStartLogging {
            get {
                return ResourceManager.GetString("ConfigNameStartLogging", resourceCulture);
            }
        }
        
        public static string ConfigNameStartWiping {
            get {
                return ResourceManager.GetString("ConfigNameStartWiping", resourceCulture);
            }
        }
        
        public static string ConfigNameState {
            get {
                return ResourceManager.GetString("ConfigNameState", resourceCulture);
            }
        }
        
        public static string ConfigNameStateDescPercenTime {
            get {
                return ResourceManager.GetString("ConfigNameStateDescPercenTime", resourceCulture);
            }
        }
        
        public static string ConfigNameStopLogging {
            get {
                return ResourceManager.GetString("ConfigNameStopLogging", resourceCulture);
            }
        }
        
        public static string ConfigNameStopWiping {
            get {
                return ResourceManager.GetString("ConfigNameStopWiping", resourceCulture);
            }
        }
        
        public static string ConfigNameTDSConstantSettings {
            get {
                return ResourceManager.GetString("ConfigNameTDSConstantSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameTempCompensationSettings {
            get {
                return ResourceManager.GetString("ConfigNameTempCompensationSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameTemperatureSensorAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNameTemperatureSensorAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameTemperatureSensorLogging {
            get {
                return ResourceManager.GetString("ConfigNameTemperatureSensorLogging", resourceCulture);
            }
        }
        
        public static string ConfigNameTimeOptions {
            get {
                return ResourceManager.GetString("ConfigNameTimeOptions", resourceCulture);
            }
        }
        
        public static string ConfigNameTimeZone {
            get {
                return ResourceManager.GetString("ConfigNameTimeZone", resourceCulture);
            }
        }
        
        public static string ConfigNameTotalDissolvableSolidsAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNameTotalDissolvableSolidsAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameUnits {
            get {
                return ResourceManager.GetString("ConfigNameUnits", resourceCulture);
            }
        }
        
        public static string ConfigNameUploadData {
            get {
                return ResourceManager.GetString("ConfigNameUploadData", resourceCulture);
            }
        }
        
        public static string ConfigNameWaterContentSensorAlarmSettings {
            get {
                return ResourceManager.GetString("ConfigNameWaterContentSensorAlarmSettings", resourceCulture);
            }
        }
        
        public static string ConfigNameWifiConfig {
            get {
                return ResourceManager.GetString("ConfigNameWifiConfig", resourceCulture);
            }
        }
        
        public static string ConfigNameWiperInterval {
            get {
                return ResourceManager.GetString("ConfigNameWiperInterval", resourceCulture);
            }
        }
        
        public static string ConfigNameWiperSettings {
            get {
                return ResourceManager.GetString("ConfigNameWiperSettings", resourceCulture);
            }
        }
        
        public static string ConfigOptionAbsolutePressureSensor {
            get {
                return ResourceManager.GetString("ConfigOptionAbsolutePressureSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionAccumulatedPARSensor {
            get {
                return ResourceManager.GetString("ConfigOptionAccumulatedPARSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionAccumulatedSRSensor {
            get {
                return ResourceManager.GetString("ConfigOptionAccumulatedSRSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionAfter {
            get {
                return ResourceManager.GetString("ConfigOptionAfter", resourceCulture);
            }
        }
        
        public static string ConfigOptionAlarmButtonPressed {
            get {
                return ResourceManager.GetString("ConfigOptionAlarmButtonPressed", resourceCulture);
            }
        }
        
        public static string ConfigOptionAlkalineBattery {
            get {
                return ResourceManager.GetString("ConfigOptionAlkalineBattery", resourceCulture);
            }
        }
        
        public static string ConfigOptionAllowButtonRestart {
            get {
                return ResourceManager.GetString("ConfigOptionAllowButtonRestart", resourceCulture);
            }
        }
        
        public static string ConfigOptionAllowButtonStart {
            get {
                return ResourceManager.GetString("ConfigOptionAllowButtonStart", resourceCulture);
            }
        }
        
        public static string ConfigOptionBarometricPressureSensor {
            get {
                return ResourceManager.GetString("ConfigOptionBarometricPressureSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionBluetoothAlwaysOff {
            get {
                return ResourceManager.GetString("ConfigOptionBluetoothAlwaysOff", resourceCulture);
            }
        }
        
        public static string ConfigOptionBluetoothAlwaysOn {
            get {
                return ResourceManager.GetString("ConfigOptionBluetoothAlwaysOn", resourceCulture);
            }
        }
        
        public static string ConfigOptionBluetoothOffWaterDetect {
            get {
                return ResourceManager.GetString("ConfigOptionBluetoothOffWaterDetect", resourceCulture);
            }
        }
        
        public static string ConfigOptionBurstLoggingMode {
            get {
                return ResourceManager.GetString("ConfigOptionBurstLoggingMode", resourceCulture);
            }
        }
        
        public static string ConfigOptionCO2Sensor {
            get {
                return ResourceManager.GetString("ConfigOptionCO2Sensor", resourceCulture);
            }
        }
        
        public static string ConfigOptioncustom {
            get {
                return ResourceManager.GetString("ConfigOptioncustom", resourceCulture);
            }
        }
        
        public static string ConfigOptionDailySolarIntegralSensor {
            get {
                return ResourceManager.GetString("ConfigOptionDailySolarIntegralSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionDewPointSensor {
            get {
                return ResourceManager.GetString("ConfigOptionDewPointSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionDifferentialPressureSensor {
            get {
                return ResourceManager.GetString("ConfigOptionDifferentialPressureSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionDissolvedOxygenSensor {
            get {
                return ResourceManager.GetString("ConfigOptionDissolvedOxygenSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionDLISensor {
            get {
                return ResourceManager.GetString("ConfigOptionDLISensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionDOFreshwaterSensor {
            get {
                return ResourceManager.GetString("ConfigOptionDOFreshwaterSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionElectricalConductivityHigh {
            get {
                return ResourceManager.GetString("ConfigOptionElectricalConductivityHigh", resourceCulture);
            }
        }
        
        public static string ConfigOptionElectricalConductivityLow {
            get {
                return ResourceManager.GetString("ConfigOptionElectricalConductivityLow", resourceCulture);
            }
        }
        
        public static string ConfigOptionFixedLoggingMode {
            get {
                return ResourceManager.GetString("ConfigOptionFixedLoggingMode", resourceCulture);
            }
        }
        
        public static string ConfigOptionGateway {
            get {
                return ResourceManager.GetString("ConfigOptionGateway", resourceCulture);
            }
        }
        
        public static string ConfigOptionGroup1 {
            get {
                return ResourceManager.GetString("ConfigOptionGroup1", resourceCulture);
            }
        }
        
        public static string ConfigOptionGroup2 {
            get {
                return ResourceManager.GetString("ConfigOptionGroup2", resourceCulture);
            }
        }
        
        public static string ConfigOptionGroup3 {
            get {
                return ResourceManager.GetString("ConfigOptionGroup3", resourceCulture);
            }
        }
        
        public static string ConfigOptionHOBOconnect {
            get {
                return ResourceManager.GetString("ConfigOptionHOBOconnect", resourceCulture);
            }
        }
        
        public static string ConfigOptionInAirPARSensor {
            get {
                return ResourceManager.GetString("ConfigOptionInAirPARSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionLeadAcidBattery {
            get {
                return ResourceManager.GetString("ConfigOptionLeadAcidBattery", resourceCulture);
            }
        }
        
        public static string ConfigOptionLightIntensity {
            get {
                return ResourceManager.GetString("ConfigOptionLightIntensity", resourceCulture);
            }
        }
        
        public static string ConfigOptionLithiumBattery {
            get {
                return ResourceManager.GetString("ConfigOptionLithiumBattery", resourceCulture);
            }
        }
        
        public static string ConfigOptionLoggerConfigured {
            get {
                return ResourceManager.GetString("ConfigOptionLoggerConfigured", resourceCulture);
            }
        }
        
        public static string ConfigOptionLoggerReconfigured {
            get {
                return ResourceManager.GetString("ConfigOptionLoggerReconfigured", resourceCulture);
            }
        }
        
        public static string ConfigOptionLoggersReconfigured {
            get {
                return ResourceManager.GetString("ConfigOptionLoggersReconfigured", resourceCulture);
            }
        }
        
        public static string ConfigOptionLowHigh {
            get {
                return ResourceManager.GetString("ConfigOptionLowHigh", resourceCulture);
            }
        }
        
        public static string ConfigOptionNever {
            get {
                return ResourceManager.GetString("ConfigOptionNever", resourceCulture);
            }
        }
        
        public static string ConfigOptionNeverWrapWhenFull {
            get {
                return ResourceManager.GetString("ConfigOptionNeverWrapWhenFull", resourceCulture);
            }
        }
        
        public static string ConfigOptionNiMHBattery {
            get {
                return ResourceManager.GetString("ConfigOptionNiMHBattery", resourceCulture);
            }
        }
        
        public static string ConfigOptionNormalLoggingMode {
            get {
                return ResourceManager.GetString("ConfigOptionNormalLoggingMode", resourceCulture);
            }
        }
        
        public static string ConfigOptionNowCurrentTimeAbove {
            get {
                return ResourceManager.GetString("ConfigOptionNowCurrentTimeAbove", resourceCulture);
            }
        }
        
        public static string ConfigOptionOffOn {
            get {
                return ResourceManager.GetString("ConfigOptionOffOn", resourceCulture);
            }
        }
        
        public static string ConfigOptionOnButtonPush {
            get {
                return ResourceManager.GetString("ConfigOptionOnButtonPush", resourceCulture);
            }
        }
        
        public static string ConfigOptionOnDateTime {
            get {
                return ResourceManager.GetString("ConfigOptionOnDateTime", resourceCulture);
            }
        }
        
        public static string ConfigOptionOnNextLoggingInterval {
            get {
                return ResourceManager.GetString("ConfigOptionOnNextLoggingInterval", resourceCulture);
            }
        }
        
        public static string ConfigOptionOnSave {
            get {
                return ResourceManager.GetString("ConfigOptionOnSave", resourceCulture);
            }
        }
        
        public static string ConfigOptionOpenClosed {
            get {
                return ResourceManager.GetString("ConfigOptionOpenClosed", resourceCulture);
            }
        }
        
        public static string ConfigOptionOption1 {
            get {
                return ResourceManager.GetString("ConfigOptionOption1", resourceCulture);
            }
        }
        
        public static string ConfigOptionOption2 {
            get {
                return ResourceManager.GetString("ConfigOptionOption2", resourceCulture);
            }
        }
        
        public static string ConfigOptionOption3 {
            get {
                return ResourceManager.GetString("ConfigOptionOption3", resourceCulture);
            }
        }
        
        public static string ConfigOptionPARSensor {
            get {
                return ResourceManager.GetString("ConfigOptionPARSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionPauseOnButtonPush {
            get {
                return ResourceManager.GetString("ConfigOptionPauseOnButtonPush", resourceCulture);
            }
        }
        
        public static string ConfigOptionPercentSaturationSensor {
            get {
                return ResourceManager.GetString("ConfigOptionPercentSaturationSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionRHSensor {
            get {
                return ResourceManager.GetString("ConfigOptionRHSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionSensorsInLimit {
            get {
                return ResourceManager.GetString("ConfigOptionSensorsInLimit", resourceCulture);
            }
        }
        
        public static string ConfigOptionSensorsInLimits {
            get {
                return ResourceManager.GetString("ConfigOptionSensorsInLimits", resourceCulture);
            }
        }
        
        public static string ConfigOptionSI {
            get {
                return ResourceManager.GetString("ConfigOptionSI", resourceCulture);
            }
        }
        
        public static string ConfigOptionSoilTemperatureSensor {
            get {
                return ResourceManager.GetString("ConfigOptionSoilTemperatureSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionSoilTypeDEPermittivity {
            get {
                return ResourceManager.GetString("ConfigOptionSoilTypeDEPermittivity", resourceCulture);
            }
        }
        
        public static string ConfigOptionSoilTypeMineral {
            get {
                return ResourceManager.GetString("ConfigOptionSoilTypeMineral", resourceCulture);
            }
        }
        
        public static string ConfigOptionSoilTypeSoilLess {
            get {
                return ResourceManager.GetString("ConfigOptionSoilTypeSoilLess", resourceCulture);
            }
        }
        
        public static string ConfigOptionSolarRadiation {
            get {
                return ResourceManager.GetString("ConfigOptionSolarRadiation", resourceCulture);
            }
        }
        
        public static string ConfigOptionStopOnButtonPush {
            get {
                return ResourceManager.GetString("ConfigOptionStopOnButtonPush", resourceCulture);
            }
        }
        
        public static string ConfigOptionTempSensor {
            get {
                return ResourceManager.GetString("ConfigOptionTempSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionUnderwaterAccumulatedPARSensor {
            get {
                return ResourceManager.GetString("ConfigOptionUnderwaterAccumulatedPARSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionUnderwaterDLISensor {
            get {
                return ResourceManager.GetString("ConfigOptionUnderwaterDLISensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionUnderwaterPARSensor {
            get {
                return ResourceManager.GetString("ConfigOptionUnderwaterPARSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionUnderwaterTiltDirectionSensor {
            get {
                return ResourceManager.GetString("ConfigOptionUnderwaterTiltDirectionSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionUnderwaterTiltSensor {
            get {
                return ResourceManager.GetString("ConfigOptionUnderwaterTiltSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionUnOccupiedOccupied {
            get {
                return ResourceManager.GetString("ConfigOptionUnOccupiedOccupied", resourceCulture);
            }
        }
        
        public static string ConfigOptionUpdateSavedConfig {
            get {
                return ResourceManager.GetString("ConfigOptionUpdateSavedConfig", resourceCulture);
            }
        }
        
        public static string ConfigOptionUS {
            get {
                return ResourceManager.GetString("ConfigOptionUS", resourceCulture);
            }
        }
        
        public static string ConfigOptionUsingCoupler {
            get {
                return ResourceManager.GetString("ConfigOptionUsingCoupler", resourceCulture);
            }
        }
        
        public static string ConfigOptionVaporPressureDeficitSensor {
            get {
                return ResourceManager.GetString("ConfigOptionVaporPressureDeficitSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionVWCMineralSensor {
            get {
                return ResourceManager.GetString("ConfigOptionVWCMineralSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionVWCSoillessSensor {
            get {
                return ResourceManager.GetString("ConfigOptionVWCSoillessSensor", resourceCulture);
            }
        }
        
        public static string ConfigOptionWhenMemoryFills {
            get {
                return ResourceManager.GetString("ConfigOptionWhenMemoryFills", resourceCulture);
            }
        }
        
        public static string ConfigOptionWrapWiperOption {
            get {
                return ResourceManager.GetString("ConfigOptionWrapWiperOption", resourceCulture);
            }
        }
        
        public static string ConfigOptionZincCarbonBattery {
            get {
                return ResourceManager.GetString("ConfigOptionZincCarbonBattery", resourceCulture);
            }
        }
        
        public static string ConfigPasswordNotFoundMessage {
            get {
                return ResourceManager.GetString("ConfigPasswordNotFoundMessage", resourceCulture);
            }
        }
        
        public static string ConfigPauseOptions {
            get {
                return ResourceManager.GetString("ConfigPauseOptions", resourceCulture);
            }
        }
        
        public static string ConfigPowerFactor {
            get {
                return ResourceManager.GetString("ConfigPowerFactor", resourceCulture);
            }
        }
        
        public static string ConfigRefConductivity {
            get {
                return ResourceManager.GetString("ConfigRefConductivity", resourceCulture);
            }
        }
        
        public static string ConfigReferenceDissolvedOxygen {
            get {
                return ResourceManager.GetString("ConfigReferenceDissolvedOxygen", resourceCulture);
            }
        }
        
        public static string ConfigRMSCurrent {
            get {
                return ResourceManager.GetString("ConfigRMSCurrent", resourceCulture);
            }
        }
        
        public static string ConfigRMSVoltage {
            get {
                return ResourceManager.GetString("ConfigRMSVoltage", resourceCulture);
            }
        }
        
        public static string ConfigSalinityAdjustedDO {
            get {
                return ResourceManager.GetString("ConfigSalinityAdjustedDO", resourceCulture);
            }
        }
        
        public static string ConfigSendLocationDetails {
            get {
                return ResourceManager.GetString("ConfigSendLocationDetails", resourceCulture);
            }
        }
        
        public static string ConfigSingleIntervalOption10Seconds {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOption10Seconds", resourceCulture);
            }
        }
        
        public static string ConfigSingleIntervalOption2Minute {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOption2Minute", resourceCulture);
            }
        }
        
        public static string ConfigSingleIntervalOption30Seconds {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOption30Seconds", resourceCulture);
            }
        }
        
        public static string ConfigSingleIntervalOptionEighteenHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionEighteenHour", resourceCulture);
            }
        }
        
        public static string ConfigSingleIntervalOptionFifteenMinutes {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFifteenMinutes", resourceCulture);
            }
        }
        
        public static string ConfigSingleIntervalOptionFiveHour {
            get {
                return ResourceManager.GetString("ConfigSingleIntervalOptionFiveHour", resourceCulture);
            }
        }
    }
}
