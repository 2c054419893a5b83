/*
 * Takes the popup's height from passwordUpdateView measured within 1000 by 1000, and keeps the
 * base width of 500.
 */
#nullable disable
using NordeTor.UI.Popups.PopupViews;

namespace NordeTor.UI.Popups.Mac;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PasswordPopup_mac : BaseMacPopupPage
{
    public PasswordPopup_mac()
    {
        InitializeComponent();
        var size = passwordUpdateView.Measure(1000, 1000);
        ExpectedHeight = size.Height;
    }
}
