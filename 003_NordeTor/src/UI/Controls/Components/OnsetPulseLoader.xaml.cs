/*
 * Draws a looping pulse of five concentric circles on a Skia canvas while IsAnimating is true. A
 * dispatcher timer ticks about every 33 ms, RunAnimation turns stopwatch time into a phase t
 * between 0 and 1 and invalidates the canvas, and OnCanvasViewPaintSurface draws the rings from
 * that phase. The stroke colour comes from the SecondaryTextColor application resource and is
 * refreshed on each LoadThemeMessage. Loaded and Unloaded pair up to drop and restore the
 * messenger subscription and the timer when the view leaves and rejoins the visual tree.
 */
using System;
using System.Diagnostics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Dispatching;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;

namespace NordeTor.UI.Controls.Components;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OnsetPulseLoader : ContentView {

    /// <summary>
    /// Defaults to true, so the loader starts animating as soon as it is constructed; every change,
    /// in either direction, goes through StartAnimation.
    /// </summary>
    public static readonly BindableProperty IsAnimatingProperty = BindableProperty.Create(nameof(IsAnimating), typeof(bool), typeof(OnsetPulseLoader), true, BindingMode.TwoWay, propertyChanged: IsAnimationChanged);

    private static void IsAnimationChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is OnsetPulseLoader critterControl)
        {
            critterControl.StartAnimation();
        }
    }

    public bool IsAnimating
    {
        get => (bool)GetValue(IsAnimatingProperty);
        set => SetValue(IsAnimatingProperty, value);
    }


    public static BindableProperty LoadingMessageProperty = BindableProperty.Create(nameof(LoadingMessage), typeof(string), typeof(OnsetPulseLoader), string.Empty, BindingMode.TwoWay);

    public string LoadingMessage
    {
        get => (string)GetValue(LoadingMessageProperty);
        set => SetValue(LoadingMessageProperty, value);
    }


    public static BindableProperty LoadingCircleHeightRequestProperty = BindableProperty.Create(nameof(LoadingCircleHeightRequest), typeof(double), typeof(OnsetPulseLoader), 0d, BindingMode.TwoWay);
    public double LoadingCircleHeightRequest
    {
        get => (double)GetValue(LoadingCircleHeightRequestProperty);
        set => SetValue(LoadingCircleHeightRequestProperty, value);
    }
    public static BindableProperty LoadingCircleWidthRequestProperty = BindableProperty.Create(nameof(LoadingCircleWidthRequest), typeof(double), typeof(OnsetPulseLoader), 0d, BindingMode.TwoWay);
    public double LoadingCircleWidthRequest
    {
        get => (double)GetValue(LoadingCircleWidthRequestProperty);
        set => SetValue(LoadingCircleWidthRequestProperty, value);
    }

    private IDispatcherTimer timer;
    SKPaint strokePaint = new SKPaint
    {
        Style = SKPaintStyle.Stroke,
        StrokeWidth = 3
    };
    const double cycleTime = 1000; //in Milliseconds
    /// <summary>
    /// Fraction of the current cycle, from 0 up to but not including 1.
    /// </summary>
    float t; //transition in & out

    /// <summary>
    /// Only ever started and stopped, never reset, so the pulse phase carries on from where it
    /// paused.
    /// </summary>
    private Stopwatch stopwatch = new Stopwatch();

    public OnsetPulseLoader()
    {
        InitializeComponent();
        strokePaint.Color = ((Microsoft.Maui.Graphics.Color)Application.Current.Resources["SecondaryTextColor"]).ToSKColor();

        GalraLio.AppMessenger.Subscribe<LoadThemeMessage>(LoadThemeHandler);
        Unloaded += OnUnloaded;
        Loaded += OnLoaded;
        StartAnimation();
    }

    /// <summary>
    /// Lets OnLoaded tell the first load, whose setup the constructor already did, apart from a
    /// later reattach.
    /// </summary>
    private bool isUnloaded;

    private void OnLoaded(object sender, EventArgs e)
    {
        if (!isUnloaded)
        {
            return;
        }
        isUnloaded = false;
        GalraLio.AppMessenger.Subscribe<LoadThemeMessage>(LoadThemeHandler);
        // Reapplies the theme colour, since any LoadThemeMessage sent while unsubscribed was
        // missed.
        LoadThemeHandler(null);
        // Needed because OnUnloaded removes itself from Unloaded.
        Unloaded += OnUnloaded;
        StartAnimation();
    }

    private void OnUnloaded(object sender, EventArgs e)
    {
        isUnloaded = true;
        // Detaching here and reattaching in OnLoaded keeps exactly one Unloaded handler across
        // repeated unload and load cycles.
        Unloaded -= OnUnloaded;
        GalraLio.AppMessenger.Unsubscribe<LoadThemeMessage>(LoadThemeHandler);
        if (timer != null)
        {
            timer.Stop();
            timer.Tick -= RunAnimation;
        }
    }

    private void LoadThemeHandler(LoadThemeMessage obj)
    {
        strokePaint.Color = ((Microsoft.Maui.Graphics.Color)Application.Current.Resources["SecondaryTextColor"]).ToSKColor();
    }

    /// <summary>
    /// When IsAnimating is true, this resumes the stopwatch and starts a timer through Animate;
    /// when it is false, it stops and unhooks any existing timer.
    /// </summary>
    void StartAnimation()
    {
        if (IsAnimating)
        {
            stopwatch.Start();
            Animate();
        }
        else
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Tick -= RunAnimation;
            }
        }
    }

    void Animate()
    {
        if (IsAnimating)
        {
            timer = Dispatcher.CreateTimer();
            // 33 ms gives roughly 30 redraws per second.
            timer.Interval = TimeSpan.FromMilliseconds(33);
            timer.Tick += RunAnimation;
            timer.Start();
        }
        else
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Tick -= RunAnimation;
            }
        }
    }
    void RunAnimation(object sender, EventArgs e)
    {
        try
        {
            // Example: after 2500 ms elapsed, 2500 % 1000 = 500, and 500 / 1000 gives t = 0.5.
            t = (float)(stopwatch.Elapsed.TotalMilliseconds % cycleTime / cycleTime);
            canvasView?.InvalidateSurface();
            if (!IsAnimating)
            {
                // The stopwatch is halted on the first tick that sees IsAnimating false, freezing
                // t at its last value.
                stopwatch.Stop();
            }
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, "Error in RunAnimation: " + ex.Message, ex.StackTrace ?? "", nameof(RunAnimation));
        }
    }

    void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
    {
        SKImageInfo info = args.Info;
        SKCanvas canvas = args.Surface.Canvas;

        canvas.Clear();
        SKPoint center = new SKPoint(info.Width / 2, info.Height / 2);
        // Width and Height are ints, so this is integer division; a 300x240 surface gives 240 / 12
        // = 20.
        float maxRadius = Math.Min(info.Width, info.Height) / 12;

        for (int i = 0; i < 5; i++)
        {
            // With maxRadius 20 and t 0.5, the radii for i = 0 to 4 are 10, 30, 50, 70 and 90, so
            // every ring grows outward as t rises.
            float radius = maxRadius * (i + t);
            // The outermost ring (i == 4) fades out as t approaches 1, with alpha 255 * (1 - t).
            strokePaint.Color = new SKColor(strokePaint.Color.Red, strokePaint.Color.Green, strokePaint.Color.Blue, (byte)(255 * (i == 4 ? (1 - t) : 2f)));
            strokePaint.IsAntialias = true;
            canvas.DrawCircle(center.X, center.Y, radius, strokePaint);
        }
    }
}
