/*
 * Lets the user pick device filters in a popup and passes each choice to the view model in the
 * binding context. List taps flip an item's selection, while checkbox and radio button changes
 * report only on becoming checked; all three paths end in OnFilterSelected. Apply runs the filter
 * command, then navigates back.
 */
using NordeTor.BL.Models;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using System.ComponentModel;
namespace NordeTor.UI.Popups.PopupViews;

public partial class DevicesFilterPopupView : ContentView
{
    public DevicesFilterPopupView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Is null when the binding context is not a BaseDevicesViewModel, and the handlers below
    /// assume it is set.
    /// </summary>
    private BaseDevicesViewModel ViewModel => BindingContext as BaseDevicesViewModel;

    private void ApplyClicked(object sender, EventArgs e)
    {
        ViewModel.ApplyFilterCommand.Execute(ViewModel.Filters);
        Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack();
    }

    private void ListItemTapped(object sender, ItemTappedEventArgs e)
    {
        // Taps on rows that are not filter entries are ignored.
        if (e.Item is not SelectableData<Filter> selectedItem)
        {
            return;
        }

        selectedItem.IsSelected = !selectedItem.IsSelected;
        ViewModel.OnFilterSelected(selectedItem);
    }

    private void SfCheckBoxPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        var checkBox = sender as CheckBox;
        // Unchecking makes no call, so only changes to checked reach the view model.
        if (e.PropertyName == nameof(checkBox.IsChecked) && checkBox.IsChecked)
        {
            var selectedItem = checkBox.BindingContext as SelectableData<Filter>;
            NotifyViewModel(selectedItem);
        }
    }

    private void RadioButtonPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        var radioButton = sender as DrawnRadioButton;
        if (e.PropertyName == nameof(radioButton.IsChecked) && radioButton.IsChecked)
        {
            var selectedItem = radioButton.BindingContext as SelectableData<Filter>;
            NotifyViewModel(selectedItem);
        }
    }

    private void NotifyViewModel(SelectableData<Filter> selectedItem)
    {
        // Skips controls whose binding context is not a filter entry.
        if (selectedItem is null)
        {
            return;
        }

        ViewModel.OnFilterSelected(selectedItem);
    }
}
