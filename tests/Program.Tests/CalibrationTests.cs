/*
 * Checks LoggerUtilities' pH calibration helpers and its pressure-to-depth conversion against
 * fixed values. The checks cover which buffer and buffer pH a reading and temperature give, the
 * slope and offset worked out from buffer readings, each calibration state's window of accepted
 * readings, and water depth from pressure in both directions.
 */
using LorraVex.Devices;
using LorraVex.Devices.Calibration.pH;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Calibration steps: pH buffers, slope and offset of a probe, the window a reading must fall
    /// in for each buffer, and water level from pressure.
    /// </summary>
    public class CalibrationTests
    {
        [Fact]
        public void BufferPhFollowsTemperatureAndTheReadingPicksTheBuffer()
        {
            // A reading of 0 picks the pH 7 buffer, -200 picks the pH 10 buffer and 200 picks the
            // pH 4 buffer. The expected buffer pH rises as the temperature falls: 7.00 at 25, 7.05
            // at 12.5 and 7.12 at -3.
            Assert.Equal(7.00, LoggerUtilities.BufferpH(0, 25));
            Assert.Equal(7.05, LoggerUtilities.BufferpH(0, 12.5));
            Assert.Equal(7.12, LoggerUtilities.BufferpH(0, -3));
            Assert.Equal(10.14, LoggerUtilities.BufferpH(-200, 12.5));
            Assert.Equal(10.17, LoggerUtilities.BufferpH(-200, 10));
            Assert.Equal(4.01, LoggerUtilities.BufferpH(200, 27.5));
        }

        [Fact]
        public void IdealProbeHasSlopeOneAndNoOffsetAndReadingsOutsideTheBufferWindowAreRefused()
        {
            // The pH 4 reading of 177.5 spread over the 3 pH units between the buffers is about
            // 59.2 per pH unit, the ideal electrode slope at 25 °C, so the slope comes out as 1.0.
            var ph7 = new PHCalibrationReading(25, 0, 7.00);
            var ph4 = new PHCalibrationReading(25, 177.5, 4.00);

            Assert.Equal(1.0, LoggerUtilities.Slope(ph4, ph7), 3);
            Assert.Equal(0.0, LoggerUtilities.Offset(ph7), 6);
            // This is checked only to one decimal, since 177.5 is close to the ideal pH 4 reading
            // but not exactly it.
            Assert.Equal(0.0, LoggerUtilities.Offset(ph4), 1);

            // 25 passes for pH 7 but 35 does not; 140 passes for pH 4 but 130 does not. CAL_READY,
            // which is not a buffer step, refuses even a reading of 0.
            Assert.True(LoggerUtilities.IsCalibrationReadingValid(25, CalibrationState.CAL_7));
            Assert.False(LoggerUtilities.IsCalibrationReadingValid(35, CalibrationState.CAL_7));
            Assert.True(LoggerUtilities.IsCalibrationReadingValid(140, CalibrationState.CAL_4));
            Assert.False(LoggerUtilities.IsCalibrationReadingValid(130, CalibrationState.CAL_4));
            Assert.True(LoggerUtilities.IsCalibrationReadingValid(-210, CalibrationState.CAL_10));
            Assert.False(LoggerUtilities.IsCalibrationReadingValid(0, CalibrationState.CAL_READY));
        }

        [Fact]
        public void WaterLevelFromPressureAndBack()
        {
            // 1 psi holds about 0.703 m of fresh water; a density of 0 means fresh water.
            Assert.Equal(0.7031, LoggerUtilities.WaterDepth(1.0, 1000), 3);
            Assert.Equal(LoggerUtilities.WaterDepth(1.0, 1000), LoggerUtilities.WaterDepth(1.0, 0));
            // This is the inverse conversion: 0.7031 m gives back about 1 psi.
            Assert.Equal(1.0, LoggerUtilities.PressureValue(0.7031, 1000), 2);
            // Denser water needs less depth to give the same pressure.
            Assert.True(LoggerUtilities.WaterDepth(1.0, 1025) < LoggerUtilities.WaterDepth(1.0, 1000));
        }
    }
}
