/*
 * Computes pH from a temperature and millivolt pair plus a calibration object on the keep-alive
 * path, while the data and statistics paths reinterpret the raw bits as an IEEE 754 float.
 */
using LorraVex.Logs;
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    class pHXfer1 : BaseXfer
    {
        #region Private Constant Fields
        const double Proportionality = -1.0;
        const double Faraday = 96485.0;
        const double A = 2.303;
        const double Avagadros = 8.314;
        const double Kelvin = 273.16;
        const double VtomV = 1000.0;
        const double CenterPt = 7.0;
        #endregion

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<pHXfer1>();
        #endregion

        #region Implement Interface Methods
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(raw), 0);
        }

        public override double KeepAliveDataRawToReal(int raw, params object[] arguments)
        {
            // arguments[1] must be an IpHCalibration and arguments[0] a double array of
            // temperature followed by millivolts; raw is not used here.
            var ph_calibration = (Devices.Properties.IpHCalibration)arguments[1];
            var values = (double[])arguments[0];
            var temp = values[0];
            var mv = values[1];
            // 10000 / (Slope × 10000) reduces to 1 / Slope, and 273.16 is added to the
            // temperature. Example: Offset 0, Slope 1, temperature 25 and −59.16 mV give 59.16 ×
            // 96485 / 2.303 / 8.314 / 298.16 / 1000 + 7 ≈ 8.0.
            return (mv + (-ph_calibration.Offset)) * (10000.0 / (ph_calibration.Slope * 10000.0)) * Proportionality  * Faraday / A / Avagadros / (temp + Kelvin) / VtomV + CenterPt;
        }

        public override double StatsRawToReal(int raw, params object[] arguments)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(raw),0);
        }

        #endregion
    }
}
