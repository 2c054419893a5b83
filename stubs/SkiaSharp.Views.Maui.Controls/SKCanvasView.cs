// Stand-in for SkiaSharp.Views.Maui.Controls (not served by any registry here), written from its
// callers: OnsetCheckBox, OnsetRangeSlider and DrawnRadioButton derive from SKCanvasView and override
// OnPaintSurface / OnTouch, read CanvasSize and call InvalidateSurface; OnsetPulseLoader and
// SlantedDashedView handle PaintSurface in XAML; the Syncfusion.Maui.Core stand-in captures the
// chart's PlotView through Snapshot. Each paint goes onto a real SkiaSharp raster surface of the
// view's size.
using SkiaSharp.Views.Maui;

namespace SkiaSharp.Views.Maui.Controls
{
    /// <summary>
    /// A view whose content is painted with SkiaSharp.
    /// </summary>
    public class SKCanvasView : View
    {
        public static readonly BindableProperty EnableTouchEventsProperty =
            BindableProperty.Create(nameof(EnableTouchEvents), typeof(bool), typeof(SKCanvasView), false);

        /// <summary>Raised each time the surface is painted.</summary>
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>Raised for each touch while touch events are enabled.</summary>
        public event EventHandler<SKTouchEventArgs> Touch;

        /// <summary>True to receive touch events.</summary>
        public bool EnableTouchEvents
        {
            get => (bool)GetValue(EnableTouchEventsProperty);
            set => SetValue(EnableTouchEventsProperty, value);
        }

        /// <summary>The size of the surface in pixels: the laid-out size, else the requested size.</summary>
        public SKSize CanvasSize
        {
            get
            {
                var width = Width > 0 ? Width : Math.Max(0, WidthRequest);
                var height = Height > 0 ? Height : Math.Max(0, HeightRequest);
                return new SKSize((float)width, (float)height);
            }
        }

        /// <summary>
        /// Paints the surface again: a raster surface of CanvasSize is made and handed to
        /// OnPaintSurface. A view with no size has nothing to paint.
        /// </summary>
        public void InvalidateSurface()
        {
            var size = CanvasSize;
            using (PaintNewSurface(new SKImageInfo((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height))))
            {
            }
        }

        /// <summary>
        /// Paints the view onto a new raster surface of the given size and returns what was
        /// painted, as the platform's view would show it; null for an empty size. A capture of the
        /// view (the Syncfusion.Maui.Core stand-in's GetStreamAsync) takes its image from here.
        /// </summary>
        public SKImage Snapshot(SKSizeI size)
        {
            using (var surface = PaintNewSurface(new SKImageInfo(size.Width, size.Height)))
            {
                return surface?.Snapshot();
            }
        }

        /// <summary>
        /// A raster surface of the given size that OnPaintSurface has painted; null when there is
        /// nothing to paint on.
        /// </summary>
        private SKSurface PaintNewSurface(SKImageInfo info)
        {
            if (info.Width <= 0 || info.Height <= 0)
            {
                return null;
            }

            var surface = SKSurface.Create(info);
            if (surface == null)
            {
                return null;
            }
            OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
            surface.Canvas.Flush();
            return surface;
        }

        /// <summary>
        /// Paints the surface; raises PaintSurface.
        /// </summary>
        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        /// <summary>
        /// Handles a touch; raises Touch.
        /// </summary>
        protected virtual void OnTouch(SKTouchEventArgs e)
        {
            Touch?.Invoke(this, e);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }
}
