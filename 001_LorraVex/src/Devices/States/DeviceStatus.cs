using LorraVex.Common.Utilities;

namespace LorraVex.Devices.States;

// This is a subset of LoggerState from the original LorraVex
// Some of the other states are not relevant in HC cause of customer workflow
// and mayke sense in back-end only.
public enum DeviceStatus
{
    /// <summary>
    /// The names follow the logger states, but this enum is its own type with its own numbering.
    /// </summary>
    AWAITING_DELAYED_START,
    AWAITING_BUTTON_START,
    AWAITING_BUTTON_RESTART,  // Hobo does not have this property. So it should not come here.
    STOPPED_POWER_RESET,
    STOPPED,
    CONFIGURED,
    CONFIGURED_LOGGING,
    LOGGING,
    GATEWAY_NOT_CONFIGURED,
    GATEWAY_RUNNING,
    GATEWAY_STOPPED,
    /// <summary>
    /// NONE has value 11 and is not the default value, which is AWAITING_DELAYED_START at 0.
    /// </summary>
    NONE,
    AWAITING_COUPLER_START,
    WIPING,
    /// <summary>
    /// States the UI shows for USB loggers and for model 8193 (its PV states, the running-disabled
    /// states and the missing FTD2xx driver). No file gives their values: the next ones are
    /// assigned.
    /// </summary>
    TimeNotSet,
    Paused,
    LoggingOutOfMemory,
    LoggingStopped,
    Stopping,
    Offloading,
    Offloaded,
    STOPPED_PV_ENABLED,
    IN_PV_WAITING,
    RunningDisabled,
    MFGRunningDisabled,
    FTD2xxNotInstalled,
    /// <summary>
    /// States the UI shows for a deployed shuttle and for the pulse logger (a concluding run,
    /// shown as paused by the user). No file gives their values: the next ones are assigned.
    /// </summary>
    Deployed,
    Concluding,
    PausedByUser
}
