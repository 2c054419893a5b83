/*
 * Plain data holder for a two-point DO calibration: slope, offset, a reference DO, measured DO and
 * temperature for each point, and the calibration type.
 */
using LorraVex.Utilities;

namespace LorraVex.Common.Models
{
	public class DOConcentrationCalMeasurements
	{
		public float Slope
		{ get; set; }

		public float Offset
		{ get; set; }

		public float Ref1DO
		{ get; set; }

		public float Measured1DO
		{ get; set; }

		public float Temp1
		{ get; set; }

		public float Ref2DO
		{ get; set; }

		public float Measured2DO
		{ get; set; }

		public float Temp2
		{ get; set; }

		public ParameterInfo.CalibrationType CalType
		{ get; set; }
	}
}
