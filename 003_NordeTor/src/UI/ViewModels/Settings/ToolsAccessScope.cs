/*
 * Four access scope levels; NONE is zero, the enum's default value.
 */
namespace NordeTor.UI.ViewModels.Settings
{
    public enum ToolsAccessScope
    {
        NONE,
        CUST,
        DEV,
        FULL
    }
}
