/*
 * Connection states: connected, disconnected, or a sensor error or mismatch.
 */
using LorraVex.Devices.States;


namespace NordeTor.UI.Enums
{
    public enum ConnectedStatusType
    {
        Connected,
        SensorError,
        Disconnected,
        SensorMismatch
    }
}
