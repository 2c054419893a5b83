/*
 * Backs a popup with one view model per instance, taken from the shared container; each appearance
 * binds the popup to it and then notifies it.
 */
using LightInject;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Settings;

namespace NordeTor.UI.Popups;

public partial class DeveloperToolPasswordPopup
{
    private readonly DeveloperToolPasswordViewModel vm = Bootstrapper.Container.GetInstance<DeveloperToolPasswordViewModel>();

    public DeveloperToolPasswordPopup()
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Assigned before vm.OnAppearing, so bindings already track the view model while it runs.
        BindingContext = vm;
        vm.OnAppearing();
    }
}
