/*
 * Converts between water level and water flow with a power law, flow = coefficient × (level −
 * offset)^exponent, and inverts it by taking the exponent's root and adding the offset back.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class MWFGFWaterFlowXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        //"flow_gf": "⟪hobo.waterLevelSi⟫ - ⟪sensor.waterLevelOffset⟫ > 0 ? ⟪sensor.flowCoefficient⟫ * ( ⟪hobo.waterLevelSi⟫ - ⟪sensor.waterLevelOffset⟫ )^⟪sensor.flowExponent⟫ : 0"
        double waterLevelSi = (double)arguments[0];
        double waterLevelOffset = (double)arguments[1];
        double flowCoefficient = (double)arguments[2];
        double flowExponent = (double)arguments[3];

        // A level at or below the offset clamps the head to zero, so for any positive exponent the
        // flow is 0.
        return flowCoefficient * Math.Pow(Math.Max(waterLevelSi - waterLevelOffset, 0), flowExponent);
    }

    public override int DataRealToRaw(double real, params object[] arguments)
    {
        double waterFlowSi = real;
        double waterLevelOffset = (double)arguments[0];
        double flowCoefficient = (double)arguments[1];
        double flowExponent = (double)arguments[2];

        // A flow of zero or less maps straight to the offset, because that is the level where the
        // head becomes zero, and the root is never taken.
        if (waterFlowSi <= 0)
        {
            return (int)waterLevelOffset;
        }

        // For example, flow 8 with coefficient 2 and exponent 2 gives sqrt(4) = 2, plus an offset
        // of 0.5 is 2.5, which is truncated to 2.
        return (int)(Math.Pow(waterFlowSi / flowCoefficient, 1.0 / flowExponent) + waterLevelOffset);
    }
}
