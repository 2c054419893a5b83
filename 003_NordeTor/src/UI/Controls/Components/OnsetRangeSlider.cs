/*
 * Two-knob range slider drawn with SkiaSharp that maps bindable LowValue and HighValue between Min
 * and Max onto knob positions along a horizontal track. Positions are held as percentages from 0
 * to 100 in selectedMin and selectedMax. CalculateSliderParameters turns values into percentages
 * when bound properties change, OnPaintSurface draws from those percentages, and OnTouch turns
 * finger positions back into percentages and then values. Values written from a touch pass through
 * the coerce and change callbacks, which recompute the percentages and repaint, so the knob
 * settles where the stored value puts it.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Shapes;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;
using static SkiaSharp.Views.Maui.Controls.SKCanvasView;

namespace NordeTor.UI.Controls.Components
{
    public class OnsetRangeSlider : SKCanvasView
    {
        /// <summary>
        /// Static, so a single flag is shared by every slider instance; propertyChangingfunction
        /// writes it on each LowValue change.
        /// </summary>
        private static bool firstTimeInitialized
        {
            get;
            set;
        }

        private float defaultTrackWidth;
        /// <summary>
        /// Track heights are in canvas pixels, and the selected band is drawn taller than the
        /// background track.
        /// </summary>
        private float defaultTrackHeight = 8;
        private float selectedTrackHeight = DeviceInfo.Current.Platform == DevicePlatform.WinUI ? 10 : 15;
        /// <summary>
        /// Starting knob radius, replaced by OnSizeAllocated once the control gets a height.
        /// </summary>
        private float knobRadius = DeviceInfo.Current.Platform == DevicePlatform.WinUI ? 17 : 30;

        /// <summary>
        /// Bounds of the percentage scale: rangeMin is used when the low knob drops below 0, and
        /// rangeMax caps the high knob at 100.
        /// </summary>
        private float rangeMin;
        private float rangeMax = 100;
        /// <summary>
        /// Knob positions as percentages of the track, not values; they stay 0 until
        /// CalculateSliderParameters receives finite inputs.
        /// </summary>
        private float selectedMin;
        private float selectedMax;

        /// <summary>
        /// Pixel centres saved at each paint and read by GetSelectedKnob on the next press.
        /// </summary>
        private SKPoint minKnobPosition;
        private SKPoint maxKnobPosition;

        private SKColor selectedTrackColor = new(0x97, 0xF2, 0x95);
        private SKColor unselectedTrackColor = new(0xFF, 0xB6, 0xBA);

        /// <summary>
        /// Holds MIN_KNOB, MAX_KNOB, or 0 when no knob is active; it is reset on release and on
        /// cancel.
        /// </summary>
        private int selectedKnob;
        private SKPoint touchStartPoint;
        private bool isMoved;
        /// <summary>
        /// RIGHT_DIRECTION or LEFT_DIRECTION, measured against the press point rather than the
        /// previous move; it decides which way a dragged value is rounded to the step.
        /// </summary>
        private int direction;

        private int MIN_KNOB = -1;
        private int MAX_KNOB = 1;

        private int RIGHT_DIRECTION = 1;
        private int LEFT_DIRECTION = -1;


        /// <summary>
        /// Setting a side to false stops GetSelectedKnob from choosing that knob, but the knob is
        /// still drawn.
        /// </summary>
        public static readonly BindableProperty IsLowEnabledProperty =
            BindableProperty.Create(
            propertyName: nameof(IsLowEnabled),
            returnType: typeof(bool),
            declaringType: typeof(OnsetRangeSlider),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: LowValuePropertyChanged);

        public bool IsLowEnabled
        {
            get => (bool)GetValue(IsLowEnabledProperty);
            set => SetValue(IsLowEnabledProperty, value);
        }

        public static readonly BindableProperty IsHighEnabledProperty =
            BindableProperty.Create(
            propertyName: nameof(IsHighEnabled),
            returnType: typeof(bool),
            declaringType: typeof(OnsetRangeSlider),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: HighValuePropertyChanged);

        public bool IsHighEnabled
        {
            get => (bool)GetValue(IsHighEnabledProperty);
            set => SetValue(IsHighEnabledProperty, value);
        }

        #region [Min and Max properties]

        /// <summary>
        /// The default of negative infinity makes the value range infinite, so
        /// CalculateSliderParameters skips every update until both Min and Max are finite.
        /// </summary>
        public static readonly BindableProperty MinProperty =
            BindableProperty.Create(
                propertyName: nameof(Min),
                returnType: typeof(double),
                declaringType: typeof(OnsetRangeSlider),
                defaultValue: double.NegativeInfinity,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: MinPropertyChanged);

        static void MinPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as OnsetRangeSlider).CalculateSliderParameters();
        }

        public double Min
        {
            get => (double)GetValue(MinProperty);
            set => SetValue(MinProperty, value);
        }

        /// <summary>
        /// Uses the HighValue change callback, which recalculates both knob percentages.
        /// </summary>
        public static readonly BindableProperty MaxProperty =
            BindableProperty.Create(
                propertyName: nameof(Max),
                returnType: typeof(double),
                declaringType: typeof(OnsetRangeSlider),
                defaultValue: double.PositiveInfinity,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: HighValuePropertyChanged);

        public double Max
        {
            get => (double)GetValue(MaxProperty);
            set => SetValue(MaxProperty, value);
        }
        #endregion

        #region [LowerValue and HighValue properties]
        /// <summary>
        /// Runs before LowValue changes. It sets the shared flag to true only when the outgoing
        /// value is NaN, and to false for any other change.
        /// </summary>
        public static void propertyChangingfunction(BindableObject bindable, object oldValue, object newValue)
        {
            if (oldValue is double && double.IsNaN((double)oldValue))
            {
                OnsetRangeSlider.firstTimeInitialized = true;
                return;
            }
            OnsetRangeSlider.firstTimeInitialized = false;
        }

        public static readonly BindableProperty LowValueProperty =
            BindableProperty.Create(
            propertyName: nameof(LowValue),
            returnType: typeof(double),
            declaringType: typeof(OnsetRangeSlider),
            defaultValue: double.NegativeInfinity,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanging: propertyChangingfunction,
            propertyChanged: LowValuePropertyChanged,
            coerceValue: LowValueCoerce);

        /// <summary>
        /// Negative infinity, the default, becomes Min. A value above the current HighValue is
        /// rejected by returning the current LowValue, so the low knob cannot pass the high one.
        /// Because HighValue defaults to positive infinity, any finite value is accepted until a
        /// high value is set.
        /// </summary>
        static object LowValueCoerce(BindableObject bindable, object value)
        {
            if (double.IsNegativeInfinity((double)value))
            {
                return ((bindable as OnsetRangeSlider).Min);
            }
            return ((double)value > ((bindable as OnsetRangeSlider).HighValue)) ?
                ((bindable as OnsetRangeSlider).LowValue) : (double)value;
        }

        static void LowValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as OnsetRangeSlider).CalculateSliderParameters();
        }

        public double LowValue
        {
            get => (double)GetValue(LowValueProperty);
            set => SetValue(LowValueProperty, value);
        }

        public static readonly BindableProperty HighValueProperty =
            BindableProperty.Create(
            propertyName: nameof(HighValue),
            returnType: typeof(double),
            declaringType: typeof(OnsetRangeSlider),
            defaultValue: double.PositiveInfinity,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: HighValuePropertyChanged,
            coerceValue: CoerceHighValue);
        /// <summary>
        /// Mirrors LowValueCoerce: a value below LowValue keeps the current HighValue. When
        /// LowValue is NaN no comparison is made, and with LowValue at its default of negative
        /// infinity every value is accepted.
        /// </summary>
        static object CoerceHighValue(BindableObject bindable, object value)
        {
            if (double.IsNaN((bindable as OnsetRangeSlider).LowValue))
                return value;

            return ((double)value < ((bindable as OnsetRangeSlider).LowValue)) ?
                ((bindable as OnsetRangeSlider).HighValue) : (double)value;
        }

        static void HighValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as OnsetRangeSlider).CalculateSliderParameters();
        }

        public double HighValue
        {
            get => (double)GetValue(HighValueProperty);
            set => SetValue(HighValueProperty, value);
        }

        /// <summary>
        /// Step used to round dragged values. Its change callback also recalculates the knob
        /// positions.
        /// </summary>
        public static readonly BindableProperty StepValueProperty =
            BindableProperty.Create(
            propertyName: nameof(StepValue),
            returnType: typeof(double),
            declaringType: typeof(OnsetRangeSlider),
            defaultValue: 0.01,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: LowValuePropertyChanged);

        public double StepValue
        {
            get => (double)GetValue(StepValueProperty);
            set => SetValue(StepValueProperty, value);
        }
        #endregion

        public OnsetRangeSlider()
        {
            // Touch events must be enabled for OnTouch to be called at all.
            MinimumHeightRequest = 40;
            EnableTouchEvents = true;
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs args)
        {
            base.OnPaintSurface(args);

            var info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;
            // The track is inset by one knob radius on each side, so knobs at 0% and 100% stay on
            // the canvas.
            defaultTrackWidth = CanvasSize.Width - knobRadius * 2;
            canvas.Clear();

            // Draw the background track
            var paint = new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                Color = unselectedTrackColor,
                StrokeWidth = 0,
                IsAntialias = true,
            };

            float defaultTrackYAxis = (CanvasSize.Height - defaultTrackHeight) / 2;
            canvas.DrawRoundRect(knobRadius, defaultTrackYAxis, defaultTrackWidth, defaultTrackHeight,
                defaultTrackHeight / 2, defaultTrackHeight / 2, paint);

            // Draw the track indicating the selected range
            paint.Color = selectedTrackColor;
            float selectedTrackYAxis = (CanvasSize.Height - selectedTrackHeight) / 2;
            // The band starts at the low knob's x and spans the difference in percentages.
            // Example: with a 400 px track at 25% and 75%, it runs from knobRadius+100 to
            // knobRadius+300.
            canvas.DrawRoundRect(knobRadius + (((float)defaultTrackWidth / 100) * (float)selectedMin), selectedTrackYAxis,
                ((float)defaultTrackWidth / 100) * ((float)selectedMax - (float)selectedMin), selectedTrackHeight,
                0, selectedTrackHeight / 2, paint);

            // Draw the knobs
            paint.Color = ((Color)Microsoft.Maui.Controls.Application.Current.Resources[
                    "GrayBackgroundColor"]).ToSKColor();

            // Knobs use the paint colour just read from the app's GrayBackgroundColor resource on
            // every paint; that resource must hold a Color for the cast to succeed.
            float knobYAxis = CanvasSize.Height / 2;
            // Uses the same formula as the band, so each knob centre sits on one end of the
            // selected band.
            minKnobPosition = new SKPoint(knobRadius + ((float)defaultTrackWidth / 100) * (float)selectedMin, knobYAxis);
            canvas.DrawCircle(minKnobPosition, knobRadius, paint);

            maxKnobPosition = new SKPoint(knobRadius + ((float)defaultTrackWidth / 100) * (float)selectedMax, knobYAxis);
            canvas.DrawCircle(maxKnobPosition, knobRadius, paint);
        }

        protected override void OnTouch(SKTouchEventArgs e)
        {
            // On press, the knob is chosen once for the whole gesture and the start point is kept.
            // isMoved tells a tap from a drag when the finger is released.
            if (e.ActionType == SKTouchAction.Pressed)
            {
                selectedKnob = GetSelectedKnob(e.Location);
                touchStartPoint = e.Location;
                isMoved = false;
            }
            else if (e.ActionType == SKTouchAction.Moved)
            {
                isMoved = true;

                if (touchStartPoint.X < e.Location.X)
                {
                    direction = RIGHT_DIRECTION;
                }
                else
                {
                    direction = LEFT_DIRECTION;
                }

                if (selectedKnob == MAX_KNOB)
                {
                    // The percentage is taken over the whole canvas width, not the inset track
                    // used for drawing. It is then capped at 100 and at the low knob's percentage.
                    selectedMax = (e.Location.X * 100) / CanvasSize.Width;

                    if (selectedMax > rangeMax)
                    {
                        selectedMax = rangeMax;
                    }

                    if (selectedMax < selectedMin)
                    {
                        selectedMax = selectedMin;
                    }

                    // Maps the percentage to a value, then snaps it to a multiple of StepValue
                    // counted from zero, in the drag direction. Example: Min 0, Max 10, StepValue
                    // 0.5 and selectedMax 33 give 3.3 with a remainder of about 0.3. Dragging
                    // right adds 0.2 to reach 3.5, and dragging left subtracts 0.3 to reach 3.0.
                    double newHighValue = ((Max - Min) * selectedMax) / 100 + Min;
                    double remainder = newHighValue % StepValue;

                    if (remainder != 0)
                    {
                        double changeValue = (direction == RIGHT_DIRECTION) ?
                            StepValue - remainder : -1.0 * remainder;
                        // Assigning HighValue runs CoerceHighValue and then the change callback,
                        // which recomputes selectedMax from the snapped value.
                        HighValue = newHighValue + changeValue;
                    }
                    else
                    {
                        HighValue = newHighValue;
                    }
                }
                else if (selectedKnob == MIN_KNOB)
                {
                    // The same conversion for the low knob: below 0 it falls back to rangeMin, and
                    // it cannot pass the high knob's percentage.
                    selectedMin = (e.Location.X * 100) / CanvasSize.Width;

                    if (selectedMin < 0)
                    {
                        selectedMin = rangeMin;
                    }

                    if (selectedMin > selectedMax)
                    {
                        selectedMin = selectedMax;
                    }

                    double newLowValue = ((Max - Min) * selectedMin) / 100 + Min;
                    double remainder = newLowValue % StepValue;

                    if (remainder != 0)
                    {
                        double changeValue = (direction == RIGHT_DIRECTION) ?
                            StepValue - remainder : -1.0 * remainder;
                        LowValue = newLowValue + changeValue;
                    }
                    else
                    {
                        LowValue = newLowValue;
                    }
                }
            }
            else if (e.ActionType == SKTouchAction.Released)
            {
                // A release without any move is a tap, handled by CalculateNewPositions with the
                // knob chosen at press. The knob is cleared only after that call.
                if (!isMoved)
                {
                    CalculateNewPositions(e.Location);
                }

                selectedKnob = 0;
                direction = 0;
            }
            else if (e.ActionType == SKTouchAction.Cancelled)
            {
                isMoved = false;
                selectedKnob = 0;
                direction = 0;
            }

            // Marking the event handled keeps SkiaSharp delivering the rest of the gesture to this
            // view. A repaint follows every touch event.
            e.Handled = true;
            base.OnTouch(e);
            InvalidateSurface();
        }

        private void CalculateNewPositions(SKPoint newLocation)
        {
            // Builds an x from the press and release points: press x minus one hundredth of
            // release x. Example: pressing and releasing at 200 gives 198, which on a 400 px
            // canvas places the knob at 49.5%.
            float distance = touchStartPoint.X + (-1 * newLocation.X) / 100;

            if (selectedKnob == MAX_KNOB)
            {
                selectedMax = (distance * 100) / CanvasSize.Width;

                if (selectedMax > rangeMax)
                {
                    selectedMax = rangeMax;
                }

                // Tapped values are written without step snapping, and the high knob is not capped
                // at the low knob here; only the coerce callbacks keep the two values in order.
                HighValue = ((Max - Min) * selectedMax) / 100 + Min;
            }
            else if (selectedKnob == MIN_KNOB)
            {
                selectedMin = (distance * 100) / CanvasSize.Width;

                if (selectedMin < 0)
                {
                    selectedMin = rangeMin;
                }

                LowValue = ((Max - Min) * selectedMin) / 100 + Min;
            }
        }

        /// <summary>
        /// A touch outside the pair goes to the outer knob on that side, and between them the
        /// nearer knob wins, with ties going to the high knob. A disabled side falls through to the
        /// later checks. A result of 0 means neither knob can be chosen, so the touch moves
        /// nothing.
        /// </summary>
        private int GetSelectedKnob(SKPoint selectedLocation)
        {
            if (selectedLocation.X < minKnobPosition.X && IsLowEnabled)
            {
                return MIN_KNOB;
            }
            if (selectedLocation.X > maxKnobPosition.X && IsHighEnabled)
            {
                return MAX_KNOB;
            }

            if (Math.Abs(selectedLocation.X - minKnobPosition.X) <
                Math.Abs(maxKnobPosition.X - selectedLocation.X) && IsLowEnabled)
            {
                return MIN_KNOB;
            }
            else
            {
                if (IsHighEnabled)
                {
                    return MAX_KNOB;
                }
            }
            return 0;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The knob radius follows the allocated height: a third of it on WinUI and the full
            // height elsewhere. Height is given in view units, while the track is measured in
            // canvas pixels.
            knobRadius = DeviceInfo.Current.Platform == DevicePlatform.WinUI ? (float)height / 3 : (float)height;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }

        /// <summary>
        /// Converts values to percentages of the Min to Max range. Example: Min 0, Max 200,
        /// LowValue 50 and HighValue 150 give 25 and 75. Any infinite or NaN result, as with the
        /// default infinite bounds or with Min equal to Max, keeps the previous percentages and
        /// skips the repaint.
        /// </summary>
        public void CalculateSliderParameters()
        {
            var valueRange = (float)(Max - Min);
            var selectedMin = (float)(LowValue - Min) * 100 / valueRange;
            var selectedMax = (float)(HighValue - Min) * 100 / valueRange;

            if (float.IsInfinity(selectedMin) || float.IsNaN(selectedMin) ||
                float.IsInfinity(selectedMax) || float.IsNaN(selectedMax))
            {
                return;
            }

            this.selectedMin = selectedMin;
            this.selectedMax = selectedMax;

            InvalidateSurface();
        }
    }
}
