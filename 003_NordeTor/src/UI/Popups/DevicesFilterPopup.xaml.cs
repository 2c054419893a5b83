/*
 * Popup for choosing filters that works on a shared BaseDevicesViewModel. The constructor binds
 * the view model and calls SetOrderByAndFilterText on it. Row taps, grid taps, check boxes and
 * radio buttons all pass a SelectableData<Filter> to OnFilterSelected. Apply runs
 * ApplyFilterCommand with the view model's Filters, then closes the popup.
 */
using NordeTor.BL.Models;
using NordeTor.UI.ViewModels;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Popups;

public partial class DevicesFilterPopup : BasePopupPage
{
    public DevicesFilterPopup(BaseDevicesViewModel viewModel)
    {
        InitializeComponent();

        BindingContext = viewModel;
        viewModel.SetOrderByAndFilterText();
    }

    /// <summary>
    /// Null when BindingContext holds anything other than a BaseDevicesViewModel.
    /// </summary>
    public BaseDevicesViewModel ViewModel => BindingContext as BaseDevicesViewModel;

    void ApplyClicked(object sender, System.EventArgs e)
    {
        // The current Filters collection is the command parameter, and the dialog hides only after
        // Execute returns.
        ViewModel.ApplyFilterCommand.Execute(ViewModel.Filters);
        HideCurrentDialog();
    }

    void ListItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (e.Item is not SelectableData<Filter> selectableData) return;
        // The flag is flipped before notifying, so OnFilterSelected sees the new state.
        selectableData.IsSelected = !selectableData.IsSelected;
        ViewModel.OnFilterSelected(selectableData);
    }

    void CheckBoxPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (sender is CheckBox checkBox && e.PropertyName == CheckBox.IsCheckedProperty.PropertyName)
        {
            // Only a change to checked is reported; unchecking is not forwarded.
            if (checkBox.IsChecked)
            {
                var selectedItem = checkBox.BindingContext as SelectableData<Filter>;
                // A box bound to another type reports a new empty SelectableData<Filter>.
                NotifyViewModel(selectedItem ?? new SelectableData<Filter>());
            }
        }
    }

    void RadioButtonPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (sender is Controls.Components.DrawnRadioButton radioButton && e.PropertyName == Controls.Components.DrawnRadioButton.IsCheckedProperty.PropertyName)
        {
            // As with check boxes, only a change to checked is reported.
            if (radioButton.IsChecked)
            {
                var selectedItem = radioButton.BindingContext as SelectableData<Filter>;
                NotifyViewModel(selectedItem ?? new SelectableData<Filter>());
            }
        }
    }

    private void NotifyViewModel(SelectableData<Filter> selectedItem)
    {
        if (selectedItem == null) return;
        ViewModel.OnFilterSelected(selectedItem);
    }
    private void FilterItemGrid_Tapped(object sender, TappedEventArgs e)
    {
        if (sender is Grid grid)
        {
            var selectableData = grid.BindingContext as SelectableData<Filter>;
            if (selectableData == null) return;
            // Grid taps toggle just like ListItemTapped.
            selectableData.IsSelected = !selectableData.IsSelected;
            NotifyViewModel(selectableData as SelectableData<Filter> ?? new SelectableData<Filter>());
        }
    }
}
