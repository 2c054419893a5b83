/*
 * Converts between water level and flow for a weir: flow = weir coefficient × (level − offset +
 * crest correction)^2.5, with a negative head clamped to zero. The inverse takes the 0.4 power,
 * which is the reciprocal of 2.5, and then undoes the offset and the correction.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class MWFVNWWaterFlowXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        //Water flow = Cw × (H + V)^2.5
        //where :
        //Cw = Weir Coefficient
        //H = Head above crest of weir(m)
        //V = Approach velocity(m/s)
        //"flow_vnw": "⟪sensor.weirCoefficient⟫ * ( MAX(⟪hobo.waterLevelSi⟫-⟪sensor.waterLevelOffset⟫ + ⟪sensor.crestCorrection⟫ ,0) )^2.5"
        double waterLevelSi = (double)arguments[0];
        double waterLevelOffset = (double)arguments[1];
        double weirCoefficient = (double)arguments[2];
        double crestCorrection = (double)arguments[3];

        // For example, coefficient 1.4, level 1.2, offset 1.0 and correction 0.05 give a head of
        // 0.25 and a flow of 1.4 × 0.03125 = 0.04375.
        return weirCoefficient * Math.Pow(Math.Max(waterLevelSi - waterLevelOffset + crestCorrection, 0), 2.5);
    }

    public override int DataRealToRaw(double real, params object[] arguments)
    {
        double waterFlowSi = real;
        double waterLevelOffset = (double)arguments[0];
        double weirCoefficient = (double)arguments[1];
        double crestCorrection = (double)arguments[2];
        if (waterFlowSi <= 0)
        {
            // A flow of zero or less returns the level where the head is zero, which is the offset
            // minus the correction, truncated to int.
            return (int)(waterLevelOffset - crestCorrection);
        }
        // With the example above, (0.04375 / 1.4)^0.4 = 0.25, plus 1.0 minus 0.05 gives 1.2, which
        // truncates to 1.
        return (int)(Math.Pow(waterFlowSi / weirCoefficient, 0.4) + waterLevelOffset - crestCorrection);
    }
}
