namespace LorraVex.Devices.Connection;

#pragma warning disable SA1602 // Enumeration items should be documented
/// <summary>
/// Logger-originated and user-originated triggers alternate in pairs for start, pause, restart and
/// stop.
/// </summary>
public enum Trigger
{
    LoggerStartEv,
    UserStartAction,
    LoggerPauseEv,
    UserPauseAction,
    LoggerRestartEv,
    UserRestartAction,
    LoggerStopEv,
    UserStopAction,
    // Clock synchronised, and logging stopped while collecting or in record (USB loggers). No
    // file gives their values: the next ones are assigned.
    RTCSynchronized,
    StoppedCollecting,
    StoppedInRecord
}
#pragma warning restore SA1602 // Enumeration items should be documented
