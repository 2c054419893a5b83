/*
 * How often a daily check runs: never, once or twice a day.
 */
using LorraVex.Common.Utilities;

namespace LorraVex.Devices.States;

[ReviewLater("This is used in Intemp. Check reference fo HC")]
public enum DailyCheckType
{
    Never,
    OnceDaily,
    TwiceDaily,
}
