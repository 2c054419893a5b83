/*
 * A popup page derived from BasePopupPage whose constructors each just load its XAML layout.
 */
using Mopups.Pages;
using Mopups.Services;

namespace NordeTor.UI.Popups;

public partial class TimerPopup : BasePopupPage
{
    public TimerPopup()
    {
        InitializeComponent();
    }

    public TimerPopup(Dictionary<string, object> param)
    {
        InitializeComponent();
    }
}
