namespace NordeTor.UI.Enums
{
    /// <summary>
    /// Kinds of dashboard widget.
    /// </summary>
    public enum WidgetType
    {
        Graph,
        Odometer,
        Edit,
        None,
        // Gauge widget. No file gives its value: the next one is assigned.
        Gauge
    }
}
