/*
 * Backs the screen that opens a HOBO data file, draws its channels and events as a chart, and lets
 * the user change time zone and units, toggle channels, export, and run data assistants that alter
 * the parsed file. A file arrives from the picker popup on Android and iOS, from the file service
 * elsewhere, or through a DataFilePickedMessage. OpenFile then stores the raw bytes and name,
 * shows a progress dialog and parses the file in the local time zone, and ReadFileStatus_Handler
 * keeps that dialog updated from status messages. A time zone or unit change re-parses the stored
 * bytes through RefreshChartData, converting from the chart's recorded source zone to the selected
 * one. Each assistant handler subscribes to its assistant's applied event before navigating, and
 * DataAssistantVM_OnDataAssistantApplied rebuilds the chart and offers an export. Most long work
 * runs inside Task.Run, and the status subscriptions live only between OnAppearing and
 * OnDisAppearing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LightInject;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.BL.Models;
using NordeTor.UI.Converters;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.ViewModels.DataAssistants;
using NordeTor.UI.EventArguments;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DialogService;
using NordeTor.UI.Services.FileService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.Helpers;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.ConfigViewModels;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.ViewModels.Devices;
using LorraVex;
using LorraVex.Common;
using LorraVex.Common.Devices.Properties;
using LorraVex.Common.Enums;
using LorraVex.Common.HOBO;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Enums;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;
using Event = NordeTor.UI.Models.Chart.Event;
using TimeSpan = System.TimeSpan;
using static NordeTor.UI.Resources.AppResources;

#pragma warning disable CA1416 // Validate platform compatibility

namespace NordeTor.UI.ViewModels.HoboFileViewer
{
    using Command = NordeTor.UI.Utilities.Command;

    /// <summary>
    /// Builds on the file export base class, whose parsed file, stored bytes, selected time zone
    /// and status dialog state are shared by the opening, refreshing and export paths below.
    /// </summary>
    public class HOBOFileViewerViewModel : BaseFileExportViewModel
    {
        /// <summary>
        /// Set to true just before each popup or modal page is opened here, and reset to false in
        /// OnAppearing when the viewer shows again.
        /// </summary>
        public bool IsModalPageOpened;
        private TimeZoneLoggingPopupViewModel _timeZoneLoggingPopupViewModel;
        /// <summary>
        /// Raised by ExportPNGFile with the versioned file name ending in ".png". ExportPNGFile
        /// returns that name to its caller as soon as the event returns.
        /// </summary>
        public event EventHandler<string> SaveImageTo;
        private bool _shouldShowRationale = false;
        /// <summary>
        /// Set in OpenFile from the device model number and cleared when opening fails; when true,
        /// the info and time zone icons stay hidden even though a file is open.
        /// </summary>
        private bool _isRxFile = false;
        /// <summary>
        /// True while one of the four non-PSC assistant handlers is awaiting its navigation. The
        /// predicates given to those commands read it, and the handler clears it once the await
        /// returns.
        /// </summary>
        private bool _isDataAssistantClicked = false;
        /// <summary>
        /// Same role as the flag above, but only for the PSC assistant command.
        /// </summary>
        private bool _isPSCDataAssistantClicked = false;

        /// <summary>
        /// False when the event list is empty; true as soon as at least one event is visible.
        /// </summary>
        public bool IsEventsVisible => HOBODataViewModel.Events.Any(e => e.IsVisible);
        /// <summary>
        /// SaveFunc and GraphUpdated call this directly, so it must be assigned before a time zone
        /// save or a graph update message arrives. EventAndChannelVisibilityChanged skips the call
        /// when it is null.
        /// </summary>
        public Action ReCenterGraph { get; set; }
        public Action<TimeZoneChangedEventArgs> UpdateTimeZoneOfTheGraph{ get; set; }
        public bool ShouldShowRationale
        {
            get => _shouldShowRationale;
            set => SetProperty(ref _shouldShowRationale, value);
        }
        /// <summary>
        /// Both icon flags are computed, so every place that changes IsHoboFileOpened or _isRxFile
        /// here raises change notifications for them by name.
        /// </summary>
        public bool ShouldShowHOBOInfoIcon => IsHoboFileOpened && !_isRxFile;
        public bool ShouldShowTimeZoneIcon => IsHoboFileOpened && !_isRxFile;
        /// <summary>
        /// Assigned from a background task in the constructor, built with SaveFunc and CancelFunc
        /// as its callbacks; OpenTimeZonePopupTapped reads it, so it must be set before that
        /// command runs.
        /// </summary>
        public TimeZoneLoggingPopupViewModel TimeZoneLoggingPopupViewModel
        {
            get => _timeZoneLoggingPopupViewModel;
            set => SetProperty(ref _timeZoneLoggingPopupViewModel, value);
        }
        public ICommand OpenDataFileCommand { get; set; }

        public ICommand OpenEventAndAxesPopup { get; set; }
        public ICommand OpenExportTypePopup { get; set; }
        public ICommand OpenTimeZonesPopup { get; set; }
        
        public ICommand OnInitalRenderingCompletedCommand { get; private set; }
        /// <summary>
        /// Handle open device info command
        /// </summary>
        public ICommand ShowDeviceDetailsCommand { get; private set; }
        /// <summary>
        /// Handle open external hobo file 
        /// </summary>
        public ICommand OpenExternalHoboFileCommand { get; private set; }
        /// <summary>
        /// Handle open data assistant
        /// </summary>
        public ICommand OpenDataAssistantCommand { get; private set; }
        /// <summary>
        /// Handle open Conductivity assistant
        /// </summary>
        public ICommand OpenConductivityDataAssistantCommand { get; private set; }
        /// <summary>
        /// Handle open kWh assistant
        /// </summary>
        public ICommand OpenKwhDataAssistantCommand { get; private set; }
        /// <summary>
        /// Handle open Pulse Scaling assistant
        /// </summary>
        public ICommand OpenPulseScalingDataAssistantCommand { get; private set; }
        /// <summary>
        /// Handle to open the PSC or Pulse(U26) Assistant
        /// </summary>
        public ICommand OpenPSCAssistantCommand { get; private set; }

        public ICommand ExportPNGCommand { get; set; }

        public ICommand ExportCommand { get; set; }

        public ICommand OpenKwhScalingAssistantPopUpCommand { get; private set; }
        public ICommand OpenPulseScalingAssistantPopUpCommand { get; private set; }
        
        /// <summary>
        /// Invoked by the time zone popup with the id of the chosen zone; see the assignment in the
        /// constructor.
        /// </summary>
        private Action<string> SaveFunc { get; set; }
        private Action<string> CancelFunc { get; set; }
        
        /// <summary>
        /// Builds an empty chart, subscribes to file-picked and theme messages for the lifetime of
        /// the instance, and wires every command and the time zone callbacks.
        /// </summary>
        public HOBOFileViewerViewModel(IShareFileService shareFileService, IPermissionService permissionService, IPlatformService platformService, IFileService fileService, IAppVersion appVersion) : base(shareFileService, permissionService, platformService, fileService, appVersion)
        {
            IsBusy = false;
            HOBODataViewModel = new Chart();
            // This subscription is never removed here, unlike the status subscriptions made in
            // OnAppearing.
            GalraLio.AppMessenger.Subscribe<DataFilePickedMessage>(DataFileOpen_Handler);
            OpenTimeZonesPopup = new AsyncCommand(OpenTimeZonePopupTapped);
            OpenEventAndAxesPopup = new Command(OpenEventAndAxesPopupTapped);
            OpenExportTypePopup = new Command(OpenExportTypePopupTapped);
            GalraLio.AppMessenger.Subscribe<LoadThemeMessage>(ThemeChangedHandler);
            // OpenDataFileTapped hands its work to Task.Run and returns at once, so the analytics
            // event is recorded right after tapping, whether or not a file is then picked.
            OpenDataFileCommand = new Command(obj =>
            {
                OpenDataFileTapped(obj);
                RecordEvent("Data_Plot");
            });
            // Runs on a background task. When this command runs through ExportCommand the
            // parameter is null, so ExportPNGFile uses ExportFileName instead of building a new
            // name. Mac shows MessageExportSuccessful after sharing; the other platforms show
            // MessageExportedPNG.
            ExportPNGCommand = new Command((obj) =>
            {
                Task.Run(async () =>
                {
                    await BaseViewModel.NavigationService.HideDialog();
                    string exportedFilePath = await ExportPNGFile(obj);
                    await BaseViewModel.NavigationService.HideDialog();

                    await ShareExportFileAsync(exportedFilePath, ReportType.PNG, null,
                        _platformInfo.CurrentPlatform == LorraVex.Platform.Platform.Mac
                            ? MessageExportSuccessful
                            : MessageExportedPNG, "Export_To_PNG", "Images");
                });
            });
            // Records the chosen export type, written as an empty string when ExportType is null,
            // then dispatches on it. XLSX, CSV and PNG each have their own command; null or any
            // other value falls through to exporting the .hobo file.
            ExportCommand = new Command((obj) =>
            {
                BaseViewModel.RecordMixpanelEvent("HC_Data_File_Export", "Data File Viewer", BaseViewModel.GetDeviceAnalyticsProperties(HOBODataViewModel.ParsedFile.Device, ("exportType", (object)(ExportType?.ToString() ?? String.Empty))));
                
                switch (ExportType)
                {
                    case ReportType.XLSX:
                        ExportXlsxFileCommand.Execute(null);
                        break;
                    case ReportType.CSV:
                        ExportCsvFileCommand.Execute(null);
                        break;
                    case ReportType.PNG:
                        ExportPNGCommand.Execute(null);
                        break;
                    default:
                        ExportHOBOFileCommand.Execute(null);
                        break;
                }
            });

            // Runs when the user confirms a zone in the time zone popup: hides that popup, shows
            // the "updating graph" dialog, re-parses the file into the new zone, retitles the time
            // axis and recenters the chart.
            SaveFunc = async (obj) =>
            {
                try
                {
                    // Show hide dialog which was started from ShowDialog();
                    await BaseViewModel.NavigationService.HideDialog();
                    // Keeping this id lets ReadFileStatus_Handler tag its progress updates with
                    // the dialog that is now showing.
                    _readFileStatusDialogID = await BaseViewModel.DialogService.ShowInderminate(string.Empty,
                        MessageUpdatingGraph, string.Empty);
                    // While this is true, ReadFileStatus_Handler forces the updating-graph
                    // message, OnInitalRenderingCompletedCommand leaves the dialog open, and
                    // RefreshChartIfUnitsAreChanged returns early.
                    IsChartRefresing = true;

                    // RefreshChartData converts from SourceTimeZone, so it must hold a zone before
                    // the first conversion. With none recorded yet, the zone shown before this
                    // change is recorded.
                    if (string.IsNullOrEmpty(HOBODataViewModel.SourceTimeZone))
                    {
                        HOBODataViewModel.SourceTimeZone = SelectedTimeZone;
                    }
                    // Must be assigned before RefreshChartData, because that method converts to
                    // SelectedTimeZone. Example: with source zone A recorded and obj equal to B,
                    // the data is converted from A to B.
                    SelectedTimeZone = obj;
                    
                    await RefreshChartData();
                    // The axis title becomes LabelTime followed by the zone's abbreviation in
                    // parentheses.
                    var selectedTimeZonAbbrivation = GetTimezoneAbbrivationsForChart(obj);
                    HOBODataViewModel.AxisTimeZoneTitle = LabelTime + $" ({selectedTimeZonAbbrivation})";
                    ReCenterGraph.Invoke();
                    RecordEvent("Time_Zone");
                    IsChartRefresing = false;
                    await BaseViewModel.DialogService.Hide();
                }
                catch (Exception ex)
                {
                    await BaseViewModel.NavigationService.HideDialog();
                    var logger = NorsaFen.Current.Logger;
                    logger.Error("HOBOFileViewerViewModel.SaveFunc: Failed to refresh data");
                    logger.Error(ex.ToString());
                }
            };

            // Only closes the popup; SelectedTimeZone and the chart are left unchanged.
            CancelFunc = async (obj) =>
            {
                await BaseViewModel.NavigationService.HideDialog();
            };

            // Closes the progress dialog when the chart finishes its first render. During a
            // refresh the dialog stays, since the refresh path hides it itself once re-parsing is
            // done.
            OnInitalRenderingCompletedCommand = new Command(async obj =>
            {
                if (IsChartRefresing is not true)
                {
                    await BaseViewModel.NavigationService.HideDialog();
                }
            });
            // IsBusy turns a second tap into a no-op while the device details popup navigation is
            // awaited; it is cleared again after the analytics event.
            ShowDeviceDetailsCommand = new Command(async (obj) =>
            {
                if (IsBusy)
                {
                    return;
                }

                IsBusy = true;

                await BaseViewModel.NavigationService.NavigateToAsync<HOBOFileDeviceDetailsViewModel>(
                    HOBODataViewModel.ParsedFile.Device, Services.NavigationService.DisplayType.Popup);
                BaseViewModel.RecordMixpanelEvent("HC_Data_File_Device_Details", "Data File Viewer", BaseViewModel.GetDeviceAnalyticsProperties(HOBODataViewModel.ParsedFile.Device));
                IsBusy = false;
            });
            // Built on a thread pool task with the current SelectedTimeZone as the initially
            // selected zone.
            Task.Run(() =>
                TimeZoneLoggingPopupViewModel = new TimeZoneLoggingPopupViewModel(null, null, false,
                    SelectedTimeZone, SaveFunc, CancelFunc));
            OpenExternalHoboFileCommand = new Command(HandleOpenExternalHoboFileCommand);
            // Each assistant command receives a predicate over the matching click flag, which its
            // handler sets before and clears after navigation.
            OpenDataAssistantCommand = new Command(HandleOpenDataAssistant, false, obj => _isDataAssistantClicked is false);
            OpenConductivityDataAssistantCommand = new Command(HandleOpenConductivityDataAssistant, false, obj => _isDataAssistantClicked is false);
            OpenKwhDataAssistantCommand = new Command(HandleOpenKwhDataAssistant, false, obj => _isDataAssistantClicked is false);
            OpenPulseScalingDataAssistantCommand = new Command(HandleOpenPulseScalingDataAssistant, false, obj => _isDataAssistantClicked is false);
            OpenPSCAssistantCommand = new Command(HandleOpenPSCAssistant, false, obj => _isPSCDataAssistantClicked is false);
            // These two scaling popups open with new, empty models rather than with the parsed
            // file.
            OpenKwhScalingAssistantPopUpCommand = new Command(HandleOpenKwhScalingAssistantPopUp);
            OpenPulseScalingAssistantPopUpCommand = new Command(HandleOpenPulseScalingAssistantPopUp);
        }

        /// <summary>
        /// The removal is started and not awaited, so this method returns before the page is gone.
        /// </summary>
        public void CloseExportPopup()
        {
            BaseViewModel.NavigationService.RemoveModalPageAsync();
        }
        
        /// <summary>
        /// Marks a modal as open and shows the kWh scaling popup with a fresh model.
        /// </summary>
        private async void HandleOpenKwhScalingAssistantPopUp(object obj)
        {
            IsModalPageOpened = true;
            await BaseViewModel.NavigationService.NavigateToAsync("KwhScalingAssistantPopUp", Services.NavigationService.DisplayType.Popup, new KwhScalingAssistantModel());
        }

        private async void HandleOpenPulseScalingAssistantPopUp(object obj)
        {
            IsModalPageOpened = true;
            await BaseViewModel.NavigationService.NavigateToAsync("PulseScalingAssistantPopUp", Services.NavigationService.DisplayType.Popup, new PulseScalingAssistantModel());
        }

        /// <summary>
        /// Takes the water level assistant from the container and subscribes to its applied event.
        /// Removing the handler before adding it keeps a single subscription when the container
        /// hands back an instance that was subscribed on an earlier open.
        /// </summary>
        private async void HandleOpenDataAssistant(object obj)
        {
            _isDataAssistantClicked = true;
            var viewModel = Bootstrapper.Container.GetInstance<WaterLevelAssistantViewModel>();
            viewModel.OnDataAssistantApplied -= DataAssistantVM_OnDataAssistantApplied;
            viewModel.OnDataAssistantApplied += DataAssistantVM_OnDataAssistantApplied;
            IsModalPageOpened = true;
            // The water level assistant works on absolute pressure channels.
            await NavigateToNextPage(SensorType.AbsolutePressure);
            _isDataAssistantClicked = false;
        }

        /// <summary>
        /// Same pattern as the water level handler, for conductivity: either the low range or the
        /// high range channel type qualifies.
        /// </summary>
        private async void HandleOpenConductivityDataAssistant(object obj)
        {
            _isDataAssistantClicked = true;
            var viewModel = Bootstrapper.Container.GetInstance<ConductivityAssistantViewModel>();
            viewModel.OnDataAssistantApplied -= DataAssistantVM_OnDataAssistantApplied;
            viewModel.OnDataAssistantApplied += DataAssistantVM_OnDataAssistantApplied;
            IsModalPageOpened = true;
            await NavigateToNextPage(SensorType.LowRangeConductivity, SensorType.HighRangeConductivity);
            _isDataAssistantClicked = false;
        }

        /// <summary>
        /// Same subscription pattern, but the kWh assistant opens as a pushed popup built with the
        /// parsed file instead of through a page key.
        /// </summary>
        private async void HandleOpenKwhDataAssistant(object obj)
        {
            _isDataAssistantClicked = true;
            var viewModel = Bootstrapper.Container.GetInstance<KwhDataAssistantViewModel>();
            viewModel.OnDataAssistantApplied -= DataAssistantVM_OnDataAssistantApplied;
            viewModel.OnDataAssistantApplied += DataAssistantVM_OnDataAssistantApplied;
            IsModalPageOpened = true;
            await NavigateToUXDataAssistant("KwhScalingAssistantPopUp");
            _isDataAssistantClicked = false;
        }

        /// <summary>
        /// Same as the kWh handler, for the pulse scaling assistant.
        /// </summary>
        private async void HandleOpenPulseScalingDataAssistant(object obj)
        {
            _isDataAssistantClicked = true;
            var viewModel = Bootstrapper.Container.GetInstance<PulseScalingDataAssistantViewModel>();
            viewModel.OnDataAssistantApplied -= DataAssistantVM_OnDataAssistantApplied;
            viewModel.OnDataAssistantApplied += DataAssistantVM_OnDataAssistantApplied;
            IsModalPageOpened = true;
            await NavigateToUXDataAssistant("PulseScalingAssistantPopUp");
            _isDataAssistantClicked = false;
        }

        /// <summary>
        /// The model number check here decides which assistant view model gets the applied handler,
        /// and the single-type NavigateToNextPage repeats the same check to pick the matching page,
        /// so the subscribed instance is the one that is shown. parsedFile must be set, as its
        /// device is read first.
        /// </summary>
        private async void HandleOpenPSCAssistant(object obj)
        {
            _isPSCDataAssistantClicked = true;
            
            if (parsedFile.Device.Properties.ModelNumber.Value.IsEqualsToAny((short)2345, (short)297))
            {
                var viewModel = Bootstrapper.Container.GetInstance<UsbDOAssistantViewModel>();
                viewModel.OnDataAssistantApplied -= DataAssistantVM_OnDataAssistantApplied;
                viewModel.OnDataAssistantApplied += DataAssistantVM_OnDataAssistantApplied;
            }
            else
            {
                var viewModel = Bootstrapper.Container.GetInstance<PSCAssistantViewModel>();
                viewModel.OnDataAssistantApplied -= DataAssistantVM_OnDataAssistantApplied;
                viewModel.OnDataAssistantApplied += DataAssistantVM_OnDataAssistantApplied;
            }
            
            IsModalPageOpened = true;
            await NavigateToNextPage(SensorType.MX2321PSC);
            _isPSCDataAssistantClicked = false;
        }

        /// <summary>
        /// Opens the conductivity assistant when at least one normal-category parsed channel has
        /// either sensor type; otherwise opens sensor selection.
        /// </summary>
        private async Task NavigateToNextPage(SensorType sensorType1, SensorType sensorType2)
        {
            var sensorSelectionInfo = new SensorSelectionInfo()
            { HOBOParsedFile = parsedFile, BaseFileName = CurrentSelectedFileData.FileName };

            // One or more sensor channels of either type opens the conductivity assistant
            // directly. The channel passed on is the first device channel whose spec is
            // sensorType1, or sensorType2 when there is none.
            if (parsedFile.Channels.Count(x => 
                    (x.SensorType == sensorType1 || x.SensorType == sensorType2) 
                    && x.DataCatagory == ChannelDataCategory.Normal) >= 1)
            {
                // The ordering puts sensorType1 channels ahead of sensorType2 channels, and
                // OrderBy keeps the original order within each group. Example: device channels
                // HighRange at ordinal 2 and LowRange at ordinal 3, called with (LowRange,
                // HighRange), gives ordinal 3.
                var channel = parsedFile.Device.Properties.Channels
                    .Where(x => x.Value.SensorSpec.SensorType == sensorType1 || x.Value.SensorSpec.SensorType == sensorType2)
                    .OrderBy(x => x.Value.SensorSpec.SensorType == sensorType1 ? 0 : 1).First();
                sensorSelectionInfo.MultipleSensorType = MultipleSensorType.None;
                sensorSelectionInfo.SelectedOrdinal = channel.Value.Ordinal;
                //Navigate to Conductivity assistant for temperature-compensated conductivity
                string pageKey = "ConductivityAssistantPopup";
                await BaseViewModel.NavigationService.NavigateToAsync(pageKey, Services.NavigationService.DisplayType.Popup, sensorSelectionInfo);
            }
            else
            {
                // With no matching normal channel, the selection popup receives PSC only when
                // sensorType1 is MX2321PSC, and WaterLevel in every other case.
                sensorSelectionInfo.MultipleSensorType = sensorType1==SensorType.MX2321PSC ? MultipleSensorType.PSC : MultipleSensorType.WaterLevel;
                await BaseViewModel.NavigationService.NavigateToAsync<SensorSelectionPopupViewModel>(sensorSelectionInfo, Services.NavigationService.DisplayType.Popup);
            }            
        }

        /// <summary>
        /// Opens the assistant directly only when exactly one normal-category parsed channel
        /// matches. With zero or with several matches the sensor selection popup opens. Example:
        /// two absolute pressure channels lead to selection with MultipleSensorType.WaterLevel.
        /// </summary>
        private async Task NavigateToNextPage(SensorType sensorType)
        {
            var sensorSelectionInfo = new SensorSelectionInfo()
                { HOBOParsedFile = parsedFile, BaseFileName = CurrentSelectedFileData.FileName };
            
            // The PSC assistants take the file's dissolved oxygen channel, as their offer check
            // (HasTempAndDOChannels) reads it.
            bool IsSensorType(SensorType type) => type == sensorType
                || sensorType is SensorType.MX2321PSC && type is SensorType.DissolvedOxygen or SensorType.DOFreshwater;

            if (parsedFile.Channels.Count(x => IsSensorType(x.SensorType) && x.DataCatagory == ChannelDataCategory.Normal) == 1)
            {
                // The ordinal comes from the first device property channel that matches, in device
                // order.
                var channel = parsedFile.Device.Properties.Channels.First(x => IsSensorType(x.Value.SensorSpec.SensorType));
                sensorSelectionInfo.MultipleSensorType = MultipleSensorType.None;
                sensorSelectionInfo.SelectedOrdinal = channel.Value.Ordinal;

                string pageKey = sensorType is SensorType.MX2321PSC ? "PSCAssistantPopup" : "WaterLevelAssistantPopup";

                // These two model numbers switch the page to the USB dissolved oxygen assistant,
                // the same check HandleOpenPSCAssistant uses when choosing which view model to
                // subscribe.
                if (sensorType is SensorType.MX2321PSC &&
                    parsedFile.Device.Properties.ModelNumber.Value.IsEqualsToAny((short)2345, (short)297))
                {
                    pageKey = "UsbDOAssistantPopup";
                }
                
                await BaseViewModel.NavigationService.NavigateToAsync(pageKey, Services.NavigationService.DisplayType.Popup, sensorSelectionInfo);
            }
            else
            {
                sensorSelectionInfo.MultipleSensorType = sensorType == SensorType.MX2321PSC ? MultipleSensorType.PSC : MultipleSensorType.WaterLevel;
                await BaseViewModel.NavigationService.NavigateToAsync<SensorSelectionPopupViewModel>(sensorSelectionInfo, Services.NavigationService.DisplayType.Popup);
            }
        }

        /// <summary>
        /// Any key other than the kWh one opens the pulse scaling popup; both popups are built with
        /// a null first argument and the current parsed file.
        /// </summary>
        private async Task NavigateToUXDataAssistant(string pageKey)
        {
            await BaseViewModel.NavigationService.PushPopupAsync(pageKey == "KwhScalingAssistantPopUp" ? new KwhScalingAssistantPopUp(null, parsedFile) : new PulseScalingAssistantPopUp(null, parsedFile));
        }

        /// <summary>
        /// Check to see if the charts needs to be updated according to the Water Level assistant
        /// </summary>
        /// <param name="sender">Instance of the Water level assistant view model</param>
        /// <param name="e"></param>
        private void DataAssistantVM_OnDataAssistantApplied(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                string title = string.Empty;
                string message = string.Empty;

                if (sender is PSCAssistantViewModel)
                {
                    title = DODataAssistantAppliedTitle;
                    message = DODataAssistantAppliedMessage;
                }
                else if (sender is WaterLevelAssistantViewModel)
                {
                    title = WaterLevelDataAssistantAppliedTitle;
                    message = WaterLevelDataAssistantAppliedMessage;
                }
                else if(sender is ConductivityAssistantViewModel)
                {
                    title = ConductivityDataAssistantAppliedTitle;
                    message = CondictivityDataAssistantAppliedMessage;
                }
                else if (sender is UsbDOAssistantViewModel usbDOAssistantViewModel)
                {
                    title = DODataAssistantAppliedTitleU26;

                    var appliedAdjustments = DataAssistantTypeAdjustedDO;

                    if (usbDOAssistantViewModel.IsSalinityAdjustmentEnabled)
                    {
                        appliedAdjustments += ", " + (usbDOAssistantViewModel.SalinityInputType == 1 ? MeasurementTypePracticalSalinity : MeasurementTypeSpecificConductivity);
                    }
                    
                    if (usbDOAssistantViewModel.IsBaroPressureEnabled)
                    {
                        appliedAdjustments += ", " + MeasurementTypeBarometricPressure + ", " + MeasurementTypePercentSaturation;
                    }

                    // The joined list is inserted into the resource format string.
                    message = string.Format(DODataAssistantAppliedMessageU26, appliedAdjustments);
                }
                else if (sender is PulseScalingDataAssistantViewModel)
                {
                    title = PulseScalingDataAssistantAppliedTitle;
                    message = PulseScalingDataAssistantAppliedMessage;
                }
                else if (sender is KwhDataAssistantViewModel)
                {
                    title = kWhDataAssistantAppliedTitle;
                    message = kWhAssistantAppliedMessage;
                }

                await BaseViewModel.NavigationService.HideDialog();

                // Removal of the assistant page is dispatched to the main thread and not awaited,
                // so the code below continues while it runs.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await BaseViewModel.NavigationService.RemoveModalPageAsync();
                });

                //*** This delay is to prevent the popup from not moving down before the progress dialog pops up ***//
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    await Task.Delay(200);
                }

                // Storing the id lets status messages raised during the rebuild update this
                // dialog.
                _readFileStatusDialogID =
                    await BaseViewModel.DialogService.ShowInderminate(string.Empty, MessageUpdatingGraph, string.Empty);

                IsChartRefresing = true;
                var builder = new ChartDataBuilder();
                // The chart is rebuilt from parsedFile, which the assistant has already changed.
                HOBODataViewModel = builder.BuildChartData(_currentParsedFileName, parsedFile, true, 1,
                    DeviceType.MX);
                IsChartRefresing = false;

                await BaseViewModel.DialogService.Hide();

                // Show success message
                await BaseViewModel.DialogService.ShowMessage(
                    title,
                    message,
                    "",
                    TitleExportType,
                    ButtonNameDontExport,
                    result =>
                    {
                        if (result)
                        {
                            OpenExportTypePopup.Execute(null);
                        }
                    });
            });
        }

        /// <summary>
        /// Returns an empty string when no file is parsed. Otherwise it returns the description
        /// value when the description property exists, and the serial number otherwise.
        /// </summary>
        public string GetLoggerName()
        {
            if (parsedFile == null)
            {
                return string.Empty;
            }

            return parsedFile.Device.Properties.Description != null ? parsedFile.Device.Properties.Description.Value : parsedFile.Device.Properties.SerialNumber.Value;
        }

        public string GetFullExportFileName(string tempName)
        {
            return BuildExportFileName(tempName);
        }
        /// <summary>
        /// Opens the file only when the message asks for it; this path does not repeat the ".hobo"
        /// extension check made in OpenDataFileTapped.
        /// </summary>
        internal void DataFileOpen_Handler(DataFilePickedMessage obj) 
        {
            if (obj.ShouldOpenFile)
            {
                OpenFile(obj.FileData);
            }
        }

        /// <summary>
        /// Android and iOS get the file through the picker popup; every other platform uses the
        /// file service dialog.
        /// </summary>
        private async Task<FileData> PickFile()
        {
            if (Microsoft.Maui.Controls.Device.RuntimePlatform is "Android" or "iOS")
            {
                return await GetFileDataFromFilePiker();
            }
            return await _fileService.PickFile();
        }

        /// <summary>
        /// Runs on a background task; any exception shows the contact support error and is logged
        /// instead of reaching the caller.
        /// </summary>
        private void HandleOpenExternalHoboFileCommand(object obj)
        {
            Task.Run(async () =>
            {
                try
                {
                    BaseViewModel.RecordMixpanelEvent("HC_Water_Data_Assistance", "Data File Viewer", BaseViewModel.GetDeviceAnalyticsProperties(HOBODataViewModel.ParsedFile.Device));
                    await ShowWaterLevelAndDensityConfigurationPopup(HOBODataViewModel.ParsedFile.Device);
                }
                catch (Exception ex)
                {
                    await ShowContactSupportError();
                    var logger = NorsaFen.Current.GetInstance<ILogger>("");
                    logger.Error("HOBOFileViewerViewModel:HandleOpenExternalHoboFileCommandHOBOfile not parsed correctly, parsing failed");
                    logger.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Returns silently when the device is null, when its model number is neither in the MX2001
        /// family nor 10240, or when no metadata categories exist for it. Otherwise it opens the
        /// water parameters popup for the device's water level settings group.
        /// </summary>
        private async Task ShowWaterLevelAndDensityConfigurationPopup(IDevice device)
        {
            if (device == null)
            {
                return;
            }

            if (!device.Properties.ModelNumber.Value.IsMX2001() &&
                device.Properties.ModelNumber.Value != 10240)
            {
                return;
            }

            var categories =
                MetadataExtractor.GetCategories(device.Properties.ModelNumber.Value.ToString());

            if (categories == null)
            {
                return;
            }

            // Looks up the group whose Type is "WaterLevel" in the LoggingSetup list; First throws
            // when there is none, and the caller catches that.
            var groups = categories["LoggingSetup"] as List<object>;
            var waterLevelGroup =
                groups.First(c => (c as Dictionary<string, object>)["Type"] as string == "WaterLevel") as
                    Dictionary<string, object>;

            // Keeps only property names the device holds, in the group's order. Example: names a,
            // b and c with a device holding a and c give the two property objects for a and c.
            var properties = (waterLevelGroup["PropertyName"] as List<object>)
                .Where(property => device.Properties.ContainsKey(property.ToString())).Select(property => device[property.ToString()]).ToList();

            var deviceService = Bootstrapper.Container.GetInstance<IDeviceService>();
            // The "as" cast stores null when the device is not a Device instance.
            deviceService.ConnectedDevice = device as Device;

            GalraLio.Session.ConnectedDevice = new DeviceInfoViewModel(device);

            var vm = new ConfigurationViewModel()
            {
                IsHoboFileViewMode = true
            };

            vm.SetupDevice(device);
            IsModalPageOpened = true;
            await BaseViewModel.NavigationService.NavigateToAsync("WaterParametersPopup", Services.NavigationService.DisplayType.Popup, new WaterParameterPopupViewModel(waterLevelGroup, properties, true));
        }

        /// <summary>
        /// Lets the user pick a second, external file, checks that it comes from an MX2001 family
        /// logger, and merges it with the open file. Returns the picked file name on success, and
        /// an empty string on cancel, an incompatible file, a failed merge or any exception.
        /// </summary>
        public async Task<string> SelecteHoboFile()
        {
            try
            {
                var selectedFile = await PickFile();
                if (selectedFile == null)
                {
                    return string.Empty;
                }

                // Setting the message here keeps it in place while ReadFileStatus_Handler updates
                // the dialog, since that handler only overrides the message during a chart
                // refresh.
                _readFileStatusDialog.Message = MessageCalculatingWaterDepthFromExternalSource;
                _readFileStatusDialogID = await BaseViewModel.DialogService.ShowInderminate(string.Empty,
                    MessageCalculatingWaterDepthFromExternalSource, string.Empty);

                // Parses with the current unit preference and no time zone conversion parameters.
                var externalParsedFile = await HOBOParserFactory.CreateParser(selectedFile.DataArray, selectedFile.FileName)
                    .ParseData(selectedFile.DataArray, (MeasurementSystem)Preferences.Units, null, selectedFile.FileName);
                if (!externalParsedFile.Device.Properties.ModelNumber.Value.IsMX2001())
                {
                    await BaseViewModel.NavigationService.HideDialog();
                    await BaseViewModel.DialogService.ShowMessage(
                        TitleError, MessageErrorIncompatible2001File, "", ButtonOK);
                    return string.Empty;
                }
                
                var mergedParsedFile = await new HOBOParser(null).MergeFiles(parsedFile, externalParsedFile);

                // A null merge result is reported to the user as a data range error.
                if (mergedParsedFile == null)
                {
                    await BaseViewModel.NavigationService.HideDialog();
                    await BaseViewModel.DialogService.ShowMessage(TitleError, MessageMergedParseFileDataRangeError, "", ButtonOK);
                    return string.Empty;
                }

                // The chart is rebuilt from the current parsed file, then the merged channels are
                // processed into it.
                var builder = new ChartDataBuilder();
                IsBusy = true;
                HOBODataViewModel = builder.BuildChartData(_currentParsedFileName, parsedFile, true);
                // Always true at this point, because any other model returned earlier.
                IsOpenExternalHoboFileVisible =
                    externalParsedFile.Device.Properties.ModelNumber.Value.IsMX2001();

                // Reads the backing field of the selected zone to build the axis title.
                var selectedTimeZonAbbrivation = GetTimezoneAbbrivationsForChart(selectedTimeZone);
                HOBODataViewModel.AxisTimeZoneTitle = LabelTime + $" ({selectedTimeZonAbbrivation})";
                await ProcessParsedData(mergedParsedFile.Channels);
                IsHoboFileOpened = true;
                IsBusy = false;
                return selectedFile.FileName;
            }
            catch (Exception ex)
            {
                await ShowContactSupportError();
                var logger = NorsaFen.Current.GetInstance<ILogger>("");
                logger.Error("HOBOFileViewerViewModel:SelecteHoboFileHOBOfile not parsed correctly, parsing failed");
                logger.Error(ex.ToString());
            }

            return string.Empty;
        }

        /// <summary>
        /// Re-parses the stored bytes, converting timestamps from the recorded source zone to
        /// SelectedTimeZone, then records SelectedTimeZone as the new source. Example: opened in
        /// local zone L, the user picks U, so data converts L to U and the source becomes U;
        /// picking V later converts U to V. Requires stored bytes from a file already opened.
        /// </summary>
        private async Task RefreshChartData()
        {
            if (string.IsNullOrEmpty(HOBODataViewModel.SourceTimeZone))
            {
                HOBODataViewModel.SourceTimeZone = SelectedTimeZone;
            }

            var parsedChannels = await ParseData(_currentParsedFileName, _currentParsedFileArray.Bytes,
                new TimezoneConversionParameters(HOBODataViewModel.SourceTimeZone, SelectedTimeZone));
            await ProcessParsedData(parsedChannels);
            HOBODataViewModel.SourceTimeZone = SelectedTimeZone;
        }


        /// <summary>
        /// Re-parses only when a file is stored, no refresh is running, and the unit preference
        /// differs from the units the file was last parsed with.
        /// </summary>
        public async Task RefreshChartIfUnitsAreChanged()
        {
            if (IsChartRefresing)
            { 
                return;
            }
                
            IsChartRefresing = false;
            if (_currentParsedFileArray == null)
            {
                return;
            }

            if (_currentParsedFileArray.SelectedUnits != Preferences.Units)
            {
                IsChartRefresing = true;
                // The new units are recorded before re-parsing, so a later call with the same
                // preference does nothing.
                _currentParsedFileArray.SelectedUnits = Preferences.Units;
                _readFileStatusDialogID = await BaseViewModel.DialogService.ShowInderminate(string.Empty,
                    MessageUpdatingGraph, string.Empty);

                await RefreshChartData();  
                IsChartRefresing = false;
                await BaseViewModel.NavigationService.HideDialog();
            }
        }

        /// <summary>
        /// Channels drawn in pure black or white switch to the theme's primary text color so they
        /// stay readable on the new background; every other color is left untouched.
        /// </summary>
        private void ThemeChangedHandler(LoadThemeMessage obj)
        {
            if (HOBODataViewModel?.ChannelDataSource != null && HOBODataViewModel.ChannelDataSource.Any())
            {
                foreach (var eventAndChannelInformation in HOBODataViewModel.ChannelDataSource)
                {
                    if (eventAndChannelInformation.Color == Colors.Black ||
                        eventAndChannelInformation.Color == Colors.White)
                    {
                        eventAndChannelInformation.Color = (Color)Application.Current.Resources["PrimaryTextColor"];
                    }
                }
            }
        }
        
        /// <summary>
        /// Turns each read-status message into the shared status dialog state and republishes that
        /// same object. Every listed status clears the indeterminate flag. COMPLETED keeps the
        /// previous description, and an unlisted status changes only the ID, message and
        /// percentage.
        /// </summary>
        private void ReadFileStatus_Handler(ReadFileStatusMessage obj)
        {
            ApplicationLogger._LogInfo(this, $"Read File Status: {obj.Percentage} {obj.ReadFilestatus}");
            // Tagging the dialog with the latest stored id ties these updates to the dialog that
            // was opened most recently.
            _readFileStatusDialog.ID = _readFileStatusDialogID;
            // During a refresh the message is forced to the updating-graph text; otherwise the
            // message set by OpenFile or SelecteHoboFile stays.
            _readFileStatusDialog.Message = IsChartRefresing == true ? MessageUpdatingGraph : _readFileStatusDialog.Message;
            
            if (obj.ReadFilestatus == ReadoutFileStatus.INITIALIZING)
            {
                _readFileStatusDialog.Description = MessageReadFileStatusInitializing;
                _readFileStatusDialog.IsInderminate = false;
            }
            else if (obj.ReadFilestatus == ReadoutFileStatus.PARSINGEVENT)
            {
                _readFileStatusDialog.Description = MessageReadFileStatusParsingEvent;
                _readFileStatusDialog.IsInderminate = false;
            }
            else if (obj.ReadFilestatus == ReadoutFileStatus.PARSINGCHANNEL)
            {
                _readFileStatusDialog.Description = MessageReadFileStatusParsingChannel;
                _readFileStatusDialog.IsInderminate = false;
            }
            else if (obj.ReadFilestatus == ReadoutFileStatus.BUILDINGCHARTDATAFOREVENTS)
            {
                _readFileStatusDialog.Description = MessageReadFileStatusBuildingChartDataForEvents;
                _readFileStatusDialog.IsInderminate = false;
            }
            else if (obj.ReadFilestatus == ReadoutFileStatus.BUILDINGCHARTDATAFORCHANNEL)
            {
                _readFileStatusDialog.Description = MessageReadFileStatusBuildingChartDataForChannels;
                _readFileStatusDialog.IsInderminate = false;
            }
            else if (obj.ReadFilestatus == ReadoutFileStatus.FINALISING)
            {
                _readFileStatusDialog.Description = MessageReadFileStatusFinalising;
                _readFileStatusDialog.IsInderminate = false;
            }
            else if (obj.ReadFilestatus == ReadoutFileStatus.COMPLETED)
            {
                _readFileStatusDialog.IsInderminate = false;
            }

            _readFileStatusDialog.Percentage = obj.Percentage;
            GalraLio.AppMessenger.Publish(_readFileStatusDialog);

        }

        /// <summary>
        /// Passes the chart itself as the popup's parameter; the navigation is started and not
        /// awaited.
        /// </summary>
        private void OpenEventAndAxesPopupTapped(object obj) =>
            BaseViewModel.NavigationService.NavigateToAsync("EventsAndAxesPopup",
                Services.NavigationService.DisplayType.Popup,
                HOBODataViewModel);

        /// <summary>
        /// Passes this view model as the export type popup's parameter; the navigation is not
        /// awaited.
        /// </summary>
        private void OpenExportTypePopupTapped(object obj)
        {
            IsModalPageOpened = true;
            BaseViewModel.NavigationService.NavigateToAsync("ExportTypePopup", Services.NavigationService.DisplayType.Popup,this);
        }

        /// <summary>
        /// Marks the currently selected zone in the popup's list before opening it. The ForEach
        /// sets the check on every matching entry and clears it on the others, so a previous
        /// selection loses its check mark.
        /// </summary>
        private async Task OpenTimeZonePopupTapped()
        {
            TimeZoneLoggingPopupViewModel.TimeZones.ForEach(ll =>
            {
                if (ll != null)
                {
                    ll.IsCheckVisible = ll.Value.Equals(SelectedTimeZone);
                }
            });

            var tz = TimeZoneLoggingPopupViewModel.TimeZones.FirstOrDefault(t => t.Value.Equals(SelectedTimeZone));
            if (tz != null)
            {
                tz.IsCheckVisible = true;
            }

            await BaseViewModel.NavigationService.NavigateToAsync("TimeZonePopup",
                Services.NavigationService.DisplayType.Popup,
                TimeZoneLoggingPopupViewModel);
        }
        
        /// <summary>
        /// Picks a file on a background task and checks it in order: a cancelled pick returns
        /// silently; missing data, name or path shows a cannot-open error; a name not ending in
        /// ".hobo" shows a choose-file error. Example: "Site.HOBO" passes, because the comparison
        /// ignores case, while "site.csv" is rejected.
        /// </summary>
        private void OpenDataFileTapped(object obj)
        {
            Task.Run(async () =>
            {
                try
                {
                    ApplicationLogger._LogInfo(this, "HOBOFileViewerViewModel => Open Data File Tapped");
                    FileData selectedFile;

                    if (DeviceInfo.Current.Platform != DevicePlatform.Android && DeviceInfo.Current.Platform != DevicePlatform.iOS)
                    {
                        selectedFile = await _fileService.PickFile();
                    }
                    else
                    {
                        selectedFile = await GetFileDataFromFilePiker();
                    }

                    if (selectedFile != null)
                    {
                        // The picked file is stored before validation, so even a rejected file
                        // replaces CurrentSelectedFileData.
                        CurrentSelectedFileData = selectedFile;
                    }
                    else
                    {
                        return;
                    }
                    
                    if (CurrentSelectedFileData == null)
                    {
                        return;
                    }
                    if (CurrentSelectedFileData.DataArray == null || CurrentSelectedFileData.FileName == null || CurrentSelectedFileData.FilePath == null)
                    {
                        await BaseViewModel.DialogService.ShowMessage(
                            TitleError, CannotOpenFile, "", ButtonOK);
                        return;
                    }
                    if (!CurrentSelectedFileData.FileName.EndsWith(".hobo", StringComparison.CurrentCultureIgnoreCase))
                    {
                        await BaseViewModel.DialogService.ShowMessage(
                            TitleError, ChooseHoboFile, "", ButtonOK);
                        return;
                    }

                    // OpenFile starts its own background task, so parsing errors are handled there
                    // and not by the catch below.
                    OpenFile(selectedFile);
                }
                catch (Exception ex)
                {
                    IsHoboFileOpened = false;
                    _isRxFile = false;
                    OnPropertyChanged(nameof(ShouldShowHOBOInfoIcon));
                    OnPropertyChanged(nameof(ShouldShowTimeZoneIcon));

                    await ShowContactSupportError();
                    var logger = NorsaFen.Current.GetInstance<ILogger>("");
                    logger.Error("HOBOFileViewerViewModel:OpenDataFileTappedHOBOfile not parsed correctly, parsing failed");
                    logger.Error(ex.ToString());
                }
                finally
                {
                    // IsHoboFileOpened can still be true from a file opened earlier, so this also
                    // runs after an early return.
                    if(IsHoboFileOpened)
                    {
                        await BaseViewModel.NavigationService.HideDialog();
                    }
                }
            });
        }

        /// <summary>
        /// Writes the device's edited settings into the stored file bytes, lets the user save the
        /// result under the current file name, then re-parses so the chart shows the edits, closes
        /// dialogs and the modal page, and publishes HoboFileUpdatedMessage.
        /// </summary>
        internal void UpdateHOBOFile()
        {
            Task.Run(async () =>
                            {
                                await BaseViewModel.NavigationService.HideDialog();
                                await BaseViewModel.DialogService.ShowInderminate("", MessageUpdatingGraph, "");
                                var parser = new HOBOParser(null);
                                var updatedHOBOFileCodeArray =
                                    await parser.EditHOBOFile(parsedFile.Device, _currentParsedFileArray.Bytes);

                                // The stored bytes are replaced before RefreshChartData, which
                                // parses exactly these bytes.
                                _currentParsedFileArray.Bytes = updatedHOBOFileCodeArray;
                                await _fileService.PickSaveFile(updatedHOBOFileCodeArray, _currentParsedFileName,
                                    "");

                                await RefreshChartData();
                                await BaseViewModel.NavigationService.HideDialog();
                                await BaseViewModel.NavigationService.RemoveModalPageAsync();
                                GalraLio.AppMessenger.Publish(new HoboFileUpdatedMessage());
                            });
        }

        /// <summary>
        /// Workaround to get file data from FilePicker util GetFilePiper and add it OS specific DataAccess interface.
        /// </summary>
        /// <returns></returns>
        private async Task<FileData> GetFileDataFromFilePiker()
        {
            var taskCompletion = new TaskCompletionSource<FileData>();
            RegisterFilePicker(data =>
            {
                try
                {
                    // A second call to SetResult on the same source throws; that error is caught
                    // and logged rather than rethrown.
                    taskCompletion.SetResult(data);
                }
                catch (Exception ex)
                {
                    ApplicationLogger._LogError(this, "HOBOFileViewerViewModel:OpenDataFileTappedSetResult failed", ex.ToString());
                }
            });
            return await taskCompletion.Task;
        }

        /// <summary>
        /// Hands the callback to the file picker popup, which calls it with the file the user
        /// picks, and opens the popup.
        /// </summary>
        private async void RegisterFilePicker(Action<FileData> fileSelected)
        {
            Bootstrapper.Container.GetInstance<FilePickerPopupViewModel>().FileSelected = fileSelected;
            await BaseViewModel.NavigationService.NavigateToAsync<FilePickerPopupViewModel>(Services.NavigationService.DisplayType.Popup);
        }

        /// <summary>
        /// Resets the stored file state and parses the new file on a background task. The units in
        /// effect at opening are saved with the bytes so RefreshChartIfUnitsAreChanged can later
        /// detect a change. On any exception the file is marked as not open, the icon flags are
        /// refreshed, and the contact support error is shown.
        /// </summary>
        private void OpenFile(FileData selectedFile)
        {
            Task.Run(async () =>
            {
                try
                {
                    CurrentSelectedFileData = selectedFile;
                    _currentParsedFileArray = null;
                    _currentParsedFileName = string.Empty;
                    _currentParsedFileArray = new ParsedFileInfo()
                    {
                        Bytes = CurrentSelectedFileData.DataArray,
                        SelectedUnits = Preferences.Units
                    };
                    _currentParsedFileName = CurrentSelectedFileData.FileName;
                    _readFileStatusDialog.Message = AppResources.TitleOpeningHOBOFile;
                    _readFileStatusDialogID = await BaseViewModel.DialogService.ShowInderminate(string.Empty,
                        AppResources.TitleOpeningHOBOFile, string.Empty);

                    // Each newly opened file starts in the device's local time zone, whatever zone
                    // was chosen for the previous file.
                    SelectedTimeZone = TimeZoneInfo.Local.Id;
                    var parsedChannels = await ParseData(_currentParsedFileName, _currentParsedFileArray.Bytes);
                    await ProcessParsedData(parsedChannels);
                    IsHoboFileOpened = true;
                    // parsedFile is read only after parsing and processing have finished.
                    _isRxFile = parsedFile.Device.Properties.ModelNumber.Value.IsRxManagerDevice();
                    OnPropertyChanged(nameof(ShouldShowHOBOInfoIcon));
                    OnPropertyChanged(nameof(ShouldShowTimeZoneIcon));
                }
                catch (Exception ex)
                {
                    IsHoboFileOpened = false;
                    _isRxFile = false;
                    OnPropertyChanged(nameof(ShouldShowHOBOInfoIcon));
                    OnPropertyChanged(nameof(ShouldShowTimeZoneIcon));

                    await ShowContactSupportError();
                    var logger = NorsaFen.Current.GetInstance<ILogger>("");
                    logger.Error("HOBOFileViewerViewModel:OpenFileHOBOfile not parsed correctly, parsing failed");
                    logger.Error(ex.ToString());
                }
                finally
                {
                    if (IsHoboFileOpened)
                    {
                        await BaseViewModel.NavigationService.HideDialog();
                    }
                }
            });
        }


        /// <summary>
        /// Hides the current dialog, then shows the error; acknowledging it navigates back out of
        /// the viewer.
        /// </summary>
        private async Task ShowContactSupportError()
        {
            await BaseViewModel.NavigationService.HideDialog();
            await BaseViewModel.DialogService.ShowMessage(
                TitleError, MessageErrorContactSupport, "", ButtonOK,
                new Action(async () =>
                {
                    await BaseViewModel.NavigationService.NavigateBack();
                }));
        }

        /// <summary>
        /// With chart data present it builds the name, makes it unique with FileUtility, appends
        /// ".png", raises SaveImageTo with it and returns it. With no data it shows a message and
        /// returns an empty string. A null parameter uses ExportFileName; anything else builds a
        /// new export name.
        /// </summary>
        public async Task<string> ExportPNGFile(object obj)
        {
            if (HOBODataViewModel.HasData())
            {
                // Get the default file name
                var tmpName = obj == null ? ExportFileName : BuildExportFileName();

                // Get an unique name to avoid any overrides
                tmpName = FileUtility.GetVersionedFileNameIfExist(tmpName) + ".png";
                
                // Bind PNG event while saving
                SaveImageTo?.Invoke(this, tmpName);
                
                return tmpName;
            }

            await BaseViewModel.DialogService.ShowMessage(
                TitleSaveHOBOFile, MessageNoDataAvailable, "", ButtonOK,
                () =>
                {
                    BaseViewModel.NavigationService.HideDialog();
                });
            return string.Empty;
        }
      
        /// <summary>
        /// Stores the new visibility on the channel, lets the chart apply it, then recenters when a
        /// recenter action is set.
        /// </summary>
        public void EventAndChannelVisibilityChanged(EventAndChannelInformation selectedChannel, bool newValue = false)
        {
            selectedChannel.Visible = newValue;
            HOBODataViewModel.ChannelStateChangedHandled(selectedChannel);

            if (ReCenterGraph != null)
            {
                ReCenterGraph();
            }
        }
        /// <summary>
        /// The new collection is filled from the given one, so later adds or removes on the
        /// caller's collection do not change the chart's source.
        /// </summary>
        public void AssignChartDataSource(ObservableCollection<ChartData> chartDatas)
        {
            HOBODataViewModel.ChartDataSource = new ObservableCollection<ChartData>(chartDatas);
        }

        /// <summary>
        /// Every event is tagged with the scene "HOBO Files"; nothing is recorded when no analytics
        /// service is set.
        /// </summary>
        public void RecordEvent(string eventName)
        {
            _analyticService?.RecordEvent(eventName, new Dictionary<string, string> { { "Scene", "HOBO Files" } });
        }


        private void GraphUpdated(GraphUpdatedMessage message)
        {
            ReCenterGraph();
        }
        
        /// <summary>
        /// Recomputes which assistants are offered each time the page shows, subscribes to export,
        /// read-status and graph messages, and marks that no modal is open. OnDisAppearing removes
        /// the same three subscriptions.
        /// </summary>
        public override void OnAppearing()
        {
            ApplicationLogger._LogInfo(this, $"HOBO File Viewer OnAppearning");
            
            IsDataAssistantAvailable = IsWaterLevelDataAssistantVisible();
            IsPCAssistantAvailable = IsPSCDataAssistantVisible();
            IsConductivityAssistantAvailable = IsConductivityAssistantVisible();
            NorsaFen.Current.Subscribe<ExportStatusMessage>(ExportStatus_Handler);
            NorsaFen.Current.Subscribe<ReadFileStatusMessage>(ReadFileStatus_Handler);
            NorsaFen.Current.Subscribe<GraphUpdatedMessage>(GraphUpdated);
            IsModalPageOpened = false;
            base.OnAppearing();
        }

        /// <summary>
        /// Removes the three subscriptions made in OnAppearing, so status messages stop reaching
        /// this view model while it is off screen.
        /// </summary>
        public override void OnDisAppearing()
        {
            base.OnDisAppearing();
            NorsaFen.Current.Unsubscribe<ExportStatusMessage>(ExportStatus_Handler);
            NorsaFen.Current.Unsubscribe<ReadFileStatusMessage>(ReadFileStatus_Handler);
            NorsaFen.Current.Unsubscribe<GraphUpdatedMessage>(GraphUpdated);
        }
    }

}
