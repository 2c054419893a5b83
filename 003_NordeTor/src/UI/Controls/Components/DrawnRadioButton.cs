/*
 * Skia-drawn radio indicator: when IsChecked is true it fills an inner circle in CheckedColor, and
 * it always strokes an outer ring in UnCheckedColor. Only IsChecked has a change callback, which
 * queues a repaint on the main thread. The colours, Size and StrokeWidth are read whenever the
 * next paint happens.
 */
using Microsoft.Maui.ApplicationModel;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;
using static SkiaSharp.Views.Maui.Controls.SKCanvasView;

namespace NordeTor.UI.Controls.Components
{
    public class DrawnRadioButton : SKCanvasView
    {
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(
            propertyName: nameof(IsChecked),
            returnType: typeof(bool),
            declaringType: typeof(DrawnRadioButton),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnCheckedChanged);

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public static readonly BindableProperty UnCheckedColorProperty =
            BindableProperty.Create(
            propertyName: nameof(UnCheckedColor),
            returnType: typeof(Color),
            declaringType: typeof(DrawnRadioButton),
            defaultValue: Colors.Green,
            defaultBindingMode: BindingMode.TwoWay
            );

        public Color UnCheckedColor
        {
            get => (Color)GetValue(UnCheckedColorProperty);
            set => SetValue(UnCheckedColorProperty, value);
        }

        public static readonly BindableProperty CheckedColorProperty =
            BindableProperty.Create(
            propertyName: nameof(CheckedColor),
            returnType: typeof(Color),
            declaringType: typeof(DrawnRadioButton),
            defaultValue: Colors.Blue,
            defaultBindingMode: BindingMode.TwoWay
            );

        public Color CheckedColor
        {
            get => (Color)GetValue(CheckedColorProperty);
            set => SetValue(CheckedColorProperty, value);
        }

        public DrawnRadioButton()
        {
            // Requests the first paint so the ring is shown before IsChecked ever changes.
            InvalidateSurface();
        }

        /// <summary>
        /// Radius of the inner circle in view units; the outer ring is drawn at twice this radius.
        /// </summary>
        public static readonly BindableProperty SizeProperty =
            BindableProperty.Create(
            propertyName: nameof(Size),
            returnType: typeof(int),
            declaringType: typeof(DrawnRadioButton),
            defaultValue: 10,
            defaultBindingMode: BindingMode.TwoWay
            );

        public int Size
        {
            get => (int)GetValue(SizeProperty);
            set => SetValue(SizeProperty, value);
        }

        /// <summary>
        /// Used as a pixel width as it stands, without the density scaling that the radius gets.
        /// </summary>
        public static readonly BindableProperty StrokeWidthProperty =
            BindableProperty.Create(
            propertyName: nameof(StrokeWidth),
            returnType: typeof(double),
            declaringType: typeof(DrawnRadioButton),
            defaultValue: 5.0,
            defaultBindingMode: BindingMode.TwoWay
            );

        public double StrokeWidth
        {
            get => (double)GetValue(StrokeWidthProperty);
            set => SetValue(StrokeWidthProperty, value);
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            var info = e.Info;
            var canvas = e.Surface.Canvas;

            canvas.Clear();

            // Centre in canvas pixels; integer division drops the half pixel on odd surface sizes.
            SKPoint center = new SKPoint(info.Width / 2, info.Height / 2);
            // Converts Size from view units to pixels by the ratio of surface width to view width.
            // Example: Size 10, Width 50 and Info.Width 100 give 20 px, so the fill has radius 20
            // and the ring radius 40.
            var radius = Size * (e.Info.Width / (float)Width);

            using (var paint = new SKPaint())
            {
                paint.StrokeWidth = Convert.ToSingle(StrokeWidth);
                paint.IsAntialias = true;

                if (IsChecked)
                {
                    paint.Color = CheckedColor.ToSKColor();
                    paint.Style = SKPaintStyle.Fill;
                    canvas.DrawCircle(center.X, center.Y, radius, paint);
                }

                // Runs in both states with the same paint switched to stroke style, so the
                // unchecked look is the ring alone.
                paint.Color = UnCheckedColor.ToSKColor();
                paint.Style = SKPaintStyle.Stroke;
                canvas.DrawCircle(center.X, center.Y, radius * 2, paint);
            }
        }

        private static void OnCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The repaint request is posted to the main thread, so a change of IsChecked from any
            // thread still invalidates on the UI thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                (bindable as DrawnRadioButton).InvalidateSurface();
            });
        }
    }
}
