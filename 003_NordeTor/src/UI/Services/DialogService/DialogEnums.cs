namespace NordeTor.UI.Services.DialogService
{
    /// <summary>
    /// Font family the icon glyph of a toast is drawn with.
    /// </summary>
    public enum IconType
    {
        FontAwesome,
        Onset
    }

    /// <summary>
    /// Edge of the screen a toast slides in from.
    /// </summary>
    public enum ToastPosition
    {
        Top,
        Bottom
    }

    /// <summary>
    /// How long a toast stays on screen.
    /// </summary>
    public enum ToastDuration
    {
        Short,
        Medium
    }
}
