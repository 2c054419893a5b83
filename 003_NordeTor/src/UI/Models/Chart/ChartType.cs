namespace NordeTor.UI.Models.Chart
{
    /// <summary>
    /// Chart axis by value or by time.
    /// </summary>
    public enum ChartType
    {
        Value,
        Time
    }
}
