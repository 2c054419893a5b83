using Microsoft.Maui.Devices;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// An asynchronous Command
    /// </summary>
    public class AsyncCommand : ICommand
    {
        #region Publics

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="execute">Execution code</param>
        /// <param name="canExecute">CanExecute code</param>
        /// <param name="onException">Exception handling code</param>
        /// <param name="allowQuickActions">If set to <see langword="true"/> - will allow the command to fire many times quickly, otherwise command will fire only once every 750 MilliSeconds</param>
        /// <param name="continueOnCapturedContext">If set to <see langword="true"/>, uses SynchronizationContext to return to main thread. Otherwise command will execute on separate thread</param>
        public AsyncCommand(Func<Task> execute,
                            Func<object, bool> canExecute = null,
                            Action<Exception> onException = null,
                            bool allowQuickActions = false,
                            bool continueOnCapturedContext = false)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
            _onException = onException;
            _allowQuickActions = allowQuickActions;
            _continueOnCapturedContext = continueOnCapturedContext;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Gets raised when CanExecute is changed
        /// </summary>
        public event EventHandler CanExecuteChanged;
        #endregion

        #region Commands

        /// <summary>
        /// Executes when CanExecute is called
        /// </summary>
        /// <param name="parameter">Command Parameter</param>
        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter);

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="parameter">Command Parameter</param>
        public void Execute(object parameter)
        {
            // Throttling applies only on Android; on other platforms every call runs whenever
            // CanExecute allows.
            if (DeviceInfo.Current.Platform == DevicePlatform.Android)
            {
                if (_isExecuting && !_allowQuickActions)
                {
                    return;
                }

                // The flag is set before CanExecute is checked, so a tap rejected by CanExecute
                // still blocks further taps for the window.
                _isExecuting = true;

                if (CanExecute(parameter))
                {
                    // _execute() runs synchronously up to its first await before the task is
                    // handed on.
                    CommandUtility.SafeFireAndForget(_execute(), _onException, _continueOnCapturedContext);

                }
                // The flag clears 750 ms after this call on a thread-pool continuation, however
                // long _execute runs. A slow task can be started again once the window passes.
                Task.Run(async () =>
                {
                    await Task.Delay(_delayInMilliseconds);
                }).ContinueWith((arg) => _isExecuting = false);
            }
            else
            {
                if (CanExecute(parameter))
                {
                    CommandUtility.SafeFireAndForget(_execute(), _onException, _continueOnCapturedContext);
                }
            }
        }

        #endregion

        #region Overrides
        #endregion

        #region Privates

        private readonly Func<Task> _execute;
        private readonly Func<object, bool> _canExecute;
        private readonly Action<Exception> _onException;
        private readonly bool _allowQuickActions;
        private readonly bool _continueOnCapturedContext;
        private readonly int _delayInMilliseconds = 750;
        private bool _isExecuting;
        #endregion
    }

    /// <summary>
    /// An asynchronous Command
    /// </summary>
    public class AsyncCommand<T> : ICommand
    {
        #region Publics
        public AsyncCommand(ICommand retryUploadCommand)
        {
            _retryUploadCommand = retryUploadCommand;
            _execute = parameter =>
            {
                _retryUploadCommand.Execute(parameter);
                return Task.CompletedTask;
            };
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="execute">Execution code</param>
        /// <param name="canExecute">CanExecute code</param>
        /// <param name="onException">Exception handling code</param>
        /// <param name="allowQuickActions">If set to <see langword="true"/> - will allow the command to fire many times quickly, otherwise command will fire only once every 750 MilliSeconds</param>
        /// <param name="continueOnCapturedContext">If set to <see langword="true"/>, uses SynchronizationContext to return to main thread. Otherwise command will execute on separate thread</param>
        public AsyncCommand(Func<T, Task> execute,
                            Func<object, bool> canExecute = null,
                            Action<Exception> onException = null,
                            bool allowQuickActions = false,
                            bool continueOnCapturedContext = false)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
            _onException = onException;
            _allowQuickActions = allowQuickActions;
            _continueOnCapturedContext = continueOnCapturedContext;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Gets raised when CanExecute is changed
        /// </summary>
        public event EventHandler CanExecuteChanged;
        #endregion

        #region Commands

        /// <summary>
        /// Executes when CanExecute is called
        /// </summary>
        /// <param name="parameter">Command Parameter</param>
        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter);

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="parameter">Command Parameter</param>
        public void Execute(object parameter)
        {
            // Same Android-only 750 ms window as the non-generic command.
            if (DeviceInfo.Current.Platform == DevicePlatform.Android)
            {
                if (_isExecuting && !_allowQuickActions)
                {
                    return;
                }

                // Set even when CanExecute then refuses, so a rejected tap also starts the window.
                _isExecuting = true;

                if (CanExecute(parameter))
                {
                    // The parameter is cast to T. An object of another type throws
                    // InvalidCastException, and null throws when T is a non-nullable value type.
                    CommandUtility.SafeFireAndForget(_execute((T)parameter), _onException, _continueOnCapturedContext);
                }
                // Clears on a timer from this call, not when the task finishes.
                Task.Run(async () =>
                {
                    await Task.Delay(_delayInMilliseconds);
                }).ContinueWith((arg) => _isExecuting = false);
            }
            else
            {
                if (CanExecute(parameter))
                {
                    CommandUtility.SafeFireAndForget(_execute((T)parameter), _onException, _continueOnCapturedContext);
                }
            }
        }

        #endregion

        #region Overrides
        #endregion

        #region Privates

        private readonly Func<T, Task> _execute;
        private readonly Func<object, bool> _canExecute;
        private readonly Action<Exception> _onException;
        private readonly bool _allowQuickActions;
        private readonly bool _continueOnCapturedContext;
        private bool _isExecuting;
        private readonly ICommand _retryUploadCommand;
        private readonly int _delayInMilliseconds = 750;
        #endregion
    }
}
