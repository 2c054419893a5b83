/*
 * Maps a raw reading to a soil-moisture value with one eighth-degree polynomial in raw.
 */
using LorraVex.Sensors.Xfer;

namespace LorraVex.Common.Sensors.Xfer.USBXfer;

public class SoilMoistureXfer2 : BaseXfer
{
	public override double DataRawToReal(int raw, params object[] arguments)
	{
		// Each power is computed separately with Math.Pow; raw 0 leaves only the constant term,
		// -0.4737.
		return Math.Round((-3.040672325e-27 * Math.Pow(raw, 8))
		                  + (5.35006843E-23 * Math.Pow(raw, 7))
		                  - (3.919753656E-19 * Math.Pow(raw, 6))
		                  + (1.552292472E-15 * Math.Pow(raw, 5))
		                  - (3.618073281E-12 * Math.Pow(raw, 4))
		                  + (5.102514553E-09 * Math.Pow(raw, 3))
		                  - (4.35720783E-06 * Math.Pow(raw, 2))
		                  + 0.002315001501 * raw
		                  - 0.4737095406, 4);
	}
}
