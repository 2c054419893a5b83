/*
 * Takes the first element of the double array in arguments[0] and divides it by 1.32, so 264
 * becomes 200.
 */
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    public class InAirPARXfer : BaseXfer
    {      
        public override double KeepAliveDataRawToReal(int raw, params object[] arguments)
        {
            double[] values = (double[])arguments[0];
            return values[0] / 1.32;
        }

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<InAirPARXfer>();
        #endregion

    }
}
