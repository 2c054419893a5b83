/*
 * Pairs a Celsius temperature with a conductivity value; both properties stay writable after
 * construction.
 */
namespace LorraVex.Devices.Calibration.Conductivity
{
    public class ConductivitySolutionReferenceModel
    {
        public double TempC { get; set; }

        public double Conductivity { get; set; }

        public ConductivitySolutionReferenceModel(double tempC, double conductivity)
        {
            TempC = tempC;
            Conductivity = conductivity;
        }
    }
}
