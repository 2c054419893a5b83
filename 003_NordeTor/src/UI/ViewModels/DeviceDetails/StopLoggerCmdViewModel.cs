/*
 * Backs a yes/no dialog for stopping a logger and passes Stop or Cancel to the UserAction callback
 * that handles the answer.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Enums;
using NordeTor.UI.Utilities;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.DeviceDetails
{
    public class StopLoggerCmdViewModel : BaseViewModel
    {
        /// <summary>
        /// Gets or sets the dialog UI to show to the user for response.
        /// </summary>
        public Func<StopLoggerUserChoice, Task> UserAction { get; set; }
        #region Commands
        public ICommand YesStopLoggerCommand { get; set; }
        public ICommand NoStopLoggerCommand { get; set; }
        #endregion
        public StopLoggerCmdViewModel()
        {
            // UserAction must be set before either command runs, because invoking a null delegate
            // throws.
            YesStopLoggerCommand = new AsyncCommand(YesStopLoggerTapped);
            NoStopLoggerCommand = new AsyncCommand(NoStopLoggerTapped);
        }

        /// <summary>
        /// Only the Stop choice records an analytics event, built from the connected device's
        /// properties, before the callback is awaited; Cancel just passes its choice on.
        /// </summary>
        private async Task YesStopLoggerTapped()
        {
            RecordMixpanelEvent("HC_Stop_Logger", "Connected", GetDeviceAnalyticsProperties(GalraLio.Session.ConnectedDevice.Device));
            await UserAction(StopLoggerUserChoice.Stop);
        }

        private async Task NoStopLoggerTapped()
        {
            await UserAction(StopLoggerUserChoice.Cancel);
        }
    }
}
