/*
 * Converts between water level and flow with a 1.5-power law and a fixed coefficient: flow =
 * 1858.876786335 × throat width × head^1.5, where head is the level minus the offset, clamped at
 * zero. The inverse takes the 1/1.5 power.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

using System;

public class M_WF_TW_Water_Flow_Xfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        double waterLevelSi = (double)arguments[0];
        double waterLevelOffset = (double)arguments[1];
        double waterThroatWidth = (double)arguments[2];

        // For example, width 0.1 and head 0.04 give 185.8876786335 × 0.008 ≈ 1.487.
        return 1858.876786335 * waterThroatWidth * Math.Pow(Math.Max(waterLevelSi - waterLevelOffset, 0), 1.5);
    }

    public override int DataRealToRaw(double real, params object[] arguments)
    {
        double waterFlowSi = real;
        double waterLevelOffset = (double)arguments[0];
        double waterThroatWidth = (double)arguments[1];

        // A flow of zero or less returns the offset, the level at which the head is zero.
        if (waterFlowSi <= 0)
        {
            return (int)waterLevelOffset;
        }
        return (int)(Math.Pow(waterFlowSi / (1858.876786335 * waterThroatWidth), 1.0 / 1.5) + waterLevelOffset);
    }
}
