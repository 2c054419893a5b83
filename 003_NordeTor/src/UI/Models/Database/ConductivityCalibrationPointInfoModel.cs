/*
 * One point of a conductivity calibration, tied to its parent row by CalibrationID. Besides Index,
 * its float columns keep the temperature, the temperature coefficient, the solution values and the
 * factory and user calibrated EC and SC results.
 */
using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database
{
    public class ConductivityCalibrationPointInfoModel : BaseEntityModel
    {
        [ForeignKey(typeof(ConductivityCalibrationModel))]
        public long CalibrationID
        {
            get;
            set;
        }

        public int Index { get; set; }

        public float Temperature { get; set; }

        public float EcFactoryCalibratedValue { get; set; }

        public float ScSolutionValue { get; set; }

        public float EcSolutionValue { get; set; }

        public float TemperatureCoefficientValue { get; set; }

        public float ScCalibrationValue { get; set; }

        public float ScUserCalibratedValue { get; set; }

        public float EcUserCalibratedValue { get; set; }
    }
}
