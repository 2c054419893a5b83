/*
 * Converts water level to flow for a channel whose top width grows linearly with the head, and
 * inverts that relation numerically. The forward formula is flow = discharge coefficient × (throat
 * width + width coefficient × head) × (head + 0.001)^1.5. The inverse runs the same formula on
 * candidate heads between 0 and 4, halving the bracket on each step until the computed flow is
 * within tolerance of the target.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class MWFRWWaterFlowXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        double waterLevelSi = (double)arguments[0];
        double waterLevelOffset = (double)arguments[1];
        double waterTopWidthCoefficient = (double)arguments[2];
        double waterThroatWidth = (double)arguments[3];
        double waterDischargeCoefficient = (double)arguments[4];

        double waterLevelDiff = Math.Max(waterLevelSi - waterLevelOffset, 0);
        double waterTopWidth = waterThroatWidth + waterTopWidthCoefficient * waterLevelDiff;
        // The width uses the clamped head, but the power term adds 0.001 before clamping, so a
        // level exactly at the offset still yields a small positive flow (0.001^1.5 ≈ 3.16e-5
        // times the other factors).
        return waterDischargeCoefficient * waterTopWidth * Math.Pow(Math.Max(waterLevelSi - waterLevelOffset + 0.001, 0), 1.5);
    }

    public override int DataRealToRaw(double real, params object[] arguments)
    {
        double x = real;
        double waterLevelOffset = (double)arguments[0];
        double waterTopWidthCoefficient = (double)arguments[1];
        double waterThroatWidth = (double)arguments[2];
        double waterDischargeCoefficient = (double)arguments[3];

        // Define the range in which to search for a solution
        var low = 0.0;
        // The search covers heads from 0 to 4 above the offset only, and the first candidate is
        // the upper bound.
        var high = 4.0;

        double tolerance = 1e-7;
        int maxIterations = 100;

        // Initialize variables for root finding
        double root = high;

        // Use bisection method to find the root of the equation
        for (int i = 0; i < maxIterations; i++)
        {

            double waterTopWidth = waterThroatWidth + waterTopWidthCoefficient * root;
            double f = waterDischargeCoefficient * waterTopWidth * Math.Pow(Math.Max(root + 0.001, 0), 1.5);
            // A computed flow within 1e-7 of the target ends the search, and the offset plus the
            // head is returned truncated to int.
            if (Math.Abs(x - f) <= tolerance)
            {
                return (int)(waterLevelOffset + root);
            }
            else if (f - x > 0)
            {
                // When the flow is too high, the current head becomes the upper bound and the next
                // candidate is halfway down toward low. Otherwise it becomes the lower bound and
                // the next candidate is halfway up toward high.
                high = root;
                root = low + (root - low) / 2;
            }
            else
            {
                low = root;
                root = root + (high - root) / 2;
            }
        }
        // If there is no match after 100 halvings, the sentinel -888 is returned, the same value
        // the table converter returns when a flow is out of range.
        return -888;
    }
}
