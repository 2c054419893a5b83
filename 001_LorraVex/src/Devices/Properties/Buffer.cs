using LorraVex.Devices.Calibration.pH;

namespace LorraVex.Devices.Properties;

/// <summary>
/// Implements <see cref="IBuffer"/>: one buffer solution reading of a pH calibration.
/// </summary>
public class Buffer : IBuffer
{
    public float MV { get; set; }

    public float Temp { get; set; }

    public float pH { get; set; }

    public pHSolution SolutionBuffer { get; set; }

    public bool IsEnabled { get; set; }

    public object Clone() => MemberwiseClone();
}
