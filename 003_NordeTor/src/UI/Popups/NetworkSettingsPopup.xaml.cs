namespace NordeTor.UI.Popups;

/// <summary>
/// A gateway's network settings. The binding context is the NetworkSettingsPopupViewModel of the
/// configuration that opens it.
/// </summary>
public partial class NetworkSettingsPopup : BasePopupPage
{
    public NetworkSettingsPopup()
    {
        InitializeComponent();
    }
}
