// Stand-in for Mopups (not served by any registry here), written from its callers: the dialog and
// navigation services push popup pages, pop the top one or all of them, and read PopupStack.
using Mopups.Pages;

namespace Mopups.Services
{
    /// <summary>
    /// Showing and taking down popup pages.
    /// </summary>
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);
    }

    /// <summary>
    /// The popup service: a stack of the popups shown, the top one in front.
    /// </summary>
    public class MopupService : IPopupNavigation
    {
        private readonly List<PopupPage> _popupStack = new List<PopupPage>();

        public static IPopupNavigation Instance { get; } = new MopupService();

        public IReadOnlyList<PopupPage> PopupStack => _popupStack;

        /// <summary>
        /// Shows the page over the app's pages and over earlier popups.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (_popupStack.Contains(page))
            {
                throw new InvalidOperationException("This popup is shown already.");
            }

            // The popup is shown over the app's window as one of its elements: it takes its
            // resources from there, its views get what the window gives its views, and it appears
            // only once it is in a window of the app.
            if (page.Parent == null && Application.Current != null)
            {
                ((Element)Application.Current.Windows.FirstOrDefault() ?? Application.Current).AddLogicalChild(page);
            }
            _popupStack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Takes down the top popup.
        /// </summary>
        public Task PopAsync(bool animate = true)
        {
            if (_popupStack.Count == 0)
            {
                throw new InvalidOperationException("No popup is shown.");
            }
            return RemoveAsync(_popupStack[_popupStack.Count - 1]);
        }

        /// <summary>
        /// Takes down every popup, the top one first.
        /// </summary>
        public async Task PopAllAsync(bool animate = true)
        {
            while (_popupStack.Count > 0)
            {
                await RemoveAsync(_popupStack[_popupStack.Count - 1]);
            }
        }

        private Task RemoveAsync(PopupPage page)
        {
            _popupStack.Remove(page);
            page.SendDisappearing();
            if (page.Parent is Window || page.Parent is Application)
            {
                page.Parent.RemoveLogicalChild(page);
            }
            return Task.CompletedTask;
        }
    }
}
