/*
 * Builds an OxyPlot scatter series whose marker shape and colours match an event icon type, so
 * events can be drawn as points on a plot. The single extension method resolves the optional
 * colour string once and then picks a shape, fill and stroke for the icon type through a switch.
 * Each call returns a new series with no points, and the caller adds the event points and attaches
 * it to a plot model.
 */
using LorraVex.Common.Enums;
using OxyPlot;
using OxyPlot.Series;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Utility class for working with OxyPlot events.
    /// </summary>
    public static class OxyplotEventUtility
    {
        /// <summary>
        /// Gets a configured ScatterSeries based on the specified event icon type.
        /// </summary>
        /// <param name="eventIconType">The type of event icon to represent.</param>
        /// <param name="color">The custom color for the event icon.</param>
        /// <returns>A configured ScatterSeries with the specified event icon type and color.</returns>
        public static ScatterSeries GetScatterSeriesFromIconType(this EventIconType eventIconType, string color = null)
        {
            // A null or empty colour gives black, and any other string goes straight to
            // OxyColor.Parse, so its format rules apply. The resolved colour is shared by every
            // case that uses the caller's colour.
            OxyColor eventColor = !string.IsNullOrEmpty(color) ? OxyColor.Parse(color) : OxyColors.Black;

            switch (eventIconType)
            {
                // This arrow ignores the colour argument and is always red, both fill and stroke.
                case EventIconType.UpArrow:
                    // Custom outlines are unit coordinates that OxyPlot scales by MarkerSize
                    // around the point. Screen y grows downward, so the apex at (0, -1) sits above
                    // the base at y = 1 and the triangle points up.
                    return new ScatterSeries
                    {
                        MarkerType = MarkerType.Custom,
                        MarkerFill = OxyColors.Red,
                        MarkerOutline = new[] { new ScreenPoint(-1, 1), new ScreenPoint(1, 1), new ScreenPoint(0, -1) },
                        MarkerStroke = OxyColors.Red
                    };
                // Same upward outline as the arrow, but with a transparent fill, so only the
                // coloured edge is drawn.
                case EventIconType.UpTriangle:
                    return new ScatterSeries
                    {
                        MarkerType = MarkerType.Custom,
                        MarkerFill = OxyColors.Transparent,
                        MarkerOutline = new[] { new ScreenPoint(-1, 1), new ScreenPoint(1, 1), new ScreenPoint(0, -1) },
                        MarkerStroke = eventColor
                    };
                // Filled form of the upward triangle, with fill and stroke both in the resolved
                // colour.
                case EventIconType.UpTriangleFill:
                    return new ScatterSeries
                    {
                        MarkerType = MarkerType.Custom,
                        MarkerFill = eventColor,
                        MarkerOutline = new[] { new ScreenPoint(-1, 1), new ScreenPoint(1, 1), new ScreenPoint(0, -1) },
                        MarkerStroke = eventColor
                    };
                // The y values are flipped relative to the up triangles: the base is at y = -1 and
                // the apex at (0, 1), so it points down.
                case EventIconType.DownTriangleFill:
                    return new ScatterSeries
                    {
                        MarkerType = MarkerType.Custom, MarkerFill = eventColor,
                        MarkerOutline = new[] { new ScreenPoint(-1, -1), new ScreenPoint(1, -1), new ScreenPoint(0, 1) },
                        MarkerStroke = eventColor
                    };
                case EventIconType.DownTriangle:
                    return new ScatterSeries
                    {
                        MarkerType = MarkerType.Custom,
                        MarkerFill = OxyColors.Transparent,
                        MarkerOutline = new[] { new ScreenPoint(-1, -1), new ScreenPoint(1, -1), new ScreenPoint(0, 1) },
                        MarkerStroke = eventColor
                    };
                case EventIconType.Diamond:
                    return new ScatterSeries
                    {
                        MarkerType = MarkerType.Custom,
                        MarkerOutline = new[] { new ScreenPoint(0, 1), new ScreenPoint(1, 0), new ScreenPoint(0, -1) },
                        MarkerFill = OxyColors.Transparent,
                        MarkerStroke = eventColor
                    };
                // The flat edge lies on x = 0 and the apex is at (-1, 0), so the triangle points
                // left.
                case EventIconType.LeftTriangle:
                    return new ScatterSeries
                    {
                        MarkerType = MarkerType.Custom,
                        MarkerOutline = new[] { new ScreenPoint(0, 1), new ScreenPoint(-1, 0), new ScreenPoint(0, -1) },
                        MarkerFill = OxyColors.Transparent,
                        MarkerStroke = eventColor
                    };
                // MarkerSize 3 makes this circle smaller than the open LargeCircle, which keeps
                // the series' default size.
                case EventIconType.SmallCircleFill:
                    return new ScatterSeries { MarkerType = MarkerType.Circle, MarkerFill = eventColor, MarkerSize = 3, MarkerStroke = eventColor };
                case EventIconType.LargeCircle:
                    return new ScatterSeries { MarkerType = MarkerType.Circle, MarkerFill = OxyColors.Transparent, MarkerStroke = eventColor };
                case EventIconType.Cross:
                    return new ScatterSeries { MarkerType = MarkerType.Circle, MarkerFill = eventColor, MarkerStroke = eventColor };
                case EventIconType.Star:
                    return new ScatterSeries { MarkerType = MarkerType.Star, MarkerFill = OxyColors.Transparent, MarkerStroke = eventColor };
                case EventIconType.Plus:
                    return new ScatterSeries { MarkerType = MarkerType.Plus, MarkerFill = OxyColors.Transparent, MarkerStroke = eventColor };
                case EventIconType.Square:
                    return new ScatterSeries { MarkerType = MarkerType.Square, MarkerFill = OxyColors.Transparent, MarkerStroke = eventColor };
                case EventIconType.SquareFill:
                    // Like SmallCircleFill, this filled square uses size 3, while the open Square
                    // keeps the default size.
                    return new ScatterSeries { MarkerType = MarkerType.Square, MarkerFill = eventColor, MarkerSize = 3, MarkerStroke = eventColor };
                case EventIconType.Triangle:
                    return new ScatterSeries { MarkerType = MarkerType.Triangle, MarkerFill = OxyColors.Transparent, MarkerStroke = eventColor };
                case EventIconType.PointSleep:
                    // Only a stroke is set here, and the cross is drawn from that stroke alone.
                    return new ScatterSeries { MarkerType = MarkerType.Cross, MarkerStroke = eventColor };
                case EventIconType.RecievedTextMessage:
                    return new ScatterSeries { MarkerType = MarkerType.Diamond, MarkerFill = OxyColors.Transparent, MarkerStroke = eventColor };
                case EventIconType.DiamondFill:
                    return new ScatterSeries { MarkerType = MarkerType.Diamond, MarkerFill = eventColor, MarkerStroke = eventColor };
                default:
                    // Any unlisted icon type falls back to a gray filled circle. The colour
                    // argument is ignored, and no stroke is set.
                    return new ScatterSeries { MarkerType = MarkerType.Circle, MarkerFill = OxyColors.Gray };
            }
        }
    }
}
