using LightInject;
using LorraVex.Abstractions.Sensors;
using LorraVex.Common.Sensors;
using LorraVex.Sensors;
using LorraVex.Utilities;
using Mopups.Services;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Popups;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.DataAssistants;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using Xunit;
using Device = LorraVex.Devices.Device;

namespace Program.Tests
{
    /// <summary>
    /// The kWh and pulse scaling assistants on a file read out of the mock UX90-001 whose first
    /// port counts pulses: the viewer offers both; values typed into an assistant (one out of
    /// range refused) add its derived series to the file, which is plotted and exported.
    /// </summary>
    public class UsbAssistantTests
    {
        private const short UX90 = 4359;

        [Fact]
        public async Task KwhAssistantAddsEnergyAndCostSeries()
        {
            var viewer = await OpenPulseReadoutInViewerAsync();
            try
            {
                Assert.True(viewer.IsKwhAndPulseScalingAssistantAvailable);
                var parsed = viewer.HOBODataViewModel.ParsedFile;
                int channels = parsed.Channels.Count;

                // The viewer's kWh button opens the assistant (a Veris transducer, usage cost on).
                await DevicesPageTests.Tap(viewer.OpenKwhDataAssistantCommand);
                KwhScalingAssistantPopUp popup = null;
                await AppStart.WaitUntil(() => (popup = MopupService.Instance.PopupStack.OfType<KwhScalingAssistantPopUp>().LastOrDefault()) != null, 10, "kWh assistant shown");
                var vm = (KwhDataAssistantViewModel)popup.BindingContext;

                // A negative CT size is refused: nothing is added.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    vm.IsEnergyInkWhEnabled = true;
                    vm.CTSize = "-300";
                    vm.UsageCost = "0.15";
                    vm.SaveCommand.Execute(null);
                });
                Assert.True(vm.Model.IsCTSizeLessThanZero);
                Assert.Equal(channels, parsed.Channels.Count);

                // In range: the energy and cost series are added to the file and plotted.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    vm.CTSize = "300";
                    vm.SaveCommand.Execute(null);
                });
                Assert.Equal(channels + 2, parsed.Channels.Count);
                await AssertPlottedAndExportedAsync(viewer, parsed.Channels.Skip(channels).ToList());
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack());
            }
        }

        [Fact]
        public async Task PulseScalingAssistantAddsTheScaledSeries()
        {
            var viewer = await OpenPulseReadoutInViewerAsync();
            try
            {
                Assert.True(viewer.IsKwhAndPulseScalingAssistantAvailable);
                var parsed = viewer.HOBODataViewModel.ParsedFile;
                int channels = parsed.Channels.Count;

                await DevicesPageTests.Tap(viewer.OpenPulseScalingDataAssistantCommand);
                PulseScalingAssistantPopUp popup = null;
                await AppStart.WaitUntil(() => (popup = MopupService.Instance.PopupStack.OfType<PulseScalingAssistantPopUp>().LastOrDefault()) != null, 10, "Pulse scaling assistant shown");
                var vm = (PulseScalingDataAssistantViewModel)popup.BindingContext;

                // A scaled amount of 0 is refused: nothing is added.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    vm.Model.ScaledUnits = "litres";
                    vm.PulseScalingStepperValue = 2;
                    vm.ScaledData = "0";
                    vm.SaveCommand.Execute(null);
                });
                Assert.True(vm.Model.IsScaledDataZero);
                Assert.Equal(channels, parsed.Channels.Count);

                // 10 litres for 2 pulses: each count is scaled by 5.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    vm.ScaledData = "10";
                    vm.SaveCommand.Execute(null);
                });
                Assert.Equal(channels + 1, parsed.Channels.Count);
                var counts = parsed.Channels.First(c => c.SID == SensorSpec.aRAW_PULSE);
                Assert.Equal(counts.Readings.Select(r => r.Value * 5), parsed.Channels.Last().Readings.Select(r => r.Value));
                await AssertPlottedAndExportedAsync(viewer, parsed.Channels.Skip(channels).ToList());
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack());
            }
        }

        /// <summary>
        /// The derived series added to the file: each has a reading for each count, and once the
        /// chart is rebuilt it is plotted; the applied message's Export writes them to a CSV.
        /// </summary>
        private static async Task AssertPlottedAndExportedAsync(HOBOFileViewerViewModel viewer, List<LorraVex.HOBO.IParsedChannel> added)
        {
            var counts = viewer.HOBODataViewModel.ParsedFile.Channels.First(c => c.SID == SensorSpec.aRAW_PULSE);
            Assert.All(added, c => Assert.Equal(counts.Readings.Count, c.Readings.Count));
            await AppStart.WaitUntil(() => added.All(c => viewer.HOBODataViewModel.ChartDataSource?.Any(d => d.ChartDataPoint?.Count == c.Readings.Count && d.Visible) == true)
                && MopupService.Instance.PopupStack.LastOrDefault() is DialogPage, 30, "Derived series plotted");

            string folder = Path.Combine(Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath(), "CSVs");
            var before = Directory.Exists(folder) ? Directory.GetFiles(folder) : Array.Empty<string>();
            var applied = (DialogPage)MopupService.Instance.PopupStack.Last();
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => applied.FindByName<Button>("buttonOk").SendClicked());
            ExportTypePopup export = null;
            await AppStart.WaitUntil(() => (export = Bootstrapper.Container.GetInstance<INavigationService>().GetMainPage().Navigation.ModalStack.LastOrDefault() as ExportTypePopup) != null, 20, "Export popup shown");
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
            {
                foreach (ReportTypeListData row in BindableLayout.GetItemsSource(export.FindByName<StackLayout>("exportList")))
                {
                    row.IsSelected = row.ExportType == LorraVex.Enums.ReportType.CSV;
                }
                export.FindByName<Entry>("exportName").Text = "assistant export";
                ((IButtonController)DevicesPageTests.FindButton(export, "buttonOk")).SendClicked();
            });
            string written = null;
            await AppStart.WaitUntil(() => Directory.Exists(folder) && (written = Directory.GetFiles(folder).Except(before).FirstOrDefault()) != null, 30, "CSV written");
            await Task.Delay(500);
            string heading = File.ReadAllLines(written).First(r => r.StartsWith("#,"));
            Assert.All(added, c => Assert.Contains(c.ChannelName, heading));
        }

        private static Task<(string Serial, string Name)> _readout;

        /// <summary>
        /// The file read out of the UX90 (once a run), tapped in the HOBO File Viewer's list and
        /// opened anew.
        /// </summary>
        private static async Task<HOBOFileViewerViewModel> OpenPulseReadoutInViewerAsync()
        {
            var (serial, name) = await (_readout ??= ReadOutPulsesAsync());
            var picker = Bootstrapper.Container.GetInstance<DataFilePickerViewModel>();
            await picker.GetHOBOFiles();
            FilesModel stored = null;
            await AppStart.WaitUntil(() => (stored = picker.Files.OfType<FilesModel>().FirstOrDefault(f => f.Option == name)) != null, 10, "File listed");
            var viewer = Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();
            var before = viewer.HOBODataViewModel?.ParsedFile;
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => picker.FileTappedCommand.Execute(stored));
            await AppStart.WaitUntil(() => viewer.HOBODataViewModel?.ParsedFile is { } opened && opened != before
                && opened.Device.Properties.SerialNumber.Value == serial, 30, "File opened");
            return viewer;
        }

        /// <summary>
        /// The UX90 in the Devices list, its first port set as a raw pulse input (as the
        /// configuration page's logging type cell sets it), launched at a 1 s interval and read
        /// out a few seconds later; the file is stored in the app's data folder.
        /// </summary>
        private static async Task<(string Serial, string Name)> ReadOutPulsesAsync()
        {
            var devices = await AppStart.DevicesTabAsync();
            DeviceInfoViewModel listed = null;
            await AppStart.WaitUntil(() => (listed = devices.FilteredDevices?.OfType<DeviceInfoViewModel>().FirstOrDefault(d => d.Device?.Properties.ModelNumber.Value == UX90)) != null, 30, "UX90 listed");
            var device = listed.Device;
            var connected = (Device)await device.Connect("", CancellationToken.None);
            connected.Properties.LoggingInterval.Value = TimeSpan.FromSeconds(1);
            var port = (UX90Channel)((UX90Channel)connected.Properties.Channels.Select(c => c.Value).First(c => c.Ordinal == 1)).Clone();
            port.UX90ChannelType = UX90ChannelType.Pulse;
            port.ConfiguredSensorId = SensorSpec.aRAW_PULSE;
            port.MaxPulseFrequency = 100;
            port.ChannelBitSize = UtilityMethods.CalculateBitSize(1, SensorSpec.aRAW_PULSE, port.MaxPulseFrequency);
            connected.Properties.ChannelBy(port.ChannelId).Value = port;
            Assert.Equal(LorraVex.Devices.Configuration.ConfigurationProgressStatus.PROGRESS_STATE.FINISHED, (await connected.ConfigureDevice(null)).ProgressState);
            await Task.Delay(TimeSpan.FromSeconds(4));
            connected = (Device)await device.Connect("", CancellationToken.None);
            byte[] file;
            try
            {
                Assert.True(await connected.OffloadDeviceMemory(CancellationToken.None));
                file = connected.DeviceMemory.GetHeaderAndDeviceData();
            }
            finally
            {
                await connected.Disconnect();
            }

            string name = device.Properties.SerialNumber.Value + "_pulse.hobo";
            Bootstrapper.Container.GetInstance<IFileService>().CreateFile(file, name, "");
            return (device.Properties.SerialNumber.Value, name);
        }
    }
}
