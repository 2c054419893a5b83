namespace LorraVex.Utilities.LookupCodes
{
    /// <summary>
    /// Start options of a cloud configuration; the member name is sent as the JSON value.
    /// </summary>
    public enum START_OPTION
    {
        NOW,
        BUTTON_PUSH,
        ON_INTERVAL,
        ON_DATE_TIME
    }

    /// <summary>
    /// Stop options of a cloud configuration; the member name is sent as the JSON value.
    /// </summary>
    public enum STOP_OPTION
    {
        NONE,
        ON_DATE_TIME,
        AFTER_ELAPSED_TIME
    }

    /// <summary>
    /// What ends a maintained alarm in a cloud configuration; the member name is sent as the
    /// JSON value.
    /// </summary>
    public enum RECURRING_ALARM_BEHAVIOR
    {
        SENSOR_WITHIN_LIMITS,
        BUTTON_PUSH,
        RECONFIGURE
    }

    /// <summary>
    /// Kinds of logging interval of a cloud configuration; the member name is sent as the JSON
    /// value.
    /// </summary>
    public enum LOGGING_INTERVAL_TYPE
    {
        LOGGING
    }
}
