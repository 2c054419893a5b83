/*
 * Holds attached properties for a long-press command and a click command, each with a parameter of
 * any type. The values are stored on the view through the static Get and Set pairs. Unlike the
 * keyboard effect, none of these properties has a change callback, so setting them does not add
 * this effect to a view. Some other code has to add the effect to the view's Effects for the
 * commands to be read.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Effects
{
    public class LongPressEffect : RoutingEffect
    {
        /// <summary>
        /// Defaults to null, so a view with no long-press command returns null from the getter.
        /// </summary>
        public static readonly BindableProperty LongPressCommandProperty =
            BindableProperty.CreateAttached("LongPressCommand", typeof(ICommand), typeof(LongPressEffect), null);

        /// <summary>
        /// Typed as object, so any value, including null, can be passed along with the long-press
        /// command.
        /// </summary>
        public static readonly BindableProperty LongPressCommandParameterProperty =
            BindableProperty.CreateAttached("LongPressCommandParameter", typeof(object), typeof(LongPressEffect),
                null);

        /// <summary>
        /// A click command kept on the same effect, so a single view can carry both a click gesture
        /// and a long-press gesture.
        /// </summary>
        public static readonly BindableProperty ClickCommandProperty =
            BindableProperty.CreateAttached("ClickCommand", typeof(ICommand), typeof(LongPressEffect), null);

        public static readonly BindableProperty ClickCommandParameterProperty =
            BindableProperty.CreateAttached("ClickCommandParameter", typeof(object), typeof(LongPressEffect), null);

        public static ICommand GetLongPressCommand(BindableObject view)
        {
            // Returns null when nothing was set; the property's declared type keeps other kinds of
            // values out.
            return (ICommand)view.GetValue(LongPressCommandProperty);
        }

        public static void SetLongPressCommand(BindableObject view, ICommand value)
        {
            view.SetValue(LongPressCommandProperty, value);
        }

        public static object GetLongPressCommandParameter(BindableObject view)
        {
            return view.GetValue(LongPressCommandParameterProperty);
        }

        public static void SetLongPressCommandParameter(BindableObject view, object value)
        {
            view.SetValue(LongPressCommandParameterProperty, value);
        }

        public static ICommand GetClickCommand(BindableObject view)
        {
            return (ICommand)view.GetValue(ClickCommandProperty);
        }

        public static void SetClickCommand(BindableObject view, ICommand value)
        {
            view.SetValue(ClickCommandProperty, value);
        }

        public static object GetClickCommandParameter(BindableObject view)
        {
            return view.GetValue(ClickCommandParameterProperty);
        }

        public static void SetClickCommandParameter(BindableObject view, object value)
        {
            view.SetValue(ClickCommandParameterProperty, value);
        }
    }
}
