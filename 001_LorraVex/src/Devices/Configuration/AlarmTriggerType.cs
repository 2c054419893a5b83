/*
 * Selects cumulative or consecutive alarm triggering; Cumulative is 0 and Consecutive is 1.
 */
namespace LorraVex.Devices.Configuration;

public enum AlarmTriggerType
{
    Cumulative,
    Consecutive
}
