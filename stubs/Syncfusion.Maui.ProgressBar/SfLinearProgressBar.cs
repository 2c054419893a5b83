// Stand-in for Syncfusion.Maui.ProgressBar (not served by any registry here), written from its
// callers: the XAML (by clr-namespace and by xmlns "http://schemas.syncfusion.com/maui") and the
// code set IsIndeterminate, Progress, ProgressFill, TrackFill, TrackHeight and the animation
// durations. The bar is drawn with MAUI's ProgressBar.
[assembly: XmlnsDefinition("http://schemas.syncfusion.com/maui", "Syncfusion.Maui.ProgressBar")]

namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// A horizontal progress bar, determinate (Progress 0-100) or indeterminate.
    /// </summary>
    public class SfLinearProgressBar : ContentView
    {
        public static readonly BindableProperty ProgressProperty =
            BindableProperty.Create(nameof(Progress), typeof(double), typeof(SfLinearProgressBar), 0d, propertyChanged: OnAppearanceChanged);

        public static readonly BindableProperty IsIndeterminateProperty =
            BindableProperty.Create(nameof(IsIndeterminate), typeof(bool), typeof(SfLinearProgressBar), false, propertyChanged: OnAppearanceChanged);

        public static readonly BindableProperty ProgressFillProperty =
            BindableProperty.Create(nameof(ProgressFill), typeof(Brush), typeof(SfLinearProgressBar), null, propertyChanged: OnAppearanceChanged);

        public static readonly BindableProperty TrackFillProperty =
            BindableProperty.Create(nameof(TrackFill), typeof(Brush), typeof(SfLinearProgressBar), null, propertyChanged: OnAppearanceChanged);

        public static readonly BindableProperty TrackHeightProperty =
            BindableProperty.Create(nameof(TrackHeight), typeof(double), typeof(SfLinearProgressBar), 5d, propertyChanged: OnAppearanceChanged);

        public static readonly BindableProperty AnimationDurationProperty =
            BindableProperty.Create(nameof(AnimationDuration), typeof(double), typeof(SfLinearProgressBar), 1500d);

        public static readonly BindableProperty IndeterminateAnimationDurationProperty =
            BindableProperty.Create(nameof(IndeterminateAnimationDuration), typeof(double), typeof(SfLinearProgressBar), 3000d);

        private readonly Microsoft.Maui.Controls.ProgressBar _bar = new Microsoft.Maui.Controls.ProgressBar();

        public SfLinearProgressBar()
        {
            Content = _bar;
            UpdateBar();
        }

        /// <summary>Progress from 0 to 100.</summary>
        public double Progress
        {
            get => (double)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }

        public bool IsIndeterminate
        {
            get => (bool)GetValue(IsIndeterminateProperty);
            set => SetValue(IsIndeterminateProperty, value);
        }

        public Brush ProgressFill
        {
            get => (Brush)GetValue(ProgressFillProperty);
            set => SetValue(ProgressFillProperty, value);
        }

        public Brush TrackFill
        {
            get => (Brush)GetValue(TrackFillProperty);
            set => SetValue(TrackFillProperty, value);
        }

        public double TrackHeight
        {
            get => (double)GetValue(TrackHeightProperty);
            set => SetValue(TrackHeightProperty, value);
        }

        /// <summary>Milliseconds that a change of progress is animated over.</summary>
        public double AnimationDuration
        {
            get => (double)GetValue(AnimationDurationProperty);
            set => SetValue(AnimationDurationProperty, value);
        }

        /// <summary>Milliseconds of one indeterminate sweep.</summary>
        public double IndeterminateAnimationDuration
        {
            get => (double)GetValue(IndeterminateAnimationDurationProperty);
            set => SetValue(IndeterminateAnimationDurationProperty, value);
        }

        private static void OnAppearanceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SfLinearProgressBar)bindable).UpdateBar();
        }

        private void UpdateBar()
        {
            // AnimationDuration and IndeterminateAnimationDuration are never used: an
            // indeterminate bar is shown empty, and progress changes without animation, whereas
            // Syncfusion's bar animates both.
            _bar.Progress = IsIndeterminate ? 0 : Math.Clamp(Progress / 100d, 0d, 1d);
            _bar.HeightRequest = TrackHeight;
            // Only a SolidColorBrush is applied to the progress color; any other brush leaves the
            // previous color in place.
            if (ProgressFill is SolidColorBrush progressBrush)
            {
                _bar.ProgressColor = progressBrush.Color;
            }
            _bar.Background = TrackFill;
        }
    }
}
