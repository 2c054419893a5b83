using Microsoft.Maui.Devices;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// A synchronous Command, the counterpart of <see cref="AsyncCommand"/>
    /// </summary>
    public class Command : ICommand
    {
        #region Publics

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="execute">Execution code</param>
        /// <param name="handleTapEventWhileProcessing">If set to <see langword="true"/> - will allow the command to fire many times quickly, otherwise command will fire only once every 750 MilliSeconds</param>
        /// <param name="canExecute">CanExecute code</param>
        public Command(Action<object> execute,
                       bool handleTapEventWhileProcessing = false,
                       Func<object, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _allowQuickActions = handleTapEventWhileProcessing;
            _canExecute = canExecute;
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
            // Same Android-only 750 ms window as the asynchronous command.
            if (DeviceInfo.Current.Platform == DevicePlatform.Android)
            {
                if (_isExecuting && !_allowQuickActions)
                {
                    return;
                }

                _isExecuting = true;

                if (CanExecute(parameter))
                {
                    _execute(parameter);
                }

                Task.Run(async () =>
                {
                    await Task.Delay(_delayInMilliseconds);
                }).ContinueWith((arg) => _isExecuting = false);
            }
            else
            {
                if (CanExecute(parameter))
                {
                    _execute(parameter);
                }
            }
        }

        /// <summary>
        /// Raises <see cref="CanExecuteChanged"/> so bound controls ask CanExecute again
        /// </summary>
        public void ChangeCanExecute()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Privates

        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;
        private readonly bool _allowQuickActions;
        private readonly int _delayInMilliseconds = 750;
        private bool _isExecuting;
        #endregion
    }
}
