// Stands in for the Windows platform's UI thread (the WinUI DispatcherQueue): one thread that runs
// queued work in order, with timers whose ticks run on that thread.
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using Microsoft.Maui.Dispatching;

namespace MauiHost
{
    /// <summary>
    /// The UI thread of this host: a single thread that runs dispatched actions one after another.
    /// It is also the <see cref="SynchronizationContext"/> of that thread, so an await started on
    /// the UI thread continues there.
    /// </summary>
    public sealed class HostDispatcher : IDispatcher
    {
        readonly BlockingCollection<Action> _queue = new();
        readonly Thread _thread;

        /// <summary>
        /// Raised on the UI thread when a dispatched action throws. When no handler sets
        /// <see cref="HostUnhandledExceptionEventArgs.Handled"/>, the exception is thrown again and
        /// ends the process, as an unhandled exception on the WinUI thread does.
        /// </summary>
        public event EventHandler<HostUnhandledExceptionEventArgs> UnhandledException;

        public HostDispatcher(string threadName)
        {
            _thread = new Thread(RunLoop) { Name = threadName, IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// The thread that runs the queue.
        /// </summary>
        public Thread Thread => _thread;

        public bool IsDispatchRequired => Thread.CurrentThread != _thread;

        /// <summary>
        /// Queues the action; false once the dispatcher has shut down.
        /// </summary>
        public bool Dispatch(Action action)
        {
            ArgumentNullException.ThrowIfNull(action);

            try
            {
                return _queue.TryAdd(action);
            }
            catch (InvalidOperationException)
            {
                // The queue no longer takes work after Shutdown.
                return false;
            }
        }

        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            ArgumentNullException.ThrowIfNull(action);

            if (_queue.IsAddingCompleted)
            {
                return false;
            }

            Timer timer = null;
            timer = new Timer(_ =>
            {
                timer.Dispose();
                Dispatch(action);
            });
            timer.Change(delay, Timeout.InfiniteTimeSpan);
            return true;
        }

        public IDispatcherTimer CreateTimer() => new HostDispatcherTimer(this);

        /// <summary>
        /// Stops taking work; the UI thread ends after the actions already queued.
        /// </summary>
        public void Shutdown() => _queue.CompleteAdding();

        void RunLoop()
        {
            SynchronizationContext.SetSynchronizationContext(new HostSynchronizationContext(this));

            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    var args = new HostUnhandledExceptionEventArgs(ex);
                    UnhandledException?.Invoke(this, args);

                    if (!args.Handled)
                    {
                        ExceptionDispatchInfo.Capture(ex).Throw();
                    }
                }
            }
        }
    }

    /// <summary>
    /// An exception that a dispatched action did not catch.
    /// </summary>
    public sealed class HostUnhandledExceptionEventArgs : EventArgs
    {
        public HostUnhandledExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        /// <summary>
        /// True keeps the UI thread running; false (the default) ends the process.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Posts continuations to the UI thread's queue.
    /// </summary>
    sealed class HostSynchronizationContext : SynchronizationContext
    {
        readonly HostDispatcher _dispatcher;

        public HostSynchronizationContext(HostDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback d, object state) => _dispatcher.Dispatch(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (!_dispatcher.IsDispatchRequired)
            {
                d(state);
                return;
            }

            using var done = new ManualResetEventSlim();
            ExceptionDispatchInfo error = null;
            _dispatcher.Dispatch(() =>
            {
                try
                {
                    d(state);
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
                finally
                {
                    done.Set();
                }
            });
            done.Wait();
            error?.Throw();
        }

        public override SynchronizationContext CreateCopy() => this;
    }

    /// <summary>
    /// A timer whose Tick runs on the UI thread. A timer that does not repeat stops after its tick.
    /// </summary>
    sealed class HostDispatcherTimer : IDispatcherTimer
    {
        readonly HostDispatcher _dispatcher;
        readonly Timer _timer;
        TimeSpan _interval;

        public HostDispatcherTimer(HostDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            _timer = new Timer(_ => _dispatcher.Dispatch(OnTick));
        }

        public TimeSpan Interval
        {
            get => _interval;
            set
            {
                _interval = value;

                if (IsRunning)
                {
                    Schedule();
                }
            }
        }

        public bool IsRepeating { get; set; } = true;

        public bool IsRunning { get; private set; }

        public event EventHandler Tick;

        public void Start()
        {
            IsRunning = true;
            Schedule();
        }

        public void Stop()
        {
            IsRunning = false;
            _timer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
        }

        void Schedule() => _timer.Change(_interval, IsRepeating ? _interval : Timeout.InfiniteTimeSpan);

        void OnTick()
        {
            if (!IsRunning)
            {
                return;
            }

            if (!IsRepeating)
            {
                Stop();
            }

            Tick?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Hands out the UI dispatcher on the UI thread and none elsewhere, as a platform does; MAUI
    /// then falls back to the application's dispatcher for objects made on other threads.
    /// </summary>
    sealed class HostDispatcherProvider : IDispatcherProvider
    {
        readonly HostDispatcher _dispatcher;

        public HostDispatcherProvider(HostDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public IDispatcher GetForCurrentThread() => _dispatcher.IsDispatchRequired ? null : _dispatcher;
    }
}
