/*
 * Converts raw readings to a power factor and back. The raw value is read as signed 16-bit and
 * divided by 32767, and DataRealToRaw finds a raw value for a target by a binary search that calls
 * DataRawToReal.
 */
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace LorraVex.Common.Sensors.Xfer.USBXfer
{
	public class PowerFactorXfer : BaseXfer
	{
		private IUnit _unit;

		private double FullRaw = Math.Pow(2, 16);

		public PowerFactorXfer()
			: base()
		{
			AssociateUnit();
		}

		private double PlugLoadPowerFactor(double raw)
		{
			// 16-bit two's complement: 49152 becomes -16384, which divides to -0.50002 and rounds
			// to -0.5.
			if (raw > 32767)
			{
				raw -= 65536;
			}

			// Raw 32767 maps to 1.0, the largest value the conversion gives.
			return Math.Round(raw / 32767, 2);
		}

		/// <summary>
		/// Raw to Real conversion method
		/// </summary>
		/// <param name="raw">Raw instrument value</param>
		/// <returns>Converted string value</returns>
		public override double DataRawToReal(int raw, params object[] arguments)
		{
			return PlugLoadPowerFactor(raw);
		}

		private void AssociateUnit()
		{
			_unit = Units.PowerFactor;
		}

		public override int DataRealToRaw(double real, params object[] arguments)
		{
			// Binary search
			int lowerBound = 0;
			int upperBound = (int)(FullRaw - 1);
			// The search starts at 32767; the out-of-range sentinel 2000000 cannot equal any
			// midpoint, so the loop runs at least once.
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

				// A real value below the target raises the lower bound, the same as the other
				// search methods here.
				if (realValue < real)
				{
					// For a target below 1, the first step takes the else branch, giving
					// upperBound 32767 and a new midpoint of 16383.
					lowerBound = value;
					value = ((upperBound - lowerBound) / 2) + lowerBound;
				}
				else
				{
					upperBound = value;
					value = ((upperBound - lowerBound) / 2) + lowerBound;
				}

				count++;

				if (value == prev)
				{
					return value;
				}
			}

			return -1;
		}

		
		public static IXfer Shared => NorsaFen.Current.GetInstance<PowerFactorXfer>();
	}
}
