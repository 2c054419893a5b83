/*
 * Holds a pair of number-pattern strings and matching rounding steps, such as those built by
 * PrecisionUtilities.createValuePattAndRoundingVal with the SI entry first and the US entry
 * second, plus a flag that selects the unit system.
 */
namespace LorraVex.Sensors.Xfer.RXXfer.Data;

public class DataFormatter
{
    private string[] valuePatterns;
    /// <summary>
    /// True selects SI units, and it starts as SI until setMode changes it.
    /// </summary>
    private bool siMode = true;
    private double[] roundingValues;

    public DataFormatter(string[] valuePatterns, double[] roundingValues)
    {
        this.valuePatterns = valuePatterns;
        this.roundingValues = roundingValues;
    }

    public void setMode(bool si)
    {
        siMode = si;
    }
        
    public void setMode(string unitSystem) {
        // Only "US", after trimming and in any letter case, selects US units; null, empty or any
        // other text selects SI.
        bool siMode = !string.Equals(unitSystem?.Trim(), "US", System.StringComparison.OrdinalIgnoreCase);
        setMode(siMode);
    }
        
    public string format(double value) 
    {
        return null;
    }

    public string[] getValuePatterns() 
    {
        return valuePatterns;
    }

    public void setValuePatterns(string[] valuePatterns) 
    {
        this.valuePatterns = valuePatterns;
    }

    public double[] getRoundingValues() 
    {
        return roundingValues;
    }

    public void setRoundingValues(double[] roundingValues) 
    {
        this.roundingValues = roundingValues;
    }
}
