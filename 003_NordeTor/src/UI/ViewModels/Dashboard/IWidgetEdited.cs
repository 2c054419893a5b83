/*
 * Declares callbacks for a named dashboard's edited channel collection and for changes of widget
 * type.
 */
using NordeTor.UI.Enums;
using NordeTor.UI.Models.Chart;
using System.Collections.ObjectModel;

namespace NordeTor.UI.ViewModels.Dashboard
{
    public interface IWidgetEdited
    {
        void OnChannelsEdited(ObservableCollection<ChartData> dashboardChannels, string DashboardName);
        void OnWidgetChanged(WidgetType widgetType);

    }
}
