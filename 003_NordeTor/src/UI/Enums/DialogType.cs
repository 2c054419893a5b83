/*
 * Dialog kinds: plain, indeterminate or determinate.
 */
namespace NordeTor.UI.Enums
{
    public enum DialogType
    {
        Plain, 
        Indeterminate, 
        Determinate
    }
}
