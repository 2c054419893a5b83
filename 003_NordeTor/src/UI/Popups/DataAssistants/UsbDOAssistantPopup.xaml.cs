/*
 * Hosts the USB DO data assistant as a page around a view model taken from the container. The
 * constructor only stores the sensor selection info; each OnAppearing hands it to the view model's
 * Init and then binds, and OnDisappearing notifies the view model. Text edits trigger validation,
 * the back button is blocked, and four combobox-opened handlers re-assign their current selection.
 */
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models;
using NordeTor.UI.ViewModels.DataAssistants;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Popups.DataAssistants;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class UsbDOAssistantPopup : ContentPage
{
    private readonly SensorSelectionInfo? baseFileInfo;
    /// <summary>
    /// Resolved once when the page is built, so the same view model instance is re-initialized on
    /// every appearance.
    /// </summary>
    private readonly UsbDOAssistantViewModel vm = Bootstrapper.Container.GetInstance<UsbDOAssistantViewModel>();

    public UsbDOAssistantPopup(SensorSelectionInfo parsedFileInfo)
    {
        baseFileInfo = parsedFileInfo;
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Init runs before BindingContext is set, so bindings first attach to the view model after
        // it has received the selection info.
        vm.Init(baseFileInfo);
        BindingContext = vm;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        vm.OnDisAppearing();
    }

    private void Entry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Before the first OnAppearing the binding context is not this view model, so early text
        // events are ignored.
        if (BindingContext is not UsbDOAssistantViewModel usbNativeDODataAssistantViewModel) return;
        usbNativeDODataAssistantViewModel.Validate(false);
    }

    /// <summary>
    /// Returning true reports the back press as handled, so the page stays open.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        //Block the back button here.
        return true;
    }

    //Manually toggle the selected indexer on combobox picker as a work around for new popup issue with mobile if the previous item was selected.
    private async void OnStartBaroCalPointOptionComboboxOpened(object sender, EventArgs e)
    {
        if (sender is not Syncfusion.Maui.Inputs.SfComboBox cb)
            return;

        if (cb.SelectedItem is not null)
        {
            var selectedValue = cb.SelectedItem;
            // Waits 50 ms after opening, then clears and restores the same item so the combobox
            // sees a selection change.
            await Task.Delay(50);
            cb.SelectedItem = null;
            cb.SelectedItem = selectedValue;
        }
    }

    /// <summary>
    /// Same delayed clear-and-restore as the starting barometric handler, for the ending
    /// calibration point combobox.
    /// </summary>
    private async void OnSelectedEndingCalibrationPointComboboxOpened(object sender, EventArgs e)
    {
        if (sender is not Syncfusion.Maui.Inputs.SfComboBox cb)
            return;

        if (cb.SelectedItem is not null)
        {
            var selectedValue = cb.SelectedItem;
            await Task.Delay(50);
            cb.SelectedItem = null;
            cb.SelectedItem = selectedValue;
        }
    }

    /// <summary>
    /// Same delayed clear-and-restore, for the ending barometric calibration combobox.
    /// </summary>
    private async void OnEndingBaroCalPointOptionComboboxOpened(object sender, EventArgs e)
    {
        if (sender is not Syncfusion.Maui.Inputs.SfComboBox cb)
            return;

        if (cb.SelectedItem is not null)
        {
            var selectedValue = cb.SelectedItem;
            await Task.Delay(50);
            cb.SelectedItem = null;
            cb.SelectedItem = selectedValue;
        }
    }

    /// <summary>
    /// Same delayed clear-and-restore, for the starting calibration point combobox.
    /// </summary>
    private async void OnSelectedStartingCalibrationPointComboboxOpened(object sender, EventArgs e)
    {
        if (sender is not Syncfusion.Maui.Inputs.SfComboBox cb)
            return;

        if (cb.SelectedItem is not null)
        {
            var selectedValue = cb.SelectedItem;
            await Task.Delay(50);
            cb.SelectedItem = null;
            cb.SelectedItem = selectedValue;
        }
    }
}
