/*
 * Toast message kinds: error, success, warning or info.
 */
namespace NordeTor.UI.Enums
{
    public enum ToastType
    {
        Error,
        Success,
        Warning,
        Info
    }
}
