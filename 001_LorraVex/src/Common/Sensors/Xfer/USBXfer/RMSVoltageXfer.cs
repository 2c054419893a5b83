/*
 * Converts raw readings to RMS voltage and back. DataRawToReal multiplies the unsigned raw value
 * by a settable multiplier and rounds to two places. DataRealToRaw binary-searches 0 to 2^24-1
 * through DataRawToReal, so with a positive multiplier the real value rises with raw over the
 * whole range.
 */
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace LorraVex.Common.Sensors.Xfer.USBXfer
{
	public class RMSVoltageXfer : BaseXfer
	{
		private IUnit _unit;
		private float m_fCalibrationMultiplier = 0.000019235826f;

		private double FullRaw = Math.Pow(2, 24);

		/// <summary>
		/// Setting this changes both directions of conversion, because the search evaluates
		/// DataRawToReal.
		/// </summary>
		public float CalibrationMultiplier
		{
			get => m_fCalibrationMultiplier;
			set => m_fCalibrationMultiplier = value;
		}

		public RMSVoltageXfer()
			: base()
		{
			AssociateUnit();
		}

		private void AssociateUnit()
		{
			_unit = Units.RMSVoltage;
		}

		private double PlugLoadVoltsXfer(double raw)
		{
			// No sign conversion is applied here, so raw values above 8388607 stay positive and
			// give the highest voltages.
			return Math.Round((m_fCalibrationMultiplier * raw), 2);
		}

		/// <summary>
		/// Raw to Real conversion method
		/// </summary>
		/// <param name="raw">Raw instrument value</param>
		/// <returns>Converted string value</returns>
		public override double DataRawToReal(int raw, params object[] arguments)
		{
			return PlugLoadVoltsXfer(raw);
		}

		public override int DataRealToRaw(double real, params object[] arguments)
		{
			// Binary search
			int lowerBound = 0;
			int upperBound = (int)(FullRaw - 1);
			// The starting midpoint is 8388607; the sentinel 2000000 differs from it, so the first
			// iteration always runs.
			int value = upperBound / 2;
			int prev = 2000000;
			int iterations = (int)(FullRaw - 1);
			int count = 0;

			double realValue;
			double dataValue;
			double possible_real = Math.Round(real * 1000) / 1000;
			while (value != prev && count < iterations)
			{
				prev = value;
				realValue = DataRawToReal(value);
				dataValue = Math.Round(realValue * 1000) / 1000;
				if(dataValue.Equals(possible_real))
				{
					return value;
				}

				// The lower bound moves up when the real value is lower, as in the other search
				// methods.
				if(realValue < real)
				{
					// From the full range this raises the midpoint to 12582911, and the else
					// branch lowers it to 4194303.
					lowerBound = value;
					value = ((upperBound - lowerBound) / 2) + lowerBound;
				}
				else
				{
					upperBound = value;
					value = ((upperBound - lowerBound) / 2) + lowerBound;
				}

				count++;

				// A repeated midpoint means the range has narrowed to adjacent values, so the
				// nearest raw found is returned without an exact match.
				if(value == prev)
				{
					return value;
				}
			}

			return -1;
		}
		
		public static IXfer Shared => NorsaFen.Current.GetInstance<RMSVoltageXfer>();
	}
}
