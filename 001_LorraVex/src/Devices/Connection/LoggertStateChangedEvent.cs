/*
 * Outcomes of changes to a logger's logging state. Start, restart, pause and stop each take three
 * members in the same order: by button push, by user action, then failed action.
 * OperationNotAllowed ends the list.
 */
namespace LorraVex.Devices.Connection;

#pragma warning disable SA1602 // Enumeration items should be documented
public enum LoggertStateChangedEvent
{
    LoggingStartedOnButtonPush,
    LoggingStartedOnUserAction,
    LoggingStartActionFailed,
    LoggingRestartedOnButtonPush,
    LoggingRestartedOnUserAction,
    LoggingRestartActionFailed,
    LoggingPausedOnButtonPush,
    LoggingPausedOnUserAction,
    LoggingPauseActionFailed,
    LoggingStoppedOnButtonPush,
    LoggingStoppedOnUserAction,
    LoggingStopActionFailed,
    OperationNotAllowed
}
#pragma warning restore SA1602 // Enumeration items should be documented
