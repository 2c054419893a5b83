using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.Pages;

/// <summary>A page that shows a list of data files.</summary>
[DisableCache]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DataFilePickerPage : ContentPage, IBackButtonNavigationAwarePage {
	public DataFilePickerPage() {
		// Must run first; named XAML elements stay null until this returns.
		InitializeComponent();
	}
}
