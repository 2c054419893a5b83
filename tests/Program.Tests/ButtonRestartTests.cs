using LorraVex.Devices;
using Device = LorraVex.Devices.Device;
using LorraVex.Devices.Connection;
using NordeTor.BL.Helpers;
using Mopups.Services;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.Views.DeviceConfigurationViews;
using Xunit;
using static Program.Tests.ConfigurationPageTests;

namespace Program.Tests
{
    /// <summary>
    /// The configuration page's button options: a logger set to start on a button push and to be
    /// restarted by it offers pause or stop when stopped from its details.
    /// </summary>
    public class ButtonRestartTests
    {
        [Fact]
        public async Task LoggerAllowedAButtonRestartIsPausedOrStoppedFromTheRestartPopup()
        {
            var main = await AppStart.MainPageAsync();
            // An MX2303 that the bulk jobs (serials ending in 7 or 8) leave alone.
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == LorraVex.Common.Definitions.MX2303 && !d.Properties.SerialNumber.Value.EndsWith("7") && !d.Properties.SerialNumber.Value.EndsWith("8"));
            var serial = device.Properties.SerialNumber.Value;

            // Start on a button push; the button options: allow a button restart (which takes stop
            // on button push with it).
            var page = await OpenConfigurationAsync(main, serial);
            var sections = await SectionsAsync(page);
            var start = Descendants(Descendants(page).OfType<StartLoggingConfigView>().Single()).OfType<OptionSelectList>().Single();
            await Ui(() => start.Clicked.Execute(start.Options.Single(o => (int)o.Value == 2)));
            var buttons = Descendants(Descendants(page).OfType<OptionSelectConfigView>().Single()).OfType<OptionSelectList>().Single();
            var restart = buttons.Options.Single(o => o.OptionKey == "ConfigOptionAllowButtonRestart");
            Assert.True(buttons.Clicked.CanExecute(restart));
            await Ui(() => buttons.Clicked.Execute(restart));
            var connected = GalraLio.Session.ConnectedDevice.Device;
            Assert.True(connected.Properties.StopOnButtonPush.Value);
            Assert.True(connected.Properties.RestartOnButtonPush.Value);
            await Ui(() => ((IButtonController)Descendants((Element)sections.Header).OfType<Button>().Single()).SendClicked());
            await AnswerOneOfAsync(AppResources.MessageLoggerConfiguredSuccessfully, AppResources.MessageNoInternet);

            // It waits for its button; started from its details.
            var details = await OpenDetailsAsync(serial, "StartStopLogger");
            try
            {
                await StateAsync(details, LoggerLoggingState.AwaitingButtonStart);
                Assert.True(details.ConnectedDevice.Properties.IsAllowedButtonRestart.Value);
                await DevicesPageTests.TapMenuAsync(details, "StartStopLogger");
                await AnsweredAsync(AppResources.MessageLoggerStartedLogging, AppResources.MessageLoggerResumedLogging);
                await StateAsync(details, LoggerLoggingState.Logging);

                // Stop: the restart popup; Cancel leaves it logging.
                await ChooseAsync(details, vm => vm.CancelCommand);
                Assert.Equal(LoggerLoggingState.Logging, ((Device)details.ConnectedDevice).LoggerLogginState);

                // Pause: the logger waits for its button, as it says when connected again.
                await ChooseAsync(details, vm => vm.PauseLoggerCommand);
                await AnsweredAsync(AppResources.MessageLoggerPausedLogging);
                await details.CloseConnection();
                details = await OpenDetailsAsync(serial, "StartStopLogger");
                await StateAsync(details, LoggerLoggingState.AwaitingButtonStart);

                // Started again, then Stop: the logger has stopped, as it says when connected again.
                await DevicesPageTests.TapMenuAsync(details, "StartStopLogger");
                await AnsweredAsync(AppResources.MessageLoggerStartedLogging, AppResources.MessageLoggerResumedLogging);
                await StateAsync(details, LoggerLoggingState.Logging);
                await ChooseAsync(details, vm => vm.StopLoggerCommand);
                await AnsweredAsync(AppResources.MessageLoggerStoppedLogging);
                await details.CloseConnection();
                details = await OpenDetailsAsync(serial, "StartStopLogger");
                await StateAsync(details, LoggerLoggingState.Stopped);
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// The details' start/stop entry tapped while logging: the restart popup, and the button of
        /// that command.
        /// </summary>
        private static async Task ChooseAsync(DeviceDetailsViewModel details, Func<StopLoggerCmdBtnRestartViewModel, System.Windows.Input.ICommand> command)
        {
            await DevicesPageTests.TapMenuAsync(details, "StartStopLogger");
            var popup = await DevicesPageTests.PopupAsync<StopLoggerCmdBtnRestartPopup>();
            var choice = command((StopLoggerCmdBtnRestartViewModel)popup.BindingContext);
            await Ui(() => ((IButtonController)Descendants(popup).OfType<Button>().Single(b => b.Command == choice)).SendClicked());
            await AppStart.WaitUntil(() => !MopupService.Instance.PopupStack.OfType<StopLoggerCmdBtnRestartPopup>().Any(), 20, "Restart popup closed");
        }

        /// <summary>
        /// Answers OK to the dialog that shows one of the messages, until it has closed: an OK
        /// tapped while the dialog is still being shown may leave it open.
        /// </summary>
        private static async Task AnsweredAsync(params string[] messages)
        {
            await AnswerOneOfAsync(messages);
            try
            {
                await AppStart.WaitUntil(() => !MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => MopupService.Instance.PopupStack.OfType<DialogPage>().Any(d => Descendants(d).OfType<Label>().Any(l => messages.Contains(l.Text)))).Result, 5, messages[0] + " closed");
            }
            catch (TimeoutException)
            {
                await AnswerOneOfAsync(messages);
            }
        }

        private static Task StateAsync(DeviceDetailsViewModel details, LoggerLoggingState state) =>
            AppStart.WaitUntil(() => ((Device)details.ConnectedDevice).LoggerLogginState == state, 30, "Logger " + state);
    }
}
