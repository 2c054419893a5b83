// Stand-in for Syncfusion.Maui.Core (not served by any registry here), written from its caller:
// SensorDataViewer calls GetStreamAsync(ImageFileFormat.Png) on its chart view (an OxyPlot
// PlotView, which is a SkiaSharp SKCanvasView) to save it.
using Microsoft.Maui.Devices;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;

namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// Saving a view as an image.
    /// </summary>
    public static class ViewExtensions
    {
        /// <summary>
        /// Returns the view's image as a PNG stream: its background colour with what it paints
        /// over it. This host has no renderer to capture, so the view is painted here, which a
        /// SkiaSharp canvas view (such as the chart's plot view) can do. Its size is its laid-out
        /// one, else the one it requests, else that of the main display, which the window fills
        /// here. Any other view cannot be captured.
        /// </summary>
        public static Task<Stream> GetStreamAsync(this View view, ImageFileFormat fileFormat)
        {
            if (view is not SKCanvasView canvasView)
            {
                throw new InvalidOperationException("The view cannot be captured: only a canvas view paints itself on this host.");
            }

            var display = DeviceDisplay.Current.MainDisplayInfo;
            var size = canvasView.CanvasSize;
            var info = new SKImageInfo(
                (int)Math.Ceiling(size.Width > 0 ? size.Width : display.Width),
                (int)Math.Ceiling(size.Height > 0 ? size.Height : display.Height));

            using (var content = canvasView.Snapshot(info.Size))
            using (var surface = SKSurface.Create(info))
            {
                surface.Canvas.Clear(view.BackgroundColor?.ToSKColor() ?? SKColors.Transparent);
                surface.Canvas.DrawImage(content, 0, 0);

                using (var image = surface.Snapshot())
                using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
                {
                    var stream = new MemoryStream();
                    data.SaveTo(stream);
                    stream.Position = 0;
                    return Task.FromResult<Stream>(stream);
                }
            }
        }
    }
}
