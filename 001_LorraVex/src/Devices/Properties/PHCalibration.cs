namespace LorraVex.Devices.Properties;

/// <summary>
/// Implements <see cref="IpHCalibration"/>: slope and offset of a pH calibration with the
/// buffers it was made with.
/// </summary>
public class PHCalibration : IpHCalibration
{
    public double Slope { get; set; }

    public double Offset { get; set; }

    /// <summary>
    /// Seconds since the iOS reference date; -1 when no date was logged.
    /// </summary>
    public int Date { get; set; }

    public List<IBuffer> Buffers { get; set; } = new List<IBuffer>();

    public object Clone()
    {
        var clone = (PHCalibration)MemberwiseClone();
        clone.Buffers = Buffers?.Select(b => (IBuffer)b.Clone()).ToList();
        return clone;
    }
}
