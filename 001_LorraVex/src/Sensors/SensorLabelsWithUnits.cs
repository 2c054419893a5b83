/*
 * Builds a static table of localized measurement labels. Each label is fetched from the resource
 * service, and most are followed by a fixed unit suffix. The lookup helper asks the service
 * locator for IResourceService on every call. The table is filled once, when the type is first
 * initialized, so the resource service must already be registered by then, and labels do not
 * follow later language changes.
 */
using LorraVex.Common;
using LorraVex.Utilities;
using System;


namespace LorraVex.Sensors
{
    /// <summary>
    /// Has no instance state, and its labels are reached by position in STRING.
    /// </summary>
    public class SensorLabelsWithUnits
    {
        /// <summary>
        /// Resolves the resource by the enum member's name, so renaming a ResourceKey member changes
        /// the key that is looked up.
        /// </summary>
        private static string GetStringByMesurementResource(ResourceKey measurementType)
        {
            // Passes null as the second argument of GetResourceString and returns whatever the
            // service yields, with no fallback of its own for a missing key.
            return NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(measurementType.ToString(), null);
        }

        /// <summary>
        /// Entries are positional, so inserting or reordering one shifts the index of every later
        /// label; index 0 is an empty string. Suffixes are appended directly to the resource text:
        /// some entries add a trailing space, some add a unit, and others add nothing. Because this
        /// is a static field initializer, any exception thrown by a lookup surfaces as a
        /// TypeInitializationException, and the class stays unusable for the rest of the process.
        /// </summary>
        public static string[] STRING ={
                                String.Empty,
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitTemp) + " ",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitRH) + "%",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitPressure) + "psi",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitBattery) + "%",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitCO) + "₂",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitLight) + "lux",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitSignal),
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitEvent),
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitMemory) + "%",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitACCurrent) + "amp",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitVoltage) + "V",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitAirVelocity) + "ms",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitCompressedAirflow) + "scf",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitDifferentialPressure) + "mba",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitGaugePressure) + "psi",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitPower) + "KW",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitVolatileOrganiccompound) + "ppm",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitDCCurrent) + "amp",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitDewPoint) + " ",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitMillivolts) + " ",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitpH) + " ",
                                GetStringByMesurementResource(ResourceKey.MeasurementTypeWaterLevel) + " ",
                                GetStringByMesurementResource(ResourceKey.MeasurementTypeBarometricPressure),
                                GetStringByMesurementResource(ResourceKey.MeasurementTypeAbsolutePressure),
                                GetStringByMesurementResource(ResourceKey.MeasurementTypeConductivity),
                                GetStringByMesurementResource(ResourceKey.MeasurementTypeVolumetricWaterContent),
                                GetStringByMesurementResource(ResourceKey.MeasurementTypeApperentDielectricPermittivity),
                                GetStringByMesurementResource(ResourceKey.MeasurementTypePercentFieldCapacity),
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitUnknown),
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitSpecificConductivity),
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitPracticalSalinity) + "PSU",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitTotalDissolvableSolids) + "mg/L",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitDissolvedOxygen) + "mg/L",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitPercentSaturation) + "%",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitDOFreshwater) + "mg/L",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitPXPressure) + "mm/Hg",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitPXFlowRate) + "mL/min",
                                GetStringByMesurementResource(ResourceKey.MeasurementUnitPXRenalResistance) + "Pressure/Flow"
        };
    }
}
