using System;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Services.NavigationService
{
    /// <summary>
    /// One section of the main navigation (a tab or a menu entry).
    /// </summary>
    public interface INavigationPage
    {
        /// <summary>
        /// Type of the page the section shows.
        /// </summary>
        Type Page { get; set; }

        /// <summary>
        /// Type of the view model the page is bound to, resolved from the container.
        /// </summary>
        Type ViewModel { get; set; }

        string Title { get; set; }

        FontImageSource Icon { get; set; }

        bool IsBadgeShowing { get; set; }

        bool IsSelected { get; set; }
    }
}
