/*
 * Maps the named settings kept on a device to numeric IDs and value types, and maps IDs back to
 * names. A single static dictionary, keyed by setting name, holds one ParameterMetadata entry per
 * setting. It is the only state the lookup methods share. GetParameterID reads the dictionary by
 * key, GetParameterName scans its values for a matching ID, and GetParameterMappings hands out the
 * dictionary itself. The nested enums are uint-backed, so values read from 32-bit unsigned
 * parameters can be cast to them. No setup call is needed, because the table is built when the
 * class is first used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorraVex.Utilities
{
    /// <summary>
    /// Class containing methods to retrieve information about parameters on an Hobo device
    /// </summary>
    public static class ParameterInfo
    {
        /// <summary>
        /// Each key repeats its entry's ParameterKey, and the lookups in both directions depend on
        /// that. GetParameterID finds an entry by this key, while GetParameterName returns
        /// ParameterKey, so a mismatch would break the round trip. IDs are listed out of numeric
        /// order and leave gaps, for example nothing between 3 and 76 and none at 147 or 152 to
        /// 154. No entry uses ID 0, which lets 0 serve as the not-found result of GetParameterID.
        /// Each ID appears only once, so an ID lookup matches at most one entry. The default string
        /// comparer makes keys case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, ParameterMetadata> _parameterMapping = new Dictionary<string, ParameterMetadata>
        {
            { "SoilType", new ParameterMetadata { ID = 1, ParameterKey = "SoilType", ParameterType = ParameterType.UInt32 } },
            { "TempCompensationLinear", new ParameterMetadata { ID = 2, ParameterKey = "TempCompensationLinear", ParameterType = ParameterType.Float } },
            { "TempCompensationMode", new ParameterMetadata { ID = 3, ParameterKey = "TempCompensationMode", ParameterType = ParameterType.UInt32 } },
            { "WaterLevelReferenceOffset", new ParameterMetadata { ID = 92, ParameterKey = "WaterLevelReferenceOffset", ParameterType = ParameterType.Float } },
            { "WaterDensity", new ParameterMetadata { ID = 93, ParameterKey = "WaterDensity", ParameterType = ParameterType.Float } },
            { "ReferenceWaterLevel", new ParameterMetadata { ID = 96, ParameterKey = "ReferenceWaterLevel", ParameterType = ParameterType.Float } },
            { "TDSConstant", new ParameterMetadata { ID = 94, ParameterKey = "TDSConstant", ParameterType = ParameterType.Float } },
            { "Salinity", new ParameterMetadata { ID = 97, ParameterKey = "Salinity", ParameterType = ParameterType.Float } },
            { "CapExpirationEpochDateTime", new ParameterMetadata { ID = 98, ParameterKey = "CapExpirationEpochDateTime", ParameterType = ParameterType.UInt32 } },
            { "ECMeasuredPoint0", new ParameterMetadata { ID = 76, ParameterKey = "ECMeasuredPoint0", ParameterType = ParameterType.Float } },
            { "ECExpectedPoint0", new ParameterMetadata { ID = 77, ParameterKey = "ECExpectedPoint0", ParameterType = ParameterType.Float } },
            { "ECMeasuredPoint1", new ParameterMetadata { ID = 78, ParameterKey = "ECMeasuredPoint1", ParameterType = ParameterType.Float } },
            { "ECExpectedPoint1", new ParameterMetadata { ID = 79, ParameterKey = "ECExpectedPoint1", ParameterType = ParameterType.Float } },
            { "ECMeasuredPoint2", new ParameterMetadata { ID = 80, ParameterKey = "ECMeasuredPoint2", ParameterType = ParameterType.Float } },
            { "ECExpectedPoint2", new ParameterMetadata { ID = 81, ParameterKey = "ECExpectedPoint2", ParameterType = ParameterType.Float } },
            { "ECMeasuredPoint3", new ParameterMetadata { ID = 82, ParameterKey = "ECMeasuredPoint3", ParameterType = ParameterType.Float } },
            { "ECExpectedPoint3", new ParameterMetadata { ID = 83, ParameterKey = "ECExpectedPoint3", ParameterType = ParameterType.Float } },
            { "ECMeasuredPoint4", new ParameterMetadata { ID = 84, ParameterKey = "ECMeasuredPoint4", ParameterType = ParameterType.Float } },
            { "ECExpectedPoint4", new ParameterMetadata { ID = 85, ParameterKey = "ECExpectedPoint4", ParameterType = ParameterType.Float } },
            { "ECMeasuredPoint5", new ParameterMetadata { ID = 86, ParameterKey = "ECMeasuredPoint5", ParameterType = ParameterType.Float } },
            { "ECExpectedPoint5", new ParameterMetadata { ID = 87, ParameterKey = "ECExpectedPoint5", ParameterType = ParameterType.Float } },
            { "ECMeasuredPoint6", new ParameterMetadata { ID = 88, ParameterKey = "ECMeasuredPoint6", ParameterType = ParameterType.Float } },
            { "ECExpectedPoint6", new ParameterMetadata { ID = 89, ParameterKey = "ECExpectedPoint6", ParameterType = ParameterType.Float } },
            { "ECMeasuredPoint7", new ParameterMetadata { ID = 90, ParameterKey = "ECMeasuredPoint7", ParameterType = ParameterType.Float } },
            { "ECExpectedPoint7", new ParameterMetadata { ID = 91, ParameterKey = "ECExpectedPoint7", ParameterType = ParameterType.Float } },
            { "CalibrationEpochTime", new ParameterMetadata { ID = 95, ParameterKey = "CalibrationEpochTime", ParameterType = ParameterType.UInt32 } },
            { "SCTemperaturePoint0", new ParameterMetadata { ID = 99, ParameterKey = "SCTemperaturePoint0", ParameterType = ParameterType.Float } },
            { "SCMeasuredPoint0", new ParameterMetadata { ID = 100, ParameterKey = "SCMeasuredPoint0", ParameterType = ParameterType.Float } },
            { "SCExpectedPoint0", new ParameterMetadata { ID = 101, ParameterKey = "SCExpectedPoint0", ParameterType = ParameterType.Float } },
            { "SCTemperaturePoint1", new ParameterMetadata { ID = 102, ParameterKey = "SCTemperaturePoint1", ParameterType = ParameterType.Float } },
            { "SCMeasuredPoint1", new ParameterMetadata { ID = 103, ParameterKey = "SCMeasuredPoint1", ParameterType = ParameterType.Float } },
            { "SCExpectedPoint1", new ParameterMetadata { ID = 104, ParameterKey = "SCExpectedPoint1", ParameterType = ParameterType.Float } },
            { "SCTemperaturePoint2", new ParameterMetadata { ID = 105, ParameterKey = "SCTemperaturePoint2", ParameterType = ParameterType.Float } },
            { "SCMeasuredPoint2", new ParameterMetadata { ID = 106, ParameterKey = "SCMeasuredPoint2", ParameterType = ParameterType.Float } },
            { "SCExpectedPoint2", new ParameterMetadata { ID = 107, ParameterKey = "SCExpectedPoint2", ParameterType = ParameterType.Float } },
            { "SCTemperaturePoint3", new ParameterMetadata { ID = 108, ParameterKey = "SCTemperaturePoint3", ParameterType = ParameterType.Float } },
            { "SCMeasuredPoint3", new ParameterMetadata { ID = 109, ParameterKey = "SCMeasuredPoint3", ParameterType = ParameterType.Float } },
            { "SCExpectedPoint3", new ParameterMetadata { ID = 110, ParameterKey = "SCExpectedPoint3", ParameterType = ParameterType.Float } },
            { "SCTemperaturePoint4", new ParameterMetadata { ID = 111, ParameterKey = "SCTemperaturePoint4", ParameterType = ParameterType.Float } },
            { "SCMeasuredPoint4", new ParameterMetadata { ID = 112, ParameterKey = "SCMeasuredPoint4", ParameterType = ParameterType.Float } },
            { "SCExpectedPoint4", new ParameterMetadata { ID = 113, ParameterKey = "SCExpectedPoint4", ParameterType = ParameterType.Float } },
            { "SCTemperaturePoint5", new ParameterMetadata { ID = 114, ParameterKey = "SCTemperaturePoint5", ParameterType = ParameterType.Float } },
            { "SCMeasuredPoint5", new ParameterMetadata { ID = 115, ParameterKey = "SCMeasuredPoint5", ParameterType = ParameterType.Float } },
            { "SCExpectedPoint5", new ParameterMetadata { ID = 116, ParameterKey = "SCExpectedPoint5", ParameterType = ParameterType.Float } },
            { "SCTemperaturePoint6", new ParameterMetadata { ID = 117, ParameterKey = "SCTemperaturePoint6", ParameterType = ParameterType.Float } },
            { "SCMeasuredPoint6", new ParameterMetadata { ID = 118, ParameterKey = "SCMeasuredPoint6", ParameterType = ParameterType.Float } },
            { "SCExpectedPoint6", new ParameterMetadata { ID = 119, ParameterKey = "SCExpectedPoint6", ParameterType = ParameterType.Float } },
            { "SCTemperaturePoint7", new ParameterMetadata { ID = 120, ParameterKey = "SCTemperaturePoint7", ParameterType = ParameterType.Float } },
            { "SCMeasuredPoint7", new ParameterMetadata { ID = 121, ParameterKey = "SCMeasuredPoint7", ParameterType = ParameterType.Float } },
            { "SCExpectedPoint7", new ParameterMetadata { ID = 122, ParameterKey = "SCExpectedPoint7", ParameterType = ParameterType.Float } },
            { "RDOCalState", new ParameterMetadata { ID = 123, ParameterKey = "RDOCalState", ParameterType = ParameterType.UInt32 } },
            { "RDOCalSalinity", new ParameterMetadata { ID = 124, ParameterKey = "RDOCalSalinity", ParameterType = ParameterType.Float } },
            { "RDOCalBaro", new ParameterMetadata { ID = 125, ParameterKey = "RDOCalBaro", ParameterType = ParameterType.Float } },
            { "RDOCalPct100DO2Reg", new ParameterMetadata { ID = 126, ParameterKey = "RDOCalPct100DO2Reg", ParameterType = ParameterType.Float } },
            { "RDOCalPc100TEMPReg", new ParameterMetadata { ID = 127, ParameterKey = "RDOCalPc100TEMPReg", ParameterType = ParameterType.Float } },
            { "RDOCalPct100SalinityReg", new ParameterMetadata { ID = 128, ParameterKey = "RDOCalPct100SalinityReg", ParameterType = ParameterType.Float } },
            { "RDOCalPct100BaroReg", new ParameterMetadata { ID = 129, ParameterKey = "RDOCalPct100BaroReg", ParameterType = ParameterType.Float } },
            { "RDOCalPct0DO2Reg", new ParameterMetadata { ID = 130, ParameterKey = "RDOCalPct0DO2Reg", ParameterType = ParameterType.Float } },
            { "RDOCalPct0TEMPReg", new ParameterMetadata { ID = 131, ParameterKey = "RDOCalPct0TEMPReg", ParameterType = ParameterType.Float } },
            { "RDOCalConcSlopeReg", new ParameterMetadata { ID = 132, ParameterKey = "RDOCalConcSlopeReg", ParameterType = ParameterType.Float } },
            { "RDOCalConcOffsetReg", new ParameterMetadata { ID = 133, ParameterKey = "RDOCalConcOffsetReg", ParameterType = ParameterType.Float } },
            { "RDOCalModeReg", new ParameterMetadata { ID = 134, ParameterKey = "RDOCalModeReg", ParameterType = ParameterType.UInt32 } },
            { "RDOCalType", new ParameterMetadata { ID = 135, ParameterKey = "RDOCalType", ParameterType = ParameterType.UInt32 } },
            { "RDOCalDate", new ParameterMetadata { ID = 136, ParameterKey = "RDOCalDate", ParameterType = ParameterType.UInt32 } },
            { "RDOCalRef1", new ParameterMetadata { ID = 137, ParameterKey = "RDOCalRef1", ParameterType = ParameterType.Float } },
            { "RDOCalMeasured1", new ParameterMetadata { ID = 138, ParameterKey = "RDOCalMeasured1", ParameterType = ParameterType.Float } },
            { "RDOCalTemp1", new ParameterMetadata { ID = 139, ParameterKey = "RDOCalTemp1", ParameterType = ParameterType.Float } },
            { "RDOCalRef2", new ParameterMetadata { ID = 140, ParameterKey = "RDOCalRef2", ParameterType = ParameterType.Float } },
            { "RDOCalMeasured2", new ParameterMetadata { ID = 141, ParameterKey = "RDOCalMeasured2", ParameterType = ParameterType.Float } },
            { "RDOCalTemp2", new ParameterMetadata { ID = 142, ParameterKey = "RDOCalTemp2", ParameterType = ParameterType.Float } },
            { "RDOCal100Baro", new ParameterMetadata { ID = 143, ParameterKey = "RDOCal100Baro", ParameterType = ParameterType.Float } },
            { "PARUserFactor", new ParameterMetadata { ID = 145, ParameterKey = "PARUserFactor", ParameterType = ParameterType.Float } },
            { "SRUserFactor", new ParameterMetadata { ID = 149, ParameterKey = "SRUserFactor", ParameterType = ParameterType.Float } },
            { "PARCalConstant", new ParameterMetadata { ID = 144, ParameterKey = "PARCalConstant", ParameterType = ParameterType.Float } },
            { "SRCalConstant", new ParameterMetadata { ID = 146, ParameterKey = "SRCalConstant", ParameterType = ParameterType.Float } },
            { "SensorSerialNumber", new ParameterMetadata { ID = 148, ParameterKey = "SensorSerialNumber", ParameterType = ParameterType.UInt32 } },
            { "UWPARCalConstant", new ParameterMetadata { ID = 150, ParameterKey = "UWPARCalConstant", ParameterType = ParameterType.Float } },
            { "UWPARUserFactor", new ParameterMetadata { ID = 151, ParameterKey = "UWPARUserFactor", ParameterType = ParameterType.Float } },
            { "ParkPosition1", new ParameterMetadata { ID = 155, ParameterKey = "ParkPosition1", ParameterType = ParameterType.UInt32 } },
            { "ParkPosition2", new ParameterMetadata { ID = 156, ParameterKey = "ParkPosition2", ParameterType = ParameterType.UInt32 } },
            { "WiperOptions", new ParameterMetadata { ID = 157, ParameterKey = "WiperOptions", ParameterType = ParameterType.UInt32 } },
            { "BatteryType", new ParameterMetadata { ID = 158, ParameterKey = "BatteryType", ParameterType = ParameterType.UInt32 } }
        };

        /// <summary>
        /// A value read from a UInt32 parameter casts straight to this enum. A value outside 0 to 3
        /// still casts, but it matches no member, so switch statements over it need a default
        /// branch.
        /// </summary>
        public enum CalibrationState : uint
        {
            /// <summary>
            /// 0 is also the enum's default value, so an unset field of this type reads as
            /// CAL_STATE_OFF.
            /// </summary>
            CAL_STATE_OFF = 0,
            CAL_STATE_ON = 1,
            CAL_STATE_UPDATE_FAILED = 2,
            CAL_STATE_CAL_TIMEOUT = 3
        };

        /// <summary>
        /// NONE is 0, which is the default value of an uninitialized field of this type, so an
        /// unset value reads as no calibration type.
        /// </summary>
        public enum CalibrationType : uint
        {
            NONE = 0,
            ONE_POINT_DO_CONCENTRATION = 1,
            TWO_POINT_DO_CONCENTRATION = 2,
            ONE_POINT_DO_PCT_SATURATION = 3,
            TWO_POINT_DO_PCT_SATURATION = 4
        };

        /// <summary>
        /// Unlike the other two enums, these members start at 0xE000 rather than 0. The enum's
        /// default value 0 is therefore not one of its members, and casting 0 gives an unnamed
        /// value.
        /// </summary>
        public enum CalibrationMode : uint
        {
            /// <summary>
            /// Members run in sequence: ON is 0xE000 (57344), UPDATE is one more, and OFF is two
            /// more.
            /// </summary>
            ON = 0xE000,
            UPDATE = 0xE001,
            OFF = 0xE002
        };

        /// <summary>
        /// Returns the same dictionary instance the other lookups use, not a copy. Any entry added,
        /// removed or changed through the returned reference is seen by GetParameterID and
        /// GetParameterName for every caller in the process.
        /// </summary>
        public static Dictionary<string, ParameterMetadata> GetParameterMappings()
        {
            return _parameterMapping;
        }

        /// <summary>
        /// Looks the key up in the table and returns its ID, or 0 when the key is absent, so
        /// callers must treat 0 as not found. For example, "WaterDensity" gives 93, while
        /// "waterdensity" gives 0 because matching is case-sensitive. A null key makes
        /// Dictionary.TryGetValue throw ArgumentNullException instead of returning 0.
        /// </summary>
        public static UInt16 GetParameterID(string paramKey)
        {
            // TryGetValue does a single hash lookup and avoids the KeyNotFoundException that the
            // indexer would throw for an unknown key.
            if (_parameterMapping.TryGetValue(paramKey, out var foundParameter))
            {
                return foundParameter.ID;
            }
            return 0;
        }

        /// <summary>
        /// Works as the reverse of GetParameterID. It scans the entries one by one, so its cost
        /// grows with the table, and returns the ParameterKey of the first entry whose ID matches.
        /// For example, 93 gives "WaterDensity", and passing that result to GetParameterID gives 93
        /// back. If a duplicate ID were ever added, the result would depend on the dictionary's
        /// enumeration order, which Dictionary does not guarantee.
        /// </summary>
        public static string GetParameterName(UInt16 paramID)
        {
            // First throws InvalidOperationException when nothing matches. An unknown ID such as
            // 4, or 0, therefore raises an exception here instead of returning a sentinel the way
            // GetParameterID does.
            return (from x in _parameterMapping.Values where x.ID == paramID select x).First().ParameterKey;
        }
    }
}
