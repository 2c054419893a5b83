using LightInject;
using LorraVex.Enums;
using LorraVex.Sensors;
using Microsoft.Maui.Controls;
using Mopups.Services;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Popups;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.DataAssistants;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The data assistants of the HOBO File Viewer, each on a file read out of a mock logger that
    /// fits it: the viewer offers it, values typed into it (one out of its range refused) make the
    /// derived series, which is added to the file, plotted and exported.
    /// </summary>
    public class AssistantJobTests
    {
        private const short U26 = LorraVex.Common.Definitions.U26_001;

        [Fact]
        public async Task DoAssistantOnAU26FileAddsTheAdjustedSeries()
        {
            var viewer = await OpenAsync(await UsbReadoutAsync(U26));
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                // The file opens with its dissolved oxygen plotted.
                Assert.Contains(viewer.HOBODataViewModel.ChartDataSource, c => c.ChannelType == SensorType.DOFreshwater && c.Visible);
                Assert.True(viewer.IsPCAssistantAvailable);
                await DevicesPageTests.Tap(viewer.OpenPSCAssistantCommand);
                UsbDOAssistantPopup popup = null;
                await AppStart.WaitUntil(() => (popup = navigation.GetMainPage().Navigation.ModalStack.LastOrDefault() as UsbDOAssistantPopup) != null, 20, "DO assistant shown");
                var assistant = (UsbDOAssistantViewModel)popup.BindingContext;

                // A constant salinity out of its 0-42 range is refused; 35, a constant barometric
                // pressure, no field calibration.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    Find<CheckBox>(popup, "constantSalinityCheck").IsChecked = true;
                    Find<Entry>(popup, "constantSalinityValue").Text = "50";
                });
                Assert.NotEmpty(assistant.ErrorMessageForSalinity);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    Find<Entry>(popup, "constantSalinityValue").Text = "35";
                    Find<CheckBox>(popup, "constantBaroCheck").IsChecked = true;
                    Find<Entry>(popup, "constantBaroPressureValue").Text = "101.3";
                    Find<CheckBox>(popup, "fieldCalibrationCheck").IsChecked = false;
                    ((IButtonController)DevicesPageTests.FindButton(popup, "proceedButton")).SendClicked();
                });
                Assert.Empty(assistant.ErrorMessageForSalinity);

                // The adjusted DO and the salinity are added to the file and plotted; the applied
                // message is answered Don't export, as the viewer's Export exports below.
                await MX801AssistantTests.AnswerAppliedAsync();
                var file = viewer.HOBODataViewModel.ParsedFile;
                var doReadings = file.Channels.Single(c => c.SensorType == SensorType.DOFreshwater).Readings.Count;
                Assert.Equal(doReadings, file.Channels.Single(c => c.SensorType == SensorType.DissolvedOxygen).Readings.Count);
                Assert.Equal(doReadings, file.Channels.Single(c => c.SensorType == SensorType.Salinity).Readings.Count);
                Assert.Contains(viewer.HOBODataViewModel.ChartDataSource, c => c.ChannelType == SensorType.DissolvedOxygen && c.ChartDataPoint.Count == doReadings);

                // Exported with the file's other series.
                var header = await ExportCsvHeaderAsync(viewer);
                Assert.Equal(file.Channels.Count(c => c.Readings.Count > 0) + 2, header.Split(',').Length);
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(async () =>
                {
                    await MopupService.Instance.PopAllAsync();
                    while (navigation.GetMainPage().Navigation.ModalStack.Count > 0)
                    {
                        await navigation.GetMainPage().Navigation.PopModalAsync();
                    }
                    await navigation.PopToRoot();
                });
            }
        }

        [Fact]
        public async Task DoAssistantRefusesAnEndingPointAtTheFirstReading()
        {
            var viewer = await OpenAsync(await UsbReadoutAsync(U26));
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                await DevicesPageTests.Tap(viewer.OpenPSCAssistantCommand);
                UsbDOAssistantPopup popup = null;
                await AppStart.WaitUntil(() => (popup = navigation.GetMainPage().Navigation.ModalStack.LastOrDefault() as UsbDOAssistantPopup) != null, 20, "DO assistant shown");

                // Constant salinity and barometric pressure; field calibration with its starting
                // point unchecked and its ending point at the first reading.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    Find<CheckBox>(popup, "constantSalinityCheck").IsChecked = true;
                    Find<Entry>(popup, "constantSalinityValue").Text = "35";
                    Find<CheckBox>(popup, "constantBaroCheck").IsChecked = true;
                    Find<Entry>(popup, "constantBaroPressureValue").Text = "101.3";
                    popup.GetVisualTreeDescendants().OfType<HorizontalStackLayout>().First(h => h.Children.OfType<Label>().Any(l => l.Text == AppResources.LabelCalibrationPoint))
                        .Children.OfType<CheckBox>().Single().IsChecked = false;
                    Find<Syncfusion.Maui.Inputs.SfComboBox>(popup, "endingCalibrationPoint").SelectedIndex = 0;
                    ((IButtonController)DevicesPageTests.FindButton(popup, "proceedButton")).SendClicked();
                });

                // Refused, with no adjusted DO added to the file.
                await DevicesPageTests.DialogAsync(AppResources.DODataAssistantFieldCalibrationPointsErrorMessage, 30);
                Assert.DoesNotContain(viewer.HOBODataViewModel.ParsedFile.Channels, c => c.SensorType == SensorType.DissolvedOxygen);
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(async () =>
                {
                    await MopupService.Instance.PopAllAsync();
                    while (navigation.GetMainPage().Navigation.ModalStack.Count > 0)
                    {
                        await navigation.GetMainPage().Navigation.PopModalAsync();
                    }
                    await navigation.PopToRoot();
                });
            }
        }

        /// <summary>
        /// The viewer's export button, CSV and a name in its popup, Export; the header row of the
        /// CSV written.
        /// </summary>
        internal static async Task<string> ExportCsvHeaderAsync(HOBOFileViewerViewModel viewer)
        {
            string folder = Path.Combine(Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath(), "CSVs");
            var before = Directory.Exists(folder) ? Directory.GetFiles(folder) : Array.Empty<string>();
            await DevicesPageTests.Tap(viewer.OpenExportTypePopup);
            ExportTypePopup popup = null;
            await AppStart.WaitUntil(() => (popup = Bootstrapper.Container.GetInstance<INavigationService>().GetMainPage().Navigation.ModalStack.LastOrDefault() as ExportTypePopup) != null, 20, "Export popup shown");
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
            {
                foreach (ReportTypeListData row in BindableLayout.GetItemsSource(popup.FindByName<StackLayout>("exportList")))
                {
                    row.IsSelected = row.ExportType == ReportType.CSV;
                }
                popup.FindByName<Entry>("exportName").Text = "assistant export";
                ((IButtonController)DevicesPageTests.FindButton(popup, "buttonOk")).SendClicked();
            });
            string written = null;
            await AppStart.WaitUntil(() => Directory.Exists(folder) && (written = Directory.GetFiles(folder).Except(before).FirstOrDefault()) != null, 30, "CSV written");
            await Task.Delay(500);
            return File.ReadAllLines(written).First(r => r.StartsWith("#,"));
        }

        /// <summary>
        /// The file, stored in the app's data folder, tapped in the HOBO File Viewer's list; open once
        /// its opening message is gone (it hides whatever popup is on top).
        /// </summary>
        internal static async Task<HOBOFileViewerViewModel> OpenAsync(string path)
        {
            string name = Path.GetFileName(path);
            var picker = Bootstrapper.Container.GetInstance<DataFilePickerViewModel>();
            await picker.GetHOBOFiles();
            FilesModel listed = null;
            await AppStart.WaitUntil(() => (listed = picker.Files.OfType<FilesModel>().FirstOrDefault(f => f.Option == name)) != null, 10, "File listed");
            await picker.FilePickerItemTappedHandler(listed);
            var viewer = Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();
            await AppStart.WaitUntil(() => viewer.IsHoboFileOpened && viewer.CurrentSelectedFileData?.FileName == name && viewer.HOBODataViewModel?.ParsedFile != null
                && !MopupService.Instance.PopupStack.Any(), 30, "File open");
            return viewer;
        }

        /// <summary>
        /// The USB logger of the model from the Devices list: launched from its configuration page
        /// at a 1 s interval, read out a few seconds later from the details' Readout entry (without
        /// stopping it); the file stored.
        /// </summary>
        internal static async Task<string> UsbReadoutAsync(short modelNumber)
        {
            var devices = await AppStart.DevicesTabAsync();
            DeviceInfoViewModel item = null;
            await AppStart.WaitUntil(() => (item = devices.FilteredDevices?.OfType<DeviceInfoViewModel>().FirstOrDefault(d => d.Device?.Properties.ModelNumber.Value == modelNumber)) != null, 30, modelNumber + " listed");
            var main = await AppStart.MainPageAsync();
            var page = await ConfigurationPageTests.OpenConfigurationAsync(main, item.SerialNumber);
            var sections = await ConfigurationPageTests.SectionsAsync(page);
            await AppStart.WaitUntil(() => GalraLio.Session.ConnectedDevice.Device.Properties.EEPROMData?.Value != null, 10, "Calibration read");
            await U26ReadoutTests.OneSecondIntervalAsync(page);
            var details = await U26ReadoutTests.StartAsync(main, sections, TimeSpan.FromSeconds(5));
            try
            {
                return await U26ReadoutTests.ReadOutWithoutStoppingAsync(details);
            }
            finally
            {
                await details.CloseConnection();
                await AppStart.DevicesTabAsync();
            }
        }

        internal static async Task<DialogPage> DialogAsync(Func<DialogPage, bool> fits)
        {
            DialogPage dialog = null;
            await AppStart.WaitUntil(() => (dialog = MopupService.Instance.PopupStack.LastOrDefault() as DialogPage) != null && fits(dialog), 30, "Message shown");
            return dialog;
        }

        internal static T Find<T>(Element root, string automationId) where T : VisualElement =>
            root.GetVisualTreeDescendants().OfType<T>().First(v => v.AutomationId == automationId);
    }
}
