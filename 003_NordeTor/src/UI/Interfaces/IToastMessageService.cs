/*
 * Service contract with a single operation that shows a toast with a message.
 */
namespace NordeTor.UI.Interfaces
{
    public interface IToastMessageService
    {
        void Show(string message);
    }
}
