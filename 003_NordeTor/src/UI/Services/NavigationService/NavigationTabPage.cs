using System;
using Microsoft.Maui.Controls;
using NordeTor.UI.Models;

namespace NordeTor.UI.Services.NavigationService
{
    /// <summary>
    /// A section of the main navigation; raises change notifications so the menu restyles when
    /// the selection or the badge changes.
    /// </summary>
    public class NavigationTabPage : ObservableObject, INavigationPage
    {
        bool _isBadgeShowing;
        bool _isSelected;

        public Type Page { get; set; }

        public Type ViewModel { get; set; }

        public string Title { get; set; }

        public FontImageSource Icon { get; set; }

        public bool IsBadgeShowing
        {
            get => _isBadgeShowing;
            set => SetProperty(ref _isBadgeShowing, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
