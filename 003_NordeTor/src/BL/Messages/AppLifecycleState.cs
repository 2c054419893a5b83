/*
 * App lifecycle phases with explicit values; NONE is 0, the default value.
 */
namespace NordeTor.BL.Messages
{
    public enum AppLifecycleState
    {
        NONE=0,

        START = 1,

        SLEEP = 2,

        RESUME = 3,

    }
}
