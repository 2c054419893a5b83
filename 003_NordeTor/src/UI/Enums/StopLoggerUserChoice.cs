/*
 * User choices when stopping a logger: cancel or stop.
 */
namespace NordeTor.UI.Enums
{
    public enum StopLoggerUserChoice
    {
        Cancel,
        Stop
    }
}
