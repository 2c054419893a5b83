using LorraVex.Common;
using LorraVex.Utilities;
using LorraVex.Utilities;
using System;


namespace LorraVex.Sensors
{
    /// <summary>
    /// Localized measurement labels, each followed by its unit suffix.
    /// </summary>
    public class SensorLabelsWithUnits
    {
        /// <summary>
        /// Resolves the resource by the enum member's name, so renaming a ZenreMex member changes
        /// the key that is looked up.
        /// </summary>
        private static string GetStringByMesurementResource(ZenreMex measurementType)
        {
            return NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(measurementType.ToString(), null);
        }

        /// <summary>
        /// Built once, when the type is first used. The resource service must already be registered
        /// by then, and the labels keep the language that was active at that moment. Entries are
        /// positional: inserting or reordering entries shifts every later index. Slot 0 is
        /// intentionally an empty string. Suffixes are joined without a separator, so any space has
        /// to be part of the suffix string itself, as in " " and "%". Some entries take no suffix
        /// and show the resource text alone. Because this is a public array field, callers can
        /// overwrite elements, and their change is seen by everyone.
        /// </summary>
        public static string[] STRING ={
                                String.Empty,
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitTemp) + " ",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitRH) + "%",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitPressure) + "psi",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitBattery) + "%",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitCO) + "₂",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitLight) + "lux",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitSignal),
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitEvent),
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitMemory) + "%",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitACCurrent) + "amp",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitVoltage) + "V",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitAirVelocity) + "ms",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitCompressedAirflow) + "scf",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitDifferentialPressure) + "mba",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitGaugePressure) + "psi",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitPower) + "KW",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitVolatileOrganiccompound) + "ppm",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitDCCurrent) + "amp",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitDewPoint) + " ",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitMillivolts) + " ",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitpH) + " ",
                                GetStringByMesurementResource(ZenreMex.MeasurementTypeWaterLevel) + " ",
                                GetStringByMesurementResource(ZenreMex.MeasurementTypeBarometricPressure),
                                GetStringByMesurementResource(ZenreMex.MeasurementTypeAbsolutePressure),
                                GetStringByMesurementResource(ZenreMex.MeasurementTypeConductivity),
                                GetStringByMesurementResource(ZenreMex.MeasurementTypeVolumetricWaterContent),
                                GetStringByMesurementResource(ZenreMex.MeasurementTypeApperentDielectricPermittivity),
                                GetStringByMesurementResource(ZenreMex.MeasurementTypePercentFieldCapacity),
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitUnknown),
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitSpecificConductivity),
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitPracticalSalinity) + "PSU",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitTotalDissolvableSolids) + "mg/L",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitDissolvedOxygen) + "mg/L",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitPercentSaturation) + "%",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitDOFreshwater) + "mg/L",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitPXPressure) + "mm/Hg",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitPXFlowRate) + "mL/min",
                                GetStringByMesurementResource(ZenreMex.MeasurementUnitPXRenalResistance) + "Pressure/Flow"
        };
    }
}
