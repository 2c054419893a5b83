/*
 * Converts a raw smart-sensor sample in two stages chosen by codes in the XferDataSmartSensor
 * passed to setParameters. A pre-converter first turns the raw count into a fraction of its range.
 * A post-converter then maps that fraction with two float parameters, either linearly or through a
 * log-polynomial temperature curve. The post-converter stores its value in the finalResults field
 * and returns a status code, which xferUnrounded checks before reading the field. setParameters
 * must come before DataRawToReal, and conversions on one instance share finalResults.
 */
using LorraVex.Sensors.Xfer.RXXfer.Data;

namespace LorraVex.Sensors.Xfer.RXXfer;

public class SmartSensorXfer : BaseXfer
{
    public static readonly double POSITIVE_INFINITY = Double.PositiveInfinity;
    
    protected XferDataSmartSensor xferDataSmartSensor;
    
    /// <summary>
    /// Post-converter codes compared with getPostConvert.
    /// </summary>
    const int LX01_LINEAR = 1;
    const int LX02_TEMPC  = 2;
    
    /// <summary>
    /// Pre-converter codes compared with getPreConverter.
    /// </summary>
    const int PC01_CENTER_POINT  = 1;
    const int PC02_DIRECT_MAP    = 2;
    const int PC03_STARTING_EDGE = 3;
    const int PC04_FLEXANALOG    = 4;
    
    /// <summary>
    /// Written by LX01_Linear and LX02_TempC and read right after by xferUnrounded, so it holds the
    /// last successful result.
    /// </summary>
    private double finalResults;
    
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        // arguments are not used here.
        
        return xferUnrounded(raw);
    }

    private double xferUnrounded(int raw)
    {
        // stage 1, start with raw value, call it stagExtSampleVal, transform with prcPreConv as requested.
        double stagExtSampleVal;
        
        // Codes 1 to 4 select a pre-converter; any other code returns -1 at once and skips stage
        // 2.
        switch (xferDataSmartSensor.getPreConverter())
        {
            case PC01_CENTER_POINT:
                stagExtSampleVal = PC01_CenterPoint(raw, xferDataSmartSensor.getSampleBits() );
                break;
            case PC02_DIRECT_MAP:
                stagExtSampleVal = PC02_DirectMap(raw, xferDataSmartSensor.getSampleBits() );
                break;
            case PC03_STARTING_EDGE:
                stagExtSampleVal = PC03_StartingEdge(raw, xferDataSmartSensor.getSampleBits() );
                break;
            case PC04_FLEXANALOG:
                stagExtSampleVal = PC04_FlexAnalog(raw);
                break;
            default:
                // invalid, check this ahead of time, before calling this function!
                return -1;
        }
        
        // stage 2, final results from transformation as desired by lxPostConv.
        int result = -1;
        
        switch (xferDataSmartSensor.getPostConvert())
        {
            case LX01_LINEAR:
                result = LX01_Linear(stagExtSampleVal);
                break;
            case LX02_TEMPC:
                result = LX02_TempC(stagExtSampleVal);
                break;
            default:
                // invalid, check this ahead of time, before calling this function!
                result = -1;
                break;
        }

        // A non-zero status, from a bad post-converter code or a failed parameter check, returns 0
        // instead of finalResults.
        return result == 0 ? finalResults : 0;
    }

    private double PC01_CenterPoint(int iInRaw, byte byInBits)
    {
        // Masks raw to 16 bits, shifts it to the top of a 32-bit range and adds half a step. With
        // 12 bits, raw 0 gives 2^19 / 2^32 = 1/8192, the center of the first of 4096 steps.
        return ((long)(iInRaw & 65535) << (32-byInBits)) / 4294967296.0 + (1L<<(32-byInBits)) / 2.0 / 4294967296.0; 
    }

    private double PC02_DirectMap(int iInRaw, int iInBits)
    {
        // Divides by the largest count for the bit width, so 0 maps to 0 and the maximum maps to
        // 1. For example, 12 bits divides by 4095 and 32 bits divides by UInt32.MaxValue.
        return (double)iInRaw / (iInBits == 32 ? UInt32.MaxValue : (1L << iInBits) - 1L);
    }

    /// <summary>
    /// With 12 bits, raw 4095 gives 4095/4096, so a full-scale count never reaches 1.0.
    /// </summary>
    private double PC03_StartingEdge(int iInRaw, int iInBits)
    {
        // Lower edge of the step. The shift is done on a long, so the high bits of large raw
        // values are kept.
        return ((long)iInRaw << (32 - iInBits)) / 4294967296.0;
    }

    private double PC04_FlexAnalog(int iInRaw)
    {
        double curHigh, curLow;
        if (xferDataSmartSensor.isNativeUnits() )
        {
            curHigh = xferDataSmartSensor.getCurRawHigh();
            curLow = xferDataSmartSensor.getCurRawLow();
        }
        else
        {
            curHigh = xferDataSmartSensor.getVoltRawHigh();
            curLow = xferDataSmartSensor.getVoltRawLow();
        }
        
        // Gives the fraction of the way from low to high; raw 12 with low 4 and high 20 gives 0.5.
        // Because this is double division, equal bounds give infinity or NaN and no exception.
        return ((double)(iInRaw - curLow))/((double)(curHigh-curLow));           
    }

    private int LX01_Linear(double inValue)
    {
        double p0, p1;
        
        // parameters are supposed to be 64 bits
        if (xferDataSmartSensor.getParamBytes() != 8)
        {
            return -1;
        }
        
        // BitConverter reads the first four bytes of each map's byte form as a float, in the
        // machine's byte order.
        p0 = BitConverter.ToSingle(BitConverter.GetBytes(xferDataSmartSensor.getParam0Map()), 0);
        p1 = BitConverter.ToSingle(BitConverter.GetBytes(xferDataSmartSensor.getParam1Map()), 0);
        
        // Linear interpolation: 0 gives p0 and 1 gives p1. For example, p0 -40, p1 60 and input
        // 0.25 give -15.
        finalResults = inValue * (p1 - p0) + p0;
        
        return 0;
    }

    private int LX02_TempC(double inValue)
    {
        double p0, p1;
        
        // parameters are supposed to be 64 bits
        if (xferDataSmartSensor.getParamBytes() != 8)
        {
            return -1;
        }

        p0 = BitConverter.ToSingle(BitConverter.GetBytes(xferDataSmartSensor.getParam0Map()), 0);
        p1 = BitConverter.ToSingle(BitConverter.GetBytes(xferDataSmartSensor.getParam1Map()), 0);
        
        // Rejects zero input, because with an infinite p1 it would make resVal zero and its Log10
        // negative infinity.
        if (inValue == 0)
        {
            return -1;
        }
        
        double rsq, maxAH, invAH, invAHp, resVal; 
        
        // An infinite p1 uses the input directly as the ratio. Otherwise the input is squeezed
        // between invAHp and invAH first; with p1 0 both are 0.5, so rsq is 0.5 for any input and
        // resVal equals p0.
        if (p1 == POSITIVE_INFINITY)
        {
            resVal = (p0 * inValue) / (1.0 - inValue);
        } 
        else
        {
            maxAH = 10000.0;
            invAH = (maxAH + p1 ) / (2.0 * maxAH + p1);
            invAHp = maxAH / (2.0 * maxAH + p1);
            rsq = invAHp + (invAH - invAHp) * inValue;
            resVal = (p0 * rsq) / (1.0 - rsq);
        }
        
        // A quartic in log10 of resVal gives the final value, and resVal must be positive or Log10
        // yields NaN or negative infinity.
        resVal = Math.Log10(resVal);
        resVal = 560.112 - 267.344 * resVal + 51.576 * resVal * resVal - 5.539 * resVal * resVal * resVal +
                 0.24814 * resVal * resVal * resVal * resVal;
        
        finalResults = resVal;
        
        return 0;
    }
    /// <summary>
    ///  Sets the smart sensor parameters used by the conversion.
    /// </summary>
    public void setParameters(XferDataSmartSensor XferData)
    {
        // Must be called before any conversion, since DataRawToReal reads every setting from this
        // object.
        xferDataSmartSensor = XferData;
    }
    
    
    public XferDataSmartSensor getParameters()
    {
        return xferDataSmartSensor;
    }
    
}
