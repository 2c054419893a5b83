/*
 * Lets the user pick a sort order. Tapping a list item or checking a radio button hands that
 * SelectableData<OrderByMenuItem> to the view model's OnOrderBySelected. OK then runs
 * OrderByCommand with the view model's SelectedOrderByItem and navigates back.
 */
using NordeTor.UI.ViewModels;
using System.ComponentModel;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.BL.Models;
using NordeTor.UI.Controls.Components;
using Microsoft.Maui.Controls;
using System;
using Microsoft.Maui.Controls.Xaml;

namespace NordeTor.UI.Popups.PopupViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OrderbyPopupView : ContentView
    {
        /// <summary>
        /// Re-read from BindingContext on each access, so it follows context changes; it yields
        /// null if the context is not a BaseDevicesViewModel.
        /// </summary>
        BaseDevicesViewModel ViewModel => BindingContext as BaseDevicesViewModel;

        public OrderbyPopupView()
		{
			InitializeComponent();
		}

        private void OkClicked(object sender, EventArgs e)
        {
            var selectedSortOrder = ViewModel.SelectedOrderByItem ;

			// With nothing selected, OK does nothing and the popup stays open.
			if (selectedSortOrder == null)
			{
				return;
			}

			ViewModel.OrderByCommand.Execute(selectedSortOrder);

			// Navigation back runs only after the sort command has executed.
			Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack();
		}
        
        private void ListItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is not SelectableData<OrderByMenuItem> selectedSortOrder)
            {
                return;
            }

            // The tapped item is marked selected before the view model is told about it.
            selectedSortOrder.IsSelected = true;

            ViewModel.OnOrderBySelected(selectedSortOrder);
        }

        private void OnRadioButtonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
			var radioButton = sender as DrawnRadioButton;

			// Only a button becoming checked is handled; unchecking and other property changes are
			// ignored.
			if (e.PropertyName == nameof(DrawnRadioButton.IsChecked) && radioButton.IsChecked)
			{
                if ((radioButton.BindingContext as SelectableData<OrderByMenuItem>) is not SelectableData<OrderByMenuItem> selectedSortOrder)
                {
                    return;
                }

				ViewModel.OnOrderBySelected(selectedSortOrder);
			}
		}
    }
}
