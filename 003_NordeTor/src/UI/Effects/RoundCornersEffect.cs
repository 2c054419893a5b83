/*
 * Exposes a CornerRadius attached property that manages a routing effect resolved by the name
 * "Onset.RoundCornersEffect". Setting a positive radius adds the effect to the view, and setting 0
 * removes it.
 */
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Effects
{
    public class RoundCornersEffect : RoutingEffect
    {
        public RoundCornersEffect() : base("Onset.RoundCornersEffect")
        {
        }

        /// <summary>
        /// The default is 0.0f, so a view has no effect until a positive radius is set. Values must
        /// be floats for the getter's cast.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.CreateAttached("CornerRadius", typeof(float), typeof(RoundCornersEffect), 0.0f, propertyChanged: OnCornerRadiusChanged);

        public static float GetCornerRadius(BindableObject view)
        {
            return (float)view.GetValue(CornerRadiusProperty);
        }

        public static void SetCornerRadius(BindableObject view, float value)
        {
           view.SetValue(CornerRadiusProperty, value);
        }

        private static void OnCornerRadiusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Only View instances carry an Effects list, so other bindable objects ignore the
            // property.
            if (bindable is not View view)
            {
                return;
            }

            var radius = (float)newValue;
            var effect = view.Effects.OfType<RoundCornersEffect>().FirstOrDefault();

            // Checking for an existing effect keeps a view from gaining a second instance when the
            // radius changes, for example from 4 to 8.
            if (radius > 0 && effect is null)
            {
                view.Effects.Add(new RoundCornersEffect());
            }

            // A negative radius matches neither branch and leaves the effects unchanged.
            if (radius == 0 && effect is not null)
            {
                view.Effects.Remove(effect);
            }
        }
    }
}
