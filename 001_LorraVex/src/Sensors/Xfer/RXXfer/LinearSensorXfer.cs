namespace LorraVex.Sensors.Xfer.RXXfer;

using LorraVex.Sensors.Xfer.RXXfer.Data;

/// <summary>
/// Maps a raw value linearly from 0..nativeHigh onto zeroReal..fullReal. setParameters must be
/// called first.
/// </summary>
public class LinearSensorXfer : BaseXfer
{
    private XferData xferDataLinear;

    public override double DataRawToReal(int raw, params object[] arguments)
    {
        double @base = raw;
        // A float array in the first argument takes precedence over the int raw value.
        if (arguments.Length != 0 && arguments[0] is float[] values)
        {
            @base = values[0];
        }
        return linear(@base, xferDataLinear.nativeHigh, xferDataLinear.zeroReal, xferDataLinear.fullReal);
    }

    private double linear(double raw, double fullRaw, double zeroScale, double fullScale)
    {
        // Example: nativeHigh 4096, zeroReal 0, fullReal 100 and raw 2048 give 50. A fullRaw of 0
        // yields infinity or NaN, not an exception.
        return raw * (fullScale - zeroScale) / fullRaw + zeroScale;
    }

    /// <summary>
    /// returns XferData structure representing current transfer equation
    /// </summary>
    /// <returns>Data structure representing current transfer equation parameters</returns>
    public XferData getParameters()
    {
        return xferDataLinear;
    }

    /// <summary>
    /// Sets transfer equation given the parameters described in XferData
    /// </summary>
    /// <param name="xferData">data describing equation</param>
    public void setParameters(XferData xferData)
    {
        xferDataLinear = xferData;
    }
}
