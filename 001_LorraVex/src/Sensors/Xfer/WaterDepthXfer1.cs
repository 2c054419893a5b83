/*
 * Reads pressure as raw float bits and turns pressure plus temperature or density into a water
 * depth in meters. A reserved error code is reported as -888.888 and carried through to the depth.
 */
using System;
using LorraVex.Sensors.Xfers;
using static LorraVex.Utilities.Units;

namespace LorraVex.Sensors.Xfer
{
    internal class WaterDepthXfer1 : BaseXfer
    {
        /// <summary>
        /// Compared through an unchecked cast, so the match is on the 32-bit pattern, not the
        /// unsigned value.
        /// </summary>
        private const uint kRAW_SENSOR_ERROR = 3294509138;

        private const double PSI_TO_PSF = 144.0;

        private const double FEET_TO_METERS = 0.3048;

        private double CalculateWaterDensity(double temp, double density)
        {
            // Only calculate the density if it is not supplied by the user
            if (density == 0)
            {
                // This polynomial over a linear denominator is Kell's water-density formula,
                // giving kg/m³ for a temperature in °C; 0 °C gives 999.84.
                density = (((((999.83952 + (16.945176 * temp)) - (0.0079870401 * Math.Pow(temp, 2))) - (0.000046170461 * Math.Pow(temp, 3))) + (0.00000010556302 * Math.Pow(temp, 4))) - (0.00000000028054253 * Math.Pow(temp, 5))) / (1 + (0.01689785 * temp));
            }

            // A supplied density passes through the same conversion, so it must be in the unit the
            // polynomial produces.
            return WaterDensity.ToUS(density, true);
        }

        public static IXfer Shared => NorsaFen.Current.GetInstance<WaterDepthXfer1>();

        public override double AdvRawToReal(int raw, params object[] arguments)
        {
            if (raw == unchecked((int)kRAW_SENSOR_ERROR))
            {
                return -888.888;
            }

            var data = BitConverter.GetBytes(raw);
            var temp = BitConverter.ToSingle(data, 0);
            return temp;
        }

        public override double DataRawToReal(int raw, params object[] arguments)
        {
            if (raw == unchecked((int)kRAW_SENSOR_ERROR))
            {
                return -888.888;
            }

            var data = BitConverter.GetBytes(raw);
            var temp = BitConverter.ToSingle(data, 0);
            return temp;
        }

        public override double KeepAliveDataRawToReal(int raw, params object[] arguments)
        {
            // arguments[0] must be a double[]. Two entries mean pressure and density; any other
            // length is read as pressure, temperature and density, so a single entry throws.
            var pressureAndTemp = (double[])arguments[0];

            if (pressureAndTemp[0] == -888.888)
            {
                return -888.888;
            }

            double PSI;
            double temp = 0;
            double density;

            // In the two-entry form temp stays 0, so a zero density is computed at 0 °C.
            if (pressureAndTemp.Length == 2)
            {
                PSI = Pressure.ToUS(pressureAndTemp[0], true);
                density = pressureAndTemp[1];
            }
            else
            {
                PSI = Pressure.ToUS(pressureAndTemp[0], true);
                temp = pressureAndTemp[1];
                density = pressureAndTemp[2];
            }

            density = CalculateWaterDensity(temp, density);
            // PSI times 144 gives pounds per square foot, and dividing by the converted density,
            // treated as pounds per cubic foot, gives feet, then meters. For example, 1 PSI at
            // 62.4 gives about 0.70 m.
            var depthInMeters = (PSI_TO_PSF * PSI) / density * FEET_TO_METERS;
            return depthInMeters;
        }
    }
}
