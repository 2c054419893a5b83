using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Services.NavigationService
{
    /// <summary>
    /// Shows pages and popups by view model type or by key, and builds the main navigation.
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Maps a view model type to the page that shows it.
        /// </summary>
        INavigationService ConfigureMapping(Type viewModel, Type page);

        /// <summary>
        /// Maps a key to a page that is opened by name.
        /// </summary>
        INavigationService ConfigureMapping(string key, Type page);

        /// <summary>
        /// Builds the main page from the given sections.
        /// </summary>
        INavigationService InitializeNavigation(IEnumerable<INavigationPage> navigationPages);

        Page GetMainPage();

        /// <summary>
        /// Shows the section at the given position.
        /// </summary>
        void JumpToSection(int index);

        /// <summary>
        /// Completes with false when the page could not be built or shown.
        /// </summary>
        Task<bool> NavigateToAsync<TViewModel>(DisplayType displayType);

        /// <summary>
        /// Completes with false when the page could not be built or shown.
        /// </summary>
        Task<bool> NavigateToAsync<TViewModel>(object navigationData, DisplayType displayType = DisplayType.Page);

        /// <summary>
        /// Completes with false when the page could not be built or shown.
        /// </summary>
        Task<bool> NavigateToAsync(string key, DisplayType displayType = DisplayType.Page, object navigationData = null);

        Task NavigateBack();

        Task PopToRoot();

        Task PushPopupAsync(Page page);

        Task PopPopupAsync();

        Task PopAllPopup();

        /// <summary>
        /// Closes the popup on top.
        /// </summary>
        Task HideDialog();

        /// <summary>
        /// Closes the popup or modal page on top.
        /// </summary>
        Task RemoveModalPageAsync();
    }
}
