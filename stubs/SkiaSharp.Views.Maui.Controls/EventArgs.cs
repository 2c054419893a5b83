// Stand-in for SkiaSharp.Views.Maui (not served by any registry here), written from its callers:
// paint handlers read Surface and Info; OnsetRangeSlider reads a touch's ActionType, Location and
// Handled; the controls turn MAUI colours into SkiaSharp colours with ToSKColor.
namespace SkiaSharp.Views.Maui
{
    /// <summary>
    /// The surface to paint and what it is.
    /// </summary>
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }

    /// <summary>
    /// What a touch did.
    /// </summary>
    public enum SKTouchAction
    {
        Pressed,
        Moved,
        Released,
        Cancelled,
    }

    /// <summary>
    /// A touch on a canvas view.
    /// </summary>
    public class SKTouchEventArgs : EventArgs
    {
        public SKTouchEventArgs(long id, SKTouchAction type, SKPoint location, bool inContact)
        {
            Id = id;
            ActionType = type;
            Location = location;
            InContact = inContact;
        }

        public long Id { get; }

        public SKTouchAction ActionType { get; }

        public SKPoint Location { get; }

        public bool InContact { get; }

        /// <summary>Set to true when the touch was used.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Conversions between MAUI and SkiaSharp types.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// The SkiaSharp colour of a MAUI colour.
        /// </summary>
        public static SKColor ToSKColor(this Microsoft.Maui.Graphics.Color color)
        {
            color.ToRgba(out byte red, out byte green, out byte blue, out byte alpha);
            return new SKColor(red, green, blue, alpha);
        }
    }
}
