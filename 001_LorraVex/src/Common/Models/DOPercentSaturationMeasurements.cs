/*
 * Plain data holder of float calibration values: the Baro and Salinity inputs, readings registered
 * at a 100% point (Baro, Salinity, DO2, Temp) and at a 0% point (DO2, Temp), and the calibration
 * type.
 */
using LorraVex.Utilities;

namespace LorraVex.Common.Models
{
	public class DOPercentSaturationMeasurements
	{
		public float RDOCalBaro
		{ get; set; }

		public float RDOCalSalinity
		{ get; set; }

		public float RDOCalPct100BaroReg
		{ get; set; }

		public float RDOCalPct100SalinityReg
		{ get; set; }

		public float RDOCalPct100DO2Reg
		{ get; set; }

		public float RDOCalPct100TempReg
		{ get; set; }

		public float RDOCalPct0DO2Reg
		{ get; set; }

		public float RDOCalPct0TempReg
		{ get; set; }

		public ParameterInfo.CalibrationType CalType
		{ get; set; }
	}
}
