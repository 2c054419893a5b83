/*
 * Bindable group for the channel editor: one device's name and the list of its channels, each
 * raising a change notification when replaced.
 */
using System.Collections.Generic;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Utilities;
using LorraVex.Common;

namespace NordeTor.UI.ViewModels.Dashboard
{
    public class GroupedChartData : ObservableObject
    {
        private List<ChartData> _chartDataSource;
        private string _deviceName;
        public string DeviceName { get => _deviceName; set => SetProperty(ref _deviceName, value); }

        public List<ChartData> ChartDataSource { get => _chartDataSource; set => SetProperty(ref _chartDataSource, value); }
    }
}
