using CloudServer;
using LightInject;
using LorraVex;
using LorraVex.Cloud;
using Mopups.Services;
using NordeTor.UI.Popups;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Settings;
using Xunit;
using Preferences = NordeTor.UI.Utilities.Preferences;

namespace Program.Tests
{
    /// <summary>
    /// The NGHL account from Settings, against the cloud stand-in: the sign-in through the OAuth
    /// popup's web page, and the account's organisations listed and switched.
    /// </summary>
    public class CloudJobTests
    {
        [Fact]
        public async Task NghlSignInThroughTheOAuthPopupListsAndSwitchesOrganisations()
        {
            await using var cloud = await CloudStandIn.StartAsync();
            try
            {
                var (settings, organisations) = await NghlSignInAsync(cloud);
                Assert.True(settings.LoginService.HasLoggedIn);
                Assert.Equal(CloudAccount.FirstName + " " + CloudAccount.LastName, settings.LoginService.CurrentAccountStatus);
                Assert.Equal(cloud.Account.Organisations.Select(o => o.Name), organisations.Organizations.Select(o => o.Option));
                Assert.Equal("Field Team", settings.LoginService.SelectedOrg);

                var lab = organisations.Organizations.First(o => o.Option == "Lab");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => organisations.ItemSelected.Execute(lab));
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => organisations.SaveCommand.Execute(null));

                // Save closes the popup; the cloud issued a token for the organisation switched to.
                await AppStart.WaitUntil(() => !MopupService.Instance.PopupStack.OfType<SwitchOrganizationPopup>().Any(), 20, "Organisations popup closed");
                await AppStart.WaitUntil(() => settings.LoginService.SelectedOrg == "Lab", 20, "Organisation switched");
                Assert.Equal("Lab", cloud.Account.OrganisationOf(NorsaFen.Current.CloudManager.HOBOlink.Account.AuthToken)?.Name);
            }
            finally
            {
                CustomEnvironment(cloud);
            }
        }

        /// <summary>
        /// Settings' account setup in the NGHL production environment, with the custom address
        /// kept: the popup's page signs the account in and sends it to the app's address; two
        /// organisations make the app ask which one to use. The caller goes back to the custom
        /// address's environment (CustomEnvironment).
        /// </summary>
        internal static async Task<(SettingsViewModel, SwitchOrganizationViewModel)> NghlSignInAsync(CloudStandIn cloud)
        {
            // As Settings' NGHL production environment does, with the custom address kept.
            Preferences.CurrentEnvironment = (int)CloudEnvironment.NGHL_Production;
            NorsaFen.Current.ChangeTelnotroEnvironmentAsync(CloudEnvironment.NGHL_Production, cloud.Url);
            var settings = await CloudStandIn.SettingsAsync();
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => settings.ShowHoboAcountSetupCommand.Execute(null));

            SwitchOrganizationViewModel organisations = null;
            await AppStart.WaitUntil(() => (organisations = (MopupService.Instance.PopupStack.LastOrDefault() as SwitchOrganizationPopup)?.BindingContext as SwitchOrganizationViewModel)?.IsLoading == false, 30, "Organisations listed");
            return (settings, organisations);
        }

        /// <summary>
        /// Back to the custom address's environment. The app takes the account for an NGHL one
        /// until it next signs in (the sign-in sets the flag from the environment), so the flag is
        /// cleared as that sign-in would, for the jobs that follow in this process.
        /// </summary>
        internal static void CustomEnvironment(CloudStandIn cloud)
        {
            Preferences.CurrentEnvironment = (int)CloudEnvironment.CustomURL;
            NorsaFen.Current.ChangeTelnotroEnvironmentAsync(CloudEnvironment.CustomURL, cloud.Url);
            NorsaFen.IsNghlUser = false;
        }
    }
}
