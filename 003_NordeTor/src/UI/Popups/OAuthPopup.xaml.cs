using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.ViewModels.Settings;

namespace NordeTor.UI.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OAuthPopup : BasePopupPage
{
    const string oAuthPartialUrl = "/oauth/authorize";
    OAuthPopupViewModel _viewModel;

    public OAuthPopup()
    {
        InitializeComponent();
        webView.Navigating += OnNavigating;
        webView.Navigated += OnNavigated;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        _viewModel = (OAuthPopupViewModel)BindingContext;
    }


    private void OnNavigating(object sender, WebNavigatingEventArgs webNavigatingEventArgs)
    {
#if WINDOWS
        if (webView.Handler?.PlatformView is Microsoft.UI.Xaml.Controls.WebView2 webView2)
        {
            if (webNavigatingEventArgs.Url == _viewModel.NghlLoginUrl)
            {
                webView2.CoreWebView2.CookieManager.DeleteAllCookies();
            }
        }
#endif
        if (!string.IsNullOrEmpty(webNavigatingEventArgs.Url) && webNavigatingEventArgs.Url.StartsWith("https://redirect.example")
            && _viewModel != null)
        {
            webNavigatingEventArgs.Cancel = true;
            _viewModel.ParseResponseCommand.Execute(webNavigatingEventArgs.Url);
        }
    }

    private void OnNavigated(object sender, WebNavigatedEventArgs webNavigatedEventArgs)
    {
        if (string.IsNullOrEmpty(webNavigatedEventArgs.Url) || _viewModel is null)
            return;

        _viewModel.IsWebPageLoaded = true;

        if (webNavigatedEventArgs.Url.Contains(oAuthPartialUrl))
        {
            _viewModel.IsCancellationAllowed = false;
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        webView.Navigating -= OnNavigating;
        webView.Navigated -= OnNavigated;
    }
}
