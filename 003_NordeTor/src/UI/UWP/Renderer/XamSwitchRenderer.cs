/*
 * Styles the native toggle with the CustomToggle resource and sends state updates to
 * SetSwitchColorForState in three cases: when the element is attached, when IsToggled changes, and
 * when a ThemeChangedMessage arrives from the app messenger. The theme callback passes
 * changeForegroundColor as true, and the other two callers leave it false. Dispose unsubscribes
 * from the messenger before running the base cleanup.
 */
using Microsoft.Maui.Controls.Compatibility.Platform.UWP;
using Microsoft.Maui.Controls.Platform.UWP;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using LorraVex.Abstractions.Utilities;

namespace NordeTor.UI.UWP.Renderer
{
    public class XamSwitchRenderer : SwitchRenderer
    {
        protected override void OnElementChanged(Microsoft.Maui.Controls.Platform.ElementChangedEventArgs<Microsoft.Maui.Controls.Switch>? e)
        {
            base.OnElementChanged(e);
            if (base.Control == null || base.Element == null)
            {
                return;
            }

            GalraLio.AppMessenger.Subscribe<ThemeChangedMessage>(HandleThemeChanged());
            base.Control.Style = (Microsoft.UI.Xaml.Style)MauiUtilities.GetResource("CustomToggle");
            SetSwitchColorForState(Element.IsToggled);
        }

        /// <summary>
        /// The returned callback checks Element because a message can arrive after the element has
        /// been detached.
        /// </summary>
        Action<ThemeChangedMessage> HandleThemeChanged()
        {
            return message =>
            {
                if (Element != null)
                {
                    SetSwitchColorForState(Element.IsToggled, changeForegroundColor: true);
                }
            };
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // The name is compared through nameof, so only IsToggled changes lead to a colour
            // update; the base renderer handles every other property.
            if (e.PropertyName == nameof(Microsoft.Maui.Controls.Switch.IsToggled))
            {
                SetSwitchColorForState(Element.IsToggled);

            }
        }

        private void SetSwitchColorForState(bool ischecked, bool changeForegroundColor = false)
        {
            if (base.Control == null)
            {
                return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            GalraLio.AppMessenger.Unsubscribe<ThemeChangedMessage>(HandleThemeChanged());
            base.Dispose(disposing);

        }
    }
}
