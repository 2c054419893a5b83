/*
 * A popup for parsing a CSV file in a data assistant, which hands the file info given to its
 * constructor to its view model once a binding context is set. The combo-box handlers keep each
 * option's IsSelected flag in step with the control's selection. When a dropdown opens, they clear
 * and restore its current item so its checkbox shows as checked. Every handler catches its
 * exceptions and logs them instead of rethrowing.
 */
using NordeTor.UI.Models.Options;
using NordeTor.UI.Popups;
using NordeTor.UI.ViewModels.DataAssistants;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.Inputs.DropDownControls;

namespace NordeTor.UI.Popups.DataAssistants;

public partial class ParseCSVFileForDataAssistantPopup : BasePopupPage
{
    /// <summary>
    /// Held from construction until a view model arrives, then passed to that view model's Init.
    /// </summary>
    ImportCSVFileInfo _fileInfo;

    public ParseCSVFileForDataAssistantPopup(ImportCSVFileInfo fileInfo)
    {
        InitializeComponent();
        _fileInfo = fileInfo;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // A direct cast, so a binding context of any other type throws here, while a null context
        // returns early below.
        var vm = (ParseCSVFileForDataAssistantViewModel)BindingContext;
        if (vm == null)
        {
            return;
        }

        // Initialize the view with the chosen info
        vm.Init(_fileInfo);
    }

    async void OnComboboxOpened(object sender, EventArgs e)
    {
        try
        {
            if (sender is SfComboBox comboBox)
            {
                var selectedItem = comboBox.SelectedItem;

                if (selectedItem != null)
                {
                    var selected = comboBox.SelectedItem;
                    await Task.Delay(50);
                    comboBox.SelectedItem = null;

                    //IMPORTANT: This sets the selected item back to what it was,
                    //this is needed so that the checkbox is checked
                    comboBox.SelectedItem = selected;
                }
            }
        }
        catch (Exception error)
        {
            // Only the stack trace is logged, and the exception is swallowed, so a failure leaves
            // the dropdown open with its selection unchanged.
            NordeTor.BL.Helpers.ApplicationLogger._LogError(this, "Failed to open Column Combobox: " + error.StackTrace, "", nameof(OnComboboxOpened));
        }
    }

    /// <summary>
    /// Removed options are cleared before added ones are set. In single selection, switching from
    /// option A to B gives A IsSelected false and B true. A null RemovedItems or AddedItems list is
    /// skipped.
    /// </summary>
    private void TimezoneCombo_OnSelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
    {
        try
        {

            if (e.RemovedItems != null)
            {
                foreach (var item in e.RemovedItems)
                {
                    if (item is IOptionItem opItem)
                    {
                        opItem.IsSelected = false;
                    }
                }
            }
            if (e.AddedItems != null)
            {
                foreach (var item in e.AddedItems)
                {
                    if (item is IOptionItem optItem)
                    {
                        optItem.IsSelected = true;
                    }
                }
            }
        }
        catch (Exception error)
        {
            NordeTor.BL.Helpers.ApplicationLogger._LogError(this, "Timezone Combo Selection Changed : " + error.StackTrace, "", nameof(TimezoneCombo_OnSelectionChanged));
        }
    }

    /// <summary>
    /// Same mirroring as the timezone handler, for the data column dropdowns.
    /// </summary>
    void DropDownListBase_OnSelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
    {
        try
        {
            if (e.RemovedItems != null)
            {
                foreach (var item in e.RemovedItems)
                {
                    if (item is IOptionItem opItem)
                    {
                        opItem.IsSelected = false;
                    }
                }
            }
            if (e.AddedItems != null)
            {
                foreach (var item in e.AddedItems)
                {
                    if (item is IOptionItem optItem)
                    {
                        optItem.IsSelected = true;
                    }
                }
            }
        }
        catch (Exception error)
        {
            NordeTor.BL.Helpers.ApplicationLogger._LogError(this, "Data Column combo OnSelectionChanged : " + error.StackTrace, "", nameof(DropDownListBase_OnSelectionChanged));
        }
    }


    /// <summary>
    /// Same clear-and-restore as OnComboboxOpened, applied to the timezone combo. A box with
    /// nothing selected is left untouched.
    /// </summary>
    async void TimezoneCombo_DropdownOpened(object sender, System.EventArgs e)
    {
        try
        {
            if (sender is SfComboBox comboBox)
            {
                var selectedItem = comboBox.SelectedItem;

                if (selectedItem != null)
                {
                    var selected = comboBox.SelectedItem;
                    // The item restored is the one captured before this 50 ms wait, even if the
                    // selection changes during the wait.
                    await Task.Delay(50);
                    comboBox.SelectedItem = null;

                    //IMPORTANT: This sets the selected item back to what it was,
                    //this is needed so that the checkbox is checked
                    comboBox.SelectedItem = selected;
                }
            }
        }
        catch (Exception error)
        {
            NordeTor.BL.Helpers.ApplicationLogger._LogError(this, "Failed to open Timezone Combobox: : " + error.StackTrace, "", nameof(TimezoneCombo_DropdownOpened));
        }
    }
}
