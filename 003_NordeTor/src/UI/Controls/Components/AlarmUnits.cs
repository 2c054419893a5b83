namespace NordeTor.UI.Controls.Components;

/// <summary>
/// The unit an alarm slider reports its thresholds in; OFF when no alarm side is in use.
/// </summary>
public enum AlarmUnits
{
    OFF
}
