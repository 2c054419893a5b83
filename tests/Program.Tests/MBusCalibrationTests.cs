/*
 * Drives the calibrations of a mock M-Bus logger from its details page and checks the result on
 * the logger itself. Every test gets the logger through OpenMBusLoggerAsync: the first call
 * launches it from its configuration page, and later calls, from any of the three classes, reuse
 * that same launch. A test then taps a menu entry with TapAsync and types a value out of range
 * into the popup, expecting an error and no calibration run. It then types a valid value, runs the
 * popup's steps and answers the success message. Finally it reads the stored parameters with
 * ParametersAsync and a live reading with ReadingAsync, and closes the connection in a finally
 * block.
 */
using HOBOconnect.Pages.MasterDetail;
using LightInject;
using LorraVex;
using LorraVex.Commands;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using Mopups.Services;
using NordeTor.UI.Models;
using NordeTor.UI.Popups;
using NordeTor.UI.Popups.MBUSCalibration;
using NordeTor.UI.Popups.MX2300Calibration;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.ConnectedServices;
using NordeTor.UI.ViewModels.MBUSCalibration;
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
        /// <summary>
        /// The model number picks the mock logger in LaunchMBusLoggerAsync and is also passed to
        /// every dynamic read built in ReadingAsync.
        /// </summary>
        private const short MX2310 = LorraVex.Common.Definitions.MX2310;

        /// <summary>
        /// Sets a PAR user factor through its popup and checks that the PAR reading scales by it.
        /// The reading is compared as a ratio, so its absolute value does not matter.
        /// </summary>
        [Fact]
        public async Task PARUserFactorOutsideItsRangeIsRefusedAndTheOneSetScalesThePARReadings()
        {
            var main = await AppStart.MainPageAsync();
            // The details are returned only once the PAR user factor entry is enabled, so the tap
            // made through TapAsync is taken.
            var (_, details) = await OpenMBusLoggerAsync("PARUserFactorCalibration");
            try
            {
                var before = await ReadingAsync(details.ConnectedDevice, "PARSensorSpec");
                var popup = await TapAsync<UserCalibrationFactorPopup>(main, details, "PARUserFactorCalibration");
                var calibration = (UserCalibrationFactorViewModel)popup.BindingContext;

                // 1.6 is beyond the factor's range: refused in the popup, nothing is sent.
                calibration.UserCalibrationFactorValue = "1.6";
                await ConfigurationPageTests.Ui(() => calibration.ProceedClickedCommand.Execute(null));
                // Refusal is seen as a non-empty entry error; the valid value below goes through
                // the same Proceed command.
                Assert.NotEmpty(calibration.UserCalibrationEntryError);

                calibration.UserCalibrationFactorValue = "1.2";
                await ConfigurationPageTests.Ui(() => calibration.ProceedClickedCommand.Execute(null));
                // The popup ends with a message; it must be answered before the details can be
                // used again.
                await ConfigurationPageTests.AnswerOneOfAsync(AppResources.MessageCalibrationSuccess);
                // The app's own property must already hold 1.2 before the logger is read back.
                Assert.Equal(1.2f, ((IDeviceProperty<PARCalibration>)details.ConnectedDevice.Properties[PropertyKeys.UserPARCalibrationFactor]).Value.CalibrationValue);

                // The logger holds it and its PAR readings follow it.
                var held = await ParametersAsync(details.ConnectedDevice, 6, "PARUserFactor");
                // Item2 of each parameter is an object, so it is cast to float to compare with
                // 1.2f.
                Assert.Equal(1.2f, (float)held["PARUserFactor"].Item2);
                // If the factor in effect before was 1, a reading of 10 becomes 12, a ratio of 1.2
                // that lies inside the 1.15 to 1.25 band.
                Assert.InRange(await ReadingAsync(details.ConnectedDevice, "PARSensorSpec") / before, 1.15, 1.25);
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// Replaces the PAR calibration constant with a serial-numbered one and checks that the PAR
        /// reading moves by the ratio of the new constant to the old.
        /// </summary>
        [Fact]
        public async Task VelravikConstantOutsideItsRangeIsRefusedAndTheOneSetReplacesTheFactoryConstant()
        {
            var main = await AppStart.MainPageAsync();
            var (_, details) = await OpenMBusLoggerAsync("VelravikCalibrationConstant");
            try
            {
                // PAR = signal x constant (the factory's 5 until one is set) x user factor.
                var userFactor = await ParametersAsync(details.ConnectedDevice, 6, "PARUserFactor");
                // The reading is divided by the user factor only when the factor's Item1 is 2,
                // which normalises it to a factor of 1. For example, 12 read with a factor of 1.2
                // gives a base of 10.
                var before = await ReadingAsync(details.ConnectedDevice, "PARSensorSpec") / (userFactor["PARUserFactor"].Item1 == 2 ? (float)userFactor["PARUserFactor"].Item2 : 1);
                var popup = await TapAsync<VelravikCalibrationConstantPopup>(main, details, "VelravikCalibrationConstant");
                var calibration = (VelravikCalibrationConstantPopupViewModel)popup.BindingContext;

                // The serial number stays set while the constant is retyped, so the second attempt
                // differs only in the constant.
                calibration.VelravikCalibrationConstant = "9";
                calibration.SerialNumber = "12345";
                await ConfigurationPageTests.Ui(() => calibration.ProceedClickedCommand.Execute(null));
                // A constant of 9 raises the popup's constant error flag instead of a message
                // text.
                Assert.True(calibration.IsCalibConstantError);

                calibration.VelravikCalibrationConstant = "6";
                await ConfigurationPageTests.Ui(() => calibration.ProceedClickedCommand.Execute(null));
                await ConfigurationPageTests.AnswerOneOfAsync(AppResources.MessageCalibrationSuccess);
                var constant = ((IDeviceProperty<PARCalibration>)details.ConnectedDevice.Properties[PropertyKeys.VelravikCalibrationConstant]).Value;
                // The u suffix makes the expected tuple's second element a uint, so it compares
                // with SerialNumber as one tuple.
                Assert.Equal((6f, 12345u), (constant.CalibrationValue, constant.SerialNumber));

                // The logger holds the new constant, the user factor is reset, and PAR follows.
                var held = await ParametersAsync(details.ConnectedDevice, 5, "PARCalConstant", "SensorSerialNumber");
                // Both held values come back as objects and are cast to the types of the expected
                // tuple.
                Assert.Equal((6f, 12345u), ((float)held["PARCalConstant"].Item2, (uint)held["SensorSerialNumber"].Item2));
                // After a new constant, the user factor must no longer have Item1 of 2, so the
                // reading below has no factor applied.
                Assert.NotEqual(2, (await ParametersAsync(details.ConnectedDevice, 6, "PARUserFactor"))["PARUserFactor"].Item1);
                Assert.InRange(await ReadingAsync(details.ConnectedDevice, "PARSensorSpec") / before, 1.15, 1.25);
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// Sets a reference water level with a fresh-water density and checks that the logger
        /// stores both values and that its water depth reads that level.
        /// </summary>
        [Fact]
        public async Task WaterLevelOutsideItsRangeIsRefusedAndTheReferenceSetIsWhatTheWaterDepthReads()
        {
            var main = await AppStart.MainPageAsync();
            var (_, details) = await OpenMBusLoggerAsync("MBUSWaterLevelCalibration");
            try
            {
                var popup = await TapAsync<MBUSWaterDepthCalibrationPopup>(main, details, "MBUSWaterLevelCalibration");
                var calibration = (MBUSWaterDepthCalibrationPopupViewModel)popup.BindingContext;
                // Densities are filled in after the popup opens, so picking one right away could
                // find an empty list.
                await AppStart.WaitUntil(() => calibration.WaterDensities.Any(), 10, "Water densities listed");
                // First throws if no density of exactly 1000 is listed, which fails the test here.
                await ConfigurationPageTests.Ui(() => calibration.WaterDensityChangedCommand.Execute(calibration.WaterDensities.First(d => (double)d.Value == 1000)));

                calibration.ReferenceWaterLevelValue = "20000";
                await ConfigurationPageTests.Ui(() => calibration.SaveCommand.Execute(null));
                // A reference of 20000 is refused through WaterLevelError, and Save does not go on
                // to a success message.
                Assert.NotEmpty(calibration.WaterLevelError);

                calibration.ReferenceWaterLevelValue = "2.5";
                await ConfigurationPageTests.Ui(() => calibration.SaveCommand.Execute(null));
                // The success message confirms the save before the logger is read back.
                await ConfigurationPageTests.AnswerOneOfAsync(AppResources.MessageRefWaterLevelSaveSuccess);

                // The logger holds the reference level and its water depth reads it.
                var channel = (WaterLevelChannel)details.ConnectedDevice.Properties.Channels.First(c => c.Value.SensorSpec.SensorType == SensorType.WaterDepth).Value;
                // Parameters are fetched for the channel as Ordinal - 1, while dynamic-read
                // measurements are matched on Ordinal itself in ReadingAsync.
                var held = await ParametersAsync(details.ConnectedDevice, (short)(channel.Ordinal - 1), "ReferenceWaterLevel", "WaterDensity");
                // The expected level comes from the app's channel model rather than the typed 2.5,
                // so the logger and the app are checked to agree.
                Assert.Equal((channel.ReferenceWaterLevel, 1000f), ((float)held["ReferenceWaterLevel"].Item2, (float)held["WaterDensity"].Item2));
                // The depth must read within 0.05 of the stored reference.
                Assert.InRange(await ReadingAsync(details.ConnectedDevice, "WaterDepthSensor2E"), channel.ReferenceWaterLevel - 0.05, channel.ReferenceWaterLevel + 0.05);
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// Runs a two-point conductivity calibration, stores it, checks the logger's reading
        /// against the first point, then resets it.
        /// </summary>
        [Fact]
        public async Task ConductivityCalibrationRunsTwoSolutionsRefusesACoefficientOutOfRangeAndTheLoggerReadsByIt()
        {
            var main = await AppStart.MainPageAsync();
            var (device, details) = await OpenMBusLoggerAsync("MBUSConductivityCalibration");
            try
            {
                var popup = await TapAsync<ConductivityCalibrationPopup>(main, details, "MBUSConductivityCalibration");
                var calibration = (ConductivityCalibrationPopupViewModel)popup.BindingContext;
                // The mock logger is found by serial number, and its ProbeConductivity is what the
                // logger measures during each point.
                var sensor = MockBle.MockLoggerStore.Current.Find(device.Properties.SerialNumber.Value);

                // Each solution: the sensor put into it, its specific conductance typed, its
                // reading started and confirmed once it is valid. A coefficient beyond 3 %/°C is
                // refused before any reading starts.
                foreach (var (conductivity, reference) in new[] { (1000.0, "1100"), (10000.0, "11000") })
                {
                    // Each point waits until the popup is initialised and Start is allowed; the
                    // second pass waits for the point added at the end of the first.
                    await AppStart.WaitUntil(() => calibration.IsInitializationCompleted && calibration.CanStart, 30, "Point ready");
                    // Probe values of 1000 and 10000 pair with references of 1100 and 11000, so
                    // each reference is 10 % above what the sensor sees.
                    sensor.ProbeConductivity = conductivity;
                    calibration.ConductivityCalibrationValue = reference;
                    calibration.TempCoefficient = "3.5";
                    await ConfigurationPageTests.Ui(() => calibration.StartCalCommand.Execute(null));
                    Assert.NotEmpty(calibration.CurrentCalibration.TempCoefficientErrorMessage);
                    // Start must leave the calibration not running when the coefficient is
                    // refused.
                    Assert.False(calibration.IsCalibrationRunning);

                    calibration.TempCoefficient = "1.91";
                    await ConfigurationPageTests.Ui(() => calibration.StartCalCommand.Execute(null));
                    // Confirm becomes possible only once the reading is valid, which can take up
                    // to a minute.
                    await AppStart.WaitUntil(() => calibration.CanConfirm, 60, reference + " reading valid");
                    await ConfigurationPageTests.Ui(() => calibration.ConfirmCalCommand.Execute(null));
                    // CanSave signals the point is held; only then is another point added or the
                    // calibration saved.
                    await AppStart.WaitUntil(() => calibration.CanSave, 20, reference + " confirmed");
                    // A second point is added only after the first solution; after the second, the
                    // loop ends and the calibration is saved.
                    if (reference == "1100")
                        await ConfigurationPageTests.Ui(() => calibration.AddCalPointCommand.Execute(null));
                }
                // Save sends both points at once; nothing is stored on the logger before this.
                await ConfigurationPageTests.Ui(() => calibration.SaveCalCommand.Execute(null));
                await ConfigurationPageTests.AnswerOneOfAsync(AppResources.MessageCalibrationSuccess);

                // The logger holds both points, and the water of the first reads as its reference.
                var channel = details.ConnectedDevice.Properties.Channels.First(c => c.Value.SensorSpec.SensorType == SensorType.Conductivity).Value;
                var held = await ParametersAsync(details.ConnectedDevice, (short)(channel.Ordinal - 1), "ECMeasuredPoint0", "ECExpectedPoint0", "ECMeasuredPoint1", "ECExpectedPoint1");
                // All four point parameters must report Item1 of 2 after the save.
                Assert.All(held.Values, p => Assert.Equal(2, p.Item1));
                // Feeding the stored measured value back in makes the logger apply its first
                // point. With 1000 measured and 1100 expected, the reading must fall between 1089
                // and 1111.
                sensor.ProbeConductivity = (float)held["ECMeasuredPoint0"].Item2;
                Assert.InRange(await ReadingAsync(details.ConnectedDevice, "ConductivitySensor51"), (float)held["ECExpectedPoint0"].Item2 * 0.99, (float)held["ECExpectedPoint0"].Item2 * 1.01);

                // Reset user calibration, from its entry, takes both points off the logger.
                await ConfigurationPageTests.Ui(() => details.ItemTappedCommand.Execute(EnabledEntry(details, "MBUSResetUserCalibration")));
                // The reset is done only when its own success message appears.
                await ConfigurationPageTests.AnswerOneOfAsync(AppResources.ResetConductivityCalibrationSuccessMessage);
                held = await ParametersAsync(details.ConnectedDevice, (short)(channel.Ordinal - 1), "ECMeasuredPoint0", "ECExpectedPoint0", "ECMeasuredPoint1", "ECExpectedPoint1");
                // After the reset, none of the four point parameters may keep Item1 of 2.
                Assert.All(held.Values, p => Assert.NotEqual(2, p.Item1));
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// Shared by every test class that calls OpenMBusLoggerAsync, so the logger is launched
        /// only once per test run. A launch that faulted is rethrown to every later caller.
        /// </summary>
        private static Task<IDevice> _launched;

        /// <summary>
        /// Opens the details of an MX2310 that the mock scanner advertises, launched, once its
        /// menu offers the entry and shows it enabled.
        /// </summary>
        internal static async Task<(IDevice Device, DeviceDetailsViewModel Details)> OpenMBusLoggerAsync(string menu)
        {
            // The first caller starts the launch, and later callers await the same task instead of
            // launching again.
            var device = await (_launched ??= LaunchMBusLoggerAsync());
            // The details are opened for the launched logger's serial number, with the menu entry
            // the caller needs.
            var details = await ConfigurationPageTests.OpenDetailsAsync(device.Properties.SerialNumber.Value, menu);
            // The logger's channels come from its sensor reading, which runs beside the connection.
            await AppStart.WaitUntil(() => details.ConnectedDevice.Properties.Channels.Any(), 30, "Channels read");
            // Its calibrations are offered while it is stopped or logging, once its status is read.
            await AppStart.WaitUntil(() => EnabledEntry(details, menu) != null, 30, menu + " enabled");
            // The device is returned as well, since tests reach its mock sensor by its serial
            // number.
            return (device, details);
        }

        /// <summary>
        /// An MX2310 launched once through its configuration page's Start, with the settings the
        /// page offers (start now), so that it logs.
        /// </summary>
        private static async Task<IDevice> LaunchMBusLoggerAsync()
        {
            // The main page is obtained first so the configuration page opens inside it.
            var main = await AppStart.MainPageAsync();
            // The mock device is chosen by model number, so the MX2310 is picked among the
            // scanner's loggers.
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == MX2310);
            var page = await ConfigurationPageTests.OpenConfigurationAsync(main, device.Properties.SerialNumber.Value);
            var sections = await ConfigurationPageTests.SectionsAsync(page);
            // The sections' header must hold exactly one button, which starts the logger; Single
            // throws otherwise.
            await ConfigurationPageTests.Ui(() => ((IButtonController)ConfigurationPageTests.Descendants((Element)sections.Header).OfType<Button>().Single()).SendClicked());
            // Its reference water level is not set: the question is answered "Don't update".
            DialogPage question = null;
            // The popup stack is searched on the dispatcher, and the newest dialog whose label
            // shows the not-set title is kept in question.
            await AppStart.WaitUntil(() => (question = MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => MopupService.Instance.PopupStack.OfType<DialogPage>()
                .LastOrDefault(d => ConfigurationPageTests.Descendants(d).OfType<Label>().Any(l => l.Text == AppResources.TitleRefWaterLevelNotSet))).Result) != null, 30, "Reference water level asked");
            // buttonCancel is the dialog's answer that leaves the reference level unset.
            await ConfigurationPageTests.Ui(() => ((IButtonController)DevicesPageTests.FindButton(question, "buttonCancel")).SendClicked());
            // Either message ends the launch, so the launch does not depend on network access.
            await ConfigurationPageTests.AnswerOneOfAsync(AppResources.MessageLoggerConfiguredSuccessfully, AppResources.MessageNoInternet);
            return device;
        }

        /// <summary>
        /// The menu entry, when the details show it enabled (a tap on it is taken); else null.
        /// </summary>
        internal static ConnectedDeviceMenu EnabledEntry(DeviceDetailsViewModel details, string menu) =>
            details.Menus?.ToArray().FirstOrDefault(m => m.CommandParam == menu && m.IsEnabled && m.IsClickAllowed);

        /// <summary>
        /// Taps the menu entry, which the details show enabled, and waits for the popup page it
        /// shows.
        /// </summary>
        internal static async Task<T> TapAsync<T>(DesktopMainPage main, DeviceDetailsViewModel details, string menu) where T : Page
        {
            // Asserting here makes a missing or disabled entry fail with a clear assertion rather
            // than executing the command with null.
            var entry = EnabledEntry(details, menu);
            Assert.NotNull(entry);
            await ConfigurationPageTests.Ui(() => details.ItemTappedCommand.Execute(entry));
            T popup = null;
            // LastOrDefault takes the most recently shown page of the type, across every stack
            // ShownPages joins.
            await AppStart.WaitUntil(() => (popup = ShownPages(main).OfType<T>().LastOrDefault()) != null, 20, typeof(T).Name + " shown");
            return popup;
        }

        /// <summary>
        /// Popups can appear on the popup stack, on the navigation service's main page modal stack
        /// or on the desktop main page's modal stack, so all three are joined.
        /// </summary>
        private static IEnumerable<Page> ShownPages(DesktopMainPage main) =>
            MopupService.Instance.PopupStack.Cast<Page>()
                .Concat(Bootstrapper.Container.GetInstance<INavigationService>().GetMainPage().Navigation.ModalStack)
                .Concat(main.Navigation.ModalStack);

        /// <summary>
        /// The logger's reading of the channel whose sensor is named, as a dynamic read gives it.
        /// </summary>
        internal static async Task<double> ReadingAsync(IDevice device, string sensorName)
        {
            // The dynamic read is built with the model number and run over the device's open
            // connection; the test fails if it does not succeed.
            var read = new CommandDYNAMICREAD(NorsaFen.Current.Logger, MX2310);
            Assert.True((await ((LorraVex.Devices.Device)device).ExecuteCommand(read, CancellationToken.None)).IsSuccess);
            // The channel is found by sensor name; First throws if the logger has no such channel.
            var ordinal = device.Properties.Channels.First(c => c.Value.SensorSpec.SensorName == sensorName).Value.Ordinal;
            // Measurements are matched on the channel's Ordinal as it is, without the offset used
            // for parameters.
            return read.ChannelMeasurements.First(m => m.ChannelOrdinal == ordinal).ChannelMeasurement;
        }

        /// <summary>
        /// Reads the named parameters of one channel. The tests compare each entry's Item1 with 2
        /// and cast its Item2 to the value's type.
        /// </summary>
        internal static async Task<Dictionary<string, Tuple<byte, object>>> ParametersAsync(IDevice device, short channel, params string[] names)
        {
            var read = new CommandGETPARAMS(NorsaFen.Current.Logger, channel, names);
            Assert.True((await ((LorraVex.Devices.Device)device).ExecuteCommand(read, CancellationToken.None)).IsSuccess);
            return read.Parameters;
        }
    }

    /// <summary>
    /// The dissolved oxygen calibrations of the M-Bus logger, whose readings take a minute each:
    /// a class of their own, so they run beside the others.
    /// </summary>
    public class MBusDOCalibrationTests
    {
        /// <summary>
        /// Checks that the 95 % reading before calibration becomes close to 100 % once the 100 %
        /// point is stored.
        /// </summary>
        [Fact]
        public async Task DOPercentSaturationRefusesAPressureOutOfRangeAndItsPointCorrectsTheSaturationRead()
        {
            var main = await AppStart.MainPageAsync();
            var (device, details) = await MBusCalibrationTests.OpenMBusLoggerAsync("DOPercentSaturationCalibration");
            try
            {
                // The sensor, in water in balance with air, reads 95 % of its oxygen until calibrated.
                MockBle.MockLoggerStore.Current.Find(device.Properties.SerialNumber.Value).ProbeOxygenSaturation = 100;
                // Before calibration, the mock reads 94 to 96 % although the water is set to 100
                // %.
                Assert.InRange(await MBusCalibrationTests.ReadingAsync(details.ConnectedDevice, "PercentSaturationSensor"), 94, 96);
                var popup = await MBusCalibrationTests.TapAsync<DOPercentSaturationCalibrationPopup>(main, details, "DOPercentSaturationCalibration");
                var calibration = (DOPercentSaturationCalibrationPopupViewModel)popup.BindingContext;
                // The sensor has warmed up: the popup's Proceed has the readings taken now.
                await ConfigurationPageTests.Ui(() => ((IButtonController)ConfigurationPageTests.Descendants(popup).OfType<Button>().Single(b => b.Command == calibration.ProceedCalCommand && b.IsVisible)).SendClicked());

                // A pressure of 50 is refused before any reading starts, as the next two asserts
                // check.
                calibration.PressureValue = "50";
                await ConfigurationPageTests.Ui(() => calibration.StartCalCommand.Execute(null));
                Assert.NotEmpty(calibration.CurrentCalibration.PressureErrorMessage);
                Assert.False(calibration.IsCalibrationRunning);

                calibration.PressureValue = "101.3";
                await ConfigurationPageTests.Ui(() => calibration.StartCalCommand.Execute(null));
                // DO readings are slow, so the wait for a valid reading allows 120 s.
                await AppStart.WaitUntil(() => calibration.CanConfirm, 120, "100 % reading valid");
                await ConfigurationPageTests.Ui(() => calibration.ConfirmCalCommand.Execute(null));
                await AppStart.WaitUntil(() => calibration.CanSave, 60, "100 % point taken");
                // This popup ends with Finish rather than a Save command.
                await ConfigurationPageTests.Ui(() => calibration.FinishCalCommand.Execute(null));
                await ConfigurationPageTests.AnswerOneOfAsync(AppResources.MessageCalibrationSuccess);

                // The logger holds the 100 % point and reads the water as saturated.
                var channel = details.ConnectedDevice.Properties.Channels.First(c => c.Value.SensorSpec.SensorType == SensorType.DOFreshwater).Value;
                // Item1 of 2 on the 100 % register is taken as the point being held.
                Assert.Equal(2, (await MBusCalibrationTests.ParametersAsync(details.ConnectedDevice, (short)(channel.Ordinal - 1), "RDOCalPct100DO2Reg"))["RDOCalPct100DO2Reg"].Item1);
                // After calibration, the same water must read 99 to 101 %.
                Assert.InRange(await MBusCalibrationTests.ReadingAsync(details.ConnectedDevice, "PercentSaturationSensor"), 99, 101);
            }
            finally
            {
                await details.CloseConnection();
            }
        }
    }

    /// <summary>
    /// The dissolved oxygen concentration calibration, in a class of its own for the same reason.
    /// </summary>
    public class MBusDOConcentrationCalibrationTests
    {
        /// <summary>
        /// Checks that an out-of-range reference is refused, and that after calibration the
        /// freshwater DO reading matches a reference of 9.
        /// </summary>
        [Fact]
        public async Task DOConcentrationRefusesAReferenceOutOfRangeAndItsPointIsWhatTheLoggerReads()
        {
            var main = await AppStart.MainPageAsync();
            var (_, details) = await MBusCalibrationTests.OpenMBusLoggerAsync("DOConcentrationCalibration");
            try
            {
                var popup = await MBusCalibrationTests.TapAsync<DOConcentrationCalibrationPopup>(main, details, "DOConcentrationCalibration");
                var calibration = (DOConcentrationCalibrationPopupViewModel)popup.BindingContext;
                // Exactly one visible button must be bound to the Proceed command; Single throws
                // otherwise.
                await ConfigurationPageTests.Ui(() => ((IButtonController)ConfigurationPageTests.Descendants(popup).OfType<Button>().Single(b => b.Command == calibration.ProceedCalCommand && b.IsVisible)).SendClicked());

                // A reference of 70 is refused while salinity is 0, which is kept for the valid
                // attempt.
                calibration.RefDO = "70";
                calibration.Salinity = "0";
                await ConfigurationPageTests.Ui(() => calibration.StartCalCommand.Execute(null));
                Assert.NotEmpty(calibration.CurrentCalibration.RefDOErrorMessage);
                Assert.False(calibration.IsCalibrationRunning);

                // The water's oxygen, as a reference meter gives it.
                calibration.RefDO = "9";
                // The valid attempt reuses the salinity already typed.
                await ConfigurationPageTests.Ui(() => calibration.StartCalCommand.Execute(null));
                await AppStart.WaitUntil(() => calibration.CanConfirm, 120, "Reading valid");
                await ConfigurationPageTests.Ui(() => calibration.ConfirmCalCommand.Execute(null));
                await AppStart.WaitUntil(() => calibration.CanSave, 60, "Point taken");
                await ConfigurationPageTests.Ui(() => calibration.FinishCalCommand.Execute(null));
                // The success message must be answered before the parameters are read.
                await ConfigurationPageTests.AnswerOneOfAsync(AppResources.MessageCalibrationSuccess);

                // The logger holds the slope, and its dissolved oxygen reads the reference.
                var channel = details.ConnectedDevice.Properties.Channels.First(c => c.Value.SensorSpec.SensorType == SensorType.DOFreshwater).Value;
                // The concentration slope register must report Item1 of 2 once the point is
                // stored.
                Assert.Equal(2, (await MBusCalibrationTests.ParametersAsync(details.ConnectedDevice, (short)(channel.Ordinal - 1), "RDOCalConcSlopeReg"))["RDOCalConcSlopeReg"].Item1);
                // The reading must come within 0.1 of the reference of 9.
                Assert.InRange(await MBusCalibrationTests.ReadingAsync(details.ConnectedDevice, "DOFreshwaterSensor"), 8.9, 9.1);
            }
            finally
            {
                // The connection is closed even when an assert fails, so the shared logger stays
                // usable for the other tests.
                await details.CloseConnection();
            }
        }
    }
}
