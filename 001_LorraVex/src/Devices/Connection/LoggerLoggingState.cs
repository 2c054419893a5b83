namespace LorraVex.Devices.Connection;

#pragma warning disable SA1602 // Enumeration items should be documented
/// <summary>
/// Values are numbered from 0 in declared order, so the awaiting states come before Logging and
/// Stopped.
/// </summary>
public enum LoggerLoggingState
{
    AwaitingButtonStart,
    AwaitingButtonRestart,
    AwaitingDelayedStart,
    Logging,
    Stopped,
    /// <summary>
    /// States of USB loggers that the device views show. No file gives their values: the next
    /// ones are assigned.
    /// </summary>
    NotConfigured,
    Paused,
    WaitingForStop,
    NotLogging,
    OffUSB,
    Sleep
}
#pragma warning restore SA1602 // Enumeration items should be documented
