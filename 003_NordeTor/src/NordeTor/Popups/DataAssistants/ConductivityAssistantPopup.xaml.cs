/*
 * A MAUI page for the conductivity data assistant. It takes the view model from the container and
 * keeps the sensor selection it was constructed with. Each time it appears, it makes the view
 * model its binding context and initializes it with that selection. Tapping a label checks the
 * radio button held in its tap gesture's CommandParameter. Three combo box open handlers put back
 * the current selection after a short wait.
 */
using LightInject;
using NordeTor.UI.ViewModels.DataAssistants;
using NordeTor.UI;
using NordeTor.UI.Models;
using NordeTor.UI.Utilities;
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Inputs;

namespace NordeTor.UI.Popups.DataAssistants;

public partial class ConductivityAssistantPopup : ContentPage
{
    private readonly SensorSelectionInfo baseFileInfo;

    /// <summary>
    /// Resolved once, when the page instance is created, so every later appearance reuses this same
    /// view model.
    /// </summary>
    private readonly ConductivityAssistantViewModel vm = Bootstrapper.Container.GetInstance<ConductivityAssistantViewModel>();

    public ConductivityAssistantPopup(SensorSelectionInfo parsedFileInfo)
    {
        InitializeComponent();
        baseFileInfo = parsedFileInfo;
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        BindingContext = vm;
        // Runs on every appearance, not only the first, so Init is called again each time the page
        // is shown.
        vm.Init(baseFileInfo);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // The cast throws InvalidCastException if the binding context is anything other than this
        // view model type; null passes.
        _ = (ConductivityAssistantViewModel)BindingContext;
    }

    /// <summary>
    /// Only the first gesture recognizer on the label is checked; if it is not a
    /// TapGestureRecognizer, nothing happens.
    /// </summary>
    private void RadioButtonText_Tapped(object sender, TappedEventArgs e)
    {
        // The sender is the Label that was tapped
        if (sender is Label labelLeft)
        {
            // Find the TapGestureRecognizer attached to the Label
            var tapGestureRecognizer = labelLeft.GestureRecognizers.FirstOrDefault() as TapGestureRecognizer;

            // Retrieve the SfRadioButton from the CommandParameter
            if (tapGestureRecognizer != null && tapGestureRecognizer.CommandParameter is SfRadioButton radioButton)
            {
                // Update the IsChecked property of the SfRadioButton
                radioButton.IsChecked = true;
            }
        }
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the hardware back press as handled, so the page is not left this
        // way.
        return true;
    }

    private async void OnStartingCalibrationComboboxOpened(object sender, EventArgs e)
    {
        if (sender is SfComboBox comboBox && comboBox.SelectedItem != null)
        {
            var selected = comboBox.SelectedItem;

            // The item is captured before the wait, so after 50 ms that item is restored even if
            // the selection changed meanwhile.
            await Task.Delay(50);

            // Reset and re-set to force visual update
            comboBox.SelectedItem = null;
            comboBox.SelectedItem = selected;
        }
    }

    /// <summary>
    /// Same capture, wait, clear and restore steps as the starting calibration handler.
    /// </summary>
    private async void OnEndingCalibrationComboboxOpened(object sender, EventArgs e)
    {
        if (sender is SfComboBox comboBox && comboBox.SelectedItem != null)
        {
            var selected = comboBox.SelectedItem;

            await Task.Delay(50);

            // Reset and re-set to force visual update
            comboBox.SelectedItem = null;
            comboBox.SelectedItem = selected;
        }
    }

    /// <summary>
    /// Same steps again, applied to the conductivity series combo box.
    /// </summary>
    private async void OnConductivitySeriesComboboxOpened(object sender, EventArgs e)
    {
        if (sender is SfComboBox comboBox && comboBox.SelectedItem != null)
        {
            var selected = comboBox.SelectedItem;

            await Task.Delay(50);

            // Reset and re-set to force visual update
            comboBox.SelectedItem = null;
            comboBox.SelectedItem = selected;
        }
    }
}
