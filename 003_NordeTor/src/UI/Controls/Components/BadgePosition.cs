/*
 * Nine badge placements: four corners, centre, and the middle of each edge.
 */
namespace NordeTor.UI.Controls.Components

{
    public enum BadgePosition
    {
        PositionTopRight,
        PositionTopLeft,
        PositionBottomRight,
        PositionBottomLeft,
        PositionCenter,
        PositionTopCenter,
        PositionBottomCenter,
        PositionLeftCenter,
        PositionRightCenter
    };
}
