using Newtonsoft.Json;

namespace LorraVex.Sensors.Xfer.RXXfer.Data;

/*!
 * Transfer parameters: native units high and low, full and zero real values, and sample bits.
 * Can be built from a JSON string whose property names match the (lower case) property names.
 */
public class XferData
{
    public double nativeHigh { get; set; }
    
    public double nativeLow { get;set; }
    
    public double fullReal { get; set; }
    
    public double zeroReal { get; set;}
    
    public byte sampleBits { get;set;}

    public XferData()
    {
        
    }

    /// <summary>
    /// Json.NET matches property names case-insensitively by default. The deserializer returns null
    /// for a literal "null" input.
    /// </summary>
    public static XferData Build(string jsonParameters)
    {
        XferData? xferData = JsonConvert.DeserializeObject<XferData>(jsonParameters);
        
        return xferData;
    }
    /// <summary>
    /// Constructor parameter order is high, low, full, zero, bits, which differs from a
    /// low-then-high ordering.
    /// </summary>
    public XferData(double nativeHigh, double nativeLow, double fullReal, double zeroReal, byte sampleBits)
    {
        this.nativeHigh = nativeHigh;
        this.nativeLow = nativeLow;
        this.fullReal = fullReal;
        this.zeroReal = zeroReal;
        this.sampleBits = sampleBits;
    }
}
