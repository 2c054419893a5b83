// Stands in for the Windows platform's WebView (WebView2): the sign-in popup (OAuthPopup) shows a
// WebView whose Source is the sign-in page, cancels the Navigating of the app's redirect address
// and reads that address's query. This host has no browser to render a page in, so the WebView's
// handler only goes where a browser goes: it asks for the page, follows its redirects one by
// one, and raises Navigating before each address and Navigated once a page has come.
using Microsoft.Maui;
using Microsoft.Maui.Handlers;

namespace MauiHost
{
    /// <summary>
    /// The WebView's handler on this host; its platform view is the HTTP client that fetches the
    /// pages. The app registers it for WebView, and <see cref="HostPlatform.Show"/> gives it to
    /// each WebView that comes into the window.
    /// </summary>
    public class HostWebViewHandler : ViewHandler<IWebView, HttpClient>, IWebViewDelegate
    {
        /// <summary>
        /// Redirects followed for one page at most, as a browser stops after some.
        /// </summary>
        const int MaximumRedirects = 20;

        public static IPropertyMapper<IWebView, HostWebViewHandler> Mapper = new PropertyMapper<IWebView, HostWebViewHandler>(ViewMapper)
        {
            [nameof(IWebView.Source)] = MapSource,
        };

        public HostWebViewHandler() : base(Mapper)
        {
        }

        /// <summary>
        /// The client follows no redirect by itself: each one is a navigation of its own.
        /// </summary>
        protected override HttpClient CreatePlatformView()
        {
            return new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        }

        protected override void DisconnectHandler(HttpClient platformView)
        {
            platformView.Dispose();
            base.DisconnectHandler(platformView);
        }

        /// <summary>
        /// Loads the WebView's source; an address source calls LoadUrl.
        /// </summary>
        static void MapSource(HostWebViewHandler handler, IWebView webView)
        {
            webView.Source?.Load(handler);
        }

        public void LoadUrl(string url)
        {
            _ = NavigateAsync(url);
        }

        /// <summary>
        /// There is no page to show HTML in; it counts as a page that has come.
        /// </summary>
        public void LoadHtml(string html, string baseUrl)
        {
            VirtualView?.Navigated(WebNavigationEvent.NewPage, baseUrl, WebNavigationResult.Success);
        }

        /// <summary>
        /// Goes to the address: Navigating first (a cancel stops here, as it does in a browser),
        /// then the request; a redirect is a new navigation to its Location, and any other answer
        /// ends with Navigated, a success for a 2xx answer.
        /// </summary>
        async Task NavigateAsync(string url)
        {
            var webView = VirtualView;
            var client = PlatformView;

            for (var redirects = 0; webView != null && client != null && !string.IsNullOrEmpty(url); redirects++)
            {
                if (webView.Navigating(WebNavigationEvent.NewPage, url))
                {
                    return;
                }

                WebNavigationResult result;
                try
                {
                    using (var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                    {
                        var location = response.Headers.Location;
                        if ((int)response.StatusCode / 100 == 3 && location != null && redirects < MaximumRedirects)
                        {
                            url = new Uri(new Uri(url), location).AbsoluteUri;
                            continue;
                        }

                        result = response.IsSuccessStatusCode ? WebNavigationResult.Success : WebNavigationResult.Failure;
                    }
                }
                catch (TaskCanceledException)
                {
                    result = WebNavigationResult.Timeout;
                }
                catch (Exception ex) when (ex is HttpRequestException || ex is InvalidOperationException || ex is ObjectDisposedException)
                {
                    result = WebNavigationResult.Failure;
                }

                webView.Navigated(WebNavigationEvent.NewPage, url, result);
                return;
            }
        }
    }
}
