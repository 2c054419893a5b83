/*
 * Default IXfer: DataRealToRaw truncates real to int, Hold and KeepAliveDataRawToReal return raw
 * unchanged, and the advanced and data raw-to-real conversions throw.
 */
using System;

using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer {
    public class BaseXfer : IXfer {


        public BaseXfer() {

        }      

        #region IXfer Members
        public virtual double AdvRawToReal(int raw, params object[] arguments) {
            throw new NotImplementedException();
        }

        public virtual double DataRawToReal(int raw, params object[] arguments) {
            throw new NotImplementedException();
        }

        public virtual int DataRealToRaw(double real, params object[] arguments) {
            return (int)real;
        }

        public virtual double Hold(int raw, params object[] arguments) {
            return raw;
        }

        public virtual double KeepAliveDataRawToReal(int raw, params object[] arguments) {
            return raw;
        }

        /// <summary>
        /// The first argument must be a boxed double mean. The mean goes to raw, the reading is
        /// subtracted, the difference is converted back as if it were a raw reading, and the
        /// distance from the mean is returned. A subclass needs its own DataRawToReal for this to
        /// work.
        /// </summary>
        public virtual double StatsRawToReal(int raw, params object[] arguments) {
            double mean = (double)arguments[0];
            int meanRaw = DataRealToRaw(mean);
            double realMean = mean;
            int realRawDiff = meanRaw - raw;
            double realDiff = DataRawToReal(realRawDiff);
            return Math.Abs(realDiff - realMean);
        }

        #endregion
    }
}
