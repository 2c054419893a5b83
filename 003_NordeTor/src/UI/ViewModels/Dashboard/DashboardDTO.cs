/*
 * Plain data holder for one dashboard: a name, an Id that the constructor sets to 1, and a widget
 * list that starts empty and not null.
 */
using System.Collections.Generic;

namespace NordeTor.UI.ViewModels.Dashboard
{
    public class DashboardDTO
    {
        public DashboardDTO()
        {
            Widgets = new List<WidgetDTO>();
            Id = 1; //Only one dashboard is supported for now.
        }

        public string DashboardName { get; set; }

        public int Id { get; set; }

        public List<WidgetDTO> Widgets { get; set; }
    }
}
