/*
 * Builds two static tables of localized measurement strings: full names in SensorLabels.STRING and
 * abbreviations in ABBREVIATIONS.STRING, where an entry's array index is the number a measurement
 * type is looked up by. Each class fills its table once, in its static initializer. It turns each
 * ResourceKey member into its name and asks the registered IResourceService for that text. Both
 * tables begin with an empty string at index 0 and list the same measurement types in the same
 * order through index 38, so one number can index either table. Nothing is looked up again
 * afterwards, so the entries keep whatever text the resource service returned on first access.
 */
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
        /// Resolves the resource key by the enum member's name, so renaming a ResourceKey
        /// member changes which localized string is looked up.
        /// </summary>
        private static string GetStringByMesurementResource(ResourceKey measurementType)
        {
            // Needs NorsaFen.Current and an IResourceService registered before first use,
            // because this runs from the static initializer of STRING.
            return NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(measurementType.ToString());
        }
        /// <summary>
        /// Per the remarks, index 0 is empty and index 1 holds the temperature label. Further
        /// along, for example, STRING[51] is the MeasurementCount text and STRING[71] the
        /// thermocouple text, and the table has 77 entries, 0 to 76. The literal empty strings at
        /// 48, 52, 70 and 72 to 76 hold positions that have no label, so every later entry keeps
        /// its index. Deleting or inserting any element moves all following labels onto the wrong
        /// measurement type. If any lookup throws during initialization, the runtime wraps it in a
        /// TypeInitializationException, and every later access to the class fails the same way.
        /// </summary>
        public static string[] STRING = { "",
      GetStringByMesurementResource(ResourceKey.MeasurementTypeTemperature),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitRH),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitPressure),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitBattery),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitCO2),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitLight),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitSignal),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitEvent),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitMemory),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitACCurrent),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitVoltage),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitAirVelocity),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitCompressedAirflow),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitDifferentialPressure),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitGaugePressure),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitPower),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitVolatileOrganiccompound),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitDCCurrent),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitDewPoint),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitMillivolts),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitpH),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeWaterLevel),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeBarometricPressure),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeAbsolutePressure),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeConductivity),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitVolumetricWaterContent),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitApperentDielectricPermittivity),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitPercentFieldCapacity),
      GetStringByMesurementResource(ResourceKey.MeasurementUnitUnknown),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeSpecificConductivity),
      GetStringByMesurementResource(ResourceKey.MeasurementTypePracticalSalinity),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeTotalDissolvableSolids),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeDissolvedOxygen),
      GetStringByMesurementResource(ResourceKey.MeasurementTypePercentSaturation),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeDOFreshwater),
      GetStringByMesurementResource(ResourceKey.MeasurementTypePXPressure),
      GetStringByMesurementResource(ResourceKey.MeasurementTypePXFlowRate),
      GetStringByMesurementResource(ResourceKey.MeasurementTypePXRenalResistance),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeHighRange),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeLowRange),
      GetStringByMesurementResource(ResourceKey.MeasurementTypePhotosyntheticallyActiveRadiation),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeVaporPressureDeficit),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeDailyLightIntegral),

      GetStringByMesurementResource(ResourceKey.MeasurementTypeSolarRadiation),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeAccumulatedPAR),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeAccumulatedSR),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeDailySolarIntegral),

      "",//Line Noise

      GetStringByMesurementResource(ResourceKey.MeasurementTypeEnergy),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeWaterFlow),
      GetStringByMesurementResource(ResourceKey.MeasurementCount), //Count
      "",//Mass Concentration
      GetStringByMesurementResource(ResourceKey.MeasurementTypeElectricCharge),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeReactiveEnergy),

      GetStringByMesurementResource(ResourceKey.MeasurementTypeUnderwaterPAR),//UnderWater PAR
      GetStringByMesurementResource(ResourceKey.MeasurementTypeUnderwaterDLI), //Under water DLI
      GetStringByMesurementResource(ResourceKey.MeasurementTypeUnderwaterAccumulatedPAR), //Under water accumulated Par
      GetStringByMesurementResource(ResourceKey.MeasurementTypeTilt),//Tilt
      GetStringByMesurementResource(ResourceKey.MeasurementTypeTiltDirection), //Tilt direction
      GetStringByMesurementResource(ResourceKey.MeasurementTypeInAirPAR), //PAR
      GetStringByMesurementResource(ResourceKey.MeasurementTypeSoilTemperature), //Soil temperature

      GetStringByMesurementResource(ResourceKey.MeasurementTypeVolumetricWaterContentMineral),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeVolumetricWaterContentSoilless),

      GetStringByMesurementResource(ResourceKey.MeasurementTypePowerFactor),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeRMSVoltage),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeRMSCurrent),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeActivePower),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeActiveEnergy),
      GetStringByMesurementResource(ResourceKey.MeasurementTypeApparentPower),

      "",
      GetStringByMesurementResource(ResourceKey.MeasurementTypeThermocouple),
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
        /// This works like the lookup in SensorLabels: the key sent to the resource service is the
        /// enum member's name, so the text found depends on ResourceKey member names rather than
        /// their numeric values.
        /// </summary>
        private static string GetStringByMesurementResource(ResourceKey measurementType)
        {
            // This runs inside ABBREVIATIONS' static initializer, so NorsaFen.Current must already
            // resolve an IResourceService the first time ABBREVIATIONS.STRING is touched, or the
            // type fails to initialize.
            return NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(measurementType.ToString());
        }
        /// <summary>
        /// Keeps the same leading empty slot and the same order as SensorLabels.STRING up to index
        /// 38, the PX renal resistance entry, and has nothing after it: 39 entries in all. A number
        /// that is valid for SensorLabels.STRING but above 38, such as 51 for the count label,
        /// throws IndexOutOfRangeException here, so a shared index has to be checked against this
        /// array's length. For example, ABBREVIATIONS.STRING[1] holds the MeasurementUnitTemp text,
        /// while SensorLabels.STRING[1] holds the MeasurementTypeTemperature text.
        /// </summary>
        public static string[] STRING = { "",
            GetStringByMesurementResource(ResourceKey.MeasurementUnitTemp),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitRH),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitPressure),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitBattery),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitCO2),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitLight),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitSignal),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitEvent),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitMemory),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitACCurrent),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitVoltage),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitAirVelocity),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitCompressedAirflow),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitDifferentialPressure),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitGaugePressure),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitPower),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitVolatileOrganiccompound),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitDCCurrent),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitDewPoint),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitMillivolts),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitpH),
            GetStringByMesurementResource(ResourceKey.MeasurementTypeWaterLevel),
            GetStringByMesurementResource(ResourceKey.MeasurementTypeBarometricPressure),
            GetStringByMesurementResource(ResourceKey.MeasurementTypeAbsolutePressure),
            GetStringByMesurementResource(ResourceKey.MeasurementTypeConductivity),
            GetStringByMesurementResource(ResourceKey.MeasurementTypeVolumetricWaterContent),
            GetStringByMesurementResource(ResourceKey.MeasurementTypeApperentDielectricPermittivity),
            GetStringByMesurementResource(ResourceKey.MeasurementTypePercentFieldCapacity),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitUnknown),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitSpecificConductivity),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitPracticalSalinity),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitTotalDissolvableSolids),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitDissolvedOxygen),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitPercentSaturation),
            GetStringByMesurementResource(ResourceKey.AbbvrDOFreshwater),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitPXPressure),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitPXFlowRate),
            GetStringByMesurementResource(ResourceKey.MeasurementUnitPXRenalResistance)
        };
    }
}
