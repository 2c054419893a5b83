/*
 * Backs the dialog for editing a widget's name, channels and display type. It keeps the channel
 * list and the graph and thermometer options, whose IsChecked flags act as a single choice. Adding
 * channels is handed to the widget's AddChannelsCommand. Save passes the checked type to the
 * widget and Cancel closes the dialog; both publish DashboardAdvertismentUpdate(true) so the
 * dashboard resumes device updates.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Enums;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using LorraVex.Common;

namespace NordeTor.UI.ViewModels.Dashboard
{
    public class EditWidgetViewModel : ObservableObject
    {
        private ObservableCollection<ChartData> _channels;
        private string _widgetName;
        private WidgetType _currentSelectedWidgetType;
        private List<WidgetOption> _widgetOptions;
        private readonly IWidgetViewModel _widgetViewModel;
        /// <summary>
        /// Serialises OnWidgetTypeSelected, so two overlapping selections cannot interleave their
        /// clear and check steps.
        /// </summary>
        private object _touchSyncLock = new object();

        public EditWidgetViewModel(IWidgetViewModel widgetViewModel)
        {
            _channels = new ObservableCollection<ChartData>();
            AddChannelCommand = new Command(ShowAddChannelPopup);
            SaveCommand = new Command(Save);
            CancelCommand = new Command(Cancel);
            _widgetViewModel = widgetViewModel;
            // Each option's IsChecked is evaluated against CurrentSelectedWidgetType as it stands
            // during construction, before anything assigns it. OnAppearing and
            // OnWidgetTypeSelected update the flags later.
            WidgetOptions = new List<WidgetOption>()
            {
                new WidgetOption(){ WidgetDisplayName= AppResources.LabelGraph,IsChecked = CurrentSelectedWidgetType == WidgetType.Graph , WidgetType =  WidgetType.Graph},
                new WidgetOption(){ WidgetDisplayName= AppResources.LabelThermometer,IsChecked = CurrentSelectedWidgetType == WidgetType.Odometer , WidgetType =  WidgetType.Odometer}
            };
        }

        public ObservableCollection<ChartData> Channels
        {
            get => _channels;
            set { SetProperty(ref _channels, value); }
        }

        /// <summary>
        /// Copies the given channels into a new collection and checks the option that matches
        /// CurrentSelectedWidgetType. Options that are already checked stay checked.
        /// </summary>
        internal void OnAppearing(IList<ChartData> channels, string dashboardName)
        {
            Channels = new ObservableCollection<ChartData>(channels);
            WidgetName = dashboardName;
            WidgetOptions.ForEach(w =>
            {
                if (w.WidgetType == CurrentSelectedWidgetType)
                    w.IsChecked = true;
            });
        }

        internal void OnDisappearing()
        {
            // Empties the collection in place, so anything bound to Channels sees it cleared.
            Channels.Clear();
        }

        public string WidgetName
        {
            get => _widgetName;
            set => SetProperty(ref _widgetName, value);
        }

        public List<WidgetOption> WidgetOptions { get => _widgetOptions; set => SetProperty(ref _widgetOptions, value); }

        public WidgetType CurrentSelectedWidgetType { get => _currentSelectedWidgetType; set => SetProperty(ref _currentSelectedWidgetType, value); }

        public ICommand AddChannelCommand { get; set; }
        public ICommand SaveCommand { get; set; }
        public ICommand CancelCommand { get; private set; }

        public IWidgetEdited DashboardEditedCalback { get; set; }


        private void ShowAddChannelPopup(object obj)
        {
            _widgetViewModel.AddChannelsCommand.Execute(obj);
        }

        /// <summary>
        /// The first checked option wins, and if none is checked the widget is told
        /// WidgetType.Edit. Example: with Thermometer checked, OnWidgetChanged receives
        /// WidgetType.Odometer.
        /// </summary>
        private void Save(object obj)
        {
            var selectedWidgetOption = WidgetOptions.FirstOrDefault(w => w.IsChecked);
            var widgetType = WidgetType.Edit;
            if (selectedWidgetOption != null)
            {
                widgetType = selectedWidgetOption.WidgetType;
            }

            _widgetViewModel.OnWidgetChanged(widgetType);
            GalraLio.AppMessenger.Publish(new DashboardAdvertismentUpdate(true));
        }

        /// <summary>
        /// Closes the dialog without telling the widget of any change.
        /// </summary>
        private void Cancel(object obj)
        {
            BaseViewModel.NavigationService.HideDialog();
            GalraLio.AppMessenger.Publish(new DashboardAdvertismentUpdate(true));
        }

        // Store for on widget type selected
        public void OnWidgetTypeSelected(WidgetOption selectedWidgetOption)
        {
            // Clears every option, records the chosen type, then checks only the chosen option.
            // Afterwards exactly one option is checked, provided the chosen one is in
            // WidgetOptions.
            lock (_touchSyncLock)
            {
                WidgetOptions.ForEach(t => t.IsChecked = false);
                CurrentSelectedWidgetType = selectedWidgetOption.WidgetType;
                selectedWidgetOption.IsChecked = true;
            }
        }

    }
}
