/*
 * Supplies IKeyboardService on this platform; HideKeyboard returns without acting.
 */
using NordeTor.UI.Interfaces;

namespace NordeTor.UI.UWP.Services
{
    public class KeyboardService : IKeyboardService
    {
        public void HideKeyboard()
        {
        }
    }
}
