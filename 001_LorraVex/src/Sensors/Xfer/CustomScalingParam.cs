/*
 * Carries a unit name together with user real low/high bounds and scaled low/high bounds for
 * custom scaling, and holds data only.
 */
namespace LorraVex.Sensors.Xfer
{
    public class CustomScalingParam
    {
        public string Unit { get; set; }
        public double UserCustomRealLow { get; set; }
        public double UserCustomRealHigh { get; set; }
        public double UserScaledRealLow { get; set; }
        public double UserScaledRealHigh { get; set; }
    }
}
