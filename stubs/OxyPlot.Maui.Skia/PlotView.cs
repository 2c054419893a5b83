// Stand-in for OxyPlot.Maui.Skia (not served by any registry here), written from its callers:
// SensorDataViewer makes a PlotView with Model, IsMouseWheelEnabled, DefaultTrackerTemplate and a
// bound MessageBelowLegend, and its XAML builds the tracker template from a TrackerControl with
// Position, LineExtents and ShowPointer. The view is the model's plot view (IPlotView), so
// PlotModel.InvalidatePlot reaches it; it paints the model with OxyPlot's SkiaSharp renderer.
using OxyPlot.SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;

namespace OxyPlot.Maui.Skia
{
    /// <summary>
    /// Shows a plot model.
    /// </summary>
    public class PlotView : SKCanvasView, IPlotView
    {
        public static readonly BindableProperty ModelProperty =
            BindableProperty.Create(nameof(Model), typeof(PlotModel), typeof(PlotView), null, propertyChanged: OnModelChanged);

        public static readonly BindableProperty IsMouseWheelEnabledProperty =
            BindableProperty.Create(nameof(IsMouseWheelEnabled), typeof(bool), typeof(PlotView), true);

        public static readonly BindableProperty DefaultTrackerTemplateProperty =
            BindableProperty.Create(nameof(DefaultTrackerTemplate), typeof(ControlTemplate), typeof(PlotView), null);

        public static readonly BindableProperty MessageBelowLegendProperty =
            BindableProperty.Create(nameof(MessageBelowLegend), typeof(string), typeof(PlotView), string.Empty, propertyChanged: OnMessageBelowLegendChanged);

        private readonly PlotController _defaultController = new PlotController();

        public PlotModel Model
        {
            get => (PlotModel)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }

        public bool IsMouseWheelEnabled
        {
            get => (bool)GetValue(IsMouseWheelEnabledProperty);
            set => SetValue(IsMouseWheelEnabledProperty, value);
        }

        /// <summary>The template of the tracker shown at a tracked point.</summary>
        public ControlTemplate DefaultTrackerTemplate
        {
            get => (ControlTemplate)GetValue(DefaultTrackerTemplateProperty);
            set => SetValue(DefaultTrackerTemplateProperty, value);
        }

        /// <summary>A message painted below the plot's legend.</summary>
        public string MessageBelowLegend
        {
            get => (string)GetValue(MessageBelowLegendProperty);
            set => SetValue(MessageBelowLegendProperty, value);
        }

        /// <summary>The tracker shown now, if any.</summary>
        private TrackerHitResult _currentTracker;

        public PlotModel ActualModel => Model;

        Model IView.ActualModel => Model;

        public IPlotController ActualController => _defaultController;

        IController IView.ActualController => _defaultController;

        public OxyRect ClientArea => new OxyRect(0, 0, CanvasSize.Width, CanvasSize.Height);

        public void HideTracker()
        {
            _currentTracker = null;
        }

        public void HideZoomRectangle()
        {
        }

        /// <summary>
        /// Updates the model (and its data when asked) and paints it again.
        /// </summary>
        public void InvalidatePlot(bool updateData = true)
        {
            if (Model != null)
            {
                ((IPlotModel)Model).Update(updateData);
            }
            InvalidateSurface();
        }

        public void SetClipboardText(string text)
        {
        }

        public void SetCursorType(CursorType cursorType)
        {
        }

        public void ShowTracker(TrackerHitResult trackerHitResult)
        {
            _currentTracker = trackerHitResult;
        }

        public void ShowZoomRectangle(OxyRect rectangle)
        {
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            base.OnPaintSurface(e);
            if (Model == null)
            {
                return;
            }

            var canvas = e.Surface.Canvas;
            canvas.Clear(Model.Background.ToSKColor());
            using (var renderContext = new SkiaRenderContext { SkCanvas = canvas, RenderTarget = RenderTarget.Screen, UseTextShaping = false })
            {
                ((IPlotModel)Model).Render(renderContext, new OxyRect(0, 0, e.Info.Width, e.Info.Height));
            }

            if (!string.IsNullOrEmpty(MessageBelowLegend))
            {
                // The message goes under the plot area, where the legend ends.
                using (var font = new global::SkiaSharp.SKFont { Size = 12 })
                using (var paint = new global::SkiaSharp.SKPaint { Color = Model.TextColor.ToSKColor(), IsAntialias = true })
                {
                    var y = (float)Math.Min(e.Info.Height - 2, Model.PlotArea.Bottom + font.Size + 2);
                    canvas.DrawText(MessageBelowLegend, (float)Model.PlotArea.Left, y, font, paint);
                }
            }
        }

        private static void OnModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (PlotView)bindable;
            if (oldValue is IPlotModel oldModel)
            {
                oldModel.AttachPlotView(null);
            }
            if (newValue is IPlotModel newModel)
            {
                newModel.AttachPlotView(view);
            }
            view.InvalidatePlot();
        }

        private static void OnMessageBelowLegendChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((PlotView)bindable).InvalidateSurface();
        }
    }

    /// <summary>
    /// SkiaSharp colours of OxyPlot colours.
    /// </summary>
    internal static class OxyColorExtensions
    {
        public static global::SkiaSharp.SKColor ToSKColor(this OxyColor color)
        {
            return new global::SkiaSharp.SKColor(color.R, color.G, color.B, color.A);
        }
    }

    /// <summary>
    /// The tracker of a plot view: a view placed at the tracked point, with lines across the plot
    /// area.
    /// </summary>
    public class TrackerControl : ContentView
    {
        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(ScreenPoint), typeof(TrackerControl), default(ScreenPoint));

        public static readonly BindableProperty LineExtentsProperty =
            BindableProperty.Create(nameof(LineExtents), typeof(OxyRect), typeof(TrackerControl), default(OxyRect));

        public static readonly BindableProperty ShowPointerProperty =
            BindableProperty.Create(nameof(ShowPointer), typeof(bool), typeof(TrackerControl), true);

        /// <summary>The tracked point on screen.</summary>
        public ScreenPoint Position
        {
            get => (ScreenPoint)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        /// <summary>The area the tracker lines span.</summary>
        public OxyRect LineExtents
        {
            get => (OxyRect)GetValue(LineExtentsProperty);
            set => SetValue(LineExtentsProperty, value);
        }

        /// <summary>True to show a pointer from the content to the point.</summary>
        public bool ShowPointer
        {
            get => (bool)GetValue(ShowPointerProperty);
            set => SetValue(ShowPointerProperty, value);
        }
    }
}
