/*
 * Decodes the raw bits as an IEEE 754 float through the base class and converts the result with
 * Units.Pressure.ToSI. The Adv, keep-alive and Stats paths all go through that same conversion.
 */
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace LorraVex.Sensors.Xfer
{
    public class PressureGenericIEE754FloatingXfer : GenericIEE754FloatingXfer
    {
        #region Public Static Properties
        /// <summary>
        /// new hides the base Shared, so callers of this type get the pressure variant and not the
        /// plain float decoder.
        /// </summary>
        public new static IXfer Shared => NorsaFen.Current.GetInstance<PressureGenericIEE754FloatingXfer>();
        #endregion

        #region Implement Interface Methods
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            var val = base.DataRawToReal(raw, arguments);
            return Units.Pressure.ToSI(val);
        }
        public override double AdvRawToReal(int raw, params object[] arguments)
        {
            return DataRawToReal(raw, arguments);
        }
        public override double KeepAliveDataRawToReal(int raw, params object[] arguments)
        {
            return DataRawToReal(raw, arguments);
        }
        public override double StatsRawToReal(int raw, params object[] arguments)
        {
            return DataRawToReal(raw, arguments);
        }
        #endregion
    }
}
