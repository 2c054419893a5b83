/*
 * Converts a raw serial-sensor sample to a reading in two stages chosen by the channel. First a
 * pre-converter scales the raw count to a fraction of its bit range, then a linearizer maps that
 * fraction to the final value. DataRawToReal copies the channel's param maps into instance fields,
 * the linearizer writes its result into realValue, and a nonzero status turns the result into 0.
 */
using System;
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Common.Sensors.Xfer
{
	public class SerialXfer : BaseXfer
	{
		protected const int LX01_LINEAR		                    = 1;
		protected const int LX02_TEMPC		                    = 2;

		// Physial Quantity Bit Size Constants
		protected const int PC01_CENTER_POINT                     = 1;
		protected const int PC02_DIRECT_MAP	                    = 2;
		protected const int PC03_STARTING_EDGE                    = 3;

		/// <summary>
		/// These fields carry values between DataRawToReal and the LX methods within one
		/// conversion, and each call overwrites them.
		/// </summary>
		double realValue;
		float param0Map;
		float param1Map;

		//Utils for Converters
		public SerialXfer()
		{
		}

		/// <summary>
		/// Equals (raw + 0.5) / 2^bits for a raw masked to 16 bits: with 16 bits, raw 32768 gives
		/// 32768.5 / 65536, about 0.50001.
		/// </summary>
		public double PC01_CenterPoint(int iInRaw, byte byInBits)
		{
			Int64 lRaw = iInRaw & 0xFFFF;
			double dNewRaw;

			Int64 lBase = 1L << (32 - byInBits);
			double dHalfBase = ((double)lBase) / 2.0;

			dNewRaw = ((double)(lRaw * lBase)) / 4294967296.0;
			double dBaseDiv = dHalfBase / 4294967296.0;
			dNewRaw += dBaseDiv;

			return dNewRaw;
		}

		/// <summary>
		/// Divides by the largest value that fits in the given bits, so with 8 bits raw 255 maps to
		/// exactly 1.0.
		/// </summary>
		public double PC02_DirectMap(int iInRaw, int iInBits)
		{
			Int64 lMax = (iInBits == 32) ? 0xFFFFFFFF : (1L << iInBits) - 1;
			double dNewRaw = ((double)iInRaw) / ((double)lMax);

			return dNewRaw;
		}


		/// <summary>
		/// Input 0 gives Param0Map and input 1 gives Param1Map: with maps of -40 and 125, an input
		/// of 0.5 gives 42.5.
		/// </summary>
		public int LX01_Linear(double inValue)
		{
		realValue = inValue * (param1Map - param0Map) + param0Map;

		return 0;
	}

	public int LX02_TempC(double inValue)
	{
		double fPhysicalAllAddPar1TempC = param0Map;
		double fPhysicalAllAddPar2TempC = param1Map;
		double fTempS;
		double fNominalVal;

		// A zero fraction returns a failure status, which makes DataRawToReal return 0.
		if (inValue == 0)
		{
			return -1;
		}

		if (Double.IsPositiveInfinity(fPhysicalAllAddPar2TempC))
		{
			// Special oversample case
			fTempS = (fPhysicalAllAddPar1TempC*inValue) / (1 - inValue);
		}
		else
		{
			double THERMISTOR_RESISTANCE = 10000; //in ohms
			// Normal case
			double tempa1 = (THERMISTOR_RESISTANCE + fPhysicalAllAddPar2TempC) / (2 * THERMISTOR_RESISTANCE + fPhysicalAllAddPar2TempC);

			double tempa2 = THERMISTOR_RESISTANCE / (2 * THERMISTOR_RESISTANCE + fPhysicalAllAddPar2TempC);

			double tempa3 = tempa2 + (tempa1 - tempa2) * inValue;

			fTempS = (fPhysicalAllAddPar1TempC * tempa3) / (1.0 - tempa3);
		}

		fNominalVal = Math.Log10(fTempS);
		fNominalVal = 560.112 - 267.344 * fNominalVal + 51.576*fNominalVal*fNominalVal - 5.539*fNominalVal*fNominalVal*fNominalVal + 0.24814*fNominalVal*fNominalVal*fNominalVal*fNominalVal;

		realValue = fNominalVal;

		return 0;
	}

	/// <summary>
	/// Shifts the raw bits to the top of a 32-bit word, which gives raw / 2^bits: with 8 bits, raw
	/// 128 gives 0.5.
	/// </summary>
	public double PC03_StartingEdge(int iInRaw, int iInBits)
	{
		double dNewRaw =  ((uint)iInRaw << (32 - iInBits)) / 4294967296.0;
		return dNewRaw;
	}

	public override double DataRawToReal(int raw, params object[] arguments)
	{
		double dRaw = 0;
		
		var c = (SerialChannel)arguments[0];

		param0Map = c.Param0Map;
		param1Map = c.Param1Map;
		
		switch (c.PreConverter)
		{
			case PC01_CENTER_POINT:
				dRaw = PC01_CenterPoint(raw, c.SampleBits);
				break;
			case PC02_DIRECT_MAP:
				dRaw = PC02_DirectMap(raw, c.SampleBits);
				break;
			case PC03_STARTING_EDGE:
				dRaw = PC03_StartingEdge(raw, c.SampleBits);
				break;
			default:
				dRaw = -1;
				break;
		}

		int iStatus = -1;

		switch (c.LxLinear)
		{
			case LX01_LINEAR:
				iStatus = LX01_Linear(dRaw);
				break;
			case LX02_TEMPC:
				iStatus = LX02_TempC(dRaw);
				break;
			default:
				iStatus = -1;
				break;
		}

		if (iStatus == 0)
		{
			return realValue;
		}
		else
		{
			return 0;
		}
	}

		public static IXfer Shared => NorsaFen.Current.GetInstance<SerialXfer>();

	}
}
