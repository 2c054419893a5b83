// Device stand-in (MockBle): a simulated U24 conductivity USB logger, answering the SDK's USB commands from its own state.
using System;
using System.Collections.Generic;
using LorraVex.Logs;
using LorraVex.Sensors;

namespace MockBle
{
    /// <summary>
    /// A simulated U24-001 conductivity logger: a USB logger like the others, whose EEPROM holds
    /// the coefficient groups that its conductivity and temperature converters read (low range,
    /// high range, then temperature, ten coefficients each) and whose sensors read a water of
    /// about 500 µS/cm near 20 °C.
    /// </summary>
    public class MockUsbConductivityLogger : MockUsbLogger
    {
        // Temperature: counts of 0.02 °C from -5 °C (coefficients C, B, A of the quadratic)
        private const float TemperatureOffset = -5f;
        private const float TemperatureScale = 0.02f;

        // Conductivity: µS/cm a count on each range (the polynomial's linear term), up to the
        // largest count that the converter takes
        private const float LowRangeScale = 0.1f;
        private const float HighRangeScale = 1f;
        private const float MaximumRaw = 65534f;

        public MockUsbConductivityLogger(string serialNumber, short modelNumber, ILogger logger)
            : base(serialNumber, modelNumber, logger)
        {
        }

        protected override IEnumerable<float[]> FactoryCoefficients(int channelCount)
        {
            yield return new[] { 0f, LowRangeScale, 0f, 0f, 0f, 0f, 0f, 0f, 0f, MaximumRaw };
            yield return new[] { 0f, HighRangeScale, 0f, 0f, 0f, 0f, 0f, 0f, 0f, MaximumRaw };
            yield return new[] { TemperatureOffset, TemperatureScale, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };
        }

        /// <summary>
        /// Conductivity swings slowly (one cycle a day) round 500 µS/cm, temperature round 20 °C,
        /// in the counts that the coefficients above convert back.
        /// </summary>
        protected override uint Reading(IChannel channel, DateTime time)
        {
            var swing = Math.Sin(2 * Math.PI * time.TimeOfDay.TotalSeconds / 86400.0);
            var conductivity = 500 + 20 * swing;
            switch (channel.SensorSpec?.SensorType)
            {
                case SensorType.LowRangeConductivity:
                    return (uint)Math.Round(conductivity / LowRangeScale);
                case SensorType.HighRangeConductivity:
                    return (uint)Math.Round(conductivity / HighRangeScale);
                case SensorType.Temperature:
                    return (uint)Math.Round((20 + 2 * swing - TemperatureOffset) / TemperatureScale);
                default:
                    return base.Reading(channel, time);
            }
        }
    }
}
