/*
 * Drives the bulk configuration setup page: it keeps the list of configuration groups, names and
 * adds new ones, and asks before removing one. Each command takes the bound item as its parameter
 * and casts it with as, so a parameter of another type becomes null. Picking a group opens
 * GroupConfigurationSetupViewModel as a page with that group. Showing devices opens
 * SelectLoggerViewModel as a popup with the same group. HasAnyGroups is set on each add and
 * recomputed from the count whenever the page appears.
 */
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Devices;
using LorraVex.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.BulkConfiguration
{
    public class BulkConfigurationSetupViewModel : BaseViewModel
    {
        private bool _hasAnyGroups;
        private ObservableCollection<ConfigurationGroup> _configurationGroups;

        public BulkConfigurationSetupViewModel() : base()
        {
            // Starts empty, so HasAnyGroups stays false until a group is added or the page
            // recounts.
            ConfigurationGroups = new ObservableCollection<ConfigurationGroup>();

            AddConfigurationGroupCommand = new Command(AddConfigurationGroup);
            // Wrapped in an async lambda so the navigation task is awaited inside the handler.
            GroupSelectedCommand = new Command(async obj => await OnGroupSelected(obj));
            ShowDevicesCommand = new Command(ShowDevices);
            DeleteConfigurationGroupCommand = new Command(DeleteConfigurationGroup);
            DeleteConfigurationCommand = new Command(DeleteConfiguration);
        }

        public bool HasAnyGroups
        {
            get => _hasAnyGroups;
            set => SetProperty(ref _hasAnyGroups, value);
        }

        public ObservableCollection<ConfigurationGroup> ConfigurationGroups
        {
            get => _configurationGroups;
            set => SetProperty(ref _configurationGroups, value);
        }

        public ICommand AddConfigurationGroupCommand { get; private set; }

        public ICommand GroupSelectedCommand { get; private set; }

        public ICommand ShowDevicesCommand { get; private set; }

        public ICommand DeleteConfigurationGroupCommand { get; private set; }

        public ICommand DeleteConfigurationCommand { get;  private set; }

        private void AddConfigurationGroup(object obj)
        {
            int groupCount = ConfigurationGroups.Count;
            // Numbered from the current count plus one: with two groups the new one gets the
            // suffix 3, and after deleting one of three groups the count is 2, so the next new
            // group is numbered 3 again.
            string groupName = AppResources.Option_Group + " " + (groupCount + 1).ToString();
            ConfigurationGroups.Add(new ConfigurationGroup { GroupName = groupName });
            // Set directly here; a removal does not clear it, and only OnAppearing recounts.
            HasAnyGroups = true;
        }

        private async Task OnGroupSelected(object obj)
        {
            ConfigurationGroup group = obj as ConfigurationGroup;
            await NavigationService.NavigateToAsync<GroupConfigurationSetupViewModel>(group, DisplayType.Page);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Recomputed from the collection each time the page appears, so it reflects groups
            // removed since the last add.
            HasAnyGroups = ConfigurationGroups.Count > 0;
        }

        public Configuration Init()
        {
            return null;
        }

        private void ShowDevices(object obj)
        {
            ConfigurationGroup group = obj as ConfigurationGroup;
            // Opened as a popup with the group, where SelectLoggerViewModel leaves out models the
            // group already has.
            NavigationService.NavigateToAsync<SelectLoggerViewModel>(group, DisplayType.Popup);
        }

        private void DeleteConfigurationGroup(object obj)
        {
            ConfigurationGroup groupToBeRemoved = obj as ConfigurationGroup;
            // The group's name is read for the message before the dialog shows, so the parameter
            // must be a non-null ConfigurationGroup.
            DialogService.ShowMessage(AppResources.TitleRemovefigurationGroup,
                               string.Format(AppResources.MessageRemoveConfigurationGroup, groupToBeRemoved.GroupName), "",
                               AppResources.ButtonNameYes, AppResources.ButtonNo, result =>
                               {
                                   // Only a yes answer removes the group; on no the collection is
                                   // left as it was.
                                   if (result)
                                   {
                                       ConfigurationGroups.Remove(groupToBeRemoved);
                                   }
                               }, Microsoft.Maui.TextAlignment.Center);
        }

        private void DeleteConfiguration(object obj)
        {
            Configuration configuration = obj as Configuration;
            DialogService.ShowMessage(AppResources.TitleRemovefiguration,
                               string.Format(AppResources.MessageRemoveConfiguration, configuration.Device.Properties.ModelNumber.Value), "",
                               AppResources.ButtonNameYes, AppResources.ButtonNo, result =>
                               {
                               }, Microsoft.Maui.TextAlignment.Center);
        }
    }

    /// <summary>
    /// Pairs a group with one of its configurations; both are fixed at construction, since the
    /// setters are private.
    /// </summary>
    public class DelecteGroupArgs
    {
        public DelecteGroupArgs(ConfigurationGroup group, Configuration configuration)
        {
            Group = group;
            Configuration = configuration;
        }

        public ConfigurationGroup Group { get; private set; }

        public Configuration Configuration { get; private set; }
    }
}
