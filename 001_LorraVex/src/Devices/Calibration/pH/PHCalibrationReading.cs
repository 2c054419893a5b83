/*
 * A pH sample of temperature in °C, millivolts and the buffer pH derived from them; outside code
 * can only read it. AddReading creates a new one for each sample.
 */
namespace LorraVex.Devices.Calibration.pH
{
    public class PHCalibrationReading : IPHCalibrationReading
    {
        #region Properties

        public double TempC { get; private set; }
        public double Mv { get; private set; }
        public double BufferPH { get; private set; }
        #endregion

        #region Public Methods
        public PHCalibrationReading()
        {
            TempC = 0.0;
            Mv = 0.0;
            BufferPH = 0.0;
        }

        public PHCalibrationReading(double tempC, double mv, double bufferPH)
        {
            TempC = tempC;
            Mv = mv;
            BufferPH = bufferPH;
        }

        /// <summary>
        /// Internal, so only code in the same assembly can overwrite a reading in place.
        /// </summary>
        internal void UpdateReading(double tempC, double mv, double bufferPH)
        {
            TempC = tempC;
            Mv = mv;
            BufferPH = bufferPH;
        }
        #endregion
    }
}
