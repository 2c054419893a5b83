namespace NordeTor.UI.Themes;

/// <summary>
/// The orientation a page is shown in while the orientation is locked.
/// </summary>
public enum PageOrientationType
{
    Portrait,
    Landscape
}
