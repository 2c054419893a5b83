namespace NordeTor.UI.Resources
{
    using System;
    using System.Text;
    
    
    /// <summary>
    ///   Clase de recurso seleccionado con establecimiento de tipo, para búsquedas de cadenas traducidas, etc.
    /// </summary>
    // StronglyTypedResourceBuilder generó automáticamente esta clase
    // a través de una herramienta como ResGen o Visual Studio.
    // Para agregar o quitar un miembro, edite el archivo .ResX y, a continuación, vuelva a ejecutar ResGen
    // con la opción /str o recompile su proyecto de VS.
    public partial class AppResources_es {
        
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
        
        /// <summary>
        ///   Busca una cadena traducida similar a Accumulated Solar.
        /// </summary>
        public static string MeasurementTypeAccumulatedSR {
            get {
                return ResourceManager.GetString("MeasurementTypeAccumulatedSR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a AC Current.
        /// </summary>
        public static string MeasurementTypeACCurrent {
            get {
                return ResourceManager.GetString("MeasurementTypeACCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Active Energy.
        /// </summary>
        public static string MeasurementTypeActiveEnergy {
            get {
                return ResourceManager.GetString("MeasurementTypeActiveEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Active Power.
        /// </summary>
        public static string MeasurementTypeActivePower {
            get {
                return ResourceManager.GetString("MeasurementTypeActivePower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Air Velocity.
        /// </summary>
        public static string MeasurementTypeAirVelocity {
            get {
                return ResourceManager.GetString("MeasurementTypeAirVelocity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Apparent Power.
        /// </summary>
        public static string MeasurementTypeApparentPower {
            get {
                return ResourceManager.GetString("MeasurementTypeApparentPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Apparent Dielectric Permittivity.
        /// </summary>
        public static string MeasurementTypeApperentDielectricPermittivity {
            get {
                return ResourceManager.GetString("MeasurementTypeApperentDielectricPermittivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Barometric Pressure.
        /// </summary>
        public static string MeasurementTypeBarometricPressure {
            get {
                return ResourceManager.GetString("MeasurementTypeBarometricPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Carbon Dioxide.
        /// </summary>
        public static string MeasurementTypeCO2 {
            get {
                return ResourceManager.GetString("MeasurementTypeCO2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Compressed Air Flow.
        /// </summary>
        public static string MeasurementTypeCompressedAirflow {
            get {
                return ResourceManager.GetString("MeasurementTypeCompressedAirflow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Conductivity.
        /// </summary>
        public static string MeasurementTypeConductivity {
            get {
                return ResourceManager.GetString("MeasurementTypeConductivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Current.
        /// </summary>
        public static string MeasurementTypeCurrent {
            get {
                return ResourceManager.GetString("MeasurementTypeCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Daily Light Integral.
        /// </summary>
        public static string MeasurementTypeDailyLightIntegral {
            get {
                return ResourceManager.GetString("MeasurementTypeDailyLightIntegral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Daily Solar Integral.
        /// </summary>
        public static string MeasurementTypeDailySolarIntegral {
            get {
                return ResourceManager.GetString("MeasurementTypeDailySolarIntegral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a DC Current.
        /// </summary>
        public static string MeasurementTypeDCCurrent {
            get {
                return ResourceManager.GetString("MeasurementTypeDCCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Dew Point.
        /// </summary>
        public static string MeasurementTypeDewPoint {
            get {
                return ResourceManager.GetString("MeasurementTypeDewPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Differential Pressure.
        /// </summary>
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
        
        /// <summary>
        ///   Busca una cadena traducida similar a Dissolved Oxygen.
        /// </summary>
        public static string MeasurementTypeDissolvedOxygen {
            get {
                return ResourceManager.GetString("MeasurementTypeDissolvedOxygen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Dissolved Oxygen Freshwater.
        /// </summary>
        public static string MeasurementTypeDOFreshwater {
            get {
                return ResourceManager.GetString("MeasurementTypeDOFreshwater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Electric Charge.
        /// </summary>
        public static string MeasurementTypeElectricCharge {
            get {
                return ResourceManager.GetString("MeasurementTypeElectricCharge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Energy.
        /// </summary>
        public static string MeasurementTypeEnergy {
            get {
                return ResourceManager.GetString("MeasurementTypeEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Gauge Pressure.
        /// </summary>
        public static string MeasurementTypeGaugePressure {
            get {
                return ResourceManager.GetString("MeasurementTypeGaugePressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a High Range.
        /// </summary>
        public static string MeasurementTypeHighRange {
            get {
                return ResourceManager.GetString("MeasurementTypeHighRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a In-Air PAR.
        /// </summary>
        public static string MeasurementTypeInAirPAR {
            get {
                return ResourceManager.GetString("MeasurementTypeInAirPAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Light Intensity.
        /// </summary>
        public static string MeasurementTypeLightIntensity {
            get {
                return ResourceManager.GetString("MeasurementTypeLightIntensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Low Range.
        /// </summary>
        public static string MeasurementTypeLowRange {
            get {
                return ResourceManager.GetString("MeasurementTypeLowRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Millivolts.
        /// </summary>
        public static string MeasurementTypeMillivolts {
            get {
                return ResourceManager.GetString("MeasurementTypeMillivolts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Percent FC.
        /// </summary>
        public static string MeasurementTypePercentFieldCapacity {
            get {
                return ResourceManager.GetString("MeasurementTypePercentFieldCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Percent Saturation.
        /// </summary>
        public static string MeasurementTypePercentSaturation {
            get {
                return ResourceManager.GetString("MeasurementTypePercentSaturation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a pH.
        /// </summary>
        public static string MeasurementTypepH {
            get {
                return ResourceManager.GetString("MeasurementTypepH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a PAR.
        /// </summary>
        public static string MeasurementTypePhotosyntheticallyActiveRadiation {
            get {
                return ResourceManager.GetString("MeasurementTypePhotosyntheticallyActiveRadiation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Power.
        /// </summary>
        public static string MeasurementTypePower {
            get {
                return ResourceManager.GetString("MeasurementTypePower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Power Factor.
        /// </summary>
        public static string MeasurementTypePowerFactor {
            get {
                return ResourceManager.GetString("MeasurementTypePowerFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Practical Salinity.
        /// </summary>
        public static string MeasurementTypePracticalSalinity {
            get {
                return ResourceManager.GetString("MeasurementTypePracticalSalinity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Flow Rate.
        /// </summary>
        public static string MeasurementTypePXFlowRate {
            get {
                return ResourceManager.GetString("MeasurementTypePXFlowRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Pressure.
        /// </summary>
        public static string MeasurementTypePXPressure {
            get {
                return ResourceManager.GetString("MeasurementTypePXPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Renal Resistance.
        /// </summary>
        public static string MeasurementTypePXRenalResistance {
            get {
                return ResourceManager.GetString("MeasurementTypePXRenalResistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Reactive Energy.
        /// </summary>
        public static string MeasurementTypeReactiveEnergy {
            get {
                return ResourceManager.GetString("MeasurementTypeReactiveEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a RH.
        /// </summary>
        public static string MeasurementTypeRH {
            get {
                return ResourceManager.GetString("MeasurementTypeRH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a RMS Current.
        /// </summary>
        public static string MeasurementTypeRMSCurrent {
            get {
                return ResourceManager.GetString("MeasurementTypeRMSCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a RMS Voltage.
        /// </summary>
        public static string MeasurementTypeRMSVoltage {
            get {
                return ResourceManager.GetString("MeasurementTypeRMSVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Soil Temperature.
        /// </summary>
        public static string MeasurementTypeSoilTemperature {
            get {
                return ResourceManager.GetString("MeasurementTypeSoilTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Solar Radiation.
        /// </summary>
        public static string MeasurementTypeSolarRadiation {
            get {
                return ResourceManager.GetString("MeasurementTypeSolarRadiation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Specific Conductivity.
        /// </summary>
        public static string MeasurementTypeSpecificConductivity {
            get {
                return ResourceManager.GetString("MeasurementTypeSpecificConductivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Temperature.
        /// </summary>
        public static string MeasurementTypeTemperature {
            get {
                return ResourceManager.GetString("MeasurementTypeTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a External Temperature.
        /// </summary>
        public static string MeasurementTypeThermocouple {
            get {
                return ResourceManager.GetString("MeasurementTypeThermocouple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Tilt.
        /// </summary>
        public static string MeasurementTypeTilt {
            get {
                return ResourceManager.GetString("MeasurementTypeTilt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Tilt Direction.
        /// </summary>
        public static string MeasurementTypeTiltDirection {
            get {
                return ResourceManager.GetString("MeasurementTypeTiltDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Total Dissolvable Soilds.
        /// </summary>
        public static string MeasurementTypeTotalDissolvableSolids {
            get {
                return ResourceManager.GetString("MeasurementTypeTotalDissolvableSolids", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Underwater Accumulated PAR.
        /// </summary>
        public static string MeasurementTypeUnderwaterAccumulatedPAR {
            get {
                return ResourceManager.GetString("MeasurementTypeUnderwaterAccumulatedPAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Underwater DLI.
        /// </summary>
        public static string MeasurementTypeUnderwaterDLI {
            get {
                return ResourceManager.GetString("MeasurementTypeUnderwaterDLI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Underwater PAR.
        /// </summary>
        public static string MeasurementTypeUnderwaterPAR {
            get {
                return ResourceManager.GetString("MeasurementTypeUnderwaterPAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Vapor Pressure Deficit.
        /// </summary>
        public static string MeasurementTypeVaporPressureDeficit {
            get {
                return ResourceManager.GetString("MeasurementTypeVaporPressureDeficit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a VOC.
        /// </summary>
        public static string MeasurementTypeVolatileOrganicCompound {
            get {
                return ResourceManager.GetString("MeasurementTypeVolatileOrganicCompound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Voltage.
        /// </summary>
        public static string MeasurementTypeVoltage {
            get {
                return ResourceManager.GetString("MeasurementTypeVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a VWC.
        /// </summary>
        public static string MeasurementTypeVolumetricWaterContent {
            get {
                return ResourceManager.GetString("MeasurementTypeVolumetricWaterContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a VWC Mineral.
        /// </summary>
        public static string MeasurementTypeVolumetricWaterContentMineral {
            get {
                return ResourceManager.GetString("MeasurementTypeVolumetricWaterContentMineral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a VWC Soilless Medium.
        /// </summary>
        public static string MeasurementTypeVolumetricWaterContentSoilless {
            get {
                return ResourceManager.GetString("MeasurementTypeVolumetricWaterContentSoilless", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Water Flow.
        /// </summary>
        public static string MeasurementTypeWaterFlow {
            get {
                return ResourceManager.GetString("MeasurementTypeWaterFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Water Level.
        /// </summary>
        public static string MeasurementTypeWaterLevel {
            get {
                return ResourceManager.GetString("MeasurementTypeWaterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a A.
        /// </summary>
        public static string MeasurementUnitACCurrent {
            get {
                return ResourceManager.GetString("MeasurementUnitACCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a m/s.
        /// </summary>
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
        
        /// <summary>
        ///   Busca una cadena traducida similar a V.
        /// </summary>
        public static string MeasurementUnitBattery {
            get {
                return ResourceManager.GetString("MeasurementUnitBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a PPM.
        /// </summary>
        public static string MeasurementUnitCO {
            get {
                return ResourceManager.GetString("MeasurementUnitCO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a PPM.
        /// </summary>
        public static string MeasurementUnitCO2 {
            get {
                return ResourceManager.GetString("MeasurementUnitCO2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a L/min.
        /// </summary>
        public static string MeasurementUnitCompressedAirflow {
            get {
                return ResourceManager.GetString("MeasurementUnitCompressedAirflow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a A.
        /// </summary>
        public static string MeasurementUnitDCCurrent {
            get {
                return ResourceManager.GetString("MeasurementUnitDCCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a m.
        /// </summary>
        public static string MeasurementUnitDepth {
            get {
                return ResourceManager.GetString("MeasurementUnitDepth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a °C.
        /// </summary>
        public static string MeasurementUnitDewPoint {
            get {
                return ResourceManager.GetString("MeasurementUnitDewPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a psi.
        /// </summary>
        public static string MeasurementUnitDifferentialPressure {
            get {
                return ResourceManager.GetString("MeasurementUnitDifferentialPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a mg/L.
        /// </summary>
        public static string MeasurementUnitDissolvedOxygen {
            get {
                return ResourceManager.GetString("MeasurementUnitDissolvedOxygen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a mg/L.
        /// </summary>
        public static string MeasurementUnitDOFreshwater {
            get {
                return ResourceManager.GetString("MeasurementUnitDOFreshwater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Count.
        /// </summary>
        public static string MeasurementUnitEvent {
            get {
                return ResourceManager.GetString("MeasurementUnitEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a psi.
        /// </summary>
        public static string MeasurementUnitGaugePressure {
            get {
                return ResourceManager.GetString("MeasurementUnitGaugePressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Lux.
        /// </summary>
        public static string MeasurementUnitLight {
            get {
                return ResourceManager.GetString("MeasurementUnitLight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Kb.
        /// </summary>
        public static string MeasurementUnitMemory {
            get {
                return ResourceManager.GetString("MeasurementUnitMemory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a mV.
        /// </summary>
        public static string MeasurementUnitMillivolts {
            get {
                return ResourceManager.GetString("MeasurementUnitMillivolts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a %FC.
        /// </summary>
        public static string MeasurementUnitPercentFieldCapacity {
            get {
                return ResourceManager.GetString("MeasurementUnitPercentFieldCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a %.
        /// </summary>
        public static string MeasurementUnitPercentSaturation {
            get {
                return ResourceManager.GetString("MeasurementUnitPercentSaturation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a pH.
        /// </summary>
        public static string MeasurementUnitpH {
            get {
                return ResourceManager.GetString("MeasurementUnitpH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a W.
        /// </summary>
        public static string MeasurementUnitPower {
            get {
                return ResourceManager.GetString("MeasurementUnitPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a P.S.U.
        /// </summary>
        public static string MeasurementUnitPracticalSalinity {
            get {
                return ResourceManager.GetString("MeasurementUnitPracticalSalinity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a kPa.
        /// </summary>
        public static string MeasurementUnitPressure {
            get {
                return ResourceManager.GetString("MeasurementUnitPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a mL/s.
        /// </summary>
        public static string MeasurementUnitPXFlowRate {
            get {
                return ResourceManager.GetString("MeasurementUnitPXFlowRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a kPa.
        /// </summary>
        public static string MeasurementUnitPXPressure {
            get {
                return ResourceManager.GetString("MeasurementUnitPXPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a kPa•s/mL.
        /// </summary>
        public static string MeasurementUnitPXRenalResistance {
            get {
                return ResourceManager.GetString("MeasurementUnitPXRenalResistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a %.
        /// </summary>
        public static string MeasurementUnitRH {
            get {
                return ResourceManager.GetString("MeasurementUnitRH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Rb.
        /// </summary>
        public static string MeasurementUnitSignal {
            get {
                return ResourceManager.GetString("MeasurementUnitSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a µS/cm.
        /// </summary>
        public static string MeasurementUnitSpecificConductivity {
            get {
                return ResourceManager.GetString("MeasurementUnitSpecificConductivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ºC.
        /// </summary>
        public static string MeasurementUnitTemp {
            get {
                return ResourceManager.GetString("MeasurementUnitTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a g/l.
        /// </summary>
        public static string MeasurementUnitTotalDissolvableSolids {
            get {
                return ResourceManager.GetString("MeasurementUnitTotalDissolvableSolids", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Unidad desconocida.
        /// </summary>
        public static string MeasurementUnitUnknown {
            get {
                return ResourceManager.GetString("MeasurementUnitUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ppb.
        /// </summary>
        public static string MeasurementUnitVolatileOrganiccompound {
            get {
                return ResourceManager.GetString("MeasurementUnitVolatileOrganiccompound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a V.
        /// </summary>
        public static string MeasurementUnitVoltage {
            get {
                return ResourceManager.GetString("MeasurementUnitVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a %.
        /// </summary>
        public static string MeasurementUnitVolumetricWaterContent {
            get {
                return ResourceManager.GetString("MeasurementUnitVolumetricWaterContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Dispositivos.
        /// </summary>
        public static string MenuName_Decvices {
            get {
                return ResourceManager.GetString("MenuName_Decvices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Ayuda.
        /// </summary>
        public static string MenuName_Help {
            get {
                return ResourceManager.GetString("MenuName_Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a HOBO File Viewer.
        /// </summary>
        public static string MenuName_HOBOFileViewer {
            get {
                return ResourceManager.GetString("MenuName_HOBOFileViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configuración.
        /// </summary>
        public static string MenuName_Settings {
            get {
                return ResourceManager.GetString("MenuName_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El logger se ha establecido en modo de intervalo, la duración segura de la batería depende del intervalo de registro configurado..
        /// </summary>
        public static string Message_LoggingIntervalInfo {
            get {
                return ResourceManager.GetString("Message_LoggingIntervalInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La calibración del nivel del agua está en curso. Por favor espera unos minutos.
        /// </summary>
        public static string Message_WaterLevelInfo {
            get {
                return ResourceManager.GetString("Message_WaterLevelInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Abortando la conexión a.
        /// </summary>
        public static string MessageAbortingConnectionTo {
            get {
                return ResourceManager.GetString("MessageAbortingConnectionTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Abortando la configuración de Ethernet.
        /// </summary>
        public static string MessageAbortingEtherConfiguration {
            get {
                return ResourceManager.GetString("MessageAbortingEtherConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Abortando la prueba de conexión Ethernet.
        /// </summary>
        public static string MessageAbortingEthernetTestConnection {
            get {
                return ResourceManager.GetString("MessageAbortingEthernetTestConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Abortando la configuración wifi.
        /// </summary>
        public static string MessageAbortingWifiConfiguration {
            get {
                return ResourceManager.GetString("MessageAbortingWifiConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Abortando la prueba de conexión Wifi.
        /// </summary>
        public static string MessageAbortingWifiTestConnection {
            get {
                return ResourceManager.GetString("MessageAbortingWifiTestConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¿Está segura de esta acción?.
        /// </summary>
        public static string MessageActionConfirmation {
            get {
                return ResourceManager.GetString("MessageActionConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¡Puede proceder con la acción!.
        /// </summary>
        public static string MessageActionSuccess {
            get {
                return ResourceManager.GetString("MessageActionSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Puedes activar manualmente tu Plan de Datos ingresando tu número de contacto telefonico registrado..
        /// </summary>
        public static string MessageActivateDataPlanDescription {
            get {
                return ResourceManager.GetString("MessageActivateDataPlanDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Activando Plan de Datos.
        /// </summary>
        public static string MessageactivatingDataPlan {
            get {
                return ResourceManager.GetString("MessageactivatingDataPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Alarmas borradas, si las alarmas persisten por favor compruebe el estado del logger y el canal relacionado..
        /// </summary>
        public static string MessageAlarmsCleared {
            get {
                return ResourceManager.GetString("MessageAlarmsCleared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Valor de altitud requerido para cambiar al modo altura de calibración..
        /// </summary>
        public static string MessageAltitudeRequired {
            get {
                return ResourceManager.GetString("MessageAltitudeRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Aplicando configuración Ethernet.
        /// </summary>
        public static string MessageApplyingEthrenetConfig {
            get {
                return ResourceManager.GetString("MessageApplyingEthrenetConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Aplique la configuración wifi.
        /// </summary>
        public static string MessageApplyingWifiConfig {
            get {
                return ResourceManager.GetString("MessageApplyingWifiConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Audible Alarm borrada.
        /// </summary>
        public static string MessageAudibleAlarmCleared {
            get {
                return ResourceManager.GetString("MessageAudibleAlarmCleared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¿Está seguro de que quiere borrar la alarma de audición??.
        /// </summary>
        public static string MessageAudibleAlarmConfirmation {
            get {
                return ResourceManager.GetString("MessageAudibleAlarmConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Duración de la batería de 6 meses al menos..
        /// </summary>
        public static string MessageBatteryLife6Months {
            get {
                return ResourceManager.GetString("MessageBatteryLife6Months", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Asegúrese de que está activado el Bluetooth en su dispositivo móvil..
        /// </summary>
        public static string MessageBluetoothIsOff {
            get {
                return ResourceManager.GetString("MessageBluetoothIsOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Para escanear los registradores del bluetooth de baja energia asegúrese de que está encendido y habilitado en su dispositivo..
        /// </summary>
        public static string MessageBluetoothIsOffToScanBleLogger {
            get {
                return ResourceManager.GetString("MessageBluetoothIsOffToScanBleLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Cargando sensor de arranque.
        /// </summary>
        public static string MessageBootLoadingSensor {
            get {
                return ResourceManager.GetString("MessageBootLoadingSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Línea de búfer.
        /// </summary>
        public static string MessageBufferLine {
            get {
                return ResourceManager.GetString("MessageBufferLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Registro de ráfagas activado.
        /// </summary>
        public static string MessageBurstModelEnabled {
            get {
                return ResourceManager.GetString("MessageBurstModelEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Calculando la profundidad del agua a partir de una fuente externa.
        /// </summary>
        public static string MessageCalculatingWaterDepthFromExternalSource {
            get {
                return ResourceManager.GetString("MessageCalculatingWaterDepthFromExternalSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Calibrando.
        /// </summary>
        public static string MessageCalibrating {
            get {
                return ResourceManager.GetString("MessageCalibrating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Calibrando el nivel del agua de referencia....
        /// </summary>
        public static string MessageCalibratingRefWaterLevel {
            get {
                return ResourceManager.GetString("MessageCalibratingRefWaterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Calibración completa.
        /// </summary>
        public static string MessageCalibrationCompleted {
            get {
                return ResourceManager.GetString("MessageCalibrationCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Calibración requerida.
        /// </summary>
        public static string MessageCalibrationRequired {
            get {
                return ResourceManager.GetString("MessageCalibrationRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Calibración exitosa.
        /// </summary>
        public static string MessageCalibrationSuccess {
            get {
                return ResourceManager.GetString("MessageCalibrationSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La calibración de este registrador no se ha completado con éxito..
        /// </summary>
        public static string MessageCalibrationWarning {
            get {
                return ResourceManager.GetString("MessageCalibrationWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Cancelar la calibración.
        /// </summary>
        public static string MessageCancelCalibration {
            get {
                return ResourceManager.GetString("MessageCancelCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Cancelando la calibración.
        /// </summary>
        public static string MessageCancellingCalibration {
            get {
                return ResourceManager.GetString("MessageCancellingCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Cancelar la exportación.
        /// </summary>
        public static string MessageCancellingExport {
            get {
                return ResourceManager.GetString("MessageCancellingExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Cancelando la lectura.
        /// </summary>
        public static string MessageCancellingReadout {
            get {
                return ResourceManager.GetString("MessageCancellingReadout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se puede cambiar la configuración de registro cuando es registrador está en el modo de ráfagas u oprime y activa.
        /// </summary>
        public static string MessageCannotChangeLoggingMode {
            get {
                return ResourceManager.GetString("MessageCannotChangeLoggingMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se puede habilitar la función de envolver cuando el modo de registro está configurado en &quot;Tan rápido como sea posible&quot;..
        /// </summary>
        public static string MessageCannotEnableWrap {
            get {
                return ResourceManager.GetString("MessageCannotEnableWrap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Canal no configurado.
        /// </summary>
        public static string MessageChannelNotConfigured {
            get {
                return ResourceManager.GetString("MessageChannelNotConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La alimentación externa para el registrador se ha desconectado..
        /// </summary>
        public static string MessageChargerUnplugged {
            get {
                return ResourceManager.GetString("MessageChargerUnplugged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Comprobando la conexión wifi.
        /// </summary>
        public static string MessageCheckingWifiConnection {
            get {
                return ResourceManager.GetString("MessageCheckingWifiConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Comprobando la dirección IP desde la configuración del logger.
        /// </summary>
        public static string MessageCheckingWifiIpAddress {
            get {
                return ResourceManager.GetString("MessageCheckingWifiIpAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a compilación de estadísticas.
        /// </summary>
        public static string MessageCompilingStats {
            get {
                return ResourceManager.GetString("MessageCompilingStats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Estadísticas de compilación, por favor espere....
        /// </summary>
        public static string MessageCompilingStatsPleaseWait {
            get {
                return ResourceManager.GetString("MessageCompilingStatsPleaseWait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Compresión de datos.
        /// </summary>
        public static string MessageCompressingData {
            get {
                return ResourceManager.GetString("MessageCompressingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Comprimiendo archivos de registro para el carga a la nube, por favor espere....
        /// </summary>
        public static string MessageCompressingLogs {
            get {
                return ResourceManager.GetString("MessageCompressingLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Ya existe una configuración. Si continúa, la configuración anterior se reemplazará por la nueva..
        /// </summary>
        public static string MessageConfigurationExistOverrideOld {
            get {
                return ResourceManager.GetString("MessageConfigurationExistOverrideOld", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Si&apos;B la configuración del registrador no se ha completado puede recopilar datos incorrectos..
        /// </summary>
        public static string MessageConfigureLoggerForStart {
            get {
                return ResourceManager.GetString("MessageConfigureLoggerForStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configuración.
        /// </summary>
        public static string MessageConfiguring {
            get {
                return ResourceManager.GetString("MessageConfiguring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando DHCP.
        /// </summary>
        public static string MessageConfiguringDhcp {
            get {
                return ResourceManager.GetString("MessageConfiguringDhcp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando el servidor DNS.
        /// </summary>
        public static string MessageConfiguringDnsServer {
            get {
                return ResourceManager.GetString("MessageConfiguringDnsServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando la Ethernet.
        /// </summary>
        public static string MessageConfiguringEthernet {
            get {
                return ResourceManager.GetString("MessageConfiguringEthernet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando Gateway.
        /// </summary>
        public static string MessageConfiguringGateway {
            get {
                return ResourceManager.GetString("MessageConfiguringGateway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando Gateway Name.
        /// </summary>
        public static string MessageConfiguringGatewayName {
            get {
                return ResourceManager.GetString("MessageConfiguringGatewayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando la dirección IP.
        /// </summary>
        public static string MessageConfiguringIpAddress {
            get {
                return ResourceManager.GetString("MessageConfiguringIpAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando la cuenta del VELRAVIK Cloud.
        /// </summary>
        public static string MessageConfiguringVELRAVIKCloudAccount {
            get {
                return ResourceManager.GetString("MessageConfiguringVELRAVIKCloudAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando el registrador por favor espere.....
        /// </summary>
        public static string MessageConfiguringLogger {
            get {
                return ResourceManager.GetString("MessageConfiguringLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando la dirección del enrutador.
        /// </summary>
        public static string MessageConfiguringRouterAddress {
            get {
                return ResourceManager.GetString("MessageConfiguringRouterAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando la máscara de subred.
        /// </summary>
        public static string MessageConfiguringSubnetMask {
            get {
                return ResourceManager.GetString("MessageConfiguringSubnetMask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando el WIFI.
        /// </summary>
        public static string MessageConfiguringWIFI {
            get {
                return ResourceManager.GetString("MessageConfiguringWIFI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando las credenciales WIFI.
        /// </summary>
        public static string MessageConfiguringWIFIcredentials {
            get {
                return ResourceManager.GetString("MessageConfiguringWIFIcredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando la red wifi.
        /// </summary>
        public static string MessageConfiguringWifiNetwork {
            get {
                return ResourceManager.GetString("MessageConfiguringWifiNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando la contraseña wifi.
        /// </summary>
        public static string MessageConfiguringWifiPassword {
            get {
                return ResourceManager.GetString("MessageConfiguringWifiPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Configurando el wifi SSID.
        /// </summary>
        public static string MessageConfiguringWifiSSID {
            get {
                return ResourceManager.GetString("MessageConfiguringWifiSSID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Verificar contraseña.
        /// </summary>
        public static string MessageConfirmPassword {
            get {
                return ResourceManager.GetString("MessageConfirmPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Conectado a.
        /// </summary>
        public static string MessageConnectingTo {
            get {
                return ResourceManager.GetString("MessageConnectingTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Conectado a WIFI.
        /// </summary>
        public static string MessageConnectingToWIFI {
            get {
                return ResourceManager.GetString("MessageConnectingToWIFI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Conexión cerrada.
        /// </summary>
        public static string MessageConnectionClosed {
            get {
                return ResourceManager.GetString("MessageConnectionClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Conexión fallida por falta de autenticación..
        /// </summary>
        public static string MessageConnectionFailedForAuthentication {
            get {
                return ResourceManager.GetString("MessageConnectionFailedForAuthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Conexión fallida por acceso insuficiente..
        /// </summary>
        public static string MessageConnectionFailedForInsufficientAccess {
            get {
                return ResourceManager.GetString("MessageConnectionFailedForInsufficientAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El logger esperará {0} segundos a que el logger se conecte a la red wifi antes de resetearse. Este proceso puede llevar un máximo de 2 minutos dependiendo de la configuración de la red wifi. Por favor espere unos momentos a que el logger se conecta a la red..
        /// </summary>
        public static string MessageConnectionProcessTimerInfo {
            get {
                return ResourceManager.GetString("MessageConnectionProcessTimerInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Conexión indisponible.
        /// </summary>
        public static string MessageConnectionUnavailable {
            get {
                return ResourceManager.GetString("MessageConnectionUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Para actualizar el firmware, la app tiene que conectarse a una red wifi..
        /// </summary>
        public static string MessageConnectToWifiUpdateFirmware {
            get {
                return ResourceManager.GetString("MessageConnectToWifiUpdateFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Muestras Consecutivas.
        /// </summary>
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
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se ha podido extraer en número de modelo.
        /// </summary>
        public static string MessageCouldntExtractTheModelNumber {
            get {
                return ResourceManager.GetString("MessageCouldntExtractTheModelNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Muestras Acumuladas.
        /// </summary>
        public static string MessageCumulativeSamples {
            get {
                return ResourceManager.GetString("MessageCumulativeSamples", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¡El Plan de Datos se ha activado con éxito!.
        /// </summary>
        public static string MessageDataPlanActivatedSuccessfully {
            get {
                return ResourceManager.GetString("MessageDataPlanActivatedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Borrar esta etiqueta.
        /// </summary>
        public static string MessageDeleteThisTag {
            get {
                return ResourceManager.GetString("MessageDeleteThisTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Borrar el widget.
        /// </summary>
        public static string MessageDeleteWidget {
            get {
                return ResourceManager.GetString("MessageDeleteWidget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Para ver el registrador, por favor borre el widget existente..
        /// </summary>
        public static string MessageDeleteWidgetToCreateNew {
            get {
                return ResourceManager.GetString("MessageDeleteWidgetToCreateNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Desconectar.
        /// </summary>
        public static string MessageDisconnecting {
            get {
                return ResourceManager.GetString("MessageDisconnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Busque los archivos HOBOware o de Aplicación en Documents/Logger/HOBOfiles..
        /// </summary>
        public static string MessageDocumentFolderInfo {
            get {
                return ResourceManager.GetString("MessageDocumentFolderInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Comenzar la actualización del firmware..
        /// </summary>
        public static string MessageDownloadAndStartFirmwareUpdate {
            get {
                return ResourceManager.GetString("MessageDownloadAndStartFirmwareUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Descargando el firmware.
        /// </summary>
        public static string MessageDownloadingFirmware {
            get {
                return ResourceManager.GetString("MessageDownloadingFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Volcar encabezado del sensor del Firmware crudo..
        /// </summary>
        public static string MessageDumpingRawHeader {
            get {
                return ResourceManager.GetString("MessageDumpingRawHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El nombre del grupo no puede estar vacío o ser duplicado, por favor introduzca un nombre único..
        /// </summary>
        public static string MessageDuplicateGroupName {
            get {
                return ResourceManager.GetString("MessageDuplicateGroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Archivo vacío, por favor abra un archivo válido.
        /// </summary>
        public static string MessageEmptyHOBOFile {
            get {
                return ResourceManager.GetString("MessageEmptyHOBOFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Descargue los datos de este registrador desde el dispositivo y guárdelos (con un nombre diferente)  para previsualizar los datos registrados..
        /// </summary>
        public static string MessageEmptyLogger {
            get {
                return ResourceManager.GetString("MessageEmptyLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Para ver la red WiFi actual, por favor compruebe los permisos de ubicación de la aplicación..
        /// </summary>
        public static string MessageEnableLocationPermissionForCurrentWifiNetWork {
            get {
                return ResourceManager.GetString("MessageEnableLocationPermissionForCurrentWifiNetWork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Habilite el servicio de ubicación..
        /// </summary>
        public static string MessageEnableLocationService {
            get {
                return ResourceManager.GetString("MessageEnableLocationService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Para conectarse a wifi en el futuro, por favor habilitar los servicios de ubicación en su dispositivo..
        /// </summary>
        public static string MessageEnableLocationServiceForCurrentWifiNetWork {
            get {
                return ResourceManager.GetString("MessageEnableLocationServiceForCurrentWifiNetWork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Para activar la recopilación asegúrese de que el registrador está conectado a un cable. Para la recopilación de ráfagas en este modo asegúrese de que el registrador está arrancado, o arránquelo con el modo de configuración..
        /// </summary>
        public static string MessageEnableLoggingMesssage {
            get {
                return ResourceManager.GetString("MessageEnableLoggingMesssage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Habilitando la recopilación de datos en ráfagas..
        /// </summary>
        public static string MessageEnablingBurstLogging {
            get {
                return ResourceManager.GetString("MessageEnablingBurstLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Para abrir este archivo introduzca su contraseña..
        /// </summary>
        public static string MessageEnterPassword {
            get {
                return ResourceManager.GetString("MessageEnterPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Enumerando el dispositivo.
        /// </summary>
        public static string MessageEnumeratingDevice {
            get {
                return ResourceManager.GetString("MessageEnumeratingDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Error, por favor póngase en contacto con el servicio de atención al cliente..
        /// </summary>
        public static string MessageErrorContactSupport {
            get {
                return ResourceManager.GetString("MessageErrorContactSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Este código que ha insertado se ha aplicado previamente..
        /// </summary>
        public static string MessageErrorCouponAlreadyApplied {
            get {
                return ResourceManager.GetString("MessageErrorCouponAlreadyApplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¡Disculpa, hubo un error al activar el Plan de Datos!.
        /// </summary>
        public static string MessageErrorDataPlanActivation {
            get {
                return ResourceManager.GetString("MessageErrorDataPlanActivation", resourceCulture);
            }
        }
    }
}
