// Stand-in for Syncfusion.Maui.Core (not served by any registry here), written from its caller:
// SensorDataViewer calls GetStreamAsync(ImageFileFormat.Png) on its chart view to save it.
using Microsoft.Maui.Media;

namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// Saving a view as an image.
    /// </summary>
    public static class ViewExtensions
    {
        /// <summary>
        /// Captures the view through MAUI's screenshot support and returns the image as a stream.
        /// A view that is not shown on a platform cannot be captured.
        /// </summary>
        public static async Task<Stream> GetStreamAsync(this View view, ImageFileFormat fileFormat)
        {
            var result = await view.CaptureAsync();
            if (result == null)
            {
                throw new InvalidOperationException("The view cannot be captured: it is not shown on a platform.");
            }
            var stream = new MemoryStream();
            await result.CopyToAsync(stream, ScreenshotFormat.Png);
            stream.Position = 0;
            return stream;
        }
    }
}
