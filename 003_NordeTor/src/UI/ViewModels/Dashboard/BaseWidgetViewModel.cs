/*
 * Base view model for a dashboard widget that holds its id, its dashboard, its display flags and
 * its type, and raises change notifications through SetProperty. Setting WidgetType also derives
 * IsInEditMode, so the two flags cannot drift apart.
 */
using System.Runtime.CompilerServices;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.ViewModels;
using LorraVex.Common;
using NordeTor.UI.Enums;

namespace NordeTor.UI.ViewModels.Dashboard
{
    public abstract class BaseWidgetViewModel : ObservableObject
    {
        string _widgetName;
        bool _showAddChannelsButton;
        protected WidgetRepository _repository;
        private WidgetType _widgetType;
        private bool _isDefaultWidget;
        bool _isInEditMode;

        public BaseWidgetViewModel(int identyfier, int dashboardId, WidgetType widgetType)
        {
            WidgetID = identyfier;
            DashboardId = dashboardId;
            WidgetType = widgetType;
            _repository = new WidgetRepository();
        }

        /// <summary>
        /// Example: assigning WidgetType.Edit sets IsInEditMode to true, and any other type sets it
        /// to false. The constructor assigns through this setter, so the flag is already correct
        /// after construction.
        /// </summary>
        public WidgetType WidgetType { get => _widgetType; set { SetProperty(ref _widgetType, value); IsInEditMode = _widgetType == WidgetType.Edit; } }
        public bool IsInEditMode { get => _isInEditMode; set => SetProperty(ref _isInEditMode, value); }
        public int WidgetID { get; set; }

        public int DashboardId { get; protected set; }

        public string WidgetName { get => _widgetName; set => SetProperty(ref _widgetName, value); }

        public bool ShowAddChannelsButton { get => _showAddChannelsButton; set => SetProperty(ref _showAddChannelsButton, value); }

        public bool IsDefaultWidget { get => _isDefaultWidget; set => SetProperty(ref _isDefaultWidget, value); }
    }
}
