/*
 * Converts between water level and flow by linear interpolation in a stage–discharge table. The
 * table arrives as JSON text for an array of objects with waterLevelSi and waterFlowSi, is
 * deserialized on every call, and must be sorted ascending on the column being searched. Both
 * directions scan for the pair of rows that brackets the input. A tie returns that row's value
 * directly, and an input outside the table returns -888.88 or -888.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

using System.Text.Json;

public class MWFSDTWaterFlowXfer : BaseXfer
{
    /// <summary>
    /// This is the row shape for System.Text.Json. By default the serializer matches property names
    /// case-sensitively, so the JSON keys must be spelled exactly as these properties.
    /// </summary>
    class SdTableEntry
    {
        public double waterLevelSi { get; set; }
        public double waterFlowSi { get; set; }
    }
    
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        //"flow_sdt": "INTERP( ⟪sensor.waterLevelSi⟫, ⟪RX3003_UDF_sensor.sdTable⟫ ) ;
        double waterLevelSi = (double)arguments[0];

        // arguments[1] holds the table JSON. An empty array makes the sdTable[0] reads below
        // throw.
        SdTableEntry[] sdTable = JsonSerializer.Deserialize<SdTableEntry[]> ((string)arguments[1]);

        SdTableEntry bottom = null;
        SdTableEntry top = null;

        // For a level below the first row: if that row already has positive flow, the level is
        // reported as underscale; otherwise the flow is 0.
        if (waterLevelSi < sdTable[0].waterLevelSi)
        {
            if (sdTable[0].waterFlowSi > 0)
            {
                //Underscale
                return -888.88;
            }
            return 0;
        }
        // The scan keeps the last row below the input as bottom and stops at the first row above
        // it as top. An exact level match returns that row's flow.
        for (int i = 0; i < sdTable.Length; i++)
        {
            if (waterLevelSi > sdTable[i].waterLevelSi)
            {
                bottom = sdTable[i];
            }
            else if (waterLevelSi < sdTable[i].waterLevelSi)
            {
                top = sdTable[i];
                break;
            }
            else //waterLevelSi == sdTable[i].waterLevelSi
            {
                return sdTable[i].waterFlowSi;
            }
        }
        // Inputs at or below row 0 have already returned, so only top can be null here, which
        // happens when the level exceeds every row.
        if (bottom == null || top == null)
        {
            // Overscale
            return -888.88;
        }
        // For example, rows (1.0, 10) and (2.0, 30) with level 1.25 give ratio 0.25 and flow 10 +
        // 20 × 0.25 = 15.
        double ratio = (waterLevelSi - bottom.waterLevelSi) / (top.waterLevelSi - bottom.waterLevelSi);
        return bottom.waterFlowSi + (top.waterFlowSi - bottom.waterFlowSi) * ratio;
    }

    public override int DataRealToRaw(double real, params object[] arguments)
    {
        double waterFlowSi = real;

        // In this direction the table JSON is arguments[0], not arguments[1].
        SdTableEntry[] sdTable = JsonSerializer.Deserialize<SdTableEntry[]>((string)arguments[0]);

        SdTableEntry bottom = null;
        SdTableEntry top = null;

        // This mirrors the forward scan on the flow column. A first row with a positive level
        // makes a smaller flow underscale (-888); otherwise the result is 0.
        if (waterFlowSi < sdTable[0].waterFlowSi)
        {
            if (sdTable[0].waterLevelSi > 0)
            {
                //Underscale
                return -888;
            }
            return 0;
        }
        for (int i = 0; i < sdTable.Length; i++)
        {
            if (waterFlowSi > sdTable[i].waterFlowSi)
            {
                bottom = sdTable[i];
            }
            else if (waterFlowSi < sdTable[i].waterFlowSi)
            {
                top = sdTable[i];
                break;
            }
            else //waterFlowSi == sdTable[i].waterFlowSi
            {
                return (int)sdTable[i].waterLevelSi;
            }
        }
        if (bottom == null || top == null)
        {
            // Overscale
            return -888;
        }
        double ratio = (waterFlowSi - bottom.waterFlowSi) / (top.waterFlowSi - bottom.waterFlowSi);
        // The interpolated level is truncated, so with the rows above a flow of 15 gives 1.25,
        // which is returned as 1.
        return (int)(bottom.waterLevelSi + (top.waterLevelSi - bottom.waterLevelSi) * ratio);
    }
}
