/*
 * One pH calibration buffer: its millivolt reading, temperature, pH value, solution kind and
 * enabled flag.
 */
using LorraVex.Devices.Calibration.pH;

namespace LorraVex.Devices.Properties;

public interface IBuffer : ICloneable
{
    float MV { get; }

    float Temp { get; }

    float pH { get; }

    pHSolution SolutionBuffer { get; }

    bool IsEnabled { get; }
}
