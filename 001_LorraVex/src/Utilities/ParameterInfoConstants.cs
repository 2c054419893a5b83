/*
 * Holds the parameter names as compile-time string constants, so callers refer to a checked
 * identifier instead of retyping a string literal.
 */
namespace LorraVex.Utilities
{
    /// <summary>
    /// Names of the sensor parameters read with GETPARAMS; each value is the key of the parameter
    /// in ParameterInfo, which gives its ID and type.
    /// </summary>
    public static class ParameterInfoConstants
    {
        /// <summary>
        /// Fields ending in ParamKey or Paramkey drop that suffix from their value; this one holds
        /// CalibrationEpochTime. The suffix's casing differs between fields but never reaches the
        /// strings.
        /// </summary>
        public const string CalibrationEpochTimeParamKey = "CalibrationEpochTime";
        public const string CapExpirationEpochDateTimeParamKey = "CapExpirationEpochDateTime";
        /// <summary>
        /// The EC expected and measured names each cover indexes 0 to 7, eight per set. Each
        /// field's value is identical to its field name.
        /// </summary>
        public const string ECExpectedPoint0 = "ECExpectedPoint0";
        public const string ECExpectedPoint1 = "ECExpectedPoint1";
        public const string ECExpectedPoint2 = "ECExpectedPoint2";
        public const string ECExpectedPoint3 = "ECExpectedPoint3";
        public const string ECExpectedPoint4 = "ECExpectedPoint4";
        public const string ECExpectedPoint5 = "ECExpectedPoint5";
        public const string ECExpectedPoint6 = "ECExpectedPoint6";
        public const string ECExpectedPoint7 = "ECExpectedPoint7";
        public const string ECMeasuredPoint0 = "ECMeasuredPoint0";
        public const string ECMeasuredPoint1 = "ECMeasuredPoint1";
        public const string ECMeasuredPoint2 = "ECMeasuredPoint2";
        public const string ECMeasuredPoint3 = "ECMeasuredPoint3";
        public const string ECMeasuredPoint4 = "ECMeasuredPoint4";
        public const string ECMeasuredPoint5 = "ECMeasuredPoint5";
        public const string ECMeasuredPoint6 = "ECMeasuredPoint6";
        public const string ECMeasuredPoint7 = "ECMeasuredPoint7";
        /// <summary>
        /// Being const, each value is copied into calling code at compile time, so changing a
        /// string requires rebuilding every assembly that uses it.
        /// </summary>
        public const string PARCalConstantParamkey = "PARCalConstant";
        public const string RDOCalDateParamkey = "RDOCalDate";
        /// <summary>
        /// The RDO names come as numbered pairs 1 and 2 for measured, reference and temperature,
        /// plus single date and type names.
        /// </summary>
        public const string RDOCalMeasured1Paramkey = "RDOCalMeasured1";
        public const string RDOCalMeasured2Paramkey = "RDOCalMeasured2";
        public const string RDOCalRef1Paramkey = "RDOCalRef1";
        public const string RDOCalRef2Paramkey = "RDOCalRef2";
        public const string RDOCalTemp1Paramkey = "RDOCalTemp1";
        public const string RDOCalTemp2Paramkey = "RDOCalTemp2";
        public const string RDOCalTypeParamkey = "RDOCalType";
        /// <summary>
        /// The SC sets add a third name per index, SCTemperaturePointN. Each index from 0 to 7
        /// therefore has expected, measured and temperature names, 24 in all.
        /// </summary>
        public const string SCExpectedPoint0 = "SCExpectedPoint0";
        public const string SCExpectedPoint1 = "SCExpectedPoint1";
        public const string SCExpectedPoint2 = "SCExpectedPoint2";
        public const string SCExpectedPoint3 = "SCExpectedPoint3";
        public const string SCExpectedPoint4 = "SCExpectedPoint4";
        public const string SCExpectedPoint5 = "SCExpectedPoint5";
        public const string SCExpectedPoint6 = "SCExpectedPoint6";
        public const string SCExpectedPoint7 = "SCExpectedPoint7";
        public const string SCMeasuredPoint0 = "SCMeasuredPoint0";
        public const string SCMeasuredPoint1 = "SCMeasuredPoint1";
        public const string SCMeasuredPoint2 = "SCMeasuredPoint2";
        public const string SCMeasuredPoint3 = "SCMeasuredPoint3";
        public const string SCMeasuredPoint4 = "SCMeasuredPoint4";
        public const string SCMeasuredPoint5 = "SCMeasuredPoint5";
        public const string SCMeasuredPoint6 = "SCMeasuredPoint6";
        public const string SCMeasuredPoint7 = "SCMeasuredPoint7";
        public const string SCTemperaturePoint0 = "SCTemperaturePoint0";
        public const string SCTemperaturePoint1 = "SCTemperaturePoint1";
        public const string SCTemperaturePoint2 = "SCTemperaturePoint2";
        public const string SCTemperaturePoint3 = "SCTemperaturePoint3";
        public const string SCTemperaturePoint4 = "SCTemperaturePoint4";
        public const string SCTemperaturePoint5 = "SCTemperaturePoint5";
        public const string SCTemperaturePoint6 = "SCTemperaturePoint6";
        public const string SCTemperaturePoint7 = "SCTemperaturePoint7";
        public const string SRCalConstantParamkey = "SRCalConstant";
        public const string SalinityParamKey = "Salinity";
        public const string SensorSerialNumberParamKey = "SensorSerialNumber";
        public const string TDSConstantParamkey = "TDSConstant";
        public const string TempCompensationLinearParamkey = "TempCompensationLinear";
        public const string TempCompensationModeParamkey = "TempCompensationMode";
        public const string UWPARCalConstantParamkey = "UWPARCalConstant";
        public const string WaterDensityParamKey = "WaterDensity";
    }
}
