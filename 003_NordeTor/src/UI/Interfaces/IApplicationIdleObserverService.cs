/*
 * Idle observer control: set the maximum idle time in seconds, start, stop or restart.
 */
namespace NordeTor.UI.Interfaces
{
    public interface IApplicationIdleObserverService
    {
        void ChangeMaxIdleTime(int seconds);
        void Start();
        void Stop();
        void Restart();
    }

}
