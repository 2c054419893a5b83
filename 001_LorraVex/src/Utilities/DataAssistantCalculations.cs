using System;

namespace LorraVex.Utilities
{
    public class DataAssistantCalculations
    {
        private const string NONLINEAR = "NonLinear";
        private const string LINEARCOMPENSATION = "LinearCompensation";
        private const string LINEARCOMPENSATIONVALUE = "LinearCompensationValue";
        private const string NONLINEARVALUE = "NonLinearValue";

        //-888.88 is the Density Logger Missing Error value
        //-888.888 is the  ERM / Temperature Logger Missing Error value
        public bool IsMissingValue(double value) => value == -888.88 || value == -888.888 || double.IsNaN(value);

        /// <summary>
        /// Salinity, PSU from µMho,Specific Conductivity, 25 °C, and Temperature
        /// </summary>
        /// <param name="conductivity"></param>
        /// <param name="temp"></param>
        /// <returns></returns>
        public double CalculateSalinity(double conductivity, double temp = 25.0)
        {
            // The conductivity input is in µS/cm and is divided by 1000 to get mS/cm; negative
            // readings are clamped to 0, which gives a salinity near a[0] + t * b[0].
            double equationPararamaters = 0.0162;
            double[] a = { 0.008, -0.1692, 25.3851, 14.0941, -7.0261, 2.7081 };
            double[] b = { 0.0005, -0.0056, -0.0066, -0.0375, 0.0636, -0.0144 };
            double[] c = { 0.6766097, 0.0200564, 0.0001104259, -0.00000069698, 0.0000000010031 };

            // K is the conductivity ratio reference in mS/cm, so Rt is a ratio near 1 for water
            // close to that reference.
            double K = 42.914;
            double usCmTomS = conductivity / 1000.0;
            if (usCmTomS < 0)
                usCmTomS = 0;
            // For temp = 25, t = 10 / 1.162, which is about 8.61; at 15 °C the b terms drop out
            // completely.
            double t = (temp - 15.0) / (1.0 + equationPararamaters * (temp - 15.0));
            double RP = c[0] + c[1] * temp + c[2] * Math.Pow(temp, 2.0) + c[3] * Math.Pow(temp, 3.0) + c[4] * Math.Pow(temp, 4.0);
            double Rt = usCmTomS / K / RP;
            double Rtsq = Math.Sqrt(Rt);
            double DT = a[0] + a[1] * Rtsq + a[2] * Rt + a[3] * Math.Pow(Rtsq, 3.0) + a[4] * Math.Pow(Rt, 2.0) + a[5] * Math.Pow(Rtsq, 5.0);
            double DS = b[0] + b[1] * Rtsq + b[2] * Rt + b[3] * Math.Pow(Rtsq, 3.0) + b[4] * Math.Pow(Rt, 2.0) + b[5] * Math.Pow(Rtsq, 5.0);
            double salinity = DT + t * DS;

            return salinity;
        }

        /// <summary>
        /// Atmospheric pressure, atm from kPa
        /// </summary>
        /// <param name="pressureInKpa">in KPa</param>
        /// <returns></returns>
        public double CalculateBaroPressureInAtm(double pressureInKpa)
        {
            return pressureInKpa * 0.009869233;
        }

        /// <summary>
        /// This will give the adjusted height. The retrieved value needed to be converted back to hpa
        /// This adjustment is then used to get the adjusted pressure for the baro loggers
        /// according to the equation Adj.Press.= Measured Pressure - Adj. Factor in Kpa
        /// </summary>
        /// <returns></returns>
        public double CalculateBaroHeightAdjustment(double elevation)
        {
            // The polynomial is worked out before the zero check, but elevation 0 returns 0 even
            // though the formula would give -0.119.
            double multiplier = elevation * 0.0902230971 - 0.119047619;
            double exponent = -0.0000041005373 * elevation * elevation;

            if (elevation == 0.0)
            {
                return 0.0;
            }
            else
            {
                double adjHeight = exponent + multiplier;
                // The height term is scaled by this factor; for elevation 100 that is about 8.86 ×
                // 0.0013158, or roughly 0.0117.
                const double InvHPAtoBAR = 0.0013157895568;
                return adjHeight * InvHPAtoBAR;
            }
        }

        /// <summary>
        /// Salinity Correction Factor, unitless
        /// </summary>
        /// <param name="temperature"></param>
        /// <param name="salinity"></param>
        /// <returns></returns>
        public double CalculateSalinityCorrectionFactor(double salinity, double temperature)
        {
            double[] constant = { -0.00624609, -0.007423444, -0.01048635, -0.007987907, -0.0000004679983 };

            // This is the log of the scaled temperature ln((298.15 - T) / (273.15 + T)); it
            // becomes undefined at T ≥ 298.15 °C.
            double tempCalc = Math.Log((298.15 - temperature) / (273.15 + temperature));
            // At salinity 0 this returns exp(0) = 1, so fresh water is left uncorrected.
            return Math.Exp((salinity * (constant[0] + constant[1] * tempCalc + constant[2] * Math.Pow(tempCalc, 2.0) + constant[3] * Math.Pow(tempCalc, 3.0))) + constant[4] * Math.Pow(salinity, 2.0));
        }

        /// <summary>
        /// DO 100% Saturation, μmol/L
        /// </summary>
        /// <param name="temperatureC">in Celsius</param>
        /// <param name="pressureAtm">in Atm</param>
        /// <param name="salinityCorrection"></param>
        /// <returns></returns>
        public double CalculateDO100PercentSaturation(double temperatureC, double pressureAtm, double salinityCorrection)
        {
            double[] constant = { 0.000975, -0.00001426, 0.00000006436 };
            double tempK = temperatureC + 273.15;
            // All temperature terms use kelvin, while B below uses Celsius.
            double o2BP = Math.Exp(-0.589581 + (326.785 / (tempK)) - (45284.1 / (tempK * tempK)));
            double H2OVP = Math.Exp(11.8571 - (3840.7 / (tempK)) - (216961.0 / (tempK * tempK)));
            double L = Math.Exp(3.71814 + (5596.17 / tempK) - (1049668.0 / (tempK * tempK)));
            double FH2OP = 18.0152;
            double B = constant[0] + constant[1] * temperatureC + constant[2] * temperatureC * temperatureC;

            // If the pressure is at or below the water vapour pressure H2OVP, the result drops to
            // zero or below.
            return 31998800.0 * ((o2BP * (0.20946 * (pressureAtm - H2OVP) * (1.0 - B * pressureAtm))) / (L * FH2OP)) * salinityCorrection;

        }

        /// <summary>
        /// Converted value for mS/cm
        /// </summary>
        /// <param name="conductivity">Conductivity Value in μS/cm</param>
        /// <param name="temperature"> Temperature in Celsius</param>
        /// <param name="compensationType"> non Linear Compensation Type to be used in conversion</param>
        /// <param name="tempCoeff"></param>
        /// <returns></returns>
        public double CalculateConductance(double conductivity, double temperature, string compensationType, string tempCoeff)
        {
            // An unrecognised compensationType returns 0, not the input conductivity.
            double ec = 0.0;

            if (compensationType == NONLINEAR)
            {
                ec = conductivity * calculateNaturalWaterCorrection(temperature);
            }
            else if (compensationType == LINEARCOMPENSATION)
            {
                // Fixed 2.1 %/°C; at 25 °C the divisor is 1, so the value is unchanged.
                ec = conductivity / (1 - ((25 - temperature) * 2.1) / 100);
            }
            else if (compensationType == LINEARCOMPENSATIONVALUE)
            {
                ec = conductivity / (1 - ((25 - temperature) * Convert.ToDouble(tempCoeff)) / 100);
            }
            else if (compensationType == NONLINEARVALUE)
            {
                // Salinity is estimated from the still uncompensated conductivity at the measured
                // temperature.
                double salinity = CalculateSalinity(conductivity, temperature);

                double tc = 1.86221444 + 0.0079914178 * temperature + -0.0020488276 * salinity
                          + -0.0000479386353 * temperature * temperature + 0.0000167997158 * salinity * salinity
                          + -0.0000155721008 * temperature * salinity;
                // Here tc is a percentage per °C, the same as the coefficient in the linear
                // branches.
                ec = conductivity / (1 - ((25 - temperature) * (tc / 100)));
            }
            return ec;
        }

        private double calculateNaturalWaterCorrection(double temperature)
        {
            return -0.00000000317782069713509 * Math.Pow(temperature, 5.0) +
                0.000000471041480534068 * Math.Pow(temperature, 4.0) +
                -0.0000332801277284913 * Math.Pow(temperature, 3.0) +
                0.00160578298392272 * Math.Pow(temperature, 2.0) +
                -0.0621932177519881 * temperature + 1.91861301861503;
        }

    }
}
