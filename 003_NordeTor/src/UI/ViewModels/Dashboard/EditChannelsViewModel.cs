/*
 * Lets the user edit a widget's channels grouped by device. Assigning ChartDataSource regroups the
 * flat channel list into GroupedChartDataList. Done flattens the groups back, passes them to the
 * widget's OnChannelsEdited, asks the dashboard to resume device updates, closes the dialog and
 * sets the widget type to None.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Microsoft.Maui;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Enums;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Utilities;
using LorraVex.Common;

namespace NordeTor.UI.ViewModels.Dashboard
{
    public class EditChannelsViewModel : ObservableObject
    {
        private ObservableCollection<ChartData> _chartDataSource;
        private ObservableCollection<GroupedChartData> _groupedChartData;
        public EditChannelsViewModel()
        {
            DoneCommand = new Command(Done);
        }

        public ObservableCollection<ChartData> ChartDataSource
        {
            get { return _chartDataSource; }
            // The setter raises no change notification for ChartDataSource itself. Its effect is
            // the regrouping, which notifies through GroupedChartDataList. A null value keeps the
            // previous groups.
            set
            {
                _chartDataSource = value;
                OnChartDataSourceSet(_chartDataSource);
            }
        }
        public ObservableCollection<GroupedChartData> GroupedChartDataList { get => _groupedChartData; set => SetProperty(ref _groupedChartData, value); }

        private void OnChartDataSourceSet(ObservableCollection<ChartData> chartDataSource)
        {
            if (chartDataSource == null)
            {
                return;
            }

            ApplicationLogger._LogInfo(this, "Preparing Groups of channes as per DeviceSN", nameof(OnChartDataSourceSet));

            // Example: channels with serials A, B and A give two groups, A with two channels and B
            // with one. Each group takes its name from the DeviceName of its first channel.
            var deviceSns = chartDataSource.Select(s => s.DeviceSN).Distinct();
            var groupedChartDataSource = new ObservableCollection<GroupedChartData>();

            foreach (var deviceSn in deviceSns)
            {
                var dataList = chartDataSource.Where(c => c.DeviceSN.Equals(deviceSn)).ToList();
                var chartData = new GroupedChartData()
                {
                    DeviceName = dataList.First().DeviceName,
                    ChartDataSource = dataList
                };
                groupedChartDataSource.Add(chartData);
            }

            GroupedChartDataList = groupedChartDataSource;

            ApplicationLogger._LogInfo(this, "Groups Created", nameof(OnChartDataSourceSet));
        }

        public ICommand DoneCommand { get; private set; }

        public IWidgetViewModel WidgetViewModel { get; set; }

        private void Done(object obj)
        {
            ApplicationLogger._LogInfo(this, "Done Clicked", nameof(Done));

            // Without groups the dialog just closes, and the widget is neither updated nor
            // notified.
            if (GroupedChartDataList == null)
            {
                BaseViewModel.NavigationService.HideDialog();
                return;
            }

            this.WidgetViewModel.OnChannelsEdited(GroupedChartDataList.SelectMany(g => g.ChartDataSource).ToList());
            GalraLio.AppMessenger.Publish(new DashboardAdvertismentUpdate(true));
            BaseViewModel.NavigationService.HideDialog();
            this.WidgetViewModel.OnWidgetChanged(WidgetType.None);
        }
    }
}
