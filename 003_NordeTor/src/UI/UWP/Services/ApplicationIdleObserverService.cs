using System.Timers;
using NordeTor.BL.Helpers; // For GalraLio

namespace NordeTor.UI.UWP.Services
{
    /// <summary>
    /// Application Idle Observer Service
    /// </summary>
    /// <seealso cref="NordeTor.UI.Interfaces.IApplicationIdleObserverService" />
    public class ApplicationIdleObserverService : NordeTor.UI.Interfaces.IApplicationIdleObserverService
    {
        /// <summary>
        /// The _is started state
        /// </summary>
        private bool _isStarted;

        /// <summary>
        /// The _application idle countdowntimer
        /// </summary>
        private readonly System.Timers.Timer _applicationIdleCountdowntimer = new System.Timers.Timer() { AutoReset = true, Interval = Convert.ToDouble(300000) };

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationIdleObserverService"/> class.
        /// </summary>
        public ApplicationIdleObserverService()
        {
            _applicationIdleCountdowntimer.Elapsed += OnApplicationIdle;
        }

        /// <summary>
        /// Changes the maximum idle time.
        /// </summary>
        /// <param name="seconds">The seconds.</param>
        public void ChangeMaxIdleTime(int seconds)
        {
            // A zero or negative value makes the timer's Interval setter throw before the restart.
            _applicationIdleCountdowntimer.Interval = seconds * 1000; //Convert Seconds To Milliseconds
            Restart();
        }

        /// <summary>
        /// Starts the instance.
        /// </summary>
        public void Start()
        {
            _applicationIdleCountdowntimer.Start();
            _isStarted = true;
        }

        /// <summary>
        /// Restarts the instance.
        /// </summary>
        public void Restart()
        {
            // Restart has no effect until Start has been called, so changing the idle time never
            // starts the timer on its own.
            if (_isStarted)
            {
                // Stopping and starting again resets the countdown to the full interval, which is
                // how activity delays the idle message.
                _applicationIdleCountdowntimer.Stop();
                _applicationIdleCountdowntimer.Start();
            }
        }

        /// <summary>
        /// Stops the instance.
        /// </summary>
        public void Stop()
        {
            _applicationIdleCountdowntimer.Stop();
            _isStarted = false;
        }

        /// <summary>
        /// Called when [application idle].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ElapsedEventArgs"/> instance containing the event data.</param>
        private void OnApplicationIdle(object? sender, ElapsedEventArgs e)
        {
            // The message carries no payload. The timer raises Elapsed on a pool thread, so
            // subscribers must not assume the UI thread.
            GalraLio.AppMessenger.Publish<NordeTor.BL.Messages.ApplicationIdleMessage>(null);
        }
    }
}
