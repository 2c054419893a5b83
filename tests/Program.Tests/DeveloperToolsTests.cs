using LightInject;
using LorraVex.Cloud;
using Microsoft.Maui.Controls;
using Mopups.Services;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Pages;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Settings;
using Xunit;
using Preferences = NordeTor.UI.Utilities.Preferences;

namespace Program.Tests
{
    /// <summary>
    /// The developer tools in a logger's details, unlocked as the code allows it outside
    /// production (five taps on the developer mode entry) with developer mode on: the command
    /// utility sends commands to the logger and shows its answers, the header writes end with the
    /// app's own result and leave the details' menu working, and a logger whose header the
    /// manufacturer header erased opens and starts again.
    /// </summary>
    public class DeveloperToolsTests
    {
        [Fact]
        public async Task CommandUtilityShowsTheLoggersAnswers()
        {
            await DeveloperModeAsync();
            var device = await AppStart.MockDeviceAsync(d => !HeaderWritten(d));
            var details = await FirmwareUpdateTests.OpenDetailsAsync(device.Properties.SerialNumber.Value);
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                await DevicesPageTests.TapMenuAsync(details, "StartCommandUtility");
                CommandUtilityPage page = null;
                await AppStart.WaitUntil(() => (page = navigation.GetMainPage().Navigation.NavigationStack.LastOrDefault() as CommandUtilityPage) != null, 20, "Command utility shown");
                var utility = (CommandUtilityPageViewModel)page.BindingContext;

                // The logger's status, then the first four bytes of its memory (its header's
                // 'HOBO' mark), each picked in the command popup and sent.
                await SendAsync(page, utility, "STATUS64", null);
                await AppStart.WaitUntil(() => Answers(utility) == 1, 20, "STATUS64 answered");
                await SendAsync(page, utility, "DATAREAD", "0 4");
                await AppStart.WaitUntil(() => Answers(utility) == 2, 20, "DATAREAD answered");
                // A lockout of channel mask 1 and 5 s: the frame carries both, high byte first.
                await SendAsync(page, utility, "SETLCKO", "1 5");
                await AppStart.WaitUntil(() => Answers(utility) == 3, 20, "SETLCKO answered");

                Assert.Contains("CommandSTATUS64", utility.Logs);
                Assert.Contains("484F424F", utility.Logs.ToUpperInvariant());
                Assert.Matches("CommandSETLCKO -> command<[0-9A-F]{10}00010005", utility.Logs);
                // The utility stays shown over the logger's details, which stay connected.
                Assert.Same(page, navigation.GetMainPage().Navigation.NavigationStack.LastOrDefault());
                Assert.True(details.ConnectedDevice.IsConnected);
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        [Fact]
        public async Task HeaderWritesEndWithTheirResultAndTheMenuStillWorks()
        {
            await DeveloperModeAsync();
            var device = await AppStart.MockDeviceAsync(HeaderWritten);
            var details = await FirmwareUpdateTests.OpenDetailsAsync(device.Properties.SerialNumber.Value);
            try
            {
                // The corrupt header written (the logger is stopped and launched first, its
                // memory being flash), its result acknowledged.
                await DevicesPageTests.TapMenuAsync(details, "WriteCurruptHeader");
                await CloudStandIn.AnswerDialogAsync(AppResources.MessageUploadedCorruptHeader, accept: true);

                // The menu takes the next entry: the manufacturer header written back.
                await DevicesPageTests.TapMenuAsync(details, "WriteManfHeader");
                await CloudStandIn.AnswerDialogAsync(AppResources.MessageManufacturerHeaderLoaded, accept: true);
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        [Fact]
        public async Task LoggerWhoseHeaderIsErasedOpensAgainAndStarts()
        {
            var main = await AppStart.MainPageAsync();
            await DeveloperModeAsync();
            var device = await AppStart.MockDeviceAsync(d => HeaderWritten(d) && d.Properties.ModelNumber.Value == LorraVex.Common.Definitions.MX801);
            var serial = device.Properties.SerialNumber.Value;
            var details = await FirmwareUpdateTests.OpenDetailsAsync(serial);
            await DevicesPageTests.TapMenuAsync(details, "WriteManfHeader");
            await CloudStandIn.AnswerDialogAsync(AppResources.MessageManufacturerHeaderLoaded, accept: true);
            await details.CloseConnection();

            // Its header erased, it is tapped in the Devices list again, configured once it has
            // reported its sensor, and started from its configuration page.
            var page = await ConfigurationPageTests.OpenConfigurationAsync(main, serial, d => d.IsExternalSensorConnected);
            await (await U26ReadoutTests.StartAsync(main, await ConfigurationPageTests.SectionsAsync(page), TimeSpan.Zero)).CloseConnection();
        }

        /// <summary>
        /// The Settings page's developer mode switched on behind its unlocked tools (the Settings
        /// page tests' step), then back to the Devices tab.
        /// </summary>
        internal static async Task DeveloperModeAsync()
        {
            await SettingsPageTests.DeveloperModeOnAsync();
            await AppStart.ShowTabAsync(0);
        }

        /// <summary>
        /// Picks the command in the utility's command popup, types its arguments and sends it.
        /// </summary>
        private static async Task SendAsync(CommandUtilityPage page, CommandUtilityPageViewModel utility, string command, string arguments)
        {
            await DevicesPageTests.Tap(utility.SelectCommand);
            var popup = await DevicesPageTests.PopupAsync<OptionSelectionPopup>();
            var options = (OptionSelectionPopupViewModel)popup.BindingContext;
            IOptionItem option = null;
            await AppStart.WaitUntil(() => (option = options.Options?.ToArray().FirstOrDefault(o => o.OptionKey == command)) != null, 20, command + " offered");
            await DevicesPageTests.Tap(options.ItemSelectedCommand, option);
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)DevicesPageTests.FindButton(popup, "OkButton")).SendClicked());
            await AppStart.WaitUntil(() => utility.SelectCommandText.EndsWith(": " + command), 20, command + " chosen");

            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
            {
                if (arguments != null)
                {
                    page.GetVisualTreeDescendants().OfType<Entry>().Single().Text = arguments;
                }
                var send = page.GetVisualTreeDescendants().OfType<Button>().First(b => b.AutomationId == "ExecuteCommandButton");
                Assert.True(send.IsEnabled);
                ((IButtonController)send).SendClicked();
            });
        }

        /// <summary>
        /// The loggers that the header writes are tried on (those of odd serial numbers), so that
        /// the command utility's job takes one whose header is its factory one (its 'HOBO' mark):
        /// the manufacturer header leaves the logger's header erased.
        /// </summary>
        private static bool HeaderWritten(LorraVex.Devices.IDevice device) =>
            (device.Properties.SerialNumber.Value.Last() - '0') % 2 == 1;

        private static int Answers(CommandUtilityPageViewModel utility) =>
            (utility.Logs.Length - utility.Logs.Replace("response<", "").Length) / "response<".Length;
    }
}
