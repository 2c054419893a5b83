/*
 * Service contract with a single operation that hides the on-screen keyboard.
 */
namespace NordeTor.UI.Interfaces
{
    public interface IKeyboardService
    {
        void HideKeyboard();
    }
}
