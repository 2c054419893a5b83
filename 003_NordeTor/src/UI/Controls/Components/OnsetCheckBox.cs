/*
 * Draws a round check box on a SkiaSharp canvas and flips its Checked state on each single tap.
 * Checked, CheckedColor and UncheckedColor each invalidate the surface when they change, which
 * triggers a new paint pass. OnPaintSurface redraws from scratch: an outline ring in
 * UncheckedColor and, when checked, a filled inner disc in CheckedColor inset from the ring.
 * Checked defaults to true, so a new box shows the filled disc.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;

namespace NordeTor.UI.Controls.Components;

public class OnsetCheckBox : SKCanvasView
{
    /// <summary>
    /// Ring thickness in canvas pixels, which also sets how far the ring sits from the edge and the
    /// disc from the ring.
    /// </summary>
    private float strokeWidth = 5.0f;

    // Controls the toggled status of the widget. 
    public static readonly BindableProperty CheckedProperty =
        BindableProperty.Create(
          propertyName: nameof(Checked),
          returnType: typeof(bool),
          declaringType: typeof(OnsetCheckBox),
          defaultValue: true,
          defaultBindingMode: BindingMode.TwoWay,
          validateValue: null,
          propertyChanged: CheckerPropertyChagned,
          propertyChanging: null,
          coerceValue: null,
          defaultValueCreator: null);

    /// <summary>
    /// Runs only when the stored value changes, and InvalidateSurface queues a repaint so the new
    /// state appears.
    /// </summary>
    private static void CheckerPropertyChagned(BindableObject bindable, object oldValue, object newValue)
    {
        (bindable as OnsetCheckBox).InvalidateSurface();
    }

    public bool Checked
    {
        get => (bool)GetValue(CheckedProperty);
        set => SetValue(CheckedProperty, value);
    }



    // Sets the color of the inner circle to show it is toggled.
    public static readonly BindableProperty CheckedColorProperty =
        BindableProperty.Create(
          propertyName: nameof(CheckedColor),
          returnType: typeof(Color),
          declaringType: typeof(OnsetCheckBox),
          defaultValue: Colors.Blue,
          defaultBindingMode: BindingMode.TwoWay,
          validateValue: null,
          propertyChanged: CheckedColorPropertyChagned,
          propertyChanging: null,
          coerceValue: null,
          defaultValueCreator: null);

    private static void CheckedColorPropertyChagned(BindableObject bindable, object oldValue, object newValue)
    {
        (bindable as OnsetCheckBox).InvalidateSurface();
    }

    public Color CheckedColor
    {
        get => (Color)GetValue(CheckedColorProperty);
        set => SetValue(CheckedColorProperty, value);
    }

    // Sets the color of the outer circle around the inner circle.
    public static readonly BindableProperty UncheckedColorProperty =
        BindableProperty.Create(
          propertyName: nameof(UncheckedColor),
          returnType: typeof(Color),
          declaringType: typeof(OnsetCheckBox),
          defaultValue: Colors.Green,
          defaultBindingMode: BindingMode.TwoWay,
          validateValue: null,
          propertyChanged: UncheckedColorPropertyChagned,
          propertyChanging: null,
          coerceValue: null,
          defaultValueCreator: null);

    private static void UncheckedColorPropertyChagned(BindableObject bindable, object oldValue, object newValue)
    {
        (bindable as OnsetCheckBox).InvalidateSurface();
    }

    public Color UncheckedColor
    {
        get => (Color)GetValue(UncheckedColorProperty);
        set => SetValue(UncheckedColorProperty, value);
    }


    public OnsetCheckBox()
    {
        var singleTap = new TapGestureRecognizer
        {
            NumberOfTapsRequired = 1
        };
        singleTap.Tapped += GestureRecognizer_Tapped;

        GestureRecognizers.Add(singleTap);

    }

    // Make the CheckBox act as a toggle button
    private void GestureRecognizer_Tapped(object sender, EventArgs e)
    {
        // Going through the setter raises the changed callback, which repaints, and with the
        // TwoWay default the new value is pushed back to a bound source.
        Checked = !Checked;
    }


    // By overriding the OnPaintSurface method we can draw the check box without using any images
    protected override void OnPaintSurface(SKPaintSurfaceEventArgs args)
    {
        base.OnPaintSurface(args);


        SKImageInfo info = args.Info;
        SKSurface surface = args.Surface;
        SKCanvas canvas = surface.Canvas;
        // Each paint pass starts from a cleared canvas, so no earlier ring or disc remains.
        canvas.Clear();


        SKPaint paint = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            StrokeWidth = strokeWidth,
            IsAntialias = true
        };


        paint.Style = SKPaintStyle.Stroke;
        paint.Color = UncheckedColor.ToSKColor();
        // The radius comes from the canvas width alone, pulled in by strokeWidth so the stroke,
        // centered on the path, stays inside: a width of 100 gives radius 45, and the ring spans
        // 42.5 to 47.5.
        float radius = (float)(this.CanvasSize.Width / 2 - strokeWidth);
        // info.Width / 2 is integer division, so an odd width such as 101 centers at 50.
        canvas.DrawCircle(info.Width / 2, info.Height / 2, radius, paint);


        if (Checked)
        {
            paint.Style = SKPaintStyle.Fill;
            paint.StrokeWidth = 0;

            paint.Color = CheckedColor.ToSKColor();

            // The strokeWidth + 1 inset leaves a visible gap: with radius 45 the disc has radius
            // 39, 3.5 pixels inside the ring's inner edge at 42.5.
            canvas.DrawCircle(info.Width / 2, info.Height / 2, radius - (strokeWidth + 1), paint);
        }
    }
}
