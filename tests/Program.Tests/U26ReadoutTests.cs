using LightInject;
using LorraVex.Common.HOBO;
using LorraVex.Devices;
using LorraVex.Devices.Calibration.DO;
using LorraVex.Sensors;
using Mopups.Services;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Constants;
using NordeTor.UI.Enums;
using NordeTor.UI.Models;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Popups;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.ViewModels.LoggerCalibration;
using NordeTor.BL.Helpers;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Resources;
using NordeTor.UI.Views.DeviceConfigurationViews;
using Syncfusion.Maui.Inputs;
using Xunit;
using Device = LorraVex.Devices.Device;

namespace Program.Tests
{
    /// <summary>
    /// The U26-001 dissolved-oxygen logger that the mock USB scanner finds, launched from its
    /// configuration page and read out from its details.
    /// </summary>
    public class U26ReadoutTests
    {
        [Fact]
        public async Task U26ReadoutFromItsDetailsGivesADataFileWithTheReadingsLogged()
        {
            // A new logger holds no data: launch it at a 1 s interval from its configuration
            // page (the interval's custom time, then Start), and let it log a few readings. The
            // header it is launched with carries its calibration (EEPROM), read on connecting.
            var main = await AppStart.MainPageAsync();
            string serial = (await UsbLoggerTests.ListedAsync()).Single(d => d.Device.Properties.ModelNumber.Value == UsbLoggerTests.U26).SerialNumber;
            var page = await ConfigurationPageTests.OpenConfigurationAsync(main, serial);
            var sections = await ConfigurationPageTests.SectionsAsync(page);
            await AppStart.WaitUntil(() => GalraLio.Session.ConnectedDevice.Device.Properties.EEPROMData?.Value != null, 10, "Calibration read");
            await OneSecondIntervalAsync(page);
            Assert.Equal(TimeSpan.FromSeconds(1), GalraLio.Session.ConnectedDevice.Device.Properties.LoggingInterval.Value);
            // A name typed into its cell names the file read out.
            await ConfigurationPageTests.Ui(() => ConfigurationPageTests.Descendants(page).OfType<EntryConfigView>().Single().FindByName<Entry>("entryValue").Text = "Pond 4");
            var details = await StartAsync(main, sections, TimeSpan.FromSeconds(5));
            try
            {
                var connected = (Device)details.ConnectedDevice;
                string stored = await ReadOutWithoutStoppingAsync(details);
                Assert.StartsWith("Pond 4", Path.GetFileName(stored));

                byte[] file = File.ReadAllBytes(stored);
                var parsed = await HOBOParserFactory.CreateParser(file, stored).ParseData(file, fileName: Path.GetFileName(stored));
                Assert.Equal(connected.Properties.SerialNumber.Value, parsed.Device.Properties.SerialNumber.Value);
                // A reading a second (the interval written reads back) since the launch, the
                // dissolved oxygen near the mock's 9 mg/L.
                var dissolvedOxygen = parsed.Channels.Single(c => c.SensorType == SensorType.DOFreshwater);
                Assert.InRange(dissolvedOxygen.Readings.Count, 4, 20);
                Assert.All(dissolvedOxygen.Readings.Zip(dissolvedOxygen.Readings.Skip(1)), r => Assert.Equal(TimeSpan.FromSeconds(1), r.Second.Time - r.First.Time));
                Assert.All(dissolvedOxygen.Readings, r => Assert.InRange(r.Value, 8.5, 9.5));
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// The configuration page's logging interval set to 1 s: its custom time, 0 h 0 min 1 s.
        /// </summary>
        internal static async Task OneSecondIntervalAsync(Page page)
        {
            SingleIntervalConfigView interval = null;
            await AppStart.WaitUntil(() => (interval = ConfigurationPageTests.Descendants(page).OfType<SingleIntervalConfigView>().SingleOrDefault()) != null, 30, "Logging interval shown");
            var options = ConfigurationPageTests.Descendants(interval).OfType<OptionSelectList>().Single();
            await ConfigurationPageTests.Ui(() => options.Clicked.Execute(options.Options.Single(o => (double)o.Value == 0)));
            await OneSecondAsync(ConfigurationPageTests.Descendants(interval).OfType<TimeSpanPicker>().Single());
        }

        /// <summary>
        /// A time picker of the configuration page set to 0 h 0 min 1 s.
        /// </summary>
        internal static async Task OneSecondAsync(TimeSpanPicker time)
        {
            foreach (var (column, index) in new[] { ("Hrs", 0), ("Mins", 0), ("Secs", 1) })
                await ConfigurationPageTests.Ui(() => time.FindByName<SfComboBox>(column).SelectedIndex = index);
        }

        /// <summary>
        /// The configuration page's Start tapped and its message answered; after the time given for
        /// logging, the logger's details it returns to, still connected.
        /// </summary>
        internal static async Task<DeviceDetailsViewModel> StartAsync(Page main, ListView sections, TimeSpan logging)
        {
            await ConfigurationPageTests.Ui(() => ((IButtonController)ConfigurationPageTests.Descendants((Element)sections.Header).OfType<Button>().Single()).SendClicked());
            await ConfigurationPageTests.AnswerOneOfAsync(AppResources.MessageLoggerConfiguredSuccessfully, AppResources.MessageNoInternet);
            await Task.Delay(logging);
            var details = Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>();
            await AppStart.WaitUntil(() => main.Navigation.NavigationStack.LastOrDefault() is DeviceDetailsPage && details.ConnectedDevice?.IsConnected == true
                && details.Menus?.Any(m => m.CommandParam == "Readout") == true, 30, "Details shown");
            return details;
        }

        /// <summary>
        /// The details' Readout of a logging USB logger: the app asks whether to stop it, and it is
        /// read out without stopping; once stored, the completed message's Done. The file stored.
        /// </summary>
        internal static async Task<string> ReadOutWithoutStoppingAsync(DeviceDetailsViewModel details)
        {
            string folder = Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath();
            var before = Directory.GetFiles(folder, "*.hobo");
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "Readout")));
            var question = await UsbLoggerTests.DialogAsync(d => d.MultipleOptions?.Count > 0);
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => question.GetVisualTreeDescendants().OfType<Button>().First(b => b.Text == question.MultipleOptions[0]).SendClicked());
            string stored = null;
            await AppStart.WaitUntil(() => (stored = Directory.GetFiles(folder, "*.hobo").Except(before).FirstOrDefault()) != null && UsbLoggerTests.IsClosed(stored), 60, "Readout stored");
            var completed = await UsbLoggerTests.DialogAsync(d => d.FindByName<Button>("buttonCancel")?.IsVisible == true);
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => completed.FindByName<Button>("buttonCancel").SendClicked());
            return stored;
        }
    }
}
