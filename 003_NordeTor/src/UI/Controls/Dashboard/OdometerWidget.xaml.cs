/*
 * Sizes the odometer gauges of a dashboard widget to fill its width, and passes on unit-setting
 * changes. Layout computes OdometerWidth, a bindable property, and stores it in a static field
 * shared by every instance, so a new widget starts at the last computed width. The constructor
 * subscribes to application-settings messages and Dispose removes that subscription.
 */
using System;
using CommunityToolkit.Maui.Extensions;
using Syncfusion.Maui.Gauges;
using Syncfusion.Maui.Picker;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.ViewModels.Dashboard;

namespace NordeTor.UI.Controls.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OdometerWidget : ContentView, IDisposable
    {
        public OdometerWidget()
        {
            InitializeComponent();

            // The static width stays -1 until some instance has been laid out at a positive width,
            // so the first widget keeps the 0.0 default.
            if(_lastCalculatedWidth > 0)
            {
                OdometerWidth = _lastCalculatedWidth;
            }

            GalraLio.AppMessenger.Subscribe<ApplicationSettingsChangedMessage>(OnUnitsChanged);
        }

        private WidgetViewModel ViewModel => BindingContext as WidgetViewModel;

        private const double _odometerPadding = 5;

        private const double _minimumWidth = 135;

        private static double _lastCalculatedWidth = -1;

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0)
            {
                var usableWidth = width - 30;
                // Packs as many gauges of at least 135 as fit, e.g. 400 - 30 = 370 gives 2 slots;
                // below 165 wide a single gauge takes the whole usable width.
                int moduleCount = Math.Max(1, (int)(usableWidth / _minimumWidth));
                // With an exact multiple the fixed 130 below is used: 300 wide gives 270 usable,
                // remainder 0, so 130 rather than 135, while 400 gives 370 / 2 = 185.
                var remainingSpace = usableWidth % _minimumWidth;
                // Widths of 30 or less give zero or negative usable width and fall through to 130.
                if (remainingSpace != 0 && usableWidth > 0)
                {
                    OdometerWidth = usableWidth / moduleCount;
                }
                else
                {
                    OdometerWidth = 130;
                }
                _lastCalculatedWidth = OdometerWidth;
            }
        }

        public double OdometerWidth
        {
            get => (double)GetValue(OdometerProperty);
            set => SetValue(OdometerProperty, value);
        }

        public static BindableProperty OdometerProperty = BindableProperty.Create(nameof(OdometerWidth), typeof(double), typeof(OdometerWidget), 0.0);

        private void OnUnitsChanged(ApplicationSettingsChangedMessage obj)
        {
            if (obj.ChangedProperty.Equals("Units"))
            {
                // Only a "Units" change is forwarded, and it carries a null payload.
                GalraLio.AppMessenger.Publish<UnitsChangedMessage>(null);
            }
        }

        public void Dispose()
        {
            // Removes the handler the constructor added.
            GalraLio.AppMessenger.Unsubscribe<ApplicationSettingsChangedMessage>(OnUnitsChanged);
        }
    }
}
