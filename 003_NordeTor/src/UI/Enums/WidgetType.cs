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
        None
    }
}
