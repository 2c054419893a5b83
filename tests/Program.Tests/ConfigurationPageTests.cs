/*
 * Runs the live app's logger configuration page through its UI against mock loggers. Each test
 * opens a logger's details from the Devices tab, enters Configure and changes settings through the
 * cells' own controls. It then presses Start and reconnects to the mock device to read back what
 * was written. The third test signs into an NGHL account served by CloudStandIn and drives the
 * data plan activation that turning on upload offers. It restores the environment in its finally
 * block. The internal helpers are shared with other test classes: Ui dispatches to the UI thread,
 * Descendants walks the visual tree, and the Open, Sections and Answer helpers wait on navigation
 * and the popup stack.
 */
using LightInject;
using LorraVex.Devices;
using Mopups.Services;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Devices;
using LorraVex.Devices.Configuration;
using NordeTor.BL.Helpers;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.ViewCells.Config;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using NordeTor.UI.Views.DeviceConfigurationViews;
using Syncfusion.Maui.Inputs;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The configuration page: each model's settings list, and values set through its cells.
    /// </summary>
    public class ConfigurationPageTests
    {
        [Fact]
        public async Task SettingsSetThroughTheCellsAreWrittenByStartAndReadBack()
        {
            var main = await AppStart.MainPageAsync();
            // A fresh MX2205 (two temperature channels) that the bulk jobs (serials ending in 7 or
            // 8) leave alone.
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == LorraVex.Common.Definitions.MX2205 && !d.Properties.SerialNumber.Value.EndsWith("7") && !d.Properties.SerialNumber.Value.EndsWith("8"));
            var serial = device.Properties.SerialNumber.Value;
            var page = await OpenConfigurationAsync(main, serial);
            var sections = await SectionsAsync(page);
            // An MX2205 lists exactly these sections in this order, so row 2 of section 0 below is
            // Sensor2.
            Assert.Equal(new[] { "LoggingSetup", "Sensor1", "Sensor2" }, sections.ItemsSource.Cast<IDeviceConfigurationSection>().Select(s => s.CommandParam));
            // The session's in-memory device is what the cells write to. The name and interval are
            // checked on it before Start sends anything.
            var connected = GalraLio.Session.ConnectedDevice.Device;

            // The name typed into its cell.
            var entry = Descendants(page).OfType<EntryConfigView>().Single().FindByName<Entry>("entryValue");
            await Ui(() => entry.Text = "Cold room 2");

            // The interval: 0 s picked in the custom time is refused, 2 min taken.
            var interval = Descendants(page).OfType<SingleIntervalConfigView>().Single();
            var options = Descendants(interval).OfType<OptionSelectList>().Single();
            // Picking the option whose value is 0 opens the custom time picker.
            await Ui(() => options.Clicked.Execute(options.Options.Single(o => (double)o.Value == 0)));
            var time = Descendants(interval).OfType<TimeSpanPicker>().Single();
            // Setting every column to index 0 asks for a zero interval. Each lambda captures its
            // own foreach variable, so each column is the one set.
            foreach (var column in new[] { "Hrs", "Mins", "Secs" })
                await Ui(() => time.FindByName<SfComboBox>(column).SelectedIndex = 0);
            // The zero interval is flagged as an error and is not written to the device.
            Assert.True(((ConfigViewCellViewModel)interval.BindingContext).IsError);
            Assert.NotEqual(TimeSpan.Zero, connected.Properties.LoggingInterval.Value);
            // Index 2 of the minutes column gives the 2-minute interval asserted below.
            await Ui(() => time.FindByName<SfComboBox>("Mins").SelectedIndex = 2);

            // Start on button push; stop when the memory fills.
            var start = Descendants(Descendants(page).OfType<StartLoggingConfigView>().Single()).OfType<OptionSelectList>().Single();
            // Option value 2 is the start type asserted as OnButtonPush after reading back.
            await Ui(() => start.Clicked.Execute(start.Options.Single(o => (int)o.Value == 2)));
            var stop = Descendants(page).OfType<StopLoggingConfigView>().Single();
            // Tap runs the view's memory-option command, which gives WhenMemoryFull on read-back.
            await Ui(() => Tap(stop, ((StopLoggingPopupViewModel)stop.BindingContext).MemoryOptionSelectedCommand));

            // The second channel's logging off, in its own section.
            await Ui(() => sections.NotifyRowTapped(0, 2, null));
            OnsetSwitch logging = null;
            // The cell of channel 2 is picked by its view model's Ordinal. The condition stores
            // the switch as it polls and ends once the switch exists.
            await AppStart.WaitUntil(() => (logging = Descendants(page).OfType<SensorConfigViewCell>().Where(c => ((SensorConfigViewCellViewModel)c.BindingContext).Ordinal == 2)
                .SelectMany(c => Descendants(c).OfType<OnsetSwitch>()).FirstOrDefault()) != null, 10, "Sensor 2 shown");
            await Ui(() => logging.IsToggled = false);

            Assert.Equal("Cold room 2", connected.Properties.Description.Value);
            Assert.Equal(TimeSpan.FromMinutes(2), connected.Properties.LoggingInterval.Value);

            // Start, as the start tile of the section list.
            await Ui(() => ((IButtonController)Descendants((Element)sections.Header).OfType<Button>().Single()).SendClicked());
            // Configured: the success message, or, with an account signed in (this machine reaches
            // no outside address), the no-internet one of the configuration's upload.
            await AnswerOneOfAsync(AppResources.MessageLoggerConfiguredSuccessfully, AppResources.MessageNoInternet);

            // A new connection reads from the mock device what Start wrote, not the session's
            // copy. The finally block disconnects it so that later tests can connect.
            var back = await device.Connect("", CancellationToken.None);
            Assert.NotNull(back);
            try
            {
                Assert.Equal("Cold room 2", back.Properties.Description.Value);
                Assert.Equal(TimeSpan.FromMinutes(2), back.Properties.LoggingInterval.Value);
                Assert.Equal(StartType.OnButtonPush, back.Properties.StartType.Value);
                Assert.Equal(MemoryStopType.WhenMemoryFull, back.Properties.StopOnMemoryType.Value);
                Assert.True(back.Properties.ChannelBy(1).Value.IsLoggingEnabled);
                Assert.False(back.Properties.ChannelBy(2).Value.IsLoggingEnabled);
            }
            finally
            {
                await back.Disconnect();
            }

            // On the next visit the details and the Devices list show it as the logger's name.
            var details = await OpenDetailsAsync(serial, "Configure");
            Assert.Equal("Cold room 2", details.Name);
            var devices = await AppStart.DevicesTabAsync();
            // The list may refresh after the details are shown, so its entry is polled rather than
            // read once.
            await AppStart.WaitUntil(() => devices.FilteredDevices?.OfType<DeviceInfoViewModel>().FirstOrDefault(d => d.SerialNumber == serial)?.DeviceName == "Cold room 2", 30, "Named in the list");
        }

        [Fact]
        public async Task AnMX1105WithASensorPickedIsConfigured()
        {
            var main = await AppStart.MainPageAsync();
            // An MX1105 (four sensor ports, no sensor picked) that the bulk jobs leave alone.
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == LorraVex.Common.Definitions.MX1105 && !d.Properties.SerialNumber.Value.EndsWith("7") && !d.Properties.SerialNumber.Value.EndsWith("8"));
            var page = await OpenConfigurationAsync(main, device.Properties.SerialNumber.Value);
            var sections = await SectionsAsync(page);

            // Channel 1's sensor picked from its list.
            await Ui(() => sections.NotifyRowTapped(0, 1, null));
            NordeTor.UI.Views.SensorConfiguration.DynamicSensorConfigView sensor = null;
            // The sensor view is matched by its configuration's parent Ordinal and found only
            // after the section is shown.
            await AppStart.WaitUntil(() => (sensor = Descendants(page).OfType<NordeTor.UI.Views.SensorConfiguration.DynamicSensorConfigView>().FirstOrDefault(v => ((DynamicSensorConfig)v.BindingContext).Parent.Ordinal == 1)) != null, 10, "Sensor 1 shown");
            await Ui(() => Tap(sensor, ((DynamicSensorConfig)sensor.BindingContext).ShowSensorsCommand));
            DynamicSensorsPopup popup = null;
            // The popup appears before its list is filled, so both are waited for.
            await AppStart.WaitUntil(() => (popup = MopupService.Instance.PopupStack.OfType<DynamicSensorsPopup>().FirstOrDefault()) != null && popup.FindByName<ListView>("SensorsListView").ItemsSource != null, 10, "Sensors listed");
            var list = popup.FindByName<ListView>("SensorsListView");
            // The ItemsSource is grouped: each group is an enumerable of option items. Each group
            // is copied to a list so that its indices stay fixed for the tap.
            var groups = list.ItemsSource.Cast<IEnumerable<NordeTor.UI.Models.Options.IOptionItem>>().Select(g => g.ToList()).ToList();
            // This is the first group holding a temperature sensor. If there is none it is -1, and
            // indexing groups with it throws.
            var group = groups.FindIndex(g => g.Any(o => ((LorraVex.Sensors.ISensorSpec)o.Value).SensorType == LorraVex.Sensors.SensorType.Temperature));
            var option = groups[group].First(o => ((LorraVex.Sensors.ISensorSpec)o.Value).SensorType == LorraVex.Sensors.SensorType.Temperature);
            // The tap gives both the group (the section) and the row within it.
            await Ui(() => list.NotifyRowTapped(group, groups[group].IndexOf(option), null));
            // After the popup's last button is clicked, the pick is confirmed by waiting for the
            // sensor ID on the device.
            await Ui(() => ((IButtonController)Descendants(popup).OfType<Button>().Last()).SendClicked());
            var connected = GalraLio.Session.ConnectedDevice.Device;
            // The SID of the option picked must reach channel 1's ConfiguredSensorId before
            // logging is turned on.
            await AppStart.WaitUntil(() => connected.Properties.ChannelBy(1).Value.ConfiguredSensorId == ((LorraVex.Sensors.ISensorSpec)option.Value).SID, 10, "Sensor picked");
            // Its logging on.
            var logging = Descendants(page).OfType<SensorConfigViewCell>().Where(c => ((SensorConfigViewCellViewModel)c.BindingContext).Ordinal == 1).SelectMany(c => Descendants(c).OfType<OnsetSwitch>()).First();
            await Ui(() => logging.IsToggled = true);

            await Ui(() => ((IButtonController)Descendants((Element)sections.Header).OfType<Button>().Single()).SendClicked());
            await AnswerOneOfAsync(AppResources.MessageLoggerConfiguredSuccessfully, AppResources.MessageNoInternet);

            var back = await device.Connect("", CancellationToken.None);
            try
            {
                Assert.Equal(((LorraVex.Sensors.ISensorSpec)option.Value).SID, back.Properties.ChannelBy(1).Value.ConfiguredSensorId);
                Assert.True(back.Properties.ChannelBy(1).Value.IsLoggingEnabled);
            }
            finally
            {
                await back.Disconnect();
            }
        }

        [Fact]
        public async Task HoboLinkIntegrationActivatesADataPlanWhichIsAnsweredUnpaid()
        {
            var main = await AppStart.MainPageAsync();
            await using var cloud = await CloudStandIn.StartAsync();
            try
            {
                // An NGHL account signed in, its first organisation kept.
                var (settings, organisations) = await CloudJobTests.NghlSignInAsync(cloud);
                await Ui(() => organisations.ItemSelected.Execute(organisations.Organizations.First(o => o.Option == "Field Team")));
                await Ui(() => organisations.SaveCommand.Execute(null));
                // The organisation counts as kept once it is selected and the picker popup is
                // closed.
                await AppStart.WaitUntil(() => settings.LoginService.SelectedOrg == "Field Team" && !MopupService.Instance.PopupStack.Any(), 20, "Organisation kept");

                // An MX2204 that the bulk jobs leave alone.
                var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == LorraVex.Common.Definitions.MX2204 && !d.Properties.SerialNumber.Value.EndsWith("7") && !d.Properties.SerialNumber.Value.EndsWith("8"));
                var page = await OpenConfigurationAsync(main, device.Properties.SerialNumber.Value);
                var sections = await SectionsAsync(page);
                // FindIndex gives -1 when the section is not listed, which the assertion reports
                // by name.
                var integration = sections.ItemsSource.Cast<IDeviceConfigurationSection>().ToList().FindIndex(s => s.CommandParam == "HoboLinkIntegration");
                Assert.True(integration >= 0, "HOBOlink integration listed");
                await Ui(() => sections.NotifyRowTapped(0, integration, null));
                UploadDataViewCell cell = null;
                await AppStart.WaitUntil(() => (cell = Descendants(page).OfType<UploadDataViewCell>().FirstOrDefault()) != null, 10, "HOBOlink integration shown");
                // The inner Switch is toggled; OnsetSwitch wraps it.
                var upload = Descendants(cell.FindByName<OnsetSwitch>("uploadDataSwitch")).OfType<Switch>().Single();
                // Both the inner switch and its OnsetSwitch, two parents up, must be enabled
                // before the toggle is taken.
                await AppStart.WaitUntil(() => upload.IsEnabled && ((OnsetSwitch)upload.Parent.Parent).IsEnabled, 10, "Upload data switch enabled");

                // Upload data on: the logger has no data plan, so its activation is offered.
                await Ui(() => upload.IsToggled = true);
                ActivateDataPlanPopupWinUI activation = null;
                await AppStart.WaitUntil(() => (activation = MopupService.Instance.PopupStack.OfType<ActivateDataPlanPopupWinUI>().LastOrDefault()) != null, 30, "Data plan activation shown");
                var activate = Descendants(activation).OfType<Button>().Single(b => b.AutomationId == "dataPlanActivateConnectButton");
                Assert.True(activate.IsEnabled && activate.Command.CanExecute(null));
                // The first visible coupon entry is used, since more than one entry can carry the
                // same AutomationId.
                var coupon = Descendants(activation).OfType<Entry>().First(e => e.AutomationId == "couponCodeEntry" && e.IsVisible);

                // No coupon is refused; one typed goes to billing, which answers unpaid.
                await Ui(() => ((IButtonController)activate).SendClicked());
                // With no coupon typed, activation stops at this dialog, which is accepted before
                // a coupon is typed.
                await CloudStandIn.AnswerDialogAsync(AppResources.MessageNoCouponCodeSupplied, accept: true);
                await Ui(() => coupon.Text = "SPRING");
                await Ui(() => ((IButtonController)activate).SendClicked());
                // With the coupon typed, the request reaches billing, and its unpaid answer shows
                // as the activation error dialog.
                await CloudStandIn.AnswerDialogAsync(AppResources.MessageErrorDataPlanActivation, accept: true);

                // No dialog left behind; upload stays off.
                await AppStart.WaitUntil(() => !MopupService.Instance.PopupStack.Any(), 20, "Dialogs closed");
                // The refused activation leaves the switch, the device property and the cloud
                // account all without upload.
                Assert.False(upload.IsToggled);
                Assert.False(GalraLio.Session.ConnectedDevice.Device.Properties.IsUploadDataEnabled.Value);
                // No device of any organisation may map this logger's serial to a non-null value.
                Assert.DoesNotContain(cloud.Account.Organisations.SelectMany(o => o.Devices), d => d.Key == device.Properties.SerialNumber.Value && d.Value != null);
            }
            finally
            {
                CloudJobTests.CustomEnvironment(cloud);
            }
        }

        /// <summary>
        /// Answers OK to the dialog that shows one of the messages.
        /// </summary>
        internal static async Task AnswerOneOfAsync(params string[] messages)
        {
            string answered = null;
            await AppStart.WaitUntil(() =>
            {
                answered = MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    var dialog = MopupService.Instance.PopupStack.OfType<DialogPage>().LastOrDefault(d => Descendants(d).OfType<Label>().Any(l => messages.Contains(l.Text)));
                    if (dialog == null)
                        return null;
                    ((IButtonController)Descendants(dialog).OfType<Button>().First(b => b.StyleId == "buttonOk")).SendClicked();
                    return Descendants(dialog).OfType<Label>().First(l => messages.Contains(l.Text)).Text;
                }).Result;
                return answered != null;
            }, 60, messages[0] + " answered");
        }

        /// <summary>
        /// The returned task completes once the action has run on the app's main dispatcher. All UI
        /// reads and writes in these tests go through it.
        /// </summary>
        internal static Task Ui(Action action) => MauiHost.HostPlatform.Dispatcher.DispatchAsync(action);

        /// <summary>
        /// Runs the command of the tap gesture in the view that binds it.
        /// </summary>
        private static void Tap(Element view, System.Windows.Input.ICommand command) =>
            Descendants(view).OfType<View>().SelectMany(v => v.GestureRecognizers.OfType<TapGestureRecognizer>()).First(t => t.Command == command).Command.Execute(null);

        /// <summary>
        /// Returns the first ListView in the page that has at least one item; a null ItemsSource
        /// counts as empty.
        /// </summary>
        internal static async Task<ListView> SectionsAsync(ConfigurationPage page)
        {
            ListView sections = null;
            await AppStart.WaitUntil(() => (sections = Descendants(page).OfType<ListView>().FirstOrDefault(l => l.ItemsSource?.Cast<object>().Any() == true)) != null, 30, "Sections listed");
            return sections;
        }

        /// <summary>
        /// Opens the logger's details from the Devices tab and taps Configure, once the details
        /// hold what it needs when given (an MX801 its sensor on the M-Bus); answers the "logger
        /// contains data" question with Yes.
        /// </summary>
        internal static async Task<ConfigurationPage> OpenConfigurationAsync(Page main, string serial, Func<DeviceDetailsViewModel, bool> ready = null)
        {
            var details = await OpenDetailsAsync(serial, "Configure");
            if (ready != null)
                await AppStart.WaitUntil(() => ready(details), 30, "Details ready to configure");
            await Ui(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "Configure")));
            ConfigurationPage page = null;
            // Configure either shows the page at once or first raises a question popup, so either
            // ends this wait.
            await AppStart.WaitUntil(() => (page = main.Navigation.NavigationStack.LastOrDefault() as ConfigurationPage) != null
                || MopupService.Instance.PopupStack.Any(), 30, "Configuration page or a question");
            // No page means a question is on top, and it is answered with its buttonOk before the
            // page is waited for.
            if (page == null)
            {
                await AnswerAsync("buttonOk");
                await AppStart.WaitUntil(() => (page = main.Navigation.NavigationStack.LastOrDefault() as ConfigurationPage) != null, 30, "Configuration page");
            }
            return page;
        }

        /// <summary>
        /// Opens the logger's details from the Devices tab, once they offer the menu entry.
        /// </summary>
        internal static async Task<DeviceDetailsViewModel> OpenDetailsAsync(string serial, string menu)
        {
            // Navigation pops to the root first, so the Devices tab is reached from a known state.
            await Ui(() => Bootstrapper.Container.GetInstance<INavigationService>().PopToRoot());
            // Leaving tab 0 and selecting it again ends with the Devices tab shown anew, even if
            // it was already selected.
            await AppStart.ShowTabAsync(1);
            await AppStart.ShowTabAsync(0);
            var devices = Bootstrapper.Container.GetInstance<DevicesViewModel>();
            var details = Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>();
            var item = await AppStart.ListedAsync(devices, serial);
            // A tap within 500 ms of the list item's making, or while the list connects, is dropped.
            await Task.Delay(600);
            await AppStart.WaitUntil(() => !devices.IsConnectingToDevice, 30, "Devices list idle");
            await Ui(() => item.ItemTappedCommand.Execute(null));
            // The view model keeps the last logger's device and menu until its page is made for
            // the new connection, so the page is waited for too.
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            // All three must hold together: the details page is on top, its device is connected,
            // and that device is the requested serial with the requested menu entry.
            await AppStart.WaitUntil(() => navigation.GetMainPage().Navigation.NavigationStack.LastOrDefault() is DeviceDetailsPage
                && details.ConnectedDevice?.IsConnected == true && details.ConnectedDevice.Properties.SerialNumber.Value == serial
                && details.Menus?.Any(m => m.CommandParam == menu) == true, 30, "Details shown");
            return details;
        }

        /// <summary>
        /// Taps the named button of the dialog on top.
        /// </summary>
        internal static Task AnswerAsync(string button) => MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
            ((IButtonController)Descendants(MopupService.Instance.PopupStack.Last()).OfType<Button>().First(b => b.StyleId == button)).SendClicked());

        /// <summary>
        /// Yields every Element below the root, depth first, each parent before its children.
        /// Visual children that are not Elements are skipped, along with their subtrees.
        /// </summary>
        internal static IEnumerable<Element> Descendants(Element root)
        {
            foreach (var child in ((IVisualTreeElement)root).GetVisualChildren().OfType<Element>())
            {
                yield return child;
                foreach (var d in Descendants(child))
                    yield return d;
            }
        }
    }
}
