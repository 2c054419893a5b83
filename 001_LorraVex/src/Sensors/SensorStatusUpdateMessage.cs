/*
 * Carries one flag saying whether a sensor's status changed; only the constructor sets it.
 */
using LorraVex.Common;

namespace LorraVex.Sensors;

public class SensorStatusUpdateMessage : LorraVexMessege
{
    public bool IsSensorStatusChanged { get; private set; }

    public SensorStatusUpdateMessage(bool isSensorStatusChanged)
    {
        IsSensorStatusChanged = isSensorStatusChanged;
    }
}
