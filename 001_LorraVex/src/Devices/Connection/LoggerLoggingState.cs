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
    Stopped
}
#pragma warning restore SA1602 // Enumeration items should be documented
