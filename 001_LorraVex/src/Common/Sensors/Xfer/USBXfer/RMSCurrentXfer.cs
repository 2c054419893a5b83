using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace LorraVex.Common.Sensors.Xfer.USBXfer
{
	public class RMSCurrentXfer : BaseXfer
	{
		private IUnit _unit;
		private float m_fCalibrationMultiplier = 0.0000030759052f;

		private double FullRaw = Math.Pow(2, 24);
        
		public float CalibrationMultiplier
		{
			get => m_fCalibrationMultiplier;
			set => m_fCalibrationMultiplier = value;
		}

		public RMSCurrentXfer()
			: base()
		{
			AssociateUnit();
		}

		/// <summary>
		/// Raw is unsigned here, and the result is rounded to four places. For example, 1000000 raw
		/// gives about 3.0759 A.
		/// </summary>
		private double PlugLoadAmpsXfer(double raw)
		{
			return Math.Round(m_fCalibrationMultiplier * raw, 4);
		}

		private void AssociateUnit()
		{
			_unit = Units.RMSCurrent;
		}

		/// <summary>
		/// Raw to Real conversion method
		/// </summary>
		/// <param name="raw">Raw instrument value</param>
		/// <returns>Converted string value</returns>
		public override double DataRawToReal(int raw, params object[] arguments)
		{
			return PlugLoadAmpsXfer(raw);
		}

		/// <summary>
		/// Searches raw 0 to 2^24-1. Matches are compared at three decimals, so nearby raw values
		/// can all count as a hit.
		/// </summary>
		public override int DataRealToRaw(double real, params object[] arguments)
		{
			// Binary search
			int lowerBound = 0;
			int upperBound = (int)(FullRaw - 1);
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
				if (dataValue.Equals(possible_real))
				{
					return value;
				}

				// The branch direction is the same as in the other transfer classes, with the
				// lower bound moving up when the real value is lower.
				if (realValue < real)
				{
					lowerBound = value;
					value = ((upperBound - lowerBound) / 2) + lowerBound;
				}
				else
				{
					upperBound = value;
					value = ((upperBound - lowerBound) / 2) + lowerBound;
				}

				count++;

				// A repeated midpoint ends the search and returns the current raw value.
				if (value == prev)
				{
					return value;
				}
			}

			return -1;
		}

		public static IXfer Shared => NorsaFen.Current.GetInstance<RMSCurrentXfer>();
	}
}
