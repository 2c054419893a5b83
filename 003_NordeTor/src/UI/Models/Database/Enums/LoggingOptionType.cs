namespace NordeTor.UI.Models.Database.Enums
{
    /// <summary>
    /// Which logging option of a profile a row holds.
    /// </summary>
    public enum LoggingOptionType
    {
        Start,
        Stop,
        Pause
    }
}
