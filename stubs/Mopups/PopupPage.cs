// Stand-in for Mopups (not served by any registry here), written from its callers: BasePopupPage,
// DialogPage, ToastPage and the popups derive from PopupPage and set CloseWhenBackgroundIsClicked,
// BackgroundInputTransparent, HasSystemPadding, Animation and read SystemPadding.
using Mopups.Animations.Base;

namespace Mopups.Pages
{
    /// <summary>
    /// A page shown over the current page by the popup service.
    /// </summary>
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public static readonly BindableProperty BackgroundInputTransparentProperty =
            BindableProperty.Create(nameof(BackgroundInputTransparent), typeof(bool), typeof(PopupPage), false);

        public static readonly BindableProperty HasSystemPaddingProperty =
            BindableProperty.Create(nameof(HasSystemPadding), typeof(bool), typeof(PopupPage), true);

        public static readonly BindableProperty SystemPaddingProperty =
            BindableProperty.Create(nameof(SystemPadding), typeof(Thickness), typeof(PopupPage), default(Thickness));

        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage), null);

        /// <summary>True when a tap on the background outside the content closes the popup.</summary>
        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        /// <summary>True when taps on the background reach the page below.</summary>
        public bool BackgroundInputTransparent
        {
            get => (bool)GetValue(BackgroundInputTransparentProperty);
            set => SetValue(BackgroundInputTransparentProperty, value);
        }

        /// <summary>True when the content keeps clear of the system bars.</summary>
        public bool HasSystemPadding
        {
            get => (bool)GetValue(HasSystemPaddingProperty);
            set => SetValue(HasSystemPaddingProperty, value);
        }

        /// <summary>The space the system bars take; none on this desktop host.</summary>
        public Thickness SystemPadding
        {
            get => (Thickness)GetValue(SystemPaddingProperty);
            internal set => SetValue(SystemPaddingProperty, value);
        }

        /// <summary>How the popup moves in and out.</summary>
        public IPopupAnimation Animation
        {
            get => (IPopupAnimation)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }
    }
}
