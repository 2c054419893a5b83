using Colors = Microsoft.Maui.Graphics.Colors;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Devices;
using LorraVex.Devices.States;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Triggers;

/// <summary>
/// Animates a tile's border toward the primary color and keeps repeating while the bound device is
/// offline.
/// </summary>
public class BlinkTriggerAction : TriggerAction<VisualElement>
{
    /// <summary>
    /// The sender must be an AnimatedBorder with a solid-color Stroke, or the casts throw.
    /// </summary>
    protected override void Invoke(VisualElement sender)
    {
        // Cast the sender (the VisualElement being animated) to AnimatedBorder
        var element = (AnimatedBorder)sender;

        // Check if the animation is already running
        if (!element.AnimationIsRunning($"{element.Id}-Blink"))
        {
            // Create a color based on the resource color "PrimaryColor"
            var color = (Color)Application.Current.Resources["PrimaryColor"];

            // Set the stroke thickness for the element
            element.StrokeThickness = 2;

            // Create a new animation for the element's stroke color
            var animation = new Animation();

            // Define the animation for the stroke color's red component
            animation.Add(0, 1,new Animation(
                v => element.Stroke = new Color((float)v, ((SolidColorBrush)element.Stroke).Color.Green, ((SolidColorBrush)element.Stroke).Color.Blue, ((SolidColorBrush)element.Stroke).Color.Alpha), 
                ((SolidColorBrush)element.Stroke).Color.Red, color.Red));

            // Define the animation for the stroke color's green component
            animation.Add(0, 1, new Animation(
                v => element.Stroke = new Color(((SolidColorBrush)element.Stroke).Color.Red, (float)v, ((SolidColorBrush)element.Stroke).Color.Blue, ((SolidColorBrush)element.Stroke).Color.Alpha), 
                ((SolidColorBrush)element.Stroke).Color.Green, color.Green));

            // Define the animation for the stroke color's blue component
            animation.Add(0, 1, new Animation(
                v => element.Stroke = new Color(((SolidColorBrush)element.Stroke).Color.Red, ((SolidColorBrush)element.Stroke).Color.Green, (float)v, ((SolidColorBrush)element.Stroke).Color.Alpha), 
                ((SolidColorBrush)element.Stroke).Color.Blue, color.Blue));

            // Define the animation for the stroke color's alpha component
            animation.Add(0, 1, new Animation(
                v => element.Stroke = new Color(((SolidColorBrush)element.Stroke).Color.Red, ((SolidColorBrush)element.Stroke).Color.Green, ((SolidColorBrush)element.Stroke).Color.Blue, (float)v), 
                ((SolidColorBrush)element.Stroke).Color.Alpha, color.Alpha));

            // Commit the animation to the element with a duration of 250ms and a frame interval of 16ms
            animation.Commit(element, $"{element.Id}-Blink", 16, 250, repeat: () =>
            {
                // The repeat callback runs after each 250 ms cycle and is what ends the blink. The
                // animation keyed by the element Id prevents a second trigger from starting a
                // parallel blink.
                if (element != null)
                {
                    // Check if the binding context is a device info view model
                    DeviceInfoViewModel model = element.BindingContext as DeviceInfoViewModel;

                    // Blinking stops when the binding context is not a device view model or the
                    // device is no longer offline.
                    if (model == null || model.PresenceState != PresenseState.Offline)
                    {
                        // Reset the stroke thickness and stroke color and stop repeating
                        element.StrokeThickness = 0;
                        // The border is reset to transparent at zero thickness so no partly
                        // blended color remains after stopping.
                        element.Stroke = Colors.Transparent;
                        // Returning false ends the repeating animation and frees the animation
                        // name for the next trigger.
                        return false;
                    }
                }

                // Repeat the animation
                return true;
            });
        }
    }
}
