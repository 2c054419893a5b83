/*
 * Conductivity calibration steps layered on the generic start, stop, next and back flow of
 * ICalibrationProcess, for the sensor on one port.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace LorraVex.Devices.Calibration.Conductivity
{
    public interface IConductivityCalibrationProcess : ICalibrationProcess
    {
        string SensorPortName { get; }

        /// <summary>
        /// Overloads the inherited parameterless Start with the expected solution conductivity and
        /// a temperature coefficient.
        /// </summary>
        Task Start(double expectedConductivity, float tempCoefficient);

        void LockChannels();

        void UnlockChannels();

        void AddNewCalibrationPoint();

        void RemoveCalibrationPoint(CalibrationPointType calibrationPointType);

        Task SaveCalibration();

        void SetReferenceSolution(string referenceSolution);

        void SetCalibrationSolutionReferenceData(Dictionary<string, List<ConductivitySolutionReferenceModel>> referenceData);

        void SetSCSolutionAndTempCoefficientValue(double scRefSolVal, float tempCoefficient);

        /// <summary>
        /// Takes the SC and EC factory, user and solution values separately, the same split
        /// IConductivityCalibrationReading exposes.
        /// </summary>
        void AddOldCalibrationPoint(int index, double tempC, double scCondFC, double scCondUserCal, double ecCondFC, double ecCondUserCal, double tempCoefficient, double scCondSln, double ecCondSln);
    }
}
