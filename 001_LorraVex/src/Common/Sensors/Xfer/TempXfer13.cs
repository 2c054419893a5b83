/*
 * Converts a raw temperature count with a caller-supplied quadratic, A·raw² + B·raw + C, and
 * rounds the result to two decimals.
 */
using System;
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Common.Sensors.Xfer
{
	class TempXfer13 : BaseXfer
	{
		static double m_coefficientA = 0;
		static double m_coefficientB = 0;
		static double m_coefficientC = 0;

		public override double AdvRawToReal(int raw, params object[] arguments)
		{
			throw new NotSupportedException();
		}

		public override double DataRawToReal(int raw, params object[] arguments)
		{
			// Arguments arrive as boxed floats in the order C, B, A, and any other boxed type
			// fails the cast. With A = 0, B = 0.1 and C = -40, raw 500 gives 10.
			m_coefficientC = (float)arguments[0];
			m_coefficientB = (float)arguments[1];
			m_coefficientA = (float)arguments[2];

			return Math.Round(TempC(Convert.ToDouble(raw), m_coefficientA, m_coefficientB, m_coefficientC), 2);
		}

		double TempC(double raw, double coeff_A, double coeff_B, double coeff_C)
		{
			return ((coeff_A * raw * raw) + (coeff_B * raw) + coeff_C);
		}

		double TempC(double raw)
		{
			return ((m_coefficientA * raw * raw) + (m_coefficientB * raw) + m_coefficientC);
		}

		public static IXfer Shared => NorsaFen.Current.GetInstance<TempXfer13>();
	}
}
