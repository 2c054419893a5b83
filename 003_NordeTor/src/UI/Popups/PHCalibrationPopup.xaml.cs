/*
 * Builds the pH calibration popup, where each calibration point appears as a tile made in code
 * rather than in XAML. The tile's look and text bind to the point's CalPointStatus, CalPointType,
 * BufferPH, TempC and mV, through converters and styles looked up by key. The page first checks
 * its own resources, then the application's. The calibration process given to the constructor
 * reaches the view model only through OnBindingContextChanged, once the binding context is a
 * PHCalibrationPopupViewModel.
 */
using System;
using System.Timers;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Mopups.Pages;
using NordeTor.UI;
using NordeTor.UI.Controls.Components;
using PubSub;
using SkiaSharp;

namespace NordeTor.UI.Popups
{
    public partial class PHCalibrationPopup : BasePopupPage
    {
        /// <summary>
        /// Loads the page; each calibration point's tile comes from CreateCalibrationPointTemplate.
        /// </summary>
        public PHCalibrationPopup()
        {
            // InitializeComponent must run first because it assigns the XAML-named
            // calibrationPoints layout, which would still be null on the next line otherwise.
            InitializeComponent();
            // BindableLayout makes one tile per item in calibrationPoints' ItemsSource and sets
            // that item as the tile's binding context, so the template's binding paths resolve
            // against a calibration point.
            BindableLayout.SetItemTemplate(calibrationPoints, CreateCalibrationPointTemplate());
        }

        /// <summary>
        /// Stays null when only the parameterless constructor is used; OnBindingContextChanged then
        /// never calls Init.
        /// </summary>
        private readonly LorraVex.Devices.Calibration.ICalibrationProcess _calibration;

        /// <summary>
        /// Opened with the logger's pH calibration process, which the view model runs once it is
        /// the page's binding context.
        /// </summary>
        public PHCalibrationPopup(LorraVex.Devices.Calibration.ICalibrationProcess calibration) : this()
        {
            // This is assigned only after this() has returned, so a binding context set during
            // InitializeComponent finds a null field and skips Init. Only a later change of
            // binding context reaches Init.
            _calibration = calibration;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Init runs on each change to a matching view model while _calibration is set, so
            // assigning a new view model instance calls Init again.
            if (_calibration != null && BindingContext is NordeTor.UI.ViewModels.ConnectedServices.PHCalibrationPopupViewModel viewModel)
                viewModel.Init(_calibration);
        }

        /// <summary>
        /// A key in the page's resources wins over the same key in the application's resources; a
        /// key found in neither yields null.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        private Binding StatusBinding(string path, string converterKey)
        {
            // A null lookup gives a binding with no converter, so the raw value passes straight
            // through. An object that is not an IValueConverter throws InvalidCastException here.
            return new Binding(path, converter: (IValueConverter)FindStaticResource(converterKey));
        }

        private DataTemplate CreateCalibrationPointTemplate()
        {
            // The factory runs once per tile, so each tile gets its own views and bindings, and
            // every resource lookup is repeated for each tile.
            return new DataTemplate(() =>
            {
                var pointView = new AnimatedBorder
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(5),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(10, 10, 10, 10) }
                };
                // All three border bindings read CalPointStatus, so one status change updates the
                // background, stroke color and stroke thickness together.
                pointView.SetBinding(VisualElement.BackgroundColorProperty, StatusBinding("CalPointStatus", "PointStatusToBackgroundColor"));
                pointView.SetBinding(Border.StrokeProperty, StatusBinding("CalPointStatus", "PointStatusToBorderColor"));
                pointView.SetBinding(Border.StrokeThicknessProperty, StatusBinding("CalPointStatus", "PointStatusToBorderWidth"));

                var contentLayout = new StackLayout
                {
                    Style = (Style)FindStaticResource("EndToEndStackLayoutStyle")
                };

                // Shown once the point has a reading
                var readingLayout = new StackLayout
                {
                    Spacing = 5
                };
                // This layout and statusLayout both take their visibility from CalPointStatus,
                // through two differently keyed converters, so the status decides which half of
                // the tile shows.
                readingLayout.SetBinding(VisualElement.IsVisibleProperty, StatusBinding("CalPointStatus", "CalStatusToVisiblity"));
                readingLayout.Style = (Style)FindStaticResource("EndToEndStackLayoutStyle");

                var bufferLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 5
                };
                bufferLayout.Style = (Style)FindStaticResource("EndToEndStackLayoutStyle");

                var beakerIcon = new Label
                {
                    FontSize = 20
                };
                // Unlike the FindStaticResource lookups, SetDynamicResource keeps tracking the
                // key, so replacing BufferBeakerStyle in resources restyles tiles already on
                // screen.
                beakerIcon.SetDynamicResource(VisualElement.StyleProperty, "BufferBeakerStyle");
                beakerIcon.Text = "\uE036";
                // The color follows CalPointType, not status, so the icon, the pH label and the
                // buffer title share one color per buffer type.
                beakerIcon.SetBinding(Label.TextColorProperty, StatusBinding("CalPointType", "BufferColorConverter"));
                bufferLayout.Children.Add(beakerIcon);

                var bufferPHLabel = new Label
                {
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                bufferPHLabel.SetDynamicResource(VisualElement.StyleProperty, "BufferBeakerStyle");
                // The format "0.##" rounds to at most two decimals and drops trailing zeros: 7.0
                // shows as "ph 7" and 9.18 as "ph 9.18".
                bufferPHLabel.SetBinding(Label.TextProperty, new Binding("BufferPH", stringFormat: "ph {0:0.##}"));
                bufferPHLabel.SetBinding(Label.TextColorProperty, StatusBinding("CalPointType", "BufferColorConverter"));
                bufferPHLabel.VerticalOptions = LayoutOptions.FillAndExpand;
                bufferLayout.Children.Add(bufferPHLabel);

                readingLayout.Children.Add(bufferLayout);

                var readingLabel = new Label
                {
                    FontSize = 15,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                readingLabel.SetDynamicResource(VisualElement.StyleProperty, "BufferBeakerStyle");
                readingLabel.SetDynamicResource(Label.TextColorProperty, "ColorSectionHeaderText");
                readingLabel.VerticalOptions = LayoutOptions.Start;

                // The spans bind without a format, so both values appear in their default string
                // form with one space between them: TempC 25.1 and mV -3 read "25.1 -3".
                var readingText = new FormattedString();
                var tempSpan = new Span();
                tempSpan.SetBinding(Span.TextProperty, new Binding("TempC"));
                readingText.Spans.Add(tempSpan);
                readingText.Spans.Add(new Span { Text = " " });
                var mVSpan = new Span();
                mVSpan.SetBinding(Span.TextProperty, new Binding("mV"));
                readingText.Spans.Add(mVSpan);
                readingLabel.FormattedText = readingText;
                readingLayout.Children.Add(readingLabel);

                contentLayout.Children.Add(readingLayout);

                // Shown while the point has no reading yet
                var statusLayout = new StackLayout
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0)
                };
                statusLayout.SetBinding(VisualElement.IsVisibleProperty, StatusBinding("CalPointStatus", "InvertCalStatusToViblity"));
                statusLayout.Spacing = 0;
                statusLayout.VerticalOptions = LayoutOptions.FillAndExpand;

                var bufferTitleLabel = new Label
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    FontSize = 15,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                // The title comes from the point type, so it stays fixed while the status message
                // below it changes.
                bufferTitleLabel.SetBinding(Label.TextProperty, StatusBinding("CalPointType", "BufferTitleConverter"));
                bufferTitleLabel.SetBinding(Label.TextColorProperty, StatusBinding("CalPointType", "BufferColorConverter"));
                bufferTitleLabel.VerticalOptions = LayoutOptions.EndAndExpand;
                bufferTitleLabel.VerticalTextAlignment = TextAlignment.Center;
                statusLayout.Children.Add(bufferTitleLabel);

                var statusMessageLabel = new Label
                {
                    Padding = new Thickness(5),
                    FontSize = 15,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                statusMessageLabel.SetDynamicResource(VisualElement.StyleProperty, "BufferBeakerStyle");
                // The message text and its color both come from CalPointStatus, so they change
                // together whenever the status moves.
                statusMessageLabel.SetBinding(Label.TextProperty, StatusBinding("CalPointStatus", "CalStatusToMessage"));
                statusMessageLabel.SetBinding(Label.TextColorProperty, StatusBinding("CalPointStatus", "CalStatusToColor"));
                statusMessageLabel.VerticalOptions = LayoutOptions.StartAndExpand;
                statusMessageLabel.VerticalTextAlignment = TextAlignment.Start;
                statusLayout.Children.Add(statusMessageLabel);

                contentLayout.Children.Add(statusLayout);

                // The tile's content is fixed at this point. Only the bound values change
                // afterwards, as the calibration point's properties update.
                pointView.Content = contentLayout;
                return pointView;
            });
        }
    }
}
