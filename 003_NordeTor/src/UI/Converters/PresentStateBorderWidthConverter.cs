/*
 * Turns a presence state into a border width. As a side effect, it starts or stops the animation
 * of the AnimatedBorder passed as the parameter. Present gives width 2 and an animation in the
 * theme's PrimaryColor, while any other state gives width 0 and cancels the animation.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

using NordeTor.UI.Controls.Components;
using LorraVex.Devices.States;
using Application = Microsoft.Maui.Controls.Application;

namespace NordeTor.UI.Converters
{
    public class PresentStateBorderWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be the AnimatedBorder itself, because the conversion also
            // starts or stops its border animation.
            var roundedCornerView = ((AnimatedBorder)parameter);
            // The value must be a PresenseState. Each conversion calls StartBorderAnimation or
            // CancelBorderAnimation again, even when the state has not changed.
            if ((PresenseState)value == PresenseState.Present)
            {
                // PrimaryColor must exist in the application resources and hold a Color, or the
                // cast fails.
                roundedCornerView.StartBorderAnimation((Color)Application.Current.Resources["PrimaryColor"]);
                return 2;
            }
            else
            {
                roundedCornerView.CancelBorderAnimation();
                return 0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 0;
        }
    }
}
