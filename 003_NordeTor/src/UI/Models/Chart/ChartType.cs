namespace NordeTor.UI.Models.Chart
{
    /// <summary>
    /// Chart axis by value or by time; a value series is drawn on the primary or the secondary
    /// value axis.
    /// </summary>
    public enum ChartType
    {
        Value,
        Time,
        Primary,
        Secondary
    }
}
