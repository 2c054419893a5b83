/*
 * Holds the daily-check state exposed through IDailyCheckStatus; the setters are internal, so only
 * code in the same assembly fills these values in.
 */
using LorraVex.Devices.States;

namespace LorraVex.Devices
{
    public class DailyCheckStatus : IDailyCheckStatus
    {
        public bool IsDailyCheckEnabled { get; internal set; }
        public bool IsFirstCheckCompleted { get; internal set; }
        public bool IsSecondCheckCompleted { get; internal set; }
        public DailyCheckType CheckFunction { get; internal set; }
        public uint SecondsToMidnight { get; internal set; }
        public bool CanPerformCheck { get; internal set; }
    }
}
