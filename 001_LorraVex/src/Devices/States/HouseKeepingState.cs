/*
 * Housekeeping states: running, suspended and stopped. HKSTATE_RUNNING is 0, so it is the default
 * value.
 */
namespace LorraVex.Devices.States;

public enum HouseKeepingState
{
    #pragma warning disable SA1602 // Enumeration items should be documented
    HKSTATE_RUNNING,
    HKSTATE_SUSPENDED,
    HKSTATE_STOPPED
    #pragma warning restore SA1602 // Enumeration items should be documented
}
