using HOBOconnect.Pages.MasterDetail;
using LightInject;
using LorraVex;
using LorraVex.Commands;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using Mopups.Services;
using NordeTor.UI.Popups.MX2300Calibration;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.MX2300Calibration;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The calibrations of an M-Bus logger (MX2310: PAR, conductivity, water depth and dissolved
    /// oxygen channels) from its details page's menu, through their popups, held by the logger.
    /// </summary>
    public class MBusCalibrationTests
    {
        private const short MX2310 = 8972;

        [Fact]
        public async Task PARUserFactorOutsideItsRangeIsRefusedAndTheOneSetScalesThePARReadings()
        {
            var main = await AppStart.MainPageAsync();
            var (device, details) = await OpenMBusLoggerAsync("PARUserFactorCalibration");
            try
            {
                var before = await ReadingAsync(details.ConnectedDevice, "PARSensorSpec");
                var popup = await TapAsync<UserCalibrationFactorPopup>(main, details, "PARUserFactorCalibration");
                var calibration = (UserCalibrationFactorViewModel)popup.BindingContext;

                // 1.6 is beyond the factor's range: refused in the popup, nothing is sent.
                calibration.UserCalibrationFactorValue = "1.6";
                await ConfigurationPageTests.Ui(() => calibration.ProceedClickedCommand.Execute(null));
                Assert.NotEmpty(calibration.UserCalibrationEntryError);

                calibration.UserCalibrationFactorValue = "1.2";
                await ConfigurationPageTests.Ui(() => calibration.ProceedClickedCommand.Execute(null));
                await ConfigurationPageTests.AnswerOneOfAsync(AppResources.MessageCalibrationSuccess);
                Assert.Equal(1.2f, ((IDeviceProperty<PARCalibration>)details.ConnectedDevice.Properties[PropertyKeys.UserPARCalibrationFactor]).Value.CalibrationValue);

                // The logger holds it and its PAR readings follow it.
                var held = await ParametersAsync(details.ConnectedDevice, 6, "PARUserFactor");
                Assert.Equal(1.2f, (float)held["PARUserFactor"].Item2);
                Assert.InRange(await ReadingAsync(details.ConnectedDevice, "PARSensorSpec") / before, 1.15, 1.25);
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        [Fact]
        public async Task VelravikConstantOutsideItsRangeIsRefusedAndTheOneSetReplacesTheFactoryConstant()
        {
            var main = await AppStart.MainPageAsync();
            var (device, details) = await OpenMBusLoggerAsync("VelravikCalibrationConstant");
            try
            {
                // PAR = signal x constant (the factory's 5 until one is set) x user factor.
                var userFactor = await ParametersAsync(details.ConnectedDevice, 6, "PARUserFactor");
                var before = await ReadingAsync(details.ConnectedDevice, "PARSensorSpec") / (userFactor["PARUserFactor"].Item1 == 2 ? (float)userFactor["PARUserFactor"].Item2 : 1);
                var popup = await TapAsync<VelravikCalibrationConstantPopup>(main, details, "VelravikCalibrationConstant");
                var calibration = (VelravikCalibrationConstantPopupViewModel)popup.BindingContext;

                calibration.VelravikCalibrationConstant = "9";
                calibration.SerialNumber = "12345";
                await ConfigurationPageTests.Ui(() => calibration.ProceedClickedCommand.Execute(null));
                Assert.True(calibration.IsCalibConstantError);

                calibration.VelravikCalibrationConstant = "6";
                await ConfigurationPageTests.Ui(() => calibration.ProceedClickedCommand.Execute(null));
                await ConfigurationPageTests.AnswerOneOfAsync(AppResources.MessageCalibrationSuccess);
                var constant = ((IDeviceProperty<PARCalibration>)details.ConnectedDevice.Properties[PropertyKeys.VelravikCalibrationConstant]).Value;
                Assert.Equal((6f, 12345u), (constant.CalibrationValue, constant.SerialNumber));

                // The logger holds the new constant, the user factor is reset, and PAR follows.
                var held = await ParametersAsync(details.ConnectedDevice, 5, "PARCalConstant", "SensorSerialNumber");
                Assert.Equal((6f, 12345u), ((float)held["PARCalConstant"].Item2, (uint)held["SensorSerialNumber"].Item2));
                Assert.NotEqual(2, (await ParametersAsync(details.ConnectedDevice, 6, "PARUserFactor"))["PARUserFactor"].Item1);
                Assert.InRange(await ReadingAsync(details.ConnectedDevice, "PARSensorSpec") / before, 1.15, 1.25);
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// Opens the details of an MX2310 that the mock scanner advertises, once its menu offers
        /// the entry.
        /// </summary>
        private static async Task<(IDevice Device, DeviceDetailsViewModel Details)> OpenMBusLoggerAsync(string menu)
        {
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == MX2310);
            var details = await ConfigurationPageTests.OpenDetailsAsync(device.Properties.SerialNumber.Value, menu);
            // The logger's channels come from its sensor reading, which runs beside the connection.
            await AppStart.WaitUntil(() => details.ConnectedDevice.Properties.Channels.Any(), 30, "Channels read");
            return (device, details);
        }

        /// <summary>
        /// Taps the menu entry and waits for the popup page it shows.
        /// </summary>
        private static async Task<T> TapAsync<T>(DesktopMainPage main, DeviceDetailsViewModel details, string menu) where T : Page
        {
            await ConfigurationPageTests.Ui(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == menu)));
            T popup = null;
            await AppStart.WaitUntil(() => (popup = ShownPages(main).OfType<T>().LastOrDefault()) != null, 20, typeof(T).Name + " shown");
            return popup;
        }

        private static IEnumerable<Page> ShownPages(DesktopMainPage main) =>
            MopupService.Instance.PopupStack.Cast<Page>()
                .Concat(Bootstrapper.Container.GetInstance<INavigationService>().GetMainPage().Navigation.ModalStack)
                .Concat(main.Navigation.ModalStack);

        /// <summary>
        /// The logger's reading of the channel whose sensor is named, as a dynamic read gives it.
        /// </summary>
        private static async Task<double> ReadingAsync(IDevice device, string sensorName)
        {
            var read = new CommandDYNAMICREAD(NorsaFen.Current.Logger, MX2310);
            Assert.True((await ((LorraVex.Devices.Device)device).ExecuteCommand(read, CancellationToken.None)).IsSuccess);
            var ordinal = device.Properties.Channels.First(c => c.Value.SensorSpec.SensorName == sensorName).Value.Ordinal;
            return read.ChannelMeasurements.First(m => m.ChannelOrdinal == ordinal).ChannelMeasurement;
        }

        private static async Task<Dictionary<string, Tuple<byte, object>>> ParametersAsync(IDevice device, short channel, params string[] names)
        {
            var read = new CommandGETPARAMS(NorsaFen.Current.Logger, channel, names);
            Assert.True((await ((LorraVex.Devices.Device)device).ExecuteCommand(read, CancellationToken.None)).IsSuccess);
            return read.Parameters;
        }
    }
}
