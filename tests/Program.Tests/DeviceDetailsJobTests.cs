/*
 * Exercises jobs on the logger details page against mock loggers, using the configuration helpers
 * imported from ConfigurationPageTests. The first test sets a one-hour interval, turns on audible
 * alarms and a 5 °C high alarm through the configuration cells, and starts the logger. It then
 * taps Illuminate and waits for the logger's reply on the messenger, and clears the raised alarm
 * one menu entry at a time. The second test starts a water-level logger unchanged and calibrates
 * it twice through its popup. It then checks that no calibration listener is left. Each test
 * closes the details' connection in a finally block.
 */
using LightInject;
using LorraVex.Commands;
using LorraVex.Common;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewCells.Config;
using NordeTor.UI.ViewModels.ConfigViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using Xunit;
using static Program.Tests.ConfigurationPageTests;

namespace Program.Tests
{
    /// <summary>
    /// The details page's own jobs on a logger that offers them.
    /// </summary>
    public class DeviceDetailsJobTests
    {
        [Fact]
        public async Task IlluminateReachesTheLoggerAndItsRaisedAlarmIsClearedByEachEntry()
        {
            var main = await AppStart.MainPageAsync();
            // An MX2202 that the bulk jobs (serials ending in 7 or 8) leave alone.
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == Definitions.MX2202 && !d.Properties.SerialNumber.Value.EndsWith("7") && !d.Properties.SerialNumber.Value.EndsWith("8"));
            var serial = device.Properties.SerialNumber.Value;

            // Audible alarms on, and an alarm above 5 °C for the temperature (about 22 °C), set
            // through the configuration page's cells.
            var page = await OpenConfigurationAsync(main, serial);
            var sections = await SectionsAsync(page);
            var names = sections.ItemsSource.Cast<NordeTor.UI.Models.IDeviceConfigurationSection>().Select(s => s.CommandParam).ToList();
            // One reading an hour: the alarm is raised by the first one and not again once cleared.
            var interval = Descendants(Descendants(page).OfType<NordeTor.UI.Views.DeviceConfigurationViews.SingleIntervalConfigView>().Single()).OfType<OptionSelectList>().Single();
            // Options carry their interval in seconds as a double, so 3600 picks the one-hour
            // entry; Single throws if no option or several match.
            await Ui(() => interval.Clicked.Execute(interval.Options.Single(o => (double)o.Value == 3600)));
            // Rows are tapped by index, looked up from the CommandParam names gathered above, so
            // the test does not depend on the order of the sections.
            await Ui(() => sections.NotifyRowTapped(0, names.IndexOf("AlarmSettings"), null));
            OnsetSwitch audible = null;
            // The switch is searched again on each poll because the alarm settings' cells exist
            // only after the row tap; the first OnsetSwitch inside a SwitchConfigViewCell is taken
            // as the audible-alarm switch.
            await AppStart.WaitUntil(() => (audible = Descendants(page).OfType<SwitchConfigViewCell>().SelectMany(c => Descendants(c).OfType<OnsetSwitch>()).FirstOrDefault()) != null, 30, "Alarm settings shown");
            Assert.True(audible.IsEnabled);
            await Ui(() => audible.IsToggled = true);
            // Turning the switch on raises a confirmation, which must be answered before the next
            // row is tapped.
            await AnswerOneOfAsync(AppResources.TitleAudibleAlarmConfirmation);
            await Ui(() => sections.NotifyRowTapped(0, names.IndexOf("Sensor1"), null));
            OnsetAlarmStepper alarm = null;
            // The sensor cell is chosen by its view model's Ordinal of 1, matching the Sensor1 row
            // tapped above.
            await AppStart.WaitUntil(() => (alarm = Descendants(page).OfType<SensorConfigViewCell>().Where(c => ((SensorConfigViewCellViewModel)c.BindingContext).Ordinal == 1)
                .SelectMany(c => Descendants(c).OfType<OnsetAlarmStepper>()).FirstOrDefault()) != null, 30, "Sensor 1 shown");
            Assert.True(((NordeTor.UI.ViewModels.ConfigViewModels.AlarmConfiguration)alarm.BindingContext).IsEnabled);
            await Ui(() => alarm.FindByName<CheckBox>("highcheckbox").IsChecked = true);
            await Ui(() => alarm.FindByName<OnsetStepper>("highStepper").FindByName<Entry>("entry").Text = "5");
            // Text is set in the stepper's entry, so the wait confirms the stepper turned the text
            // "5" into its HighValue.
            await AppStart.WaitUntil(() => alarm.HighValue == 5, 10, "High alarm typed");
            // The header's single button starts the logger with this configuration; either the
            // success message or the no-internet message counts as an answer.
            await Ui(() => ((IButtonController)Descendants((Element)sections.Header).OfType<Button>().Single()).SendClicked());
            await AnswerOneOfAsync(AppResources.MessageLoggerConfiguredSuccessfully, AppResources.MessageNoInternet);

            var details = await OpenDetailsAsync(serial, "IlluminateLogger");
            try
            {
                // Illuminate reaches the logger.
                var paged = new TaskCompletionSource<bool>();
                // TrySetResult keeps a second PAGELOGGER message from throwing; the completed
                // value is the result the command reported.
                Action<CommandExecutionResultMessage> handler = m => { if (m.CommandExecuted == "PAGELOGGER") paged.TrySetResult(m.Result); };
                // Subscribing before the tap means a reply that arrives at once is still caught.
                Messenger.Current.Subscribe(handler);
                try
                {
                    await Ui(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "IlluminateLogger")));
                    // WaitAsync throws a TimeoutException if no reply comes within 20 s, and
                    // Assert.True fails on a reported failure.
                    Assert.True(await paged.Task.WaitAsync(TimeSpan.FromSeconds(20)));
                }
                finally
                {
                    // Unsubscribing in finally keeps the handler from outliving this test.
                    Messenger.Current.Unsubscribe(handler);
                }

                // The raised alarm shows on the temperature's row (channel 1, the row of ordinal
                // 0), sounding; each entry clears its part.
                await AppStart.WaitUntil(() => details.IsAlarmed && details.IsAlarmChirping && details.SensorListData.Any(s => s.Ordinal == 0 && s.IsAlarmed), 30, "Alarm shown");
                Assert.DoesNotContain(details.SensorListData, s => s.Ordinal != 0 && s.IsAlarmed);
                // The audible alarm is cleared first, then the alarms; First throws if the entry
                // is absent or not yet enabled.
                await Ui(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "ClearAudibleAlarm" && m.IsEnabled)));
                await AnswerOneOfAsync(AppResources.MessageAudibleAlarmCleared);
                Assert.False(details.IsAlarmChirping);
                await Ui(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "ClearLoggerAlarms" && m.IsEnabled)));
                await AnswerOneOfAsync(AppResources.MessageAlarmsCleared);
                // Polled, because the flags on the details and on the sensor rows update after the
                // dialog is answered.
                await AppStart.WaitUntil(() => !details.IsAlarmed && !details.SensorListData.Any(s => s.IsAlarmed), 30, "Alarm cleared");
            }
            finally
            {
                // The connection is closed whether or not the steps above passed, so later tests
                // find the logger free.
                await details.CloseConnection();
            }
        }

        [Fact]
        public async Task ReferenceWaterLevelCalibratedTwiceLeavesNoClosedPopupListening()
        {
            var main = await AppStart.MainPageAsync();
            // A water-level logger, launched through the configuration page's Start as it is.
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == Definitions.MX2001_01);
            var serial = device.Properties.SerialNumber.Value;
            // The configuration page is opened and started with the settings as they are shown.
            var sections = await SectionsAsync(await OpenConfigurationAsync(main, serial));
            await Ui(() => ((IButtonController)Descendants((Element)sections.Header).OfType<Button>().Single()).SendClicked());
            await AnswerOneOfAsync(AppResources.MessageLoggerConfiguredSuccessfully, AppResources.MessageNoInternet);
            var details = await OpenDetailsAsync(serial, "CalibrateLogger");
            try
            {
                // Calibrated twice: the water parameters saved as shown, and the success answered.
                for (int run = 0; run < 2; run++)
                {
                    // Each run waits for the entry to be enabled, since the tap below takes the
                    // entry without checking IsEnabled.
                    await AppStart.WaitUntil(() => details.Menus.Any(m => m.CommandParam == "CalibrateLogger" && m.IsEnabled), 30, "Calibrate offered");
                    await Ui(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "CalibrateLogger")));
                    WaterParametersPopup popup = null;
                    // LastOrDefault takes the newest water-parameters popup on the modal stack,
                    // which is the one this run's tap opened.
                    await AppStart.WaitUntil(() => (popup = Bootstrapper.Container.GetInstance<NordeTor.UI.Services.NavigationService.INavigationService>().GetMainPage()
                        .Navigation.ModalStack.OfType<WaterParametersPopup>().LastOrDefault()) != null, 30, "Water parameters shown");
                    // Saving the shown parameters starts the calibration, and the success dialog
                    // is answered before the next run.
                    await Ui(() => ((WaterParameterPopupViewModel)popup.BindingContext).SaveCommand.Execute(null));
                    await AnswerOneOfAsync(AppResources.MessageSuccessCalibrationCompleted);
                }

                // Both popups are closed and neither still listens for calibration news, so none
                // answers a later calibration.
                Assert.False(Messenger.Current.Exists<LorraVex.Devices.Calibration.WaterDepth.WaterLevelCalibrationOperationMessage>());
            }
            finally
            {
                await details.CloseConnection();
            }
        }
    }
}
