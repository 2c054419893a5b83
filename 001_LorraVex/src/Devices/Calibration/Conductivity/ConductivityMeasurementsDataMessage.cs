/*
 * Bundles the temperature, calibration values and solution references of one conductivity
 * measurement so they can be passed on as a message.
 */
namespace LorraVex.Devices.Calibration.Conductivity
{
    public class ConductivityMeasurementsDataMessage
    {
        public double Temperature { get; set; }
        public double EcFactoryCalibValue { get; set; }
        public double EcUserCalibValue { get; set; }
        public double ScUserCalibValue { get; set; }
        public double TemperatureCoefficient { get; set; }
        public double ScSolutionReference { get; set; }
        public double EcSolutionReference { get; set; }

        /// <summary>
        /// Only four values are set here; TemperatureCoefficient, ScSolutionReference and
        /// EcSolutionReference stay 0 until assigned through their setters.
        /// </summary>
        public ConductivityMeasurementsDataMessage(double temperature, double ecFactoryCal, double ecUserCal,
            double scUserCal)
        {
            Temperature = temperature;
            EcFactoryCalibValue = ecFactoryCal;
            EcUserCalibValue = ecUserCal;
            ScUserCalibValue = scUserCal;
        }
    }
}
