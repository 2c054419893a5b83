/*
 * Declares a dashboard widget view model that receives device updates, channel add, remove and
 * edit calls, and widget type and theme changes, and exposes its chart data and channel limit.
 */
using NordeTor.UI.Enums;
using NordeTor.UI.Models.Chart;
using LorraVex.Devices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.Dashboard
{
    public interface IWidgetViewModel
    {
        void OnUpdate(IList<IDevice> devices);
        int WidgetID { get; }
        string WidgetName { get; set; }
        WidgetType TypeOfWidget { get; set; }
        int MaximumNumberOfChannels { get; }
        ICommand AddChannelsCommand { get; }
        /// <summary>
        /// The parameter defaults to WidgetType.None, so callers may omit it.
        /// </summary>
        void OnWidgetChanged(WidgetType widgetType = WidgetType.None);
        void OnChannelSelected(ChartData newChartDataSource);
        /// <summary>
        /// Removal goes by a string tag, not by ChartData instance.
        /// </summary>
        void OnChannelRemoved(string tag);
        void OnChannelsEdited(IList<ChartData> chartDataSource);
        ObservableCollection<ChartData> ChartDataSource { get; }
        void OnThemeChanged(BL.Messages.Theme newTheme);
        bool HasAnyChannels { get; set; }
    }
}
