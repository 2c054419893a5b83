/*
 * User choices when stopping a logger: cancel, pause or stop.
 */
namespace NordeTor.UI.Enums
{
    public enum StopLoggerBtnRestartUserChoice
    {
        Cancel,
        Pause,
        Stop
    }
}
