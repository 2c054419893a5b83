/*
 * Barometric transfer whose plain data conversion always yields NaN; the keep-alive path reads a
 * double[] from the first argument and returns element 1 minus element 0, or passes through the
 * value −888.888 when element 0 holds it.
 */
using LightInject; //dependency injection container

using LorraVex;

using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    class BarometricPressureXfer1 : BaseXfer
    {
        public override double DataRawToReal(int raw, params object[] arguments) {
            return Double.NaN;                
        }

        public override double KeepAliveDataRawToReal(int raw, params object[] arguments) {
            var o = (double[])arguments[0];
            if (o[0] == -888.888) {
                return -888.888;
            } else {
                return o[1] - o[0];
            }
        }

        public static IXfer Shared { get { return NorsaFen.Current.GetInstance<BarometricPressureXfer1>(""); } }
    }

}
