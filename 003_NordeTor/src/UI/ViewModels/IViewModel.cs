/*
 * Declares async initialization, appearing and disappearing hooks, and disposal through
 * IDisposable.
 */
using System.Threading.Tasks;

namespace NordeTor.UI.ViewModels
{
    public interface IViewModel : System.IDisposable
    {
        Task InitializeAsync();
        void OnAppearing();
        void OnDisAppearing();
    }
}
