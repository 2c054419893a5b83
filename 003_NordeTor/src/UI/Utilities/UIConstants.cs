namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Constants shared by the UI's services and menus.
    /// </summary>
    public static class UIConstants
    {
        /// <summary>
        /// Name of the SDK's default registration of a service (the unnamed one).
        /// </summary>
        public const string DefaultServicesKey = "";
    }

    /// <summary>
    /// Actions of the connected logger's menu; a menu item's command parameter is the name of one.
    /// </summary>
    public static class LoggerPropertyConstants
    {
        public const string Configure = nameof(Configure);
        public const string LiveData = nameof(LiveData);
        public const string Readout = nameof(Readout);
    }
}

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Positions of the main navigation's sections, as badge messages address them. The desktop
    /// menu lists devices, data files, dashboard, then settings, which holds "more".
    /// </summary>
    public static class TabBarIndex
    {
        public const int More = 3;
    }
}
