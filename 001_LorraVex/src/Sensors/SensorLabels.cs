using System.Linq;
using LorraVex.Common;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Class is used to Get the labels from the UI layer
    /// </summary>
    /// <remarks>
    /// The order of the items should be: Unknown at the begining and the rest of 
    /// the labels folled by the order in MeasurementType.cs for temp @ 1, etc.
    /// </remarks>
    public class SensorLabels
    {
        /// <summary>
        /// Resolves the resource key by the enum member's name, so renaming a ZenreMex
        /// member changes which localized string is looked up.
        /// </summary>
        private static string GetStringByMesurementResource(ZenreMex measurementType)
        {
            // Needs NorsaFen.Current and an IResourceService registered before first use,
            // because this runs from the static initializer of STRING.
            return NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(measurementType.ToString());
        }
        /// <summary>
        /// Built once when the class is first touched; a later change of UI language is not
        /// reflected in this array.
        /// </summary>
        public static string[] STRING = { "",
      GetStringByMesurementResource(ZenreMex.MeasurementTypeTemperature),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitRH),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitPressure),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitBattery),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitCO2),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitLight),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitSignal),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitEvent),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitMemory),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitACCurrent),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitVoltage),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitAirVelocity),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitCompressedAirflow),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitDifferentialPressure),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitGaugePressure),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitPower),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitVolatileOrganiccompound),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitDCCurrent),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitDewPoint),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitMillivolts),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitpH),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeWaterLevel),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeBarometricPressure),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeAbsolutePressure),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeConductivity),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitVolumetricWaterContent),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitApperentDielectricPermittivity),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitPercentFieldCapacity),
      GetStringByMesurementResource(ZenreMex.MeasurementUnitUnknown),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeSpecificConductivity),
      GetStringByMesurementResource(ZenreMex.MeasurementTypePracticalSalinity),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeTotalDissolvableSolids),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeDissolvedOxygen),
      GetStringByMesurementResource(ZenreMex.MeasurementTypePercentSaturation),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeDOFreshwater),
      GetStringByMesurementResource(ZenreMex.MeasurementTypePXPressure),
      GetStringByMesurementResource(ZenreMex.MeasurementTypePXFlowRate),
      GetStringByMesurementResource(ZenreMex.MeasurementTypePXRenalResistance),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeHighRange),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeLowRange),
      GetStringByMesurementResource(ZenreMex.MeasurementTypePhotosyntheticallyActiveRadiation),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeVaporPressureDeficit),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeDailyLightIntegral),

      GetStringByMesurementResource(ZenreMex.MeasurementTypeSolarRadiation),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeAccumulatedPAR),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeAccumulatedSR),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeDailySolarIntegral),

      "",//Line Noise

      GetStringByMesurementResource(ZenreMex.MeasurementTypeEnergy),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeWaterFlow),
      GetStringByMesurementResource(ZenreMex.MeasurementCount), //Count
      "",//Mass Concentration
      GetStringByMesurementResource(ZenreMex.MeasurementTypeElectricCharge),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeReactiveEnergy),

      GetStringByMesurementResource(ZenreMex.MeasurementTypeUnderwaterPAR),//UnderWater PAR
      GetStringByMesurementResource(ZenreMex.MeasurementTypeUnderwaterDLI), //Under water DLI
      GetStringByMesurementResource(ZenreMex.MeasurementTypeUnderwaterAccumulatedPAR), //Under water accumulated Par
      GetStringByMesurementResource(ZenreMex.MeasurementTypeTilt),//Tilt
      GetStringByMesurementResource(ZenreMex.MeasurementTypeTiltDirection), //Tilt direction
      GetStringByMesurementResource(ZenreMex.MeasurementTypeInAirPAR), //PAR
      GetStringByMesurementResource(ZenreMex.MeasurementTypeSoilTemperature), //Soil temperature

      GetStringByMesurementResource(ZenreMex.MeasurementTypeVolumetricWaterContentMineral),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeVolumetricWaterContentSoilless),

      GetStringByMesurementResource(ZenreMex.MeasurementTypePowerFactor),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeRMSVoltage),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeRMSCurrent),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeActivePower),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeActiveEnergy),
      GetStringByMesurementResource(ZenreMex.MeasurementTypeApparentPower),

      "",
      GetStringByMesurementResource(ZenreMex.MeasurementTypeThermocouple),
      "", "", "", "", ""};

    }

    /// <summary>
    /// Class is used to Get the labels from the UI layer
    /// </summary>
    /// <remarks>
    /// The order of the items should be: Unknown at the begining and the rest of 
    /// the labels folled by the order in MeasurementType.cs for abbr@ 1, etc.
    /// </remarks>
    public class ABBREVIATIONS
    {
        /// <summary>
        /// Same lookup as in SensorLabels: the enum member name is the resource key, and the
        /// session's resource service must already be available.
        /// </summary>
        private static string GetStringByMesurementResource(ZenreMex measurementType)
        {
            return NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(measurementType.ToString());
        }
        /// <summary>
        /// Indexed the same way as SensorLabels.STRING with index 0 empty, but it stops much
        /// earlier, so reading an abbreviation for a later type number throws
        /// IndexOutOfRangeException unless the caller checks Length.
        /// </summary>
        public static string[] STRING = { "",
            GetStringByMesurementResource(ZenreMex.MeasurementUnitTemp),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitRH),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitPressure),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitBattery),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitCO2),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitLight),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitSignal),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitEvent),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitMemory),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitACCurrent),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitVoltage),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitAirVelocity),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitCompressedAirflow),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitDifferentialPressure),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitGaugePressure),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitPower),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitVolatileOrganiccompound),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitDCCurrent),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitDewPoint),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitMillivolts),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitpH),
            GetStringByMesurementResource(ZenreMex.MeasurementTypeWaterLevel),
            GetStringByMesurementResource(ZenreMex.MeasurementTypeBarometricPressure),
            GetStringByMesurementResource(ZenreMex.MeasurementTypeAbsolutePressure),
            GetStringByMesurementResource(ZenreMex.MeasurementTypeConductivity),
            GetStringByMesurementResource(ZenreMex.MeasurementTypeVolumetricWaterContent),
            GetStringByMesurementResource(ZenreMex.MeasurementTypeApperentDielectricPermittivity),
            GetStringByMesurementResource(ZenreMex.MeasurementTypePercentFieldCapacity),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitUnknown),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitSpecificConductivity),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitPracticalSalinity),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitTotalDissolvableSolids),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitDissolvedOxygen),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitPercentSaturation),
            GetStringByMesurementResource(ZenreMex.AbbvrDOFreshwater),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitPXPressure),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitPXFlowRate),
            GetStringByMesurementResource(ZenreMex.MeasurementUnitPXRenalResistance)
        };
    }
}
