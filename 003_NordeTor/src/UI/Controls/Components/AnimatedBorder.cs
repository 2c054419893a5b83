/*
 * Border whose stroke colour animates toward a target colour through one child animation per RGBA
 * channel, repeating until it is aborted. StartBorderAnimation builds and commits the animation
 * under a fixed handle name. CancelBorderAnimation aborts that name and leaves the stroke at
 * whatever colour it had reached.
 */
using Microsoft.Maui.Controls.Shapes;
using Color = Microsoft.Maui.Graphics.Color;
using Brush = Microsoft.Maui.Controls.Brush;

namespace NordeTor.UI.Controls.Components
{
    public class AnimatedBorder : Border
    {
        public AnimatedBorder() { }

        public void StartBorderAnimation(Color color, uint length = 250, Easing easing = null)
        {
            var borderView = this;
            borderView.Shadow = new Microsoft.Maui.Controls.Shadow { Brush = Colors.Transparent };
            // While the animation runs, a call does nothing beyond the shadow reset above. A new
            // target colour therefore has no effect until CancelBorderAnimation has run.
            if (!borderView.AnimationIsRunning("StartBorderAnimation"))
            {
                // Every callback below casts Stroke to SolidColorBrush, so a null stroke is first
                // replaced by transparent for those casts to succeed.
                if (borderView.Stroke == null)
                {
                    borderView.Stroke = Colors.Transparent;
                }
                var animation = new Microsoft.Maui.Controls.Animation();

                // Each child's start value is read from Stroke now, when the child is built. Each
                // callback rebuilds the colour from the live stroke and replaces only its own
                // channel, so the four children, all spanning 0 to 1, combine. Example: from red
                // (1,0,0,1) to blue, the midpoint is about (0.5,0,0.5,1).
                animation.Add(0, 1, new Microsoft.Maui.Controls.Animation(v => borderView.Stroke =

                new Color(
                    (float)v,
                    ((SolidColorBrush)borderView.Stroke).Color.Green,
                    ((SolidColorBrush)borderView.Stroke).Color.Blue,
                    ((SolidColorBrush)borderView.Stroke).Color.Alpha)

                , ((SolidColorBrush)borderView.Stroke).Color.Red, color.Red));

                animation.Add(0, 1, new Microsoft.Maui.Controls.Animation(v => borderView.Stroke =

                new Color(
                    ((SolidColorBrush)borderView.Stroke).Color.Red,
                    (float)v,
                    ((SolidColorBrush)borderView.Stroke).Color.Blue,
                    ((SolidColorBrush)borderView.Stroke).Color.Alpha)

                , ((SolidColorBrush)borderView.Stroke).Color.Green, color.Green));

                animation.Add(0, 1, new Microsoft.Maui.Controls.Animation(v => borderView.Stroke =

                new Color(
                    ((SolidColorBrush)borderView.Stroke).Color.Red,
                    ((SolidColorBrush)borderView.Stroke).Color.Green,
                    (float)v,
                    ((SolidColorBrush)borderView.Stroke).Color.Alpha)

                , ((SolidColorBrush)borderView.Stroke).Color.Blue, color.Blue));

                animation.Add(0, 1, new Microsoft.Maui.Controls.Animation(v => borderView.Stroke =

                new Color(
                    ((SolidColorBrush)borderView.Stroke).Color.Red,
                    ((SolidColorBrush)borderView.Stroke).Color.Green,
                    ((SolidColorBrush)borderView.Stroke).Color.Blue,
                    (float)v)

                , ((SolidColorBrush)borderView.Stroke).Color.Alpha, color.Alpha));

                // Ticks every 32 ms over length ms. The repeat callback always returns true, so
                // each cycle restarts from the start values captured when this call built the
                // children.
                animation.Commit(this, "StartBorderAnimation", 32, length, easing, null, () => true);
            }
        }

        public void CancelBorderAnimation()
        {
            this.AbortAnimation("StartBorderAnimation");
        }
    }
}
