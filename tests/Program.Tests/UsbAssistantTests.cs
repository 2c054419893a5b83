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
using NordeTor.UI.ViewCells.Config;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Resources;
using NordeTor.UI.Views.DeviceConfigurationViews;
using Syncfusion.Maui.Inputs;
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
        private const short UX90 = LorraVex.Common.Definitions.UX90_001;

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

                // An empty CT size and an empty usage cost are refused, each with its error label.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    vm.CTSize = vm.UsageCost = "";
                    ((IButtonController)DevicesPageTests.FindButton(popup, "BtnProceedAssistant")).SendClicked();
                });
                Assert.Equal(2, ConfigurationPageTests.Descendants(popup).OfType<Label>().Count(l => l.Text == AppResources.ErrorMsgForNullValue && l.IsVisible));
                Assert.Equal(channels, parsed.Channels.Count);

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

                // So is a zero written with decimals.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    vm.ScaledData = "0.0";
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

        [Fact]
        public async Task XlsxOfTheReadoutHoldsItsReadings()
        {
            // A UX90's XLSX is written row by row; its bulk fill writes only the events.
            var viewer = await OpenPulseReadoutInViewerAsync();
            try
            {
                using var workbook = new ClosedXML.Excel.XLWorkbook(await ViewerExportTests.ExportXlsxAsync(viewer, "ux90 xlsx"));
                var sheet = workbook.Worksheet(1);
                var header = sheet.RowsUsed().FirstOrDefault(r => r.Cell(1).GetString() == "#");
                Assert.NotNull(header);
                int numbered = sheet.RowsUsed().Count(r => r.RowNumber() > header.RowNumber() && r.Cell(1).GetString().Length > 0 && r.Cell(1).GetString().All(char.IsDigit));
                var counts = viewer.HOBODataViewModel.ParsedFile.Channels.First(c => c.SID == SensorSpec.aRAW_PULSE);
                Assert.NotEmpty(counts.Readings);
                Assert.True(numbered >= counts.Readings.Count, $"{numbered} numbered rows for {counts.Readings.Count} readings");
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack());
            }
        }

        /// <summary>
        /// The derived series added to the file: each has a reading for each count, and once the
        /// chart is rebuilt it is plotted; the applied message's Export (the graph's progress
        /// dialog before it shows no buttons) writes them to a CSV.
        /// </summary>
        private static async Task AssertPlottedAndExportedAsync(HOBOFileViewerViewModel viewer, List<LorraVex.HOBO.IParsedChannel> added)
        {
            var counts = viewer.HOBODataViewModel.ParsedFile.Channels.First(c => c.SID == SensorSpec.aRAW_PULSE);
            Assert.All(added, c => Assert.Equal(counts.Readings.Count, c.Readings.Count));
            await AppStart.WaitUntil(() => added.All(c => viewer.HOBODataViewModel.ChartDataSource?.Any(d => d.ChartDataPoint?.Count == c.Readings.Count && d.Visible) == true)
                && MopupService.Instance.PopupStack.LastOrDefault() is DialogPage dialog && dialog.FindByName<Button>("buttonOk").IsVisible, 30, "Derived series plotted");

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
        /// opened anew, once its opening message is gone.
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
                && opened.Device.Properties.SerialNumber.Value == serial && !MopupService.Instance.PopupStack.Any(), 30, "File opened");
            return viewer;
        }

        /// <summary>
        /// The UX90 from the Devices list, configured on its configuration page: a 1 s interval,
        /// its first port set as a raw pulse input in the port's cell (logging type pulse, sensor
        /// type raw pulse, up to 20 pulses a second), Start; read out a few seconds later from
        /// the details it returns to (without stopping it); the file stored in the app's folder.
        /// </summary>
        private static async Task<(string Serial, string Name)> ReadOutPulsesAsync()
        {
            var main = await AppStart.MainPageAsync();
            string serial = (await UsbLoggerTests.ListedAsync()).Single(d => d.Device.Properties.ModelNumber.Value == UX90).SerialNumber;
            var page = await ConfigurationPageTests.OpenConfigurationAsync(main, serial);
            var sections = await ConfigurationPageTests.SectionsAsync(page);
            await U26ReadoutTests.OneSecondIntervalAsync(page);

            // The first port's section: its cell, once it has loaded the port.
            await ConfigurationPageTests.Ui(() => sections.NotifyRowTapped(0, 1, null));
            InternalExternalLoggingConfigViewCell cell = null;
            await AppStart.WaitUntil(() => (cell = ConfigurationPageTests.Descendants(page).OfType<InternalExternalLoggingConfigViewCell>()
                .FirstOrDefault(c => c.BindingContext is InternalExternalLoggingTypeViewModel { Ordinal: 1, StateLoggingTypeValue: not null } vm && vm.InternalExternalLoggingOptions?.Any(o => o.IsCheckVisible) == true)) != null, 30, "Port 1 shown");
            var port = (InternalExternalLoggingTypeViewModel)cell.BindingContext;
            var loggingType = ConfigurationPageTests.Descendants(cell).OfType<OptionSelectList>().First(r => r.Options == port.InternalExternalLoggingOptions);
            await ConfigurationPageTests.Ui(() => loggingType.Clicked.Execute(loggingType.Options.Single(o => (int)o.Value == (int)UX90ChannelType.Pulse)));
            var sensorType = ConfigurationPageTests.Descendants(cell).OfType<OnsetFlyoutMenu>().Single();
            Assert.True(sensorType.IsEnabled);
            await ConfigurationPageTests.Ui(() => sensorType.OptionCommand.Execute("2|0|" + AppResources.RawPulse));
            var frequency = ConfigurationPageTests.Descendants(cell).OfType<FlexLayout>().Single(f => f.Children.OfType<Label>().Any(l => l.Text == AppResources.MaximumPulseFrequency)).Children.OfType<Entry>().Single();
            Assert.True(((View)frequency.Parent.Parent).IsVisible);
            // More than 50 pulses a second is refused; 20 taken.
            await ConfigurationPageTests.Ui(() => frequency.Text = "60");
            Assert.True(port.IsErrorMessageVisible);
            await ConfigurationPageTests.Ui(() => frequency.Text = "20");
            Assert.False(port.IsErrorMessageVisible);
            // Each port loads its channel 200 ms after it is made, sooner than a person taps Start.
            await AppStart.WaitUntil(() => NordeTor.UI.Utilities.DynamicUI.UIFactory.GetViewCache().Select(v => v.View.BindingContext)
                .OfType<InternalExternalLoggingTypeViewModel>().All(p => p.InternalExternalLoggingOptions != null), 10, "Ports loaded");
            var details = await U26ReadoutTests.StartAsync(main, sections, TimeSpan.FromSeconds(4));

            // Back on its details, still connected: Readout, without stopping it.
            string stored = null;
            try
            {
                Assert.Equal(UX90ChannelType.Pulse, ((UX90Channel)details.ConnectedDevice.Properties.ChannelBy(1).Value).UX90ChannelType);
                // The details show the logger's battery (as does a battery row among its sensors)
                // and firmware version.
                await AppStart.WaitUntil(() => details.DBattery > 0 && details.SensorListData?.Any() == true, 20, "Battery shown");
                Assert.Equal(details.DBattery.ToString("##.00"), details.Battery);
                Assert.All(details.SensorListData.Where(r => r.SensorType == AppResources.AbbvrBattery), r => Assert.StartsWith(details.Battery, r.SensorData));
                Assert.NotEqual("0.00", details.Version);
                stored = await U26ReadoutTests.ReadOutWithoutStoppingAsync(details);
            }
            finally
            {
                await details.CloseConnection();
            }
            return (serial, Path.GetFileName(stored));
        }
    }
}
