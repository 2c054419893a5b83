/*
 * Gives every popup the same look and behavior: a move animation chosen by platform, a dark
 * translucent backdrop, tapping hides the keyboard, and tapping the backdrop does not close the
 * popup. Each time the popup appears it looks up a style resource, applies it to Content, and on
 * iOS adds bottom padding unless a subclass opts out. Hiding goes through the dialog service taken
 * from the container. Back presses go to the current navigation page when that page implements the
 * back-aware interface.
 */
namespace NordeTor.UI.Popups;

using LightInject;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Mopups.Animations;
using Mopups.Animations.Base;
using Mopups.Enums;
using Mopups.Pages;
using NordeTor.UI.Services.DialogService;
using NordeTor.UI.Utilities;
using LorraVex.Abstractions.Utilities;
using System.Threading.Tasks;

public class BasePopupPage : PopupPage
{
    private Style _style;
    private bool _skipBottomPadding;

    public BasePopupPage()
    {
        // On MacCatalyst the popup moves in and out at the center with short durations. On other
        // platforms it slides from the bottom.
        if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
        {
            Animation = new MoveAnimation
            {
                DurationIn = 50,
                DurationOut = 200,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true,
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
            };
        }
        else
        {
            Animation = new MoveAnimation
            {
                DurationIn = 400,
                DurationOut = 300,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true,
                PositionIn = MoveAnimationOptions.Bottom,
                PositionOut = MoveAnimationOptions.Bottom
            };
        }

        BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);

        if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
        {
            HasSystemPadding = true;
        }

        HideSoftInputOnTapped = true;
        CloseWhenBackgroundIsClicked = false;
    }

    protected virtual void ConfigurePopupStyle(string styleName = "")
    {
        // A null or empty name falls back to "BottomPopupRootLayoutStyle".
        _style = string.IsNullOrEmpty(styleName) ? (Style)MauiUtilities.GetResource("BottomPopupRootLayoutStyle") : (Style)MauiUtilities.GetResource(styleName);
    }

    protected virtual bool SkipBottomPadding()
    {
        return false;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // No name is passed here, so the default style applies unless a subclass overrides
        // ConfigurePopupStyle.
        ConfigurePopupStyle();
        Content.Style = _style;

        if (DeviceInfo.Current.Platform == DevicePlatform.iOS && !SkipBottomPadding())
        {
            if (Content is Layout layout)
            {
                // Only bottom padding is set: 20 when the top system inset is above 20 (for
                // example, 47 gives 20), and 0 otherwise.
                layout.Padding = new Thickness(0, 0, 0, SystemPadding.Top > 20 ? 20 : 0);
            }
        }
    }

    protected virtual async Task HideCurrentDialog()
    {
        var dialogService = Bootstrapper.Container.GetInstance<IDialogService>();
        await dialogService.Hide();
    }

    protected override bool OnBackButtonPressed()
    {
        NavigationPage parentNavPage = Application.Current.MainPage as NavigationPage;

        // Back-aware pages decide the result through ShouldNaivgateBack. Other pages fall back to
        // the base popup handling.
        if (parentNavPage.CurrentPage is NordeTor.UI.Services.NavigationService.IBackButtonNavigationAwarePage)
        {
            return (parentNavPage.CurrentPage as NordeTor.UI.Services.NavigationService.IBackButtonNavigationAwarePage).ShouldNaivgateBack();
        }
        else
        {
            return base.OnBackButtonPressed();
        }
    }
}
