/*
 * Code-behind for a compiled XAML popup view that exposes its binding context as a settings view
 * model.
 */
using NordeTor.UI.ViewModels.Settings;

namespace NordeTor.UI.Popups.PopupViews;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HoboAccountView : ContentView
{
    /// <summary>
    /// Yields null when BindingContext is unset or of another type.
    /// </summary>
    public SettingsViewModel SettingsViewModel => BindingContext as SettingsViewModel;

	public HoboAccountView ()
	{
		this.InitializeComponent();
	}
}
