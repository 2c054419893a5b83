/*
 * Popup that keeps the file-picking policy given at construction, passes it to its view model once
 * a matching binding context arrives, and re-applies the combo box selection after its dropdown
 * opens.
 */
using NordeTor.UI.ViewModels.DataAssistants;
using Syncfusion.Maui.Inputs;

namespace NordeTor.UI.Popups.DataAssistants;

public partial class PickDataFileForDataAssistantPopup : BasePopupPage
{
    private readonly PickFilePolicy pickFilePolicy;

    public PickDataFileForDataAssistantPopup(PickFilePolicy param)
    {
        InitializeComponent();
        pickFilePolicy = param;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Any other binding context, null included, is ignored, so Init runs only for this view
        // model type.
        if (BindingContext is not PickDataFileForDataAssistantViewModel viewModel)
        {
            return;
        }

        viewModel.Init(pickFilePolicy);
    }

    /// <summary>
    /// Workaround for SfComboBox: re-applies the selected item shortly after the dropdown opens.
    /// </summary>
    private async void OnComboboxOpened(object sender, EventArgs e)
    {
        if (sender is SfComboBox comboBox && comboBox.SelectedItem is not null)
        {
            object selected = comboBox.SelectedItem;

            // Waits 50 ms so the reset happens after the dropdown has started opening.
            await Task.Delay(50);
            // Clearing first makes restoring the same item an actual change of value.
            comboBox.SelectedItem = null;
            comboBox.SelectedItem = selected;
        }
    }
}
