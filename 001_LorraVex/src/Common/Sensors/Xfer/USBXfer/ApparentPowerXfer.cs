/*
 * Converts raw readings to apparent power and back. DataRawToReal reads the raw value as a signed
 * 24-bit number, scales it by a settable multiplier and rounds to two places. DataRealToRaw
 * inverts this by binary search over 0 to 2^24-1 and calls DataRawToReal at each step, so changing
 * the multiplier affects both directions.
 */
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace LorraVex.Common.Sensors.Xfer.USBXfer
{
	public class ApparentPowerXfer : BaseXfer
	{
		private IUnit _unit;
		private float m_fCalibrationMultiplier = 0.0009920317f;

		private double FullRaw = Math.Pow(2, 24);

		public float CalibrationMultiplier
		{
			get => m_fCalibrationMultiplier;
			set => m_fCalibrationMultiplier = value;
		}

		public ApparentPowerXfer()
			: base()
		{
			AssociateUnit();
		}

		private double PlugLoadVAXfer(double raw)
		{
			// Reads the value as 24-bit two's complement, so 16776216 becomes -1000.
			if (raw > 8388607)
			{
				raw -= 16777216;
			}

			double value = m_fCalibrationMultiplier * raw;
			// Because -0 equals 0, this branch runs for a zero of either sign and stores positive
			// zero.
			if (value == -0)
			{
				value = 0;
			}

			return Math.Round(value, 2);
		}

		private void AssociateUnit()
		{
			_unit = Units.ApparentPower;
		}

		/// <summary>
		/// Raw to Real conversion method
		/// </summary>
		/// <param name="raw">Raw instrument value</param>
		/// <returns>Converted string value</returns>
		public override double DataRawToReal(int raw, params object[] arguments)
		{
			return PlugLoadVAXfer(raw);
		}

		public override int DataRealToRaw(double real, params object[] arguments)
		{
			// Binary search
			int lowerBound = 0;
			int upperBound = (int)(FullRaw - 1);
			int value = upperBound / 2;
			// The sentinel differs from the first midpoint, 8388607, so the loop body runs at
			// least once.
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

				// A real value below the target moves the lower bound up, so the search takes real
				// values as rising with raw.
				if(realValue < real)
				{
					// From the starting range 0..16777215 this moves the midpoint to 12582911,
					// while the else branch moves it to 4194303.
					lowerBound = value;
					value = ((upperBound - lowerBound) / 2) + lowerBound;
				}
				else
				{
					upperBound = value;
					value = ((upperBound - lowerBound) / 2) + lowerBound;
				}

				count++;

				// A repeated midpoint means the range cannot shrink further, so the last raw tried
				// is returned even without an exact match.
				if(value == prev)
				{
					return value;
				}
			}

			return -1;
		}

		public static IXfer Shared => NorsaFen.Current.GetInstance<ApparentPowerXfer>();
	}
}
