namespace NordeTor.UI.Services.NavigationService
{
    /// <summary>
    /// How a page is shown when navigated to.
    /// </summary>
    public enum DisplayType
    {
        /// <summary>
        /// Shown above the current page as a popup.
        /// </summary>
        Popup,

        /// <summary>
        /// Pushed on the navigation stack of the main page.
        /// </summary>
        Page
    }
}
