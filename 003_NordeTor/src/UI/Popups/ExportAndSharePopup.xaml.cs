/*
 * Popup page whose controls come from its XAML markup, compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.Controls.Components;
namespace NordeTor.UI.Popups;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ExportAndSharePopup : BasePopupPage
{
    public ExportAndSharePopup()
    {
        // Builds the XAML-defined controls into this page.
        InitializeComponent();
    }
}
