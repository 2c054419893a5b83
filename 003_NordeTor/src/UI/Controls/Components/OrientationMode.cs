namespace NordeTor.UI.Controls.Components;

/// <summary>
/// Which screen orientations the app follows: every orientation, only the one it is locked to,
/// or portrait including upside down.
/// </summary>
public enum OrientationMode
{
    All,
    Locked,
    PortraitDown
}
