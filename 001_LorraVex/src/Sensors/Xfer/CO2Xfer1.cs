/*
 * Passes the raw value through unchanged as a double, with a shared instance obtained from
 * NorsaFen.Current.GetInstance.
 */
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    internal class CO2Xfer1 : BaseXfer
    {
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            return raw;
        }
        
        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<CO2Xfer1>();
        #endregion
    }
}
