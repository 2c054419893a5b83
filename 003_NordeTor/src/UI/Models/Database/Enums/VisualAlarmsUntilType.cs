namespace NordeTor.UI.Models.Database.Enums
{
    /// <summary>
    /// How long a logger keeps showing an alarm; the values are those of the logger's
    /// MaintainVisualAlarm property.
    /// </summary>
    public enum VisualAlarmsUntilType : byte
    {
        SensorsInLimits = 0,
        AlarmButtonPressed = 1,
        LoggerReconfigured = 2
    }
}
