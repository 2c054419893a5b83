/*
 * Shows a popup where the user picks how to sort devices from a list bound to
 * BaseDevicesViewModel. A row tap, a grid tap or a checked radio button each passes the item to
 * OnOrderBySelected, so the view model holds the pending choice. OK then runs OrderByCommand with
 * that choice, closes the dialog and records an "HC_Sort" event. The constructor sets
 * BindingContext before calling SetOrderByAndFilterText, because ViewModel reads it.
 */
using NordeTor.BL.Models;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Popups;

public partial class OrderbyPopup : BasePopupPage
{
    public OrderbyPopup(BaseDevicesViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;

        ViewModel.SetOrderByAndFilterText();
    }

    /// <summary>
    /// Cast with as, so this yields null when BindingContext is not a BaseDevicesViewModel.
    /// </summary>
    public BaseDevicesViewModel ViewModel => BindingContext as BaseDevicesViewModel;

    private void OkClicked(object sender, EventArgs e)
    {
        SelectableData<OrderByMenuItem> selectedItem = ViewModel.SelectedOrderByItem;

        // With nothing chosen yet, OK leaves the popup open and sends no command or event.
        if (selectedItem == null)
        {
            return;
        }

        ViewModel.OrderByCommand.Execute(selectedItem);

        INavigationService navigationService = Bootstrapper.Container.GetInstance<INavigationService>();
        HideCurrentDialog();

        // The event's sortBy property carries the chosen item's DisplayString.
        var properties = new Dictionary<string, object>() { { "sortBy", selectedItem.Data.DisplayString } };
        BaseViewModel.RecordMixpanelEvent("HC_Sort", "Devices", properties);
    }

    private void ListItemTapped(object sender, ItemTappedEventArgs e)
    {
        SelectableData<OrderByMenuItem> selectedItem = e.Item as SelectableData<OrderByMenuItem>;
        UpdateItemSelection(selectedItem);
    }

    private void OnRadioButtonPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        DrawnRadioButton checkBox = sender as DrawnRadioButton;

        // Only a button turning checked counts; the uncheck event fired on the previous button is
        // ignored.
        if (e.PropertyName == "IsChecked" && checkBox.IsChecked)
        {
            SelectableData<OrderByMenuItem> selectedItem = checkBox.BindingContext as SelectableData<OrderByMenuItem>;

            if (selectedItem == null)
            {
                return;
            }

            ViewModel.OnOrderBySelected(selectedItem);
        }
    }

    private void UpdateItemSelection(SelectableData<OrderByMenuItem> selectedItem)
    {
        if (selectedItem == null)
        {
            return;
        }

        // Marks the row as chosen before the view model stores it as the pending sort order.
        selectedItem.IsSelected = true;
        ViewModel.OnOrderBySelected(selectedItem);
    }

    private void CollectionView_TapGestureRecognizer_OnTapped(object sender, TappedEventArgs e)
    {
        if (sender is Grid gridView)
        {
            SelectableData<OrderByMenuItem> selectedItem = gridView.BindingContext as SelectableData<OrderByMenuItem>;
            UpdateItemSelection(selectedItem);
        }
    }
}
