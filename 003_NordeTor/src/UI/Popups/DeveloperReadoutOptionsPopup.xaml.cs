/*
 * Shows developer readout options bound to a view model; applying closes the current dialog, then
 * runs the model's readout command without a parameter.
 */
using NordeTor.UI.ViewModels.Devices;

namespace NordeTor.UI.Popups;
[Microsoft.Maui.Controls.Xaml.XamlCompilation(Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class DeveloperReadoutOptionsPopup : BasePopupPage
{
	public DeveloperReadoutOptionsPopup(DeveloperToolsViewModel viewModel)
	{
		InitializeComponent();
		// The click handler later reads this same model back from BindingContext.
		BindingContext = viewModel;
	}

	private void ApplyClicked(object sender, EventArgs e)
	{
		HideCurrentDialog();
		(BindingContext as DeveloperToolsViewModel).ReadoutCommand.Execute(null);
	}
}
