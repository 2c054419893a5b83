/*
 * Shows a two-step popup for choosing a sensor for the dashboard widget passed to its constructor.
 * A single flag switches between the selector step and the next step, driven by the Back and Next
 * commands. Appearing and disappearing events are passed on to the view model, and the content
 * height adapts to the device and orientation.
 */
using System.Windows.Input;
using LightInject;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.ViewModels.Dashboard;
using Microsoft.Maui.Devices;
using NordeTor.UI.Utilities;
using NordeTor.UI.Pages.Dashboard.SensorSelector;
using NordeTor.UI.Enums;

namespace NordeTor.UI.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardSensorSelectorPopup : BasePopupPage
    {
        /// <summary>
        /// Each read resolves the view model from the container again.
        /// </summary>
        public SensorSelectorViewModel ViewModel => Bootstrapper.Container.GetInstance<SensorSelectorViewModel>();
        public ICommand BackCommand { get; set; }
        public ICommand NexCommand { get; set; }
        private bool _isSensorSelectorView = true;
      
        public DashboardSensorSelectorPopup(IWidgetViewModel widgetViewModel) 
        {
            // The commands are set before InitializeComponent because they raise no change
            // notification, so bindings made while the XAML loads only see values that are already
            // set.
            BackCommand = new Command(OnBack);
            NexCommand = new Command(OnNext);
            InitializeComponent();
            this.ViewModel.WidgetViewModel = widgetViewModel;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.OnAppearing();
            // Every time the popup appears, it restarts on the selector step.
            IsSensorSelectorView = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.OnDisappearing();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // A phone in landscape, such as 800 by 400, gets 300. A square phone screen takes the
            // 600 branch, and every other idiom always gets 600.
            if (DeviceInfo.Idiom == DeviceIdiom.Phone)
            {
                if (width > height)
                {
                    mainStack.HeightRequest = 300;
                }
                else
                {
                    mainStack.HeightRequest = 600;
                }
            }
            else
            {
                mainStack.HeightRequest = 600;
            }
        }

        public bool IsSensorSelectorView
        {
            get
            {
                return _isSensorSelectorView;
            }
            set
            {
                _isSensorSelectorView = value;
                // The change is raised on every assignment, even if the value is unchanged.
                OnPropertyChanged(nameof(IsSensorSelectorView));
            }
        }

        private void OnBack()
        {
            IsSensorSelectorView = true;
        }

        private void OnNext()
        {
            IsSensorSelectorView = false;
        }
    }
}
