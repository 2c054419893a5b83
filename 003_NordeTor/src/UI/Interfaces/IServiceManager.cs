/*
 * Service contract with a single operation that takes services down.
 */
namespace NordeTor.UI.Interfaces
{
    public interface IServiceManager
    {
        void TakeDown();
    }
}
