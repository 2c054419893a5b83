/*
 * Backs a three-choice dialog for stopping a logger. Each command awaits the UserAction callback
 * with Stop, Cancel or Pause, so whoever sets that callback handles the answer.
 */
using NordeTor.UI.Enums;
using NordeTor.UI.Utilities;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.DeviceDetails
{
    public class StopLoggerCmdBtnRestartViewModel : BaseViewModel
    {
        /// <summary>
        /// Gets or sets the dialog UI to show to the user for response.
        /// </summary>
        public Func<StopLoggerBtnRestartUserChoice, Task> UserAction { get; set; }
        #region Commands
        public ICommand StopLoggerCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand PauseLoggerCommand { get; set; }
        #endregion
        /// <summary>
        /// UserAction must be assigned before any command runs, because invoking a null delegate
        /// throws a NullReferenceException.
        /// </summary>
        public StopLoggerCmdBtnRestartViewModel()
        {
            StopLoggerCommand = new AsyncCommand(StopLoggerTapped);
            CancelCommand = new AsyncCommand(CancelTapped);
            PauseLoggerCommand = new AsyncCommand(PauseLoggerTapped);
        }

        private async Task StopLoggerTapped()
        {
            await UserAction(StopLoggerBtnRestartUserChoice.Stop);
        }

        private async Task CancelTapped()
        {
            await UserAction(StopLoggerBtnRestartUserChoice.Cancel);
        }

        private async Task PauseLoggerTapped()
        {
            await UserAction(StopLoggerBtnRestartUserChoice.Pause);
        }
    }
}
