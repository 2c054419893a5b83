/*
 * Implements long press and tap for an element on the Windows UI layer. Releasing a press held for
 * at least one second runs the element's long-press command, and a tap runs its click command. The
 * commands and their parameters come from LongPressEffect attached properties on the element.
 * Handlers go on the native control or, when there is none, on its container. The three state
 * fields carry information between the pointer and tap events, so a tap that follows a long press
 * is suppressed.
 */
using Microsoft.Maui.Controls.Platform;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml;

namespace NordeTor.UI.Effects
{
    public class LongPressPlatformEffect : PlatformEffect
    {
        /// <summary>
        /// Guards against subscribing or unsubscribing the handlers twice.
        /// </summary>
        private bool _attached;
        /// <summary>
        /// Set on the first press and cleared by a long-press release or a tap, so repeated presses
        /// keep the original start time.
        /// </summary>
        private bool isHolding = false;
        private DateTime pressedDateTime;
        /// <summary>
        /// Stays true for about a second after a long press fires, so the following Tapped event
        /// does not also run the click command.
        /// </summary>
        private bool isLongPressed = false;

        protected override void OnAttached()
        {
            if (!_attached)
            {
                // Without a native control, the handlers attach to the container element instead.
                if (Control != null)
                {
                    Control.IsHoldingEnabled = true;
                    Control.IsTapEnabled = true;
                    Control.PointerPressed += Control_PointerPressed;
                    Control.PointerReleased += Control_PointerReleased;
                    Control.Tapped += Control_Click;
                }
                else
                {
                    Container.IsHoldingEnabled = true;
                    Container.IsTapEnabled = true;
                    Container.PointerPressed += Control_PointerPressed;
                    Container.PointerReleased += Control_PointerReleased;
                    Container.Tapped += Control_Click;
                }


                _attached = true;
            }
        }

        private void Control_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            if (!isHolding)
            {
                isHolding = true;
                pressedDateTime = DateTime.Now;
            }
        }

        private void Control_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            if (isHolding)
            {
                // For example, a press at 0.0 s and release at 1.2 s runs the long-press command.
                // A release at 0.8 s leaves isHolding set, and the tap handler clears it and runs
                // the click command.
                if (DateTime.Now.Subtract(pressedDateTime) >= TimeSpan.FromSeconds(1))
                {
                    isLongPressed = true;
                    isHolding = false;

                    // The command and its parameter are read from the element at release time, so
                    // binding changes made during the press are honoured.
                    LongPressEffect.GetLongPressCommand(Element)?.Execute(LongPressEffect.GetLongPressCommandParameter(Element));


                    // After one second the suppression flag is reset on a thread-pool task, which
                    // reopens normal taps.
                    Task.Run(async () => {
                        await Task.Delay(1000);
                        isLongPressed = false;
                    });
                }
            }
        }

        /// <summary>
        /// A tap runs the click command only when no long press was just raised; either way the
        /// press has ended, so the next press starts its own timer.
        /// </summary>
        private void Control_Click(object sender, TappedRoutedEventArgs e)
        {
            isHolding = false;
            if (!isLongPressed)
            {
                LongPressEffect.GetClickCommand(Element)?.Execute(LongPressEffect.GetClickCommandParameter(Element));
            }
        }

        /// <summary>
        /// Removes the same three handlers from the control, or from the container when there is no
        /// control, then clears the guard so a later attach can subscribe again.
        /// </summary>
        protected override void OnDetached()
        {
            if (_attached)
            {
                if (Control != null)
                {
                    Control.IsHoldingEnabled = true;
                    Control.PointerPressed -= Control_PointerPressed;
                    Control.PointerReleased -= Control_PointerReleased;
                    Control.Tapped -= Control_Click;
                }
                else
                {
                    Container.IsHoldingEnabled = true;
                    Container.PointerPressed -= Control_PointerPressed;
                    Container.PointerReleased -= Control_PointerReleased;
                    Container.Tapped -= Control_Click;
                }

                _attached = false;
            }
        }
    }
}
