namespace NordeTor.UI.Services.NavigationService
{
    /// <summary>
    /// A page that decides itself whether the back button may leave it.
    /// </summary>
    public interface IBackButtonNavigationAwarePage
    {
        /// <summary>
        /// Returns false to keep the page on screen when back is pressed.
        /// </summary>
        bool ShouldNaivgateBack();
    }
}
