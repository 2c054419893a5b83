/*
 * Declares a callback that receives the selected page's integer index.
 */
namespace NordeTor.UI.ViewModels
{
    public interface ITabViewModel
    {
        void OnPagechanged(int selectedPageIndex);
    }
}
