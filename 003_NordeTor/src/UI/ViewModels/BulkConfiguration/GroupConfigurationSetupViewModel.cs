/*
 * Manages one configuration group's list of device configurations: it shows whether any exist,
 * opens the logger picker to add one, and removes one after a yes answer. AddConfigurationToGroup
 * is the public entry that puts a finished configuration into the group. It asks before replacing
 * an entry the collection already contains and otherwise appends. Group must be set before the
 * page appears, since OnAppearing reads Group.Configurations without a null check.
 */
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.Resources;
using LorraVex.Devices;
using System.Linq;
using System.Windows.Input;
using NordeTor.UI.Utilities;
using NordeTor.UI.Services;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.BulkConfiguration
{
    public class GroupConfigurationSetupViewModel : BaseViewModel, IGroupConfiguration
    {
        private ConfigurationGroup _group;
        private bool _hasAnyConfigurationAvailable;
        private bool _isViewMode;

        public GroupConfigurationSetupViewModel() : base()
        {
            AddNewConfigurationCommand = new Command(AddNewConfiguration);
            DeleteConfigurationCommand = new Command(DeleteConfiguration);
        }

        public bool HasAnyConfigurationAvailable
        {
            get => _hasAnyConfigurationAvailable;
            set => SetProperty(ref _hasAnyConfigurationAvailable, value);
        }

        public ConfigurationGroup Group
        {
            get => _group;
            set => SetProperty(ref _group, value);
        }

        public bool IsViewMode
        {
            get => _isViewMode;
            set => SetProperty(ref _isViewMode, value);
        }

        public ICommand AddNewConfigurationCommand { get; private set; }

        public ICommand DeleteConfigurationCommand { get; private set; }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Recomputed only here, so adds and deletes made while the page is showing leave it
            // unchanged until the page appears again.
            HasAnyConfigurationAvailable = Group.Configurations.Count > 0;
        }

        private void AddNewConfiguration(object obj)
        {
            // The popup gets the group so that SelectLoggerViewModel can drop models the group
            // already holds from its list.
            NavigationService.NavigateToAsync<SelectLoggerViewModel>(Group,DisplayType.Popup);
        }

        private void DeleteConfiguration(object obj)
        {
            Configuration configurationToDelete = obj as Configuration;
            // The name is read through a cast to Device before asking, so the configuration and
            // its Device must be non-null and of that type.
            string deviceName = (configurationToDelete.Device as Device).Properties.DeviceName.Value;
            DialogService.ShowMessage(AppResources.TitleRemovefiguration,
                               string.Format(AppResources.MessageRemoveConfiguration, deviceName), "",
                               AppResources.ButtonNameYes, AppResources.ButtonNo, result =>
                               {
                                   // Only a yes answer removes it; on no the collection is left as
                                   // is.
                                   if (result)
                                   {
                                       Group.Configurations.Remove(configurationToDelete);
                                   }
                               }, Microsoft.Maui.TextAlignment.Center);
        }

        /// <summary>
        /// An existing entry is handled by asking whether to replace it; a configuration not yet in
        /// the group is added to it.
        /// </summary>
        public void AddConfigurationToGroup(Configuration configuration)
        {
            // Contains uses the collection's equality for Configuration, so whether a new object
            // for the same device counts as existing depends on how Configuration compares.
            if (Group.Configurations.Contains(configuration))
            {
                string deviceName = (configuration.Device as Device).Properties.DeviceName.Value;
                DialogService.ShowMessage(AppResources.TitleConfigurationExist,
                              string.Format(AppResources.MessageConfigurationExistOverrideOld, deviceName), "",
                              AppResources.ButtonNameYes, AppResources.ButtonNo, result =>
                              {
                                  if (result)
                                  {
                                      // On a no answer nothing changes.
                                      OverrideConfiguration(configuration, true);
                                  }
                              }, Microsoft.Maui.TextAlignment.Center);
            }
            else
            {
                OverrideConfiguration(configuration, false);
            }
        }

        private void OverrideConfiguration(Configuration configuration, bool removeOldConfiguration)
        {
            // Removing first keeps a replaced configuration from appearing twice: Remove takes out
            // the first equal item and Add then appends it, so a replaced entry moves to the end.
            if (removeOldConfiguration)
            {
                Group.Configurations.Remove(configuration);
            }
            Group.Configurations.Add(configuration);
        }
    }
}
