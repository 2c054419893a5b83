/*
 * Draws a vertical column of slanted filled rectangles on a SkiaSharp canvas in a bindable color.
 * Changing the color invalidates the canvas, so the paint handler redraws. The handler reads the
 * color on each redraw, skews the canvas, then draws one shared rectangle repeatedly while moving
 * down until the surface height is covered.
 */
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace NordeTor.UI.Controls.Components;

public partial class SlantedDashedView : ContentView
{
    public Color PaintColor
    {
        get => (Color)GetValue(PaintColorProperty);
        set
        {
            SetValue(PaintColorProperty, value);
            mainCanvas.InvalidateSurface();
        }
    }
    public static readonly BindableProperty PaintColorProperty =
        BindableProperty.Create(nameof(PaintColor), typeof(Color), typeof(SlantedDashedView), Colors.Transparent, defaultBindingMode: BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => ((SlantedDashedView)bindable).mainCanvas?.InvalidateSurface());

    private readonly SKPaint paint = new()
    {
        Style = SKPaintStyle.Fill
    };

    private readonly SKRect rect = new()
    {
        Location = new SKPoint(0, 0),
        Size = DeviceInfo.Current.Platform == DevicePlatform.WinUI ? new SKSize(5, 10) : new SKSize(23, 27),
    };

    public SlantedDashedView()
    {
        InitializeComponent();
        mainCanvas.InvalidateSurface();
    }

    private void MainCanvas_PaintSurface(object? sender, SKPaintSurfaceEventArgs e)
    {
        SKImageInfo info = e.Info;
        SKCanvas canvas = e.Surface.Canvas;

        paint.Color = PaintColor.ToSKColor();

        int i = 0;
        // The step exceeds the rectangle height (15 vs 10, 45 vs 27), leaving the gaps that form
        // the dashes.
        var yInterval = DeviceInfo.Current.Platform == DevicePlatform.WinUI ? 15 : 45;

        // Skewing subtracts x from y, so each rectangle's right edge rises by its width, giving
        // the slant.
        canvas.Skew(0,-1);

        // The counter tracks total translation. For a height of 450 and a step of 45 it draws ten
        // rectangles.
        while (i < info.Height)
        {
            canvas.DrawRect(rect, paint);
            i += yInterval;
            canvas.Translate(0, yInterval);
        }
    }
}
