// Stand-in for CommunityToolkit.Maui (not served by any registry here), written from its callers:
// a popup is shown with page.ShowPopupAsync(popup), which ends with the result the popup is closed
// with (CloseAsync).
namespace CommunityToolkit.Maui.Views
{
    /// <summary>
    /// A view shown over a page until it is closed.
    /// </summary>
    public class Popup : ContentView
    {
        private TaskCompletionSource<object> _closed = new TaskCompletionSource<object>();

        /// <summary>
        /// Ends when the popup is closed, with the result it is closed with.
        /// </summary>
        internal Task<object> Closed => _closed.Task;

        /// <summary>
        /// Closes the popup with the given result.
        /// </summary>
        public Task CloseAsync(object result = null, CancellationToken token = default)
        {
            _closed.TrySetResult(result);
            return Task.CompletedTask;
        }

        internal void Reset()
        {
            if (_closed.Task.IsCompleted)
            {
                _closed = new TaskCompletionSource<object>();
            }
        }
    }
}

namespace CommunityToolkit.Maui.Extensions
{
    using CommunityToolkit.Maui.Views;

    /// <summary>
    /// Showing popups over a page.
    /// </summary>
    public static class PopupExtensions
    {
        /// <summary>
        /// Shows the popup modally over the page and ends, after it is taken down, with the result
        /// the popup was closed with.
        /// </summary>
        public static async Task<object> ShowPopupAsync(this Page page, Popup popup, CancellationToken token = default)
        {
            popup.Reset();
            var host = new ContentPage { Content = popup, BackgroundColor = Colors.Transparent };
            await page.Navigation.PushModalAsync(host, false);
            using (token.Register(() => popup.CloseAsync()))
            {
                var result = await popup.Closed;
                await page.Navigation.PopModalAsync(false);
                return result;
            }
        }
    }
}
