/*
 * Defines three attached properties that store a tab's badge text, background colour and text
 * colour on any bindable object, each with a static Get/Set pair.
 */
namespace NordeTor.UI.Controls.Components
{
    /// <summary>
    /// Attached properties that put a badge on a tab: its text and its colours. A tab without
    /// badge text shows no badge.
    /// </summary>
    public static class TabBadge
    {
        /// <summary>
        /// Defaults to null, which counts as no badge text.
        /// </summary>
        public static readonly BindableProperty BadgeTextProperty =
            BindableProperty.CreateAttached("BadgeText", typeof(string), typeof(TabBadge), default(string));

        /// <summary>
        /// Transparent by default, so a badge whose colour was never set has no visible background.
        /// </summary>
        public static readonly BindableProperty BadgeColorProperty =
            BindableProperty.CreateAttached("BadgeColor", typeof(Color), typeof(TabBadge), Colors.Transparent);

        /// <summary>
        /// Defaults to white.
        /// </summary>
        public static readonly BindableProperty BadgeTextColorProperty =
            BindableProperty.CreateAttached("BadgeTextColor", typeof(Color), typeof(TabBadge), Colors.White);

        public static string GetBadgeText(BindableObject view) => (string)view.GetValue(BadgeTextProperty);

        /// <summary>
        /// The Get/Set names follow the attached-property pattern that XAML uses to resolve
        /// TabBadge.BadgeText on an element.
        /// </summary>
        public static void SetBadgeText(BindableObject view, string value) => view.SetValue(BadgeTextProperty, value);

        public static Color GetBadgeColor(BindableObject view) => (Color)view.GetValue(BadgeColorProperty);

        public static void SetBadgeColor(BindableObject view, Color value) => view.SetValue(BadgeColorProperty, value);

        public static Color GetBadgeTextColor(BindableObject view) => (Color)view.GetValue(BadgeTextColorProperty);

        public static void SetBadgeTextColor(BindableObject view, Color value) => view.SetValue(BadgeTextColorProperty, value);
    }
}
