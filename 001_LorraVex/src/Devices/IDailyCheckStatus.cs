/*
 * Read-only daily check state of a device: whether it is enabled, which of its two checks are
 * done, and time left.
 */
using LorraVex.Devices.States;

namespace LorraVex.Devices
{
    public interface IDailyCheckStatus
    {
        bool IsDailyCheckEnabled { get; }

        bool IsFirstCheckCompleted { get; }

        bool IsSecondCheckCompleted { get; }

        DailyCheckType CheckFunction { get; }

        uint SecondsToMidnight { get; }

        bool CanPerformCheck { get; }
    }
}
