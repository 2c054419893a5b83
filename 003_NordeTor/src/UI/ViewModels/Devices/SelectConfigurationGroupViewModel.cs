using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Input;
using LightInject;
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.Services;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.BulkConfiguration;
using NordeTor.UI.Views.Devices;
using PubSub;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.Devices
{
    /// <summary>
    /// View Model for Configuration Group List within Bulk Configuration
    /// </summary>
    public class SelectConfigurationGroupViewModel : BaseViewModel
    {
        #region Campos

        /// <summary>
        /// Campos
        /// </summary>
        ObservableCollection<ConfigurationGroup> configurations;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectConfigurationGroupViewModel()
        {
            ShowGroupSummaryCommand = new Command(ShowGroupSummary); 
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Get set of the list of configuration groups.
        /// </summary>
        public ObservableCollection<ConfigurationGroup> Configurations
        {
            get => configurations;
            set
            {
                configurations = value;
                OnPropertyChanged(nameof(Configurations));
            }
        }
        /// <summary>
        /// Command to view Group Summary popup
        /// </summary>
        public ICommand ShowGroupSummaryCommand { get; private set; }
        #endregion

        #region Metodos
        /// <summary>
        /// Called when page is going to show up.
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();

            // The parent screen model comes from the container rather than a constructor argument;
            // its ConfigurationGroups must be set before this page appears.
            var ParentViewModel = Bootstrapper.Container.GetInstance<BulkConfigurationSetupViewModel>(); 

            // A new collection is built on every appearance, so edits made in the parent's groups
            // since the last visit show up here; the setter raises the change notice that rebinds
            // the list. Items are shared with the parent, not copied.
            Configurations = new ObservableCollection<ConfigurationGroup>(ParentViewModel.ConfigurationGroups);
        }


        /// <summary>
        /// Called when user clicks Group Summary popup
        /// </summary>
        /// <param name="obj">object value</param>
        void ShowGroupSummary(object obj)
        {
            // A parameter that is not a ConfigurationGroup becomes null here and is still passed
            // to the popup.
            var selectedGroup = obj as ConfigurationGroup; 

            // The returned task is not awaited, so the command returns before the popup opens and
            // any navigation failure is not observed here.
            NavigationService.NavigateToAsync("GroupSummaryPopup", DisplayType.Popup, selectedGroup);

        }

        #endregion
    }


       
}
