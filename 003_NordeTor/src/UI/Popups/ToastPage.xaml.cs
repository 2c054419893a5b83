/*
 * Shows a short-lived message popup whose colour, icon and slide direction come from the toast
 * type and position given to the constructor. The constructor stores the position first, because
 * the animation setup and the style override both read it. It then fills in the label, colours and
 * icon, and starts a timer whose elapse hides the current dialog. Closing the toast earlier stops
 * that timer through OnDisappearing.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using NordeTor.UI.Enums;
using NordeTor.UI.Services.DialogService;
using LorraVex.Abstractions.Utilities;
using System.Collections.Generic;
using System.Timers;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace NordeTor.UI.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToastPage : BasePopupPage
    {
        private readonly System.Timers.Timer _timer = new System.Timers.Timer();
        /// <summary>
        /// Default glyph and font-resource key for each toast type, used only when no icon is
        /// passed in. The keys are the ToastType member names, so any other type name would fail
        /// the lookup in SetIcon.
        /// </summary>
        private Dictionary<string, (string font, string fontFamily)> _mapping = new()
        {
            { "Success", (((char)0xF058).ToString(), IconType.FontAwesome.ToString()) },
            { "Error", (((char)0xF057).ToString(), IconType.FontAwesome.ToString()) },
            { "Warning", (((char)0xE030).ToString(), IconType.Onset.ToString()) },
            { "Info", (((char)0xF05A).ToString(), IconType.FontAwesome.ToString()) }
        };

        private readonly ToastPosition _toastPosition;

        public ToastPage(string message, ToastType toastType, ToastDuration toastDuration = ToastDuration.Medium, string icon = "", IconType iconType = IconType.FontAwesome, ToastPosition toastPosition = ToastPosition.Bottom)
        {
            this.InitializeComponent();

            _toastPosition = toastPosition;

            // Must come after the assignment above, because the move animation's direction is read
            // from _toastPosition, which would otherwise still hold its default value.
            ConfigureAnimation();

            container.StrokeShape = new RoundRectangle()
            {
                CornerRadius = DeviceInfo.Current.Platform == DevicePlatform.iOS ? 25 : 50
            };

            this.CloseWhenBackgroundIsClicked = true;
            labelMsg.Text = message;
            SetToastBackgroundColor(toastType);

            SetIcon(icon, iconType, toastType);

            _timer.Elapsed += OnTimerElapsed;
            // The duration's enum value is treated as seconds, so a member whose value is 3 gives
            // a 3000 ms interval.
            _timer.Interval = (int)toastDuration * 1000;
            _timer.Start();
            BackgroundInputTransparent = false;
        }

        private void SetIcon(string icon, IconType iconType, ToastType toastType)
        {
            // A caller-supplied icon is paired with the font resource named by iconType; otherwise
            // both the glyph and the font resource come from _mapping for the toast type.
            labelIcon.FontFamily = !string.IsNullOrEmpty(icon) ? MauiUtilities.GetResource(iconType.ToString())?.ToString() : MauiUtilities.GetResource(_mapping[toastType.ToString()].fontFamily)?.ToString();
            labelIcon.Text = !string.IsNullOrEmpty(icon) ? icon : _mapping[toastType.ToString()].font;
        }

        protected void ConfigureAnimation()
        {
            this.BackgroundColor = Colors.Transparent;
            var animationType = _toastPosition == ToastPosition.Bottom ? Mopups.Enums.MoveAnimationOptions.Bottom : Mopups.Enums.MoveAnimationOptions.Top;
            this.Animation = new Mopups.Animations.MoveAnimation(animationType, animationType);
        }

        protected override void ConfigurePopupStyle(string styleName = "")
        {
            // The passed style name is ignored; the root layout style is chosen by position, so
            // top and bottom toasts each get their own layout.
            base.ConfigurePopupStyle(_toastPosition == ToastPosition.Top ? "ToastTopPopupRootLayoutStyle" : "ToastBottomPopupRootLayoutStyle");
        }

        protected override bool SkipBottomPadding() => true;

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // A toast closed sooner, e.g. by a background tap, stops its timer, which would
            // otherwise hide whatever popup is current when it elapses.
            _timer.Stop();
        }

        private void SetToastBackgroundColor(ToastType toastType)
        {
            switch (toastType)
            {
                case ToastType.Success:
                    container.BackgroundColor = Color.FromArgb("#51a351");
                    break;
                case ToastType.Error:
                    container.BackgroundColor = Color.FromArgb("#bd362f");
                    break;
                case ToastType.Info:
                    // Only Info takes its colours from app resources and also recolours the icon
                    // and message text; the other cases change just the background.
                    container.BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"];
                    labelIcon.TextColor = (Color)Application.Current.Resources["TertiaryTextColor"];
                    labelMsg.TextColor = (Color)Application.Current.Resources["TertiaryTextColor"];
                    break;
                case ToastType.Warning:
                    container.BackgroundColor = Color.FromArgb("#f89406");
                    break;
                // Types not listed keep the container's background from the markup.
                default:
                    return;
            }
        }

        private async void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The timer repeats by default, so it is stopped first and the dialog is hidden only
            // once per toast.
            _timer.Stop();
            await HideCurrentDialog();
        }
    }
}
