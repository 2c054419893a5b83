/*
 * Hosts a view model resolved from the dependency container and wires it to the page's lifecycle.
 * The constructor keeps the selected sensor file info, and each appearance makes the view model
 * the binding context. That triggers the binding-context handler, which passes the file info to
 * the view model's Init. Edits in the barometric and salinity entries then revalidate through the
 * view model.
 */
using LightInject;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.Models;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.DataAssistants;

namespace NordeTor.UI.Popups.DataAssistants;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PSCAssistantPopup : ContentPage
{
    readonly NordeTor.UI.Models.SensorSelectionInfo baseFileInfo;   //  logged file that led to us being here
    /// <summary>
    /// Resolved during construction, before the constructor body and InitializeComponent run.
    /// </summary>
    readonly PSCAssistantViewModel vm = Bootstrapper.Container.GetInstance<PSCAssistantViewModel>();

    public PSCAssistantPopup(NordeTor.UI.Models.SensorSelectionInfo parsedFileInfo)
    {
        InitializeComponent();
        baseFileInfo = parsedFileInfo;
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // This assignment raises OnBindingContextChanged, so Init receives the file info before
        // the view model's OnAppearing runs.
        BindingContext = vm;
        vm.OnAppearing();

    }
    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        vm.OnDisAppearing();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        if (vm == null)
        {
            return;
        }

        vm.Init(baseFileInfo);

    }
    private void Baro_Entry_TextChanged(object sender, TextChangedEventArgs e)
    {
        if(vm == null)
        {
            return;
        }
        // Every keystroke in either entry triggers the same revalidation call.
        vm.Validate(false);
    }
    private void Salinity_Entry_TextChanged(object sender, TextChangedEventArgs e)
    {
        if(vm == null)
        {
            return;
        }
        vm.Validate(false);
    }


    protected override bool OnBackButtonPressed()
    {
        //  disable the Back on Android
        return true;
    }
}
