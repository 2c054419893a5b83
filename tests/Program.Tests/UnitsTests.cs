using LorraVex.Common.Sensors.Xfer.USBXfer;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// US/SI units: readings shown, exported and configured in US units convert and round to the
    /// unit's display pattern; the missing-value marker is never converted.
    /// </summary>
    public class UnitsTests
    {
        [Fact]
        public void ReadingsConvertBothWaysRoundedAndTheMissingMarkerPassesThrough()
        {
            Assert.Equal(70.22, Units.Temperature.ToUS(21.234));
            Assert.Equal(21.23, Units.Temperature.ToSI(70.22));
            Assert.Equal(14.6959, Units.Pressure.ToUS(101.325));
            Assert.Equal(3.048, Units.WaterDepth.ToSI(10));
            Assert.Equal(21.234 * 1.8 + 32, Units.Temperature.ToUS(21.234, false), 9);
            Assert.Equal(-888.888, Units.Temperature.ToUS(-888.888));
            Assert.Equal(-888.888, Units.WaterDepth.ToSI(-888.888));
        }

        [Fact]
        public void PlugLoadAlarmLimitsConvertToTheRawThatReadsThem()
        {
            // Configure sends an alarm limit as the raw value that its channel's transfer finds.
            foreach (var (xfer, real) in new (IXfer, double)[] { (new RMSVoltageXfer(), 120), (new RMSCurrentXfer(), 10), (new ActivePowerXfer(), 1500),
                (new ApparentPowerXfer(), 1500), (new PowerFactorXfer(), 0.5), (new ActiveEnergyXfer(), 12.5) })
                Assert.Equal(real, xfer.DataRawToReal(xfer.DataRealToRaw(real)), 3);
        }

        [Fact]
        public void ARealValueConvertsBackToTheRawCountThatGivesIt()
        {
            // 2048 / 4096 × 175.72 − 46.85 = 41.01 °C
            Assert.Equal(2048, new TempSensor35(NullLogger.Create<ILogger>(), 2).ReverseXferFunction(41.01));
        }
    }
}
