using CloudServer;
using LightInject;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.Views.DeviceConfigurationViews;
using Xunit;
using static Program.Tests.ConfigurationPageTests;

namespace Program.Tests
{
    /// <summary>
    /// The gateway that the mock scanner hears: its network settings, set through the configuration
    /// page's cells.
    /// </summary>
    public class GatewayTests
    {
        [Fact]
        public async Task NetworkSettingsSetThroughTheCellsAreWrittenAndReadBack()
        {
            var main = await AppStart.MainPageAsync();
            // Configuring a gateway hands it the cloud account.
            await using var cloud = await CloudStandIn.StartAsync();
            var settings = await CloudStandIn.SettingsAsync();
            await CloudStandIn.LoginFromSettingsAsync(settings, CloudAccount.Password);
            await AppStart.WaitUntil(() => settings.LoginService.HasLoggedIn, 20, "Signed in");
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == LorraVex.Common.Definitions.MXGateway, gateway: true);

            // Wi-Fi: its network name and password typed.
            var (page, sections) = await NetworkSectionAsync(main, device, GatewayNetworkType.WIFI, "WifiSetting");
            WiFiConfigView wifi = null;
            await AppStart.WaitUntil(() => (wifi = Descendants(page).OfType<WiFiConfigView>().SingleOrDefault()) != null, 30, "Wi-Fi settings shown");
            var entries = Descendants(wifi).OfType<Entry>().ToList();
            await TypeAsync(entries[0], "Field Lab");
            await TypeAsync(entries[1], "greenhouse42");
            await StartAsync(sections);

            var back = await device.Connect("", CancellationToken.None);
            Assert.NotNull(back);
            try
            {
                Assert.Equal(GatewayNetworkType.WIFI, back.Properties.GatewayNetworkType.Value);
                Assert.Equal("Field Lab", back.Properties.SSID.Value);
                Assert.Equal("greenhouse42", back.Properties.WiFiPassword.Value);
            }
            finally
            {
                await back.Disconnect();
            }

            // Ethernet: DHCP off, and the gateway's own addresses typed.
            (page, sections) = await NetworkSectionAsync(main, device, GatewayNetworkType.Ethernet, "EthernetSetting");
            EthernetConfigView ethernet = null;
            await AppStart.WaitUntil(() => (ethernet = Descendants(page).OfType<EthernetConfigView>().SingleOrDefault()) != null, 30, "Ethernet settings shown");
            await Ui(() => Descendants(ethernet).OfType<OnsetSwitch>().Single().IsToggled = false);
            entries = Descendants(ethernet).OfType<Entry>().Where(e => e.IsEnabled).ToList();
            await TypeAsync(entries[0], "10.0.4.17");
            await TypeAsync(entries[1], "255.255.0.0");
            await TypeAsync(entries[2], "10.0.0.1");
            await TypeAsync(entries[3], "10.0.0.53");
            await StartAsync(sections);

            back = await device.Connect("", CancellationToken.None);
            Assert.NotNull(back);
            try
            {
                Assert.Equal(GatewayNetworkType.Ethernet, back.Properties.GatewayNetworkType.Value);
                Assert.False(back.Properties.IsDHCPEnabled.Value);
                Assert.Equal("10.0.4.17", back.Properties.IPAddress.Value);
                Assert.Equal("255.255.0.0", back.Properties.SubnetMask.Value);
                Assert.Equal("10.0.0.1", back.Properties.RouterAddress.Value);
                Assert.Equal("10.0.0.53", back.Properties.DNSMask1.Value);
                Assert.Equal("Field Lab", back.Properties.SSID.Value);
            }
            finally
            {
                await back.Disconnect();
            }
        }

        /// <summary>
        /// Opens the gateway's configuration page, picks the network type in its network settings,
        /// and opens the section that the network type shows.
        /// </summary>
        private static async Task<(ConfigurationPage, ListView)> NetworkSectionAsync(Page main, IDevice device, GatewayNetworkType networkType, string section)
        {
            var page = await OpenConfigurationAsync(main, device.Properties.SerialNumber.Value);
            var sections = await SectionsAsync(page);
            var network = Descendants(page).OfType<RadioOptionsConfigView>().Single().FindByName<OptionSelectList>("customOptionSelectControl");
            await Ui(() => network.Clicked.Execute(network.Options.Single(o => (int)o.Value == (int)networkType)));
            await AppStart.WaitUntil(() => sections.ItemsSource.Cast<IDeviceConfigurationSection>().Any(s => s.CommandParam == section), 10, section + " listed");
            var names = sections.ItemsSource.Cast<IDeviceConfigurationSection>().Select(s => s.CommandParam).ToList();
            await Ui(() => sections.NotifyRowTapped(0, names.IndexOf(section), null));
            return (page, sections);
        }

        /// <summary>
        /// Taps Start, the start tile of the section list, answers the success dialog, and leaves
        /// the details, which keep the gateway connected, before the test connects to it itself.
        /// </summary>
        private static async Task StartAsync(ListView sections)
        {
            await Ui(() => ((IButtonController)Descendants((Element)sections.Header).OfType<Button>().Single()).SendClicked());
            // Configured: the gateway's success, which names an Ethernet link that connected
            // beside a Wi-Fi link that did not (none was set up) in its own words.
            await AnswerOneOfAsync(AppResources.MessageGatewayConfiguredSuccessfully, AppResources.MessageGatewayConfiguredViaWifiAndEthernetFailed);
            await Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>().CloseConnection();
            // A close already under way returns at once: its disconnect must end first, or it
            // drops the link the test opens next.
            await AppStart.WaitUntil(() => NordeTor.BL.Helpers.GalraLio.Session.ConnectedDevice == null, 30, "Details left");
        }

        /// <summary>
        /// Types the text into the entry and leaves it, as the cells save what was typed when their
        /// entry loses focus.
        /// </summary>
        private static Task TypeAsync(Entry entry, string text) => Ui(() =>
        {
            ((IView)entry).IsFocused = true;
            entry.Text = text;
            ((IView)entry).IsFocused = false;
        });
    }
}
