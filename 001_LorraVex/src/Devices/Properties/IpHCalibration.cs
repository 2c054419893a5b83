/*
 * One pH calibration: a slope, an offset, an int date and its list of IBuffer readings. It can be
 * cloned.
 */
using LorraVex.Common.Utilities;

namespace LorraVex.Devices.Properties;

[ReviewLater("Rename this to follow pascal case for consistency")]
public interface IpHCalibration : ICloneable
{
    double Slope { get; }

    double Offset { get; }

    int Date { get; }

    List<IBuffer> Buffers { get; }
}
