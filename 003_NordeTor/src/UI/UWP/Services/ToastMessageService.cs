/*
 * Implements the toast interface with a Show method whose body is empty.
 */
using NordeTor.UI.Interfaces;

namespace NordeTor.UI.UWP.Services;

public class ToastMessageService : IToastMessageService
{
    public void Show(string message)
    {
    }
}
