using LorraVex.Utilities;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The data assistants (salinity, dissolved oxygen, specific conductance) compute derived
    /// series from a file's channels; checked against published reference values.
    /// </summary>
    public class DataAssistantTests
    {
        private readonly DataAssistantCalculations _calc = new DataAssistantCalculations();

        [Fact]
        public void StandardSeawaterHasSalinity35()
        {
            // PSS-78: standard seawater is 42.914 mS/cm at 15 °C and about 53.087 mS/cm at 25 °C.
            Assert.Equal(35.0, _calc.CalculateSalinity(42914, 15), 2);
            Assert.Equal(35.0, _calc.CalculateSalinity(53087, 25), 1);
        }

        [Fact]
        public void FreshWaterAt25CAnd1AtmSaturatesAt8Point26MgPerLitre()
        {
            double correction = _calc.CalculateSalinityCorrectionFactor(0, 25);

            Assert.Equal(1.0, correction, 6);
            Assert.Equal(8.26, _calc.CalculateDO100PercentSaturation(25, _calc.CalculateBaroPressureInAtm(101.325), correction), 2);
        }

        [Fact]
        public void SpecificConductanceIsTheReadingAt25CAndCompensatedAwayFromIt()
        {
            Assert.Equal(1000, _calc.CalculateConductance(1000, 25, "LinearCompensation", null), 6);
            Assert.Equal(1000, _calc.CalculateConductance(1000, 25, "NonLinear", null), 0);
            // 2.1 %/°C below 25 °C raises the value: 1000 / (1 - 10 * 0.021).
            Assert.Equal(1265.82, _calc.CalculateConductance(1000, 15, "LinearCompensation", null), 2);
            Assert.Equal(1000 / (1 - 10 * 0.019), _calc.CalculateConductance(1000, 15, "LinearCompensationValue", "1.9"), 6);
        }
    }
}
