namespace NordeTor.UI.Resources {
    public partial class AppResources_zh_Hant {
        
        public static string MeasurementCount {
            get {
                return ResourceManager.GetString("MeasurementCount", resourceCulture);
            }
        }

        public static string Measurementtime {
            get {
                return ResourceManager.GetString("Measurementtime", resourceCulture);
            }
        }

        public static string MeasurementTypeAbsolutePressure {
            get {
                return ResourceManager.GetString("MeasurementTypeAbsolutePressure", resourceCulture);
            }
        }
        
        public static string MeasurementTypeAccumulatedPAR {
            get {
                return ResourceManager.GetString("MeasurementTypeAccumulatedPAR", resourceCulture);
            }
        }
        
        public static string MeasurementTypeAccumulatedSR {
            get {
                return ResourceManager.GetString("MeasurementTypeAccumulatedSR", resourceCulture);
            }
        }
        
        public static string MeasurementTypeACCurrent {
            get {
                return ResourceManager.GetString("MeasurementTypeACCurrent", resourceCulture);
            }
        }
        
        public static string MeasurementTypeActiveEnergy {
            get {
                return ResourceManager.GetString("MeasurementTypeActiveEnergy", resourceCulture);
            }
        }
        
        public static string MeasurementTypeActivePower {
            get {
                return ResourceManager.GetString("MeasurementTypeActivePower", resourceCulture);
            }
        }
        
        public static string MeasurementTypeAirVelocity {
            get {
                return ResourceManager.GetString("MeasurementTypeAirVelocity", resourceCulture);
            }
        }
        
        public static string MeasurementTypeApparentPower {
            get {
                return ResourceManager.GetString("MeasurementTypeApparentPower", resourceCulture);
            }
        }
        
        public static string MeasurementTypeApperentDielectricPermittivity {
            get {
                return ResourceManager.GetString("MeasurementTypeApperentDielectricPermittivity", resourceCulture);
            }
        }
        
        public static string MeasurementTypeBarometricPressure {
            get {
                return ResourceManager.GetString("MeasurementTypeBarometricPressure", resourceCulture);
            }
        }
        
        public static string MeasurementTypeCO2 {
            get {
                return ResourceManager.GetString("MeasurementTypeCO2", resourceCulture);
            }
        }
        
        public static string MeasurementTypeCompressedAirflow {
            get {
                return ResourceManager.GetString("MeasurementTypeCompressedAirflow", resourceCulture);
            }
        }
        
        public static string MeasurementTypeConductivity {
            get {
                return ResourceManager.GetString("MeasurementTypeConductivity", resourceCulture);
            }
        }
        
        public static string MeasurementTypeCurrent {
            get {
                return ResourceManager.GetString("MeasurementTypeCurrent", resourceCulture);
            }
        }
        
        public static string MeasurementTypeDailyLightIntegral {
            get {
                return ResourceManager.GetString("MeasurementTypeDailyLightIntegral", resourceCulture);
            }
        }
        
        public static string MeasurementTypeDailySolarIntegral {
            get {
                return ResourceManager.GetString("MeasurementTypeDailySolarIntegral", resourceCulture);
            }
        }
        
        public static string MeasurementTypeDCCurrent {
            get {
                return ResourceManager.GetString("MeasurementTypeDCCurrent", resourceCulture);
            }
        }
        
        public static string MeasurementTypeDewPoint {
            get {
                return ResourceManager.GetString("MeasurementTypeDewPoint", resourceCulture);
            }
        }
        
        public static string MeasurementTypeDifferentialPressure {
            get {
                return ResourceManager.GetString("MeasurementTypeDifferentialPressure", resourceCulture);
            }
        }
        
        public static string MeasurementTypeDiffPressure {
            get {
                return ResourceManager.GetString("MeasurementTypeDiffPressure", resourceCulture);
            }
        }
        
        public static string MeasurementTypeDissolvedOxygen {
            get {
                return ResourceManager.GetString("MeasurementTypeDissolvedOxygen", resourceCulture);
            }
        }
        
        public static string MeasurementTypeDOFreshwater {
            get {
                return ResourceManager.GetString("MeasurementTypeDOFreshwater", resourceCulture);
            }
        }
        
        public static string MeasurementTypeElectricCharge {
            get {
                return ResourceManager.GetString("MeasurementTypeElectricCharge", resourceCulture);
            }
        }
        
        public static string MeasurementTypeEnergy {
            get {
                return ResourceManager.GetString("MeasurementTypeEnergy", resourceCulture);
            }
        }
        
        public static string MeasurementTypeGaugePressure {
            get {
                return ResourceManager.GetString("MeasurementTypeGaugePressure", resourceCulture);
            }
        }
        
        public static string MeasurementTypeHighRange {
            get {
                return ResourceManager.GetString("MeasurementTypeHighRange", resourceCulture);
            }
        }
        
        public static string MeasurementTypeInAirPAR {
            get {
                return ResourceManager.GetString("MeasurementTypeInAirPAR", resourceCulture);
            }
        }
        
        public static string MeasurementTypeLightIntensity {
            get {
                return ResourceManager.GetString("MeasurementTypeLightIntensity", resourceCulture);
            }
        }
        
        public static string MeasurementTypeLowRange {
            get {
                return ResourceManager.GetString("MeasurementTypeLowRange", resourceCulture);
            }
        }
        
        public static string MeasurementTypeMillivolts {
            get {
                return ResourceManager.GetString("MeasurementTypeMillivolts", resourceCulture);
            }
        }
        
        public static string MeasurementTypePercentFieldCapacity {
            get {
                return ResourceManager.GetString("MeasurementTypePercentFieldCapacity", resourceCulture);
            }
        }
        
        public static string MeasurementTypePercentSaturation {
            get {
                return ResourceManager.GetString("MeasurementTypePercentSaturation", resourceCulture);
            }
        }
        
        public static string MeasurementTypepH {
            get {
                return ResourceManager.GetString("MeasurementTypepH", resourceCulture);
            }
        }
        
        public static string MeasurementTypePhotosyntheticallyActiveRadiation {
            get {
                return ResourceManager.GetString("MeasurementTypePhotosyntheticallyActiveRadiation", resourceCulture);
            }
        }
        
        public static string MeasurementTypePower {
            get {
                return ResourceManager.GetString("MeasurementTypePower", resourceCulture);
            }
        }
        
        public static string MeasurementTypePowerFactor {
            get {
                return ResourceManager.GetString("MeasurementTypePowerFactor", resourceCulture);
            }
        }
        
        public static string MeasurementTypePracticalSalinity {
            get {
                return ResourceManager.GetString("MeasurementTypePracticalSalinity", resourceCulture);
            }
        }
        
        public static string MeasurementTypePXFlowRate {
            get {
                return ResourceManager.GetString("MeasurementTypePXFlowRate", resourceCulture);
            }
        }
        
        public static string MeasurementTypePXPressure {
            get {
                return ResourceManager.GetString("MeasurementTypePXPressure", resourceCulture);
            }
        }
        
        public static string MeasurementTypePXRenalResistance {
            get {
                return ResourceManager.GetString("MeasurementTypePXRenalResistance", resourceCulture);
            }
        }
        
        public static string MeasurementTypeReactiveEnergy {
            get {
                return ResourceManager.GetString("MeasurementTypeReactiveEnergy", resourceCulture);
            }
        }
        
        public static string MeasurementTypeRH {
            get {
                return ResourceManager.GetString("MeasurementTypeRH", resourceCulture);
            }
        }
        
        public static string MeasurementTypeRMSCurrent {
            get {
                return ResourceManager.GetString("MeasurementTypeRMSCurrent", resourceCulture);
            }
        }
        
        public static string MeasurementTypeRMSVoltage {
            get {
                return ResourceManager.GetString("MeasurementTypeRMSVoltage", resourceCulture);
            }
        }
        
        public static string MeasurementTypeSoilTemperature {
            get {
                return ResourceManager.GetString("MeasurementTypeSoilTemperature", resourceCulture);
            }
        }
        
        public static string MeasurementTypeSolarRadiation {
            get {
                return ResourceManager.GetString("MeasurementTypeSolarRadiation", resourceCulture);
            }
        }
        
        public static string MeasurementTypeSpecificConductivity {
            get {
                return ResourceManager.GetString("MeasurementTypeSpecificConductivity", resourceCulture);
            }
        }
        
        public static string MeasurementTypeTemperature {
            get {
                return ResourceManager.GetString("MeasurementTypeTemperature", resourceCulture);
            }
        }
        
        public static string MeasurementTypeThermocouple {
            get {
                return ResourceManager.GetString("MeasurementTypeThermocouple", resourceCulture);
            }
        }
        
        public static string MeasurementTypeTilt {
            get {
                return ResourceManager.GetString("MeasurementTypeTilt", resourceCulture);
            }
        }
        
        public static string MeasurementTypeTiltDirection {
            get {
                return ResourceManager.GetString("MeasurementTypeTiltDirection", resourceCulture);
            }
        }
        
        public static string MeasurementTypeTotalDissolvableSolids {
            get {
                return ResourceManager.GetString("MeasurementTypeTotalDissolvableSolids", resourceCulture);
            }
        }
        
        public static string MeasurementTypeUnderwaterAccumulatedPAR {
            get {
                return ResourceManager.GetString("MeasurementTypeUnderwaterAccumulatedPAR", resourceCulture);
            }
        }
        
        public static string MeasurementTypeUnderwaterDLI {
            get {
                return ResourceManager.GetString("MeasurementTypeUnderwaterDLI", resourceCulture);
            }
        }
        
        public static string MeasurementTypeUnderwaterPAR {
            get {
                return ResourceManager.GetString("MeasurementTypeUnderwaterPAR", resourceCulture);
            }
        }
        
        public static string MeasurementTypeVaporPressureDeficit {
            get {
                return ResourceManager.GetString("MeasurementTypeVaporPressureDeficit", resourceCulture);
            }
        }
        
        public static string MeasurementTypeVolatileOrganicCompound {
            get {
                return ResourceManager.GetString("MeasurementTypeVolatileOrganicCompound", resourceCulture);
            }
        }
        
        public static string MeasurementTypeVoltage {
            get {
                return ResourceManager.GetString("MeasurementTypeVoltage", resourceCulture);
            }
        }
        
        public static string MeasurementTypeVolumetricWaterContent {
            get {
                return ResourceManager.GetString("MeasurementTypeVolumetricWaterContent", resourceCulture);
            }
        }
        
        public static string MeasurementTypeVolumetricWaterContentMineral {
            get {
                return ResourceManager.GetString("MeasurementTypeVolumetricWaterContentMineral", resourceCulture);
            }
        }
        
        public static string MeasurementTypeVolumetricWaterContentSoilless {
            get {
                return ResourceManager.GetString("MeasurementTypeVolumetricWaterContentSoilless", resourceCulture);
            }
        }
        
        public static string MeasurementTypeWaterFlow {
            get {
                return ResourceManager.GetString("MeasurementTypeWaterFlow", resourceCulture);
            }
        }
        
        public static string MeasurementTypeWaterLevel {
            get {
                return ResourceManager.GetString("MeasurementTypeWaterLevel", resourceCulture);
            }
        }
        
        public static string MeasurementUnitACCurrent {
            get {
                return ResourceManager.GetString("MeasurementUnitACCurrent", resourceCulture);
            }
        }
        
        public static string MeasurementUnitAirVelocity {
            get {
                return ResourceManager.GetString("MeasurementUnitAirVelocity", resourceCulture);
            }
        }
        
        public static string MeasurementUnitApperentDielectricPermittivity {
            get {
                return ResourceManager.GetString("MeasurementUnitApperentDielectricPermittivity", resourceCulture);
            }
        }
        
        public static string MeasurementUnitBattery {
            get {
                return ResourceManager.GetString("MeasurementUnitBattery", resourceCulture);
            }
        }
        
        public static string MeasurementUnitCO {
            get {
                return ResourceManager.GetString("MeasurementUnitCO", resourceCulture);
            }
        }
        
        public static string MeasurementUnitCO2 {
            get {
                return ResourceManager.GetString("MeasurementUnitCO2", resourceCulture);
            }
        }
        
        public static string MeasurementUnitCompressedAirflow {
            get {
                return ResourceManager.GetString("MeasurementUnitCompressedAirflow", resourceCulture);
            }
        }
        
        public static string MeasurementUnitDCCurrent {
            get {
                return ResourceManager.GetString("MeasurementUnitDCCurrent", resourceCulture);
            }
        }
        
        public static string MeasurementUnitDepth {
            get {
                return ResourceManager.GetString("MeasurementUnitDepth", resourceCulture);
            }
        }
        
        public static string MeasurementUnitDewPoint {
            get {
                return ResourceManager.GetString("MeasurementUnitDewPoint", resourceCulture);
            }
        }
        
        public static string MeasurementUnitDifferentialPressure {
            get {
                return ResourceManager.GetString("MeasurementUnitDifferentialPressure", resourceCulture);
            }
        }
        
        public static string MeasurementUnitDissolvedOxygen {
            get {
                return ResourceManager.GetString("MeasurementUnitDissolvedOxygen", resourceCulture);
            }
        }
        
        public static string MeasurementUnitDOFreshwater {
            get {
                return ResourceManager.GetString("MeasurementUnitDOFreshwater", resourceCulture);
            }
        }
        
        public static string MeasurementUnitEvent {
            get {
                return ResourceManager.GetString("MeasurementUnitEvent", resourceCulture);
            }
        }
        
        public static string MeasurementUnitGaugePressure {
            get {
                return ResourceManager.GetString("MeasurementUnitGaugePressure", resourceCulture);
            }
        }
        
        public static string MeasurementUnitLight {
            get {
                return ResourceManager.GetString("MeasurementUnitLight", resourceCulture);
            }
        }
        
        public static string MeasurementUnitMemory {
            get {
                return ResourceManager.GetString("MeasurementUnitMemory", resourceCulture);
            }
        }
        
        public static string MeasurementUnitMillivolts {
            get {
                return ResourceManager.GetString("MeasurementUnitMillivolts", resourceCulture);
            }
        }
        
        public static string MeasurementUnitPercentFieldCapacity {
            get {
                return ResourceManager.GetString("MeasurementUnitPercentFieldCapacity", resourceCulture);
            }
        }
        
        public static string MeasurementUnitPercentSaturation {
            get {
                return ResourceManager.GetString("MeasurementUnitPercentSaturation", resourceCulture);
            }
        }
        
        public static string MeasurementUnitpH {
            get {
                return ResourceManager.GetString("MeasurementUnitpH", resourceCulture);
            }
        }
        
        public static string MeasurementUnitPower {
            get {
                return ResourceManager.GetString("MeasurementUnitPower", resourceCulture);
            }
        }
        
        public static string MeasurementUnitPracticalSalinity {
            get {
                return ResourceManager.GetString("MeasurementUnitPracticalSalinity", resourceCulture);
            }
        }
        
        public static string MeasurementUnitPressure {
            get {
                return ResourceManager.GetString("MeasurementUnitPressure", resourceCulture);
            }
        }
        
        public static string MeasurementUnitPXFlowRate {
            get {
                return ResourceManager.GetString("MeasurementUnitPXFlowRate", resourceCulture);
            }
        }
        
        public static string MeasurementUnitPXPressure {
            get {
                return ResourceManager.GetString("MeasurementUnitPXPressure", resourceCulture);
            }
        }
        
        public static string MeasurementUnitPXRenalResistance {
            get {
                return ResourceManager.GetString("MeasurementUnitPXRenalResistance", resourceCulture);
            }
        }
        
        public static string MeasurementUnitRH {
            get {
                return ResourceManager.GetString("MeasurementUnitRH", resourceCulture);
            }
        }
        
        public static string MeasurementUnitSignal {
            get {
                return ResourceManager.GetString("MeasurementUnitSignal", resourceCulture);
            }
        }
        
        public static string MeasurementUnitSpecificConductivity {
            get {
                return ResourceManager.GetString("MeasurementUnitSpecificConductivity", resourceCulture);
            }
        }
        
        public static string MeasurementUnitTemp {
            get {
                return ResourceManager.GetString("MeasurementUnitTemp", resourceCulture);
            }
        }
        
        public static string MeasurementUnitTotalDissolvableSolids {
            get {
                return ResourceManager.GetString("MeasurementUnitTotalDissolvableSolids", resourceCulture);
            }
        }
        
        public static string MeasurementUnitUnknown {
            get {
                return ResourceManager.GetString("MeasurementUnitUnknown", resourceCulture);
            }
        }
        
        public static string MeasurementUnitVolatileOrganiccompound {
            get {
                return ResourceManager.GetString("MeasurementUnitVolatileOrganiccompound", resourceCulture);
            }
        }
        
        public static string MeasurementUnitVoltage {
            get {
                return ResourceManager.GetString("MeasurementUnitVoltage", resourceCulture);
            }
        }
        
        public static string MeasurementUnitVolumetricWaterContent {
            get {
                return ResourceManager.GetString("MeasurementUnitVolumetricWaterContent", resourceCulture);
            }
        }
        
        public static string MenuName_Decvices {
            get {
                return ResourceManager.GetString("MenuName_Decvices", resourceCulture);
            }
        }
        
        public static string MenuName_Help {
            get {
                return ResourceManager.GetString("MenuName_Help", resourceCulture);
            }
        }
        
        public static string MenuName_HOBOFileViewer {
            get {
                return ResourceManager.GetString("MenuName_HOBOFileViewer", resourceCulture);
            }
        }
        
        public static string MenuName_Settings {
            get {
                return ResourceManager.GetString("MenuName_Settings", resourceCulture);
            }
        }
        
        public static string Message_LoggingIntervalInfo {
            get {
                return ResourceManager.GetString("Message_LoggingIntervalInfo", resourceCulture);
            }
        }
        
        public static string Message_WaterLevelInfo {
            get {
                return ResourceManager.GetString("Message_WaterLevelInfo", resourceCulture);
            }
        }
        
        public static string MessageAbortingConnectionTo {
            get {
                return ResourceManager.GetString("MessageAbortingConnectionTo", resourceCulture);
            }
        }
        
        public static string MessageAbortingEtherConfiguration {
            get {
                return ResourceManager.GetString("MessageAbortingEtherConfiguration", resourceCulture);
            }
        }
        
        public static string MessageAbortingEthernetTestConnection {
            get {
                return ResourceManager.GetString("MessageAbortingEthernetTestConnection", resourceCulture);
            }
        }
        
        public static string MessageAbortingWifiConfiguration {
            get {
                return ResourceManager.GetString("MessageAbortingWifiConfiguration", resourceCulture);
            }
        }
        
        public static string MessageAbortingWifiTestConnection {
            get {
                return ResourceManager.GetString("MessageAbortingWifiTestConnection", resourceCulture);
            }
        }
        
        public static string MessageActionConfirmation {
            get {
                return ResourceManager.GetString("MessageActionConfirmation", resourceCulture);
            }
        }
        
        public static string MessageActionSuccess {
            get {
                return ResourceManager.GetString("MessageActionSuccess", resourceCulture);
            }
        }
        
        public static string MessageActivateDataPlanDescription {
            get {
                return ResourceManager.GetString("MessageActivateDataPlanDescription", resourceCulture);
            }
        }
        
        public static string MessageactivatingDataPlan {
            get {
                return ResourceManager.GetString("MessageactivatingDataPlan", resourceCulture);
            }
        }
        
        public static string MessageAlarmsCleared {
            get {
                return ResourceManager.GetString("MessageAlarmsCleared", resourceCulture);
            }
        }
        
        public static string MessageAltitudeRequired {
            get {
                return ResourceManager.GetString("MessageAltitudeRequired", resourceCulture);
            }
        }
        
        public static string MessageApplyingEthrenetConfig {
            get {
                return ResourceManager.GetString("MessageApplyingEthrenetConfig", resourceCulture);
            }
        }
        
        public static string MessageApplyingWifiConfig {
            get {
                return ResourceManager.GetString("MessageApplyingWifiConfig", resourceCulture);
            }
        }
        
        public static string MessageAudibleAlarmCleared {
            get {
                return ResourceManager.GetString("MessageAudibleAlarmCleared", resourceCulture);
            }
        }
        
        public static string MessageAudibleAlarmConfirmation {
            get {
                return ResourceManager.GetString("MessageAudibleAlarmConfirmation", resourceCulture);
            }
        }
        
        public static string MessageBatteryLife6Months {
            get {
                return ResourceManager.GetString("MessageBatteryLife6Months", resourceCulture);
            }
        }
        
        public static string MessageBluetoothIsOff {
            get {
                return ResourceManager.GetString("MessageBluetoothIsOff", resourceCulture);
            }
        }
        
        public static string MessageBluetoothIsOffToScanBleLogger {
            get {
                return ResourceManager.GetString("MessageBluetoothIsOffToScanBleLogger", resourceCulture);
            }
        }
        
        public static string MessageBootLoadingSensor {
            get {
                return ResourceManager.GetString("MessageBootLoadingSensor", resourceCulture);
            }
        }
        
        public static string MessageBufferLine {
            get {
                return ResourceManager.GetString("MessageBufferLine", resourceCulture);
            }
        }
        
        public static string MessageBurstModelEnabled {
            get {
                return ResourceManager.GetString("MessageBurstModelEnabled", resourceCulture);
            }
        }
        
        public static string MessageCalculatingWaterDepthFromExternalSource {
            get {
                return ResourceManager.GetString("MessageCalculatingWaterDepthFromExternalSource", resourceCulture);
            }
        }
        
        public static string MessageCalibrating {
            get {
                return ResourceManager.GetString("MessageCalibrating", resourceCulture);
            }
        }
        
        public static string MessageCalibratingRefWaterLevel {
            get {
                return ResourceManager.GetString("MessageCalibratingRefWaterLevel", resourceCulture);
            }
        }
        
        public static string MessageCalibrationCompleted {
            get {
                return ResourceManager.GetString("MessageCalibrationCompleted", resourceCulture);
            }
        }
        
        public static string MessageCalibrationRequired {
            get {
                return ResourceManager.GetString("MessageCalibrationRequired", resourceCulture);
            }
        }

        public static string MessageCalibrationSuccess {
            get {
                return ResourceManager.GetString("MessageCalibrationSuccess", resourceCulture);
            }
        }
        
        public static string MessageCalibrationWarning {
            get {
                return ResourceManager.GetString("MessageCalibrationWarning", resourceCulture);
            }
        }

        public static string MessageCancelCalibration {
            get {
                return ResourceManager.GetString("MessageCancelCalibration", resourceCulture);
            }
        }
        
        public static string MessageCancellingCalibration {
            get {
                return ResourceManager.GetString("MessageCancellingCalibration", resourceCulture);
            }
        }
        
        public static string MessageCancellingExport {
            get {
                return ResourceManager.GetString("MessageCancellingExport", resourceCulture);
            }
        }
        
        public static string MessageCancellingReadout {
            get {
                return ResourceManager.GetString("MessageCancellingReadout", resourceCulture);
            }
        }
        
        public static string MessageCannotChangeLoggingMode {
            get {
                return ResourceManager.GetString("MessageCannotChangeLoggingMode", resourceCulture);
            }
        }
        
        public static string MessageCannotEnableWrap {
            get {
                return ResourceManager.GetString("MessageCannotEnableWrap", resourceCulture);
            }
        }
        
        public static string MessageChannelNotConfigured {
            get {
                return ResourceManager.GetString("MessageChannelNotConfigured", resourceCulture);
            }
        }
        
        public static string MessageChargerUnplugged {
            get {
                return ResourceManager.GetString("MessageChargerUnplugged", resourceCulture);
            }
        }
        
        public static string MessageCheckingWifiConnection {
            get {
                return ResourceManager.GetString("MessageCheckingWifiConnection", resourceCulture);
            }
        }
        
        public static string MessageCheckingWifiIpAddress {
            get {
                return ResourceManager.GetString("MessageCheckingWifiIpAddress", resourceCulture);
            }
        }
        
        public static string MessageCompilingStats {
            get {
                return ResourceManager.GetString("MessageCompilingStats", resourceCulture);
            }
        }
        
        public static string MessageCompilingStatsPleaseWait {
            get {
                return ResourceManager.GetString("MessageCompilingStatsPleaseWait", resourceCulture);
            }
        }
        
        public static string MessageCompressingData {
            get {
                return ResourceManager.GetString("MessageCompressingData", resourceCulture);
            }
        }
        
        public static string MessageCompressingLogs {
            get {
                return ResourceManager.GetString("MessageCompressingLogs", resourceCulture);
            }
        }
        
        public static string MessageConfigurationExistOverrideOld {
            get {
                return ResourceManager.GetString("MessageConfigurationExistOverrideOld", resourceCulture);
            }
        }
        
        public static string MessageConfigureLoggerForStart {
            get {
                return ResourceManager.GetString("MessageConfigureLoggerForStart", resourceCulture);
            }
        }
        
        public static string MessageConfiguring {
            get {
                return ResourceManager.GetString("MessageConfiguring", resourceCulture);
            }
        }
        
        public static string MessageConfiguringDhcp {
            get {
                return ResourceManager.GetString("MessageConfiguringDhcp", resourceCulture);
            }
        }
        
        public static string MessageConfiguringDnsServer {
            get {
                return ResourceManager.GetString("MessageConfiguringDnsServer", resourceCulture);
            }
        }
        
        public static string MessageConfiguringEthernet {
            get {
                return ResourceManager.GetString("MessageConfiguringEthernet", resourceCulture);
            }
        }
        
        public static string MessageConfiguringGateway {
            get {
                return ResourceManager.GetString("MessageConfiguringGateway", resourceCulture);
            }
        }
        
        public static string MessageConfiguringGatewayName {
            get {
                return ResourceManager.GetString("MessageConfiguringGatewayName", resourceCulture);
            }
        }
        
        public static string MessageConfiguringIpAddress {
            get {
                return ResourceManager.GetString("MessageConfiguringIpAddress", resourceCulture);
            }
        }
        
        public static string MessageConfiguringVELRAVIKCloudAccount {
            get {
                return ResourceManager.GetString("MessageConfiguringVELRAVIKCloudAccount", resourceCulture);
            }
        }
        
        public static string MessageConfiguringLogger {
            get {
                return ResourceManager.GetString("MessageConfiguringLogger", resourceCulture);
            }
        }
        
        public static string MessageConfiguringRouterAddress {
            get {
                return ResourceManager.GetString("MessageConfiguringRouterAddress", resourceCulture);
            }
        }
        
        public static string MessageConfiguringSubnetMask {
            get {
                return ResourceManager.GetString("MessageConfiguringSubnetMask", resourceCulture);
            }
        }
        
        public static string MessageConfiguringWIFI {
            get {
                return ResourceManager.GetString("MessageConfiguringWIFI", resourceCulture);
            }
        }
        
        public static string MessageConfiguringWIFIcredentials {
            get {
                return ResourceManager.GetString("MessageConfiguringWIFIcredentials", resourceCulture);
            }
        }
        
        public static string MessageConfiguringWifiNetwork {
            get {
                return ResourceManager.GetString("MessageConfiguringWifiNetwork", resourceCulture);
            }
        }
        
        public static string MessageConfiguringWifiPassword {
            get {
                return ResourceManager.GetString("MessageConfiguringWifiPassword", resourceCulture);
            }
        }
        
        public static string MessageConfiguringWifiSSID {
            get {
                return ResourceManager.GetString("MessageConfiguringWifiSSID", resourceCulture);
            }
        }
        
        public static string MessageConfirmPassword {
            get {
                return ResourceManager.GetString("MessageConfirmPassword", resourceCulture);
            }
        }
        
        public static string MessageConnectingTo {
            get {
                return ResourceManager.GetString("MessageConnectingTo", resourceCulture);
            }
        }
        
        public static string MessageConnectingToWIFI {
            get {
                return ResourceManager.GetString("MessageConnectingToWIFI", resourceCulture);
            }
        }
        
        public static string MessageConnectionClosed {
            get {
                return ResourceManager.GetString("MessageConnectionClosed", resourceCulture);
            }
        }
        
        public static string MessageConnectionFailedForAuthentication {
            get {
                return ResourceManager.GetString("MessageConnectionFailedForAuthentication", resourceCulture);
            }
        }
        
        public static string MessageConnectionFailedForInsufficientAccess {
            get {
                return ResourceManager.GetString("MessageConnectionFailedForInsufficientAccess", resourceCulture);
            }
        }
        
        public static string MessageConnectionProcessTimerInfo {
            get {
                return ResourceManager.GetString("MessageConnectionProcessTimerInfo", resourceCulture);
            }
        }
        
        public static string MessageConnectionUnavailable {
            get {
                return ResourceManager.GetString("MessageConnectionUnavailable", resourceCulture);
            }
        }
        
        public static string MessageConnectToWifiUpdateFirmware {
            get {
                return ResourceManager.GetString("MessageConnectToWifiUpdateFirmware", resourceCulture);
            }
        }
        
        public static string MessageConsecutiveSamples {
            get {
                return ResourceManager.GetString("MessageConsecutiveSamples", resourceCulture);
            }
        }
        
        public static string MessageCopperGuard {
            get {
                return ResourceManager.GetString("MessageCopperGuard", resourceCulture);
            }
        }
        
        public static string MessageCouldntExtractTheModelNumber {
            get {
                return ResourceManager.GetString("MessageCouldntExtractTheModelNumber", resourceCulture);
            }
        }
        
        public static string MessageCumulativeSamples {
            get {
                return ResourceManager.GetString("MessageCumulativeSamples", resourceCulture);
            }
        }
        
        public static string MessageDataPlanActivatedSuccessfully {
            get {
                return ResourceManager.GetString("MessageDataPlanActivatedSuccessfully", resourceCulture);
            }
        }
        
        public static string MessageDeleteThisTag {
            get {
                return ResourceManager.GetString("MessageDeleteThisTag", resourceCulture);
            }
        }
        
        public static string MessageDeleteWidget {
            get {
                return ResourceManager.GetString("MessageDeleteWidget", resourceCulture);
            }
        }
        
        public static string MessageDeleteWidgetToCreateNew {
            get {
                return ResourceManager.GetString("MessageDeleteWidgetToCreateNew", resourceCulture);
            }
        }
        
        public static string MessageDisconnecting {
            get {
                return ResourceManager.GetString("MessageDisconnecting", resourceCulture);
            }
        }
        
        public static string MessageDocumentFolderInfo {
            get {
                return ResourceManager.GetString("MessageDocumentFolderInfo", resourceCulture);
            }
        }
        
        public static string MessageDownloadAndStartFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageDownloadAndStartFirmwareUpdate", resourceCulture);
            }
        }
        
        public static string MessageDownloadingFirmware {
            get {
                return ResourceManager.GetString("MessageDownloadingFirmware", resourceCulture);
            }
        }
        
        public static string MessageDumpingRawHeader {
            get {
                return ResourceManager.GetString("MessageDumpingRawHeader", resourceCulture);
            }
        }
        
        public static string MessageDuplicateGroupName {
            get {
                return ResourceManager.GetString("MessageDuplicateGroupName", resourceCulture);
            }
        }
        
        public static string MessageEmptyHOBOFile {
            get {
                return ResourceManager.GetString("MessageEmptyHOBOFile", resourceCulture);
            }
        }
        
        public static string MessageEmptyLogger {
            get {
                return ResourceManager.GetString("MessageEmptyLogger", resourceCulture);
            }
        }
        
        public static string MessageEnableLocationPermissionForCurrentWifiNetWork {
            get {
                return ResourceManager.GetString("MessageEnableLocationPermissionForCurrentWifiNetWork", resourceCulture);
            }
        }
        
        public static string MessageEnableLocationService {
            get {
                return ResourceManager.GetString("MessageEnableLocationService", resourceCulture);
            }
        }
        
        public static string MessageEnableLocationServiceForCurrentWifiNetWork {
            get {
                return ResourceManager.GetString("MessageEnableLocationServiceForCurrentWifiNetWork", resourceCulture);
            }
        }
        
        public static string MessageEnableLoggingMesssage {
            get {
                return ResourceManager.GetString("MessageEnableLoggingMesssage", resourceCulture);
            }
        }
        
        public static string MessageEnablingBurstLogging {
            get {
                return ResourceManager.GetString("MessageEnablingBurstLogging", resourceCulture);
            }
        }
        
        public static string MessageEnterPassword {
            get {
                return ResourceManager.GetString("MessageEnterPassword", resourceCulture);
            }
        }
        
        public static string MessageEnumeratingDevice {
            get {
                return ResourceManager.GetString("MessageEnumeratingDevice", resourceCulture);
            }
        }
        
        public static string MessageErrorContactSupport {
            get {
                return ResourceManager.GetString("MessageErrorContactSupport", resourceCulture);
            }
        }
        
        public static string MessageErrorCouponAlreadyApplied {
            get {
                return ResourceManager.GetString("MessageErrorCouponAlreadyApplied", resourceCulture);
            }
        }
    }
}
