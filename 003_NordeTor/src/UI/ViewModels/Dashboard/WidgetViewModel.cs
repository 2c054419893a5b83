/*
 * Drives one dashboard widget. It holds the widget's chart series, feeds them live readings, and
 * reacts to channel selection, removal, editing, unit and theme changes, and deletion. Changes to
 * the series, name or type are persisted through _repository.AddOrUpdateWidget without awaiting,
 * and WidgetRepository's lock orders overlapping saves. OnUpdate posts its work to the main thread
 * and trims points older than 60 minutes, one per update. It repeats the last value for series
 * whose device is absent. The constructor wires commands, builds an EditWidgetViewModel around
 * this instance and subscribes to UnitsChangedMessage; after that, any unit change clears every
 * series' points.
 */
using LightInject;
using Microsoft.Maui.Graphics;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Constants;
using NordeTor.UI.Enums;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.Dashboard
{
    public class WidgetViewModel : BaseWidgetViewModel, IWidgetEdited, IWidgetViewModel
    {
        /// <summary>
        /// Age limit, in minutes, for the oldest point of a series; OnUpdate drops at most one
        /// older point per update.
        /// </summary>
        private const int MaximumAllowedIntervalInMinutes = 60;

        #region Constructors
        public WidgetViewModel(int identyfier, int dashboardId, WidgetType widgetType) : base(identyfier, dashboardId, widgetType)
        {
            _chartDataSource = new ObservableCollection<ChartData>();

            AddChannelsCommand = new Command(AddChannels);
            EditChannelsCommand = new Command(EditChannels);
            // The default name joins the localized default title and the id, e.g. id 4 gives
            // "<title> - 4".
            WidgetName = $"{AppResources.TitleDefaultWidgetName} - {identyfier}";
            DeleteWidgetCommand = new Command(DeleteWidget);
           
            _editWidgetViewModel = new EditWidgetViewModel(this);
            // Preselects the edit option matching the widget's type; with no match the edit view
            // model keeps its own state.
            var currentSelectedWidgetOption = _editWidgetViewModel.WidgetOptions.FirstOrDefault(w=>w.WidgetType == WidgetType);

            if (currentSelectedWidgetOption != null)
            {
                _editWidgetViewModel.OnWidgetTypeSelected(currentSelectedWidgetOption);
            }
            GoBackCommand = new Command(GoBack);

            // Each WidgetViewModel subscribes separately, so ChangeUnits runs once per existing
            // widget on each units change.
            GalraLio.AppMessenger.Subscribe<UnitsChangedMessage>(ChangeUnits);

        }
        #endregion Constructors
        /// <summary>
        /// Set by GetCurrentSelectedWidgetType together with WidgetType.
        /// </summary>
        public WidgetType TypeOfWidget { get; set; }
        #region Properties
        /// <summary>
        /// Assigned from outside; OnUpdate calls it after adding points, and only when at least one
        /// device was passed.
        /// </summary>
        public System.Action ReCenterGraph { get; set; }
        public int MaximumNumberOfChannels { get; } = 10;
        private ObservableCollection<ChartData> _chartDataSource;
        public ObservableCollection<ChartData> ChartDataSource
        {
            get
            {
                return _chartDataSource;
            }
            set
            {
                SetProperty(ref _chartDataSource, value);
            }
        }

        private EditWidgetViewModel _editWidgetViewModel;
        public EditWidgetViewModel EditWidgetViewModel
        {
            get
            {
                return _editWidgetViewModel;
            }
            set
            {
                _editWidgetViewModel = value;
            }
        }
        private bool _hasAnyChannels;
        public bool HasAnyChannels
        {
            get
            {
                return _hasAnyChannels;
            }
            set
            {
                SetProperty(ref _hasAnyChannels, value);
            }
        }

        private bool _isLoading = true;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }



        public ICommand AddChannelsCommand { get; private set; }
        public ICommand EditChannelsCommand { get; private set; }
        public ICommand DeleteWidgetCommand { get; private set; }

        public ICommand GoBackCommand { get; private set; }
        #endregion Properties
        #region Methods
        /// <summary>
        /// Opens the sensor selector popup with this widget as its parameter and publishes
        /// DashboardAdvertismentUpdate(false); the navigation task is not awaited.
        /// </summary>
        public void AddChannels(object obj)
        {
            var navigationService = Bootstrapper.Container.GetInstance<INavigationService>();
            navigationService.NavigateToAsync("DashboardSensorSelectorPopup", DisplayType.Popup, this);
            GalraLio.AppMessenger.Publish(new DashboardAdvertismentUpdate(false));
        }
        /// <summary>
        /// Runs on the main thread and adds one point per channel on each update; errors are logged
        /// and not rethrown.
        /// </summary>
        public void OnUpdate(IList<IDevice> devices)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {

                    foreach (var chartData in ChartDataSource)
                    {
                        // A series' device is found by serial number. Its reading is the one whose
                        // Ordinal matches ChannelNumber as text, so ordinal 2 matches channel 2.
                        if (devices.Any(d => d.Properties.SerialNumber.Value.Equals(chartData.DeviceSN)))
                        {
#pragma warning disable CA1416 // Validate platform compatibility
                            var selectedReading = (devices.FirstOrDefault(d => d.Properties.SerialNumber.Value.Equals(chartData.DeviceSN)) as Device).SensorReadings?.FirstOrDefault(s => s.Ordinal.ToString().Equals(chartData.ChannelNumber.ToString()));
#pragma warning restore CA1416 // Validate platform compatibility
                            
                            // Units 0 picks USValue and any other value SIValue. A missing reading
                            // becomes 0, and rounding to two places turns 21.456 into 21.46.
                            var tempValue = Preferences.Units == 0 ? selectedReading?.USValue : selectedReading?.SIValue;

                            var value = Math.Round(tempValue ?? 0, 2);
                           
                            var utcNow = DateTime.Now;
                            chartData.AddSensorData(utcNow, value);

                            // Only the oldest point is checked, and at most one is removed per
                            // update.
                            if ((utcNow - chartData.ChartDataPoint[0].Time).TotalMinutes > MaximumAllowedIntervalInMinutes)
                                chartData.ChartDataPoint.RemoveAt(0);
                        }
                        else if (chartData.ChartDataPoint.Count != 0)
                        {
                            // lastIndex is the count, so lastIndex - 1 addresses the newest point.
                            var lastIndex = chartData.ChartDataPoint.Count;
                            var lastValue = chartData.ChartDataPoint[lastIndex - 1]?.Value;
                            var value = Math.Round(lastValue ?? 0, 2);
                            var updatedTime = DateTime.Now;
                            chartData.AddSensorData(updatedTime, value);

                            if ((updatedTime - chartData.ChartDataPoint[0].Time).TotalMinutes > MaximumAllowedIntervalInMinutes)
                                chartData.ChartDataPoint.RemoveAt(0);
                        }
                    }

                    // Recentering is skipped when the devices list is empty.
                    if (ReCenterGraph != null && devices.Count > 0)
                    {
                        ReCenterGraph();
                    }

                }
                catch (Exception ex)
                {
                    ApplicationLogger._LogError(this, $"{ex.ToString()}");
                }
            });
        }

        public void OnChannelSelected(ChartData newChartDataSource)
        {

            // Takes the first series of each GroupId and finds the last of them with a visible Y
            // axis. The new series goes on the other side from it, or on the normal side (false)
            // when there is none. If that series is on the normal side, the new one goes opposite.
            bool IsOppositePosition()
            {
                var lastSelectedChartDataSource = ChartDataSource
                    .GroupBy(c => c.GroupId).Select(c => c.FirstOrDefault()).ToList()
                    .LastOrDefault(c => c.IsYAxisVisible);
                return lastSelectedChartDataSource != null && !lastSelectedChartDataSource.OppositePosition;
            }

            newChartDataSource.OppositePosition = IsOppositePosition();

            ChartDataSource.Add(newChartDataSource);

            
            ShowAddChannelsButton = false;
            // After adding, the add button is hidden and HasAnyChannels becomes true.
            HasAnyChannels = ChartDataSource?.Count > 0;

            // Not awaited; a save already running is let finish first.
            _repository.AddOrUpdateWidget(this);


        }
        /// <summary>
        /// Series are found by Tag; an unknown tag changes nothing and saves nothing. After a
        /// removal, the remaining series are recoloured from 1 so colours stay consecutive, then
        /// the widget is saved.
        /// </summary>
        public void OnChannelRemoved(string tag)
        {
            var chartData = ChartDataSource.FirstOrDefault(c => c.Tag.Equals(tag));

            if (chartData == null) return;
            ChartDataSource.Remove(chartData);

            ShowAddChannelsButton = ChartDataSource.Count <= 0;
            HasAnyChannels= ChartDataSource.Count > 0;

            AdjustChartColors();
            _repository.AddOrUpdateWidget(this);
        }
        /// <summary>
        /// Colours go by position, with index 0 getting colour 1, matching the numbering used when
        /// widgets are loaded.
        /// </summary>
        private void AdjustChartColors()
        {
            ApplicationLogger._LogInfo(this, "Adjusting Chart Colors");
            for (int i = 0; i < ChartDataSource.Count; i++)
            {
                ChartDataSource[i].Color = AppConstants.GetColor(i + 1);
            }
        }
        /// <summary>
        /// Only switches the widget into Edit mode; nothing is saved.
        /// </summary>
        private void EditChannels(object obj)
        {
            WidgetType = WidgetType.Edit;
        }
        /// <summary>
        /// The unit system is read from Preferences.Units, not from the message. Existing points
        /// are cleared because they were recorded in the previous unit system.
        /// </summary>
        internal void ChangeUnits(UnitsChangedMessage unitsChanged)
        {
            var unitSystem = Preferences.Units;
            ApplicationLogger._LogInfo(this, "Changing Chart Unit");
            foreach (ChartData chartData in ChartDataSource)
            {
                if (chartData != null)
                {
                    chartData.Units = unitSystem == 0 ? chartData.UsUnit : chartData.SiUnit;
                    chartData.Title = $"{LorraVex.Sensors.SensorLabels.STRING[(int)chartData.ChannelType] + " " + chartData.Units}";
                    chartData.ChartDataPoint?.Clear();
                }
            }
        }
        /// <summary>
        /// Takes the widget type from the checked edit option, or Edit when none is checked. Only
        /// series whose Tag already exists get the new title and legend text; other entries in
        /// dashboardChannels are ignored.
        /// </summary>
        public void OnChannelsEdited(ObservableCollection<ChartData> dashboardChannels, string widgetName)
        {
            WidgetType = GetCurrentSelectedWidgetType();
            foreach (ChartData channel in dashboardChannels)
            {
                var existingChannel = ChartDataSource.FirstOrDefault(c => c.Tag.Equals(channel.Tag));

                if (existingChannel != null)
                {
                    existingChannel.Title = channel.Title;
                    existingChannel.LegendDisplayText = channel.LegendDisplayText;
                }
            }

            WidgetName = widgetName;

            _repository.AddOrUpdateWidget(this);
        }

        /// <summary>
        /// Two view models are equal when their WidgetID values match, whatever their series or
        /// name.
        /// </summary>
        public override bool Equals(object obj)
        {
            var viewModel = obj as WidgetViewModel;
            if (viewModel == null)
            {
                return false;
            }

            return this.WidgetID.Equals(viewModel.WidgetID);
        }

        /// <summary>
        /// With None and some channels, the checked option's type is used; with None and no
        /// channels, WidgetType stays unchanged. WidgetType only changes when channels exist, yet
        /// the widget is saved in every case. The log shows the argument, not the chosen type.
        /// </summary>
        public void OnWidgetChanged(WidgetType widgetType = WidgetType.None)
        {
            var selectedWidgetType =
                widgetType == WidgetType.None ? (HasAnyChannels ? GetCurrentSelectedWidgetType() : WidgetType) : widgetType;
            if (HasAnyChannels && selectedWidgetType != WidgetType.None)
            {
                WidgetType = selectedWidgetType;
            }
            ApplicationLogger._LogInfo(this,"Widget changed to => "+widgetType.ToString());
            _repository.AddOrUpdateWidget(this);
        }
        /// <summary>
        /// Side effect: when an option is checked, it sets both WidgetType and TypeOfWidget.
        /// Returns Edit when nothing is checked.
        /// </summary>
        private WidgetType GetCurrentSelectedWidgetType()
        {
            var currentWidgetOption = EditWidgetViewModel.WidgetOptions.FirstOrDefault(w => w.IsChecked == true);
            if (currentWidgetOption != null)
            {
                WidgetType = TypeOfWidget = currentWidgetOption.WidgetType;
            }

            return currentWidgetOption == null
                ? WidgetType.Edit
                : currentWidgetOption.WidgetType;
        }
        /// <summary>
        /// Deletion runs only when the confirm callback reports true. The delete task is started
        /// without awaiting, then the dialog is hidden and navigation goes back.
        /// </summary>
        private void DeleteWidget(object obj)
        {
            var widgetToDelete = this;
            var dialogService = BaseViewModel.DialogService;
            dialogService.ShowMessage(
                AppResources.TitleDeleteWidget,
                string.Format(
                    AppResources.MessageDeleteWidget,
                    widgetToDelete.WidgetName),
                string.Empty,
                AppResources.ButtonOK,
                AppResources.ButtonNameCancel,
                async result =>
                {
                    if (result)
                    {
                        ApplicationLogger._LogInfo(this,"Deleting Widget => "+WidgetName);
                        _repository.DeleteWidget(widgetToDelete);
                        await BaseViewModel.NavigationService.HideDialog();
                        BaseViewModel.NavigationService.NavigateBack();
                        var customParams = new Dictionary<string, object>
                        {
                          {"widgetType", GetCurrentSelectedWidgetType().ToString() }
                        };

                        BaseViewModel.RecordMixpanelEvent("HC_Delete_Widget", "HC_Delete_Widget", customParams);
                    }
                },
                Microsoft.Maui.TextAlignment.Center);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override string ToString()
        {
            return base.ToString();
        }
        #endregion Methods

        /// <summary>
        /// Updates only the legend text of series with matching tags, then takes the type from
        /// EditWidgetViewModel.CurrentSelectedWidgetType and saves.
        /// </summary>
        public void OnChannelsEdited(IList<ChartData> chartDataSource)
        {
            foreach (ChartData chartData in chartDataSource)
            {
                var existingChannel = ChartDataSource.FirstOrDefault(c => c.Tag.Equals(chartData.Tag));

                if (existingChannel != null)
                {
                    existingChannel.LegendDisplayText = chartData.LegendDisplayText;
                }
            }
            WidgetType = this.EditWidgetViewModel.CurrentSelectedWidgetType;
            _repository.AddOrUpdateWidget(this);
        }

        /// <summary>
        /// Re-reads each series colour from AppConstants.GetColor by position, starting at 1;
        /// newTheme is used only in the log message.
        /// </summary>
        public void OnThemeChanged(Theme newTheme)
        {
            ApplicationLogger._LogInfo(this, $"Adjusting Chart Colors for the theme {newTheme.ToString()}");
            for (int i = 0; i < _chartDataSource.Count; i++)
            {
                _chartDataSource[i].Color = AppConstants.GetColor(i + 1);
            }
        }

        private void GoBack(object args)
        {
           
            var navigationService = Bootstrapper.Container.GetInstance<INavigationService>();
            navigationService.NavigateBack();
        }
    }

}
