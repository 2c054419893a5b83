namespace HOBOconnect.ViewModels;

/// <summary>
/// The main menu sections by position: the desktop menu lists Devices, data files and dashboards
/// in this order, so a selected page index compares directly with these values.
/// </summary>
public enum ViewType
{
    DevicesView,
    DataFilesView,
    DashboardView
}
