/*
 * Declares conversions between integer raw readings and double real values, with a separate method
 * per data source and extra arguments whose meaning each implementation sets.
 */
using LorraVex.Common.Models;

namespace LorraVex.Sensors.Xfers
{
    public interface IXfer
    {
        double Hold(int raw, params object[] arguments);
        double DataRawToReal(int raw, params object[] arguments);
        int DataRealToRaw(double real,params object[] arguments);

        double KeepAliveDataRawToReal(int raw, params object[] arguments);
        double AdvRawToReal(int raw, params object[] arguments);
        double StatsRawToReal(int raw, params object[] arguments);
    }
}
