// Stand-in for Mopups (not served by any registry here), written from its callers: BasePopupPage and
// ToastPage give their popups a MoveAnimation with durations, easings, positions and background
// animation.
namespace Mopups.Enums
{
    /// <summary>
    /// Where a popup moves in from and out to.
    /// </summary>
    public enum MoveAnimationOptions
    {
        Center,
        Top,
        Bottom,
    }
}

namespace Mopups.Animations.Base
{
    /// <summary>
    /// An animation of a popup page.
    /// </summary>
    public interface IPopupAnimation
    {
    }

    /// <summary>
    /// Durations and easings of a popup's way in and out.
    /// </summary>
    public abstract class BaseAnimation : IPopupAnimation
    {
        /// <summary>Milliseconds of the way in.</summary>
        public uint DurationIn { get; set; } = 200;

        /// <summary>Milliseconds of the way out.</summary>
        public uint DurationOut { get; set; } = 200;

        public Easing EasingIn { get; set; } = Easing.Linear;

        public Easing EasingOut { get; set; } = Easing.Linear;
    }
}

namespace Mopups.Animations
{
    using Mopups.Animations.Base;
    using Mopups.Enums;

    /// <summary>
    /// Moves the popup in from and out to a side, optionally fading the background.
    /// </summary>
    public class MoveAnimation : BaseAnimation
    {
        public MoveAnimation()
            : this(MoveAnimationOptions.Bottom, MoveAnimationOptions.Bottom)
        {
        }

        public MoveAnimation(MoveAnimationOptions positionIn, MoveAnimationOptions positionOut)
        {
            PositionIn = positionIn;
            PositionOut = positionOut;
        }

        public MoveAnimationOptions PositionIn { get; set; }

        public MoveAnimationOptions PositionOut { get; set; }

        public bool HasBackgroundAnimation { get; set; } = true;
    }
}
