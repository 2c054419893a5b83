/*
 * App navigation style: tabs or master-detail.
 */
namespace NordeTor.UI.Enums
{
    public enum NavigationType
    {
        TabNavigation,
        MasterDetailNavigation
    }
}
