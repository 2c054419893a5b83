/*
 * Drives the running app's UI end to end to check that a time-saving configuration group survives
 * leaving and reopening its page. A group is added and opened, and an MX2204 configuration is
 * added to it, named through its entry cell and saved. The navigation is then popped to the root
 * and the page reopened from Settings, so the group and its configuration are read back. Pages are
 * reached through TimeSavingPageAsync and OpenGroupAsync, which tap and then poll the navigation
 * stack. Every UI change goes through Ui, and every control is found with Descendants, both
 * imported from ConfigurationPageTests.
 */
using LightInject;
using Mopups.Services;
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.Pages.BulkConfiguration;
using NordeTor.UI.Popups.BulkConfiguration;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.BulkConfiguration;
using NordeTor.UI.Views.DeviceConfigurationViews;
using Xunit;
using static Program.Tests.ConfigurationPageTests;

namespace Program.Tests
{
    /// <summary>
    /// Settings' time-saving configuration groups: a group made, a model's configuration added to
    /// it, edited and saved, and listed when the page is opened again.
    /// </summary>
    public class ConfigurationGroupTests
    {
        [Fact]
        public async Task ConfigurationEditedAndSavedIsListedInItsGroupWhenThePageIsOpenedAgain()
        {
            var page = await TimeSavingPageAsync();
            // The page's binding context is the view model whose commands and collections the test
            // drives directly.
            var setup = (BulkConfigurationSetupViewModel)page.BindingContext;

            // A group made, then opened from the list.
            Assert.True(setup.AddConfigurationGroupCommand.CanExecute(null));
            await Ui(() => setup.AddConfigurationGroupCommand.Execute(null));
            // Single also asserts that the command made exactly one group, so a group already
            // listed would fail the test here.
            var group = setup.ConfigurationGroups.Single();
            var groupPage = await OpenGroupAsync(page, group);

            // "+": the logger picker, and an MX2204 picked from it.
            var groupSetup = (GroupConfigurationSetupViewModel)groupPage.BindingContext;
            Assert.True(groupSetup.AddNewConfigurationCommand.CanExecute(null));
            await Ui(() => groupSetup.AddNewConfigurationCommand.Execute(null));
            var picker = await DevicesPageTests.PopupAsync<SelectLoggerPopup>();
            var models = Descendants(picker).OfType<ListView>().Single();
            // The rows are materialized so that FindIndex can give the MX2204's row, which is then
            // tapped in section 0 of the picker's list.
            var summaries = models.ItemsSource.Cast<DeviceSummary>().ToList();
            await Ui(() => models.NotifyRowTapped(0, summaries.FindIndex(s => s.ModelNumber == LorraVex.Common.Definitions.MX2204), null));

            // Its configuration: a name typed; then OK.
            var edit = await DevicesPageTests.PopupAsync<EditConfiguration>();
            var configuration = ((EditConfigurationViewModel)edit.BindingContext).Configuration;
            Assert.Equal(8708, configuration.Device.Properties.ModelNumber.Value);
            // This is the entry cell's inner Entry named entryValue. Text typed here ends up as
            // the device Description, as asserted after reopening.
            var entry = Descendants(edit).OfType<EntryConfigView>().Single().FindByName<Entry>("entryValue");
            await Ui(() => entry.Text = "Cold store");
            // The button is found by its bound SaveCommand rather than by its text or position.
            await Ui(() => ((IButtonController)Descendants(edit).OfType<Button>().Single(b => b.Command == ((EditConfigurationViewModel)edit.BindingContext).SaveCommand)).SendClicked());
            // The save counts as finished once no popup is left on the stack.
            await AppStart.WaitUntil(() => !MopupService.Instance.PopupStack.Any(), 20, "Configuration saved");

            // The page opened again lists the group, and the group its saved configuration.
            await Ui(() => Bootstrapper.Container.GetInstance<INavigationService>().PopToRoot());
            page = await TimeSavingPageAsync();
            setup = (BulkConfigurationSetupViewModel)page.BindingContext;
            Assert.True(setup.HasAnyGroups);
            groupPage = await OpenGroupAsync(page, setup.ConfigurationGroups.Single());
            groupSetup = (GroupConfigurationSetupViewModel)groupPage.BindingContext;
            Assert.True(groupSetup.HasAnyConfigurationAvailable);
            // Single asserts that the group holds exactly the one configuration saved above.
            var saved = groupSetup.Group.Configurations.Single();
            Assert.Equal(8708, saved.Device.Properties.ModelNumber.Value);
            Assert.Equal("Cold store", saved.Device.Properties.Description.Value);
            Assert.NotNull(saved.ConfigurationSummary);
        }

        /// <summary>
        /// Settings' time-saving button tapped; its page once shown.
        /// </summary>
        private static async Task<BulkConfigurationPage> TimeSavingPageAsync()
        {
            var settingsPage = await SettingsPageTests.SettingsPageAsync();
            var button = DevicesPageTests.FindButton(settingsPage, "timeSavingButton");
            // These checks come first, so a missing, disabled or hidden button fails here rather
            // than as a timeout in the wait below.
            Assert.True(button.IsEnabled && SettingsPageTests.Shown(button));
            await Ui(() => ((IButtonController)button).SendClicked());
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            BulkConfigurationPage page = null;
            // The condition stores the top page on every poll, so when the wait ends, page holds
            // the BulkConfigurationPage it found.
            await AppStart.WaitUntil(() => (page = navigation.GetMainPage().Navigation.NavigationStack.LastOrDefault() as BulkConfigurationPage) != null, 20, "Time-saving page shown");
            return page;
        }

        /// <summary>
        /// A group's row tapped in the time-saving page's list; the group's page once shown.
        /// </summary>
        private static async Task<GroupConfigurationPage> OpenGroupAsync(BulkConfigurationPage page, ConfigurationGroup group)
        {
            var list = Descendants(page).OfType<ListView>().Single();
            // Rows are tapped in section 0. IndexOf gives the group's row, or -1 if the group is
            // not listed.
            await Ui(() => list.NotifyRowTapped(0, list.ItemsSource.Cast<ConfigurationGroup>().ToList().IndexOf(group), null));
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            GroupConfigurationPage groupPage = null;
            // As in TimeSavingPageAsync, the polled top page is kept once it is a
            // GroupConfigurationPage.
            await AppStart.WaitUntil(() => (groupPage = navigation.GetMainPage().Navigation.NavigationStack.LastOrDefault() as GroupConfigurationPage) != null, 20, "Group page shown");
            return groupPage;
        }
    }
}
