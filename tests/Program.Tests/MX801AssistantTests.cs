using LightInject;
using LorraVex.Enums;
using LorraVex.Sensors;
using Microsoft.Maui.Controls;
using Mopups.Services;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Popups;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels;
using NordeTor.UI.ViewModels.DataAssistants;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.Views.DeviceConfigurationViews;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The water level and PSC assistants of the HOBO File Viewer on a file read out of the mock
    /// MX801 (temperature, dissolved oxygen and absolute pressure channels): the viewer offers
    /// them, values typed into them (one out of range refused) make the derived series, which is
    /// added to the file, plotted and exported.
    /// </summary>
    public class MX801AssistantTests
    {
        private const short MX801 = LorraVex.Common.Definitions.MX801;

        [Fact]
        public async Task AnMX801WithItsSensorOnTheBusIsLaunchedFromItsConfigurationPage()
        {
            // Configure is taken once the logger has reported the sensor on its M-Bus (it refuses
            // an MX801 with none); Start on the page as it opens launches it.
            var main = await AppStart.MainPageAsync();
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == MX801);
            var page = await ConfigurationPageTests.OpenConfigurationAsync(main, device.Properties.SerialNumber.Value, SensorReported(MX801));
            var details = await U26ReadoutTests.StartAsync(main, await ConfigurationPageTests.SectionsAsync(page), TimeSpan.Zero);
            await details.CloseConnection();

            // Logging, with the sensor's port in the header it was launched with.
            var back = await device.Connect("", CancellationToken.None);
            try
            {
                Assert.True(back.Properties.IsLogging.Value);
                Assert.Contains(back.Properties.SensorPorts, p => p.Value.PortType == SensorPortType.MBUS && p.Value.ConnectedSensor.SerialNumber != 0);
            }
            finally
            {
                await back.Disconnect();
            }
        }

        [Fact]
        public async Task WaterLevelAssistantOnAnMX801FileAddsTheWaterLevel()
        {
            var viewer = await AssistantJobTests.OpenAsync(await MX801ReadoutAsync());
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                Assert.True(viewer.IsDataAssistantAvailable);
                await DevicesPageTests.Tap(viewer.OpenDataAssistantCommand);
                WaterLevelAssistantPopup popup = null;
                await AppStart.WaitUntil(() => (popup = navigation.GetMainPage().Navigation.ModalStack.LastOrDefault() as WaterLevelAssistantPopup) != null, 20, "Water level assistant shown");
                var assistant = (WaterLevelAssistantViewModel)popup.BindingContext;

                // Fresh water, a reference level of 0.5 m, a constant barometric pressure: 200 kPa
                // is beyond its 40-110 range and refused, 101.3 is taken.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    var density = AssistantJobTests.Find<Picker>(popup, "waterDensity");
                    density.SelectedIndex = density.ItemsSource.Cast<NordeTor.UI.Models.Options.IOptionItem>().ToList().FindIndex(o => o.Option == NordeTor.UI.Resources.AppResources.LabelFreshWater);
                    AssistantJobTests.Find<Entry>(popup, "referenceWaterLevelValue").Text = "0.5";
                    AssistantJobTests.Find<CheckBox>(popup, "constantBaroCheck").IsChecked = true;
                    AssistantJobTests.Find<Entry>(popup, "constantBaroPressureValue").Text = "200";
                    ((IButtonController)DevicesPageTests.FindButton(popup, "saveButton")).SendClicked();
                });
                Assert.NotEmpty(assistant.ConstBaroPressureError);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    AssistantJobTests.Find<Entry>(popup, "constantBaroPressureValue").Text = "101.3";
                    ((IButtonController)DevicesPageTests.FindButton(popup, "saveButton")).SendClicked();
                });

                await AnswerAppliedAsync();
                var file = viewer.HOBODataViewModel.ParsedFile;
                var pressureReadings = file.Channels.Single(c => c.SensorType == SensorType.AbsolutePressure).Readings.Count;
                Assert.Equal(pressureReadings, file.Channels.Single(c => c.SensorType == SensorType.WaterDepth && c.IsExternal).Readings.Count);
                // Its series is in the chart (the viewer shows its first two at first) and exported.
                Assert.Contains(viewer.HOBODataViewModel.ChartDataSource, c => c.ChannelType == SensorType.WaterDepth && c.ChartDataPoint.Count >= pressureReadings);
                Assert.Equal(file.Channels.Count(c => c.Readings.Count > 0) + 2, (await AssistantJobTests.ExportCsvHeaderAsync(viewer)).Split(',').Length);
            }
            finally
            {
                await CloseAsync(navigation);
            }
        }

        [Fact]
        public async Task PSCAssistantOnAnMX801FileAddsTheCompensatedOxygen()
        {
            var viewer = await AssistantJobTests.OpenAsync(await MX801ReadoutAsync());
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                Assert.True(viewer.IsPCAssistantAvailable);
                var before = viewer.HOBODataViewModel.ParsedFile.Channels.Count(c => c.Readings.Count > 0);
                await DevicesPageTests.Tap(viewer.OpenPSCAssistantCommand);
                PSCAssistantPopup popup = null;
                await AppStart.WaitUntil(() => (popup = navigation.GetMainPage().Navigation.ModalStack.LastOrDefault() as PSCAssistantPopup) != null, 20, "PSC assistant shown");
                var assistant = (PSCAssistantViewModel)popup.BindingContext;

                // A constant salinity of 50 is beyond its range and refused; 35, and a constant
                // barometric pressure of 101.3 kPa.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    AssistantJobTests.Find<CheckBox>(popup, "isConstantSalinityUsed").IsChecked = true;
                    AssistantJobTests.Find<Entry>(popup, "ConstantSalinityValueEntry").Text = "50";
                    AssistantJobTests.Find<CheckBox>(popup, "isConstantBaroUsed").IsChecked = true;
                    AssistantJobTests.Find<Entry>(popup, "ConstantBaroValueEntry").Text = "101.3";
                    ((IButtonController)DevicesPageTests.FindButton(popup, "BtnProceedAssistant")).SendClicked();
                });
                Assert.NotEmpty(assistant.ConstSalinityError);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    AssistantJobTests.Find<Entry>(popup, "ConstantSalinityValueEntry").Text = "35";
                    ((IButtonController)DevicesPageTests.FindButton(popup, "BtnProceedAssistant")).SendClicked();
                });

                await AnswerAppliedAsync();
                var file = viewer.HOBODataViewModel.ParsedFile;
                var added = file.Channels.Where(c => c.Readings.Count > 0).Skip(before).ToList();
                var doReadings = file.Channels.First(c => c.SensorType == SensorType.DissolvedOxygen).Readings.Count;
                Assert.NotEmpty(added);
                Assert.All(added, c => Assert.Equal(doReadings, c.Readings.Count));
                Assert.All(added, a => Assert.Contains(viewer.HOBODataViewModel.ChartDataSource, c => c.ChannelType == a.SensorType && c.ChartDataPoint.Count >= doReadings));
                Assert.Equal(file.Channels.Count(c => c.Readings.Count > 0) + 2, (await AssistantJobTests.ExportCsvHeaderAsync(viewer)).Split(',').Length);
            }
            finally
            {
                await CloseAsync(navigation);
            }
        }

        /// <summary>
        /// The message that tells the assistant was applied (the graph's progress dialog before it
        /// shows no buttons), answered Don't export: the viewer's Export button exports later.
        /// </summary>
        internal static async Task AnswerAppliedAsync()
        {
            DialogPage applied = null;
            await AppStart.WaitUntil(() => (applied = MopupService.Instance.PopupStack.LastOrDefault() as DialogPage)?.FindByName<Button>("buttonCancel").IsVisible == true, 30, "Assistant applied");
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)applied.FindByName<Button>("buttonCancel")).SendClicked());
        }

        private static Task CloseAsync(INavigationService navigation) => MauiHost.HostPlatform.Dispatcher.DispatchAsync(async () =>
        {
            await MopupService.Instance.PopAllAsync();
            while (navigation.GetMainPage().Navigation.ModalStack.Count > 0)
            {
                await navigation.GetMainPage().Navigation.PopModalAsync();
            }
            await navigation.PopToRoot();
        });

        /// <summary>
        /// The MX801 from the Devices list: launched from its configuration page logging every
        /// second (the first interval of its multi-rate list, set in the page's logging interval
        /// cell), read out a few seconds later from the details' Readout entry, the details opened
        /// again as a user comes back to it; the file stored.
        /// </summary>
        internal static Task<string> MX801ReadoutAsync() => ReadoutAsync(MX801);

        /// <summary>
        /// The M-Bus logger of the model (or the one of that serial number) from the Devices list,
        /// as for the MX801: launched unless asked not to, read out unless asked not to (it keeps
        /// logging); the file stored, or the logger's serial number when it is not read out.
        /// </summary>
        internal static async Task<string> ReadoutAsync(short model, bool launch = true, bool readout = true, string serial = null)
        {
            var main = await AppStart.MainPageAsync();
            var devices = await AppStart.DevicesTabAsync();
            DeviceInfoViewModel item = null;
            await AppStart.WaitUntil(() => (item = devices.FilteredDevices?.OfType<DeviceInfoViewModel>().FirstOrDefault(d => d.Device?.Properties.ModelNumber.Value == model && (serial == null || d.SerialNumber == serial))) != null, 30, model + " listed");
            if (launch)
            {
                var page = await ConfigurationPageTests.OpenConfigurationAsync(main, item.SerialNumber, SensorReported(model));
                var sections = await ConfigurationPageTests.SectionsAsync(page);
                await OneSecondIntervalAsync(page);
                await (await U26ReadoutTests.StartAsync(main, sections, TimeSpan.FromSeconds(5))).CloseConnection();
            }

            // Read out in a later visit to its details, as a user comes back to it; tapped again
            // while the list drops the tap.
            var details = await FirmwareUpdateTests.OpenDetailsAsync(item.SerialNumber);
            await AppStart.WaitUntil(() => details.Menus?.Any(m => m.CommandParam == "Readout") == true, 30, "Details shown");
            try
            {
                if (!readout)
                {
                    return item.SerialNumber;
                }

                string folder = Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath();
                var before = Directory.GetFiles(folder, "*.hobo");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "Readout")));
                string stored = null;
                await AppStart.WaitUntil(() => (stored = Directory.GetFiles(folder, "*.hobo").Except(before).FirstOrDefault()) != null, 60, "Readout stored");
                await Task.Delay(500);
                return stored;
            }
            finally
            {
                await details.CloseConnection();
                await AppStart.DevicesTabAsync();
            }
        }

        /// <summary>
        /// What the details of a logger of the model must hold before its Configure is taken: an
        /// MX801's sensor on its M-Bus reported (it refuses an MX801 with none); nothing for others.
        /// </summary>
        private static Func<DeviceDetailsViewModel, bool> SensorReported(short model) =>
            model == MX801 ? details => details.IsExternalSensorConnected : null;

        /// <summary>
        /// The configuration page's logging interval set to 1 s in an M-Bus logger's multi-rate
        /// cell: the logging time of its first interval, 0 h 0 min 1 s.
        /// </summary>
        private static async Task OneSecondIntervalAsync(Page page)
        {
            TimeSpanPicker time = null;
            await AppStart.WaitUntil(() => (time = ConfigurationPageTests.Descendants(page).OfType<MBUSMultiRateLoggingConfigView>().SingleOrDefault()?.GetVisualTreeDescendants().OfType<TimeSpanPicker>()
                .FirstOrDefault(t => t.AutomationId?.EndsWith("-LoggingInterval") == true && t.CommandParameter is MultiRateIntervalData { Index: 1 })) != null, 30, "Multi-rate logging interval shown");
            await U26ReadoutTests.OneSecondAsync(time);
            Assert.Equal(TimeSpan.FromSeconds(1), GalraLio.Session.ConnectedDevice.Device.Properties.MultiRateLoggingIntervals.Value[0].Interval);
        }
    }
}
