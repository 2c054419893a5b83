/*
 * Backs the modal that sets or clears the password of the connected logger. Setting checks the
 * length and the allowed characters, closes the modal, and asks the device service to apply the
 * password behind a progress dialog. On success it stores the password in secure storage under the
 * device serial number, marks the device details view model as locked, and refreshes the connected
 * device view. Reset follows the same path with an empty password. Invalid characters are reported
 * through the InvalidPassword handler, which the constructor wires to a message dialog.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.EventArguments;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Utilities;
using LorraVex.Devices.Properties;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels
{
    public class PasswordViewModel : BaseViewModel
    {
        /// <summary>
        /// Passed to the validation message dialogs as their callback.
        /// </summary>
        public Action EntryKeyboardDelegate;
        public ICommand SetPasswordCommand { get; set; }
        public ICommand ResetPasswordCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        private bool _isLocked;
        public bool IsLocked
        {
            get => _isLocked;
            set => SetProperty(ref _isLocked, value);
        }

        private string _password;
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        private readonly AnalyticsDispatcher _analyticsDispatcher;

        /// <summary>
        /// Resolved from the container when this instance is created; its IsLocked seeds this
        /// view's state and is updated after a set or reset succeeds.
        /// </summary>
        private DeviceDetailsViewModel vm = Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>();
        public PasswordViewModel()
        {
            SetPasswordCommand = new Command(SetPasswordTapped);
            ResetPasswordCommand = new Command(ResetPasswordTapped);
            CancelCommand = new Command(CancelTapped);
            Password = "";
            IsLocked = vm.IsLocked;
            // Routes reports of invalid characters from IsValidPassword to a message dialog;
            // replacing this handler changes how they are shown.
            InvalidPassword = new EventHandler<InvalidPasswordCharacterEventArgs>(InvalidCharacterEntered);
            _analyticsDispatcher = Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();
        }

        #region Events
        public EventHandler<InvalidPasswordCharacterEventArgs> InvalidPassword { get; set; }

        private void InvalidCharacterEntered(object sender, InvalidPasswordCharacterEventArgs args)
        {
            DialogService.ShowMessage(Resources.AppResources.TitleInvalidPassword, Resources.AppResources.MessageInvalidCharacter, "", Resources.AppResources.ButtonOK, EntryKeyboardDelegate);
        }

        #endregion
        private void CancelTapped(object obj)
        {
            NavigationService.RemoveModalPageAsync();
        }

        private async void SetPasswordTapped(object obj)
        {
            // Accepts 4 to 10 characters inclusive: "abc" (3 characters) is cleared and rejected,
            // while "abcd" passes on to the character check.
            if (Password.Length < 4 || Password.Length > 10)
            {
                Password = "";
                await DialogService.ShowMessage(Resources.AppResources.TitlePassword, Resources.AppResources.MessageNoPasswordSupplied, "", Resources.AppResources.ButtonOK, EntryKeyboardDelegate);
                return;
            }
            // The validator has already shown its own dialog, so this path just stops and keeps
            // the entry.
            if (IsValidPassword() == false)
            {
                return;
            }
            // The modal closes before the device is contacted, so the progress and result dialogs
            // appear over the page beneath it.
            await GoBack();
            var _deviceService = Bootstrapper.Container.GetInstance<IDeviceService>();

            // Read before SetPassword so that the final message can tell a changed password from a
            // newly set one.
            var IsPasswordAlreadySet = GalraLio.Session.ConnectedDevice.Device.Properties.IsPasswordLocked.Value;
            await DialogService.ShowInderminate(Resources.AppResources.TitlePassword, Resources.AppResources.MessageSettingPassword);
            var result = await _deviceService.SetPassword(Password);
            await NavigationService.HideDialog();
            if (result)
            {
                // Saved under the connected device's serial number so each device keeps its own
                // entry; the service is cast to the concrete DeviceService to reach
                // ConnectedDevice.
                SecureStorageUtility.LoggerPassword[((_deviceService as BL.Services.DeviceService)
                .ConnectedDevice.Properties).SerialNumber.Value] = Password;
                vm.IsLocked = true;
                (GalraLio.Session.ConnectedDevice as ViewModels.Devices.DeviceInfoViewModel).Refresh(GalraLio.Session.ConnectedDevice.Device);
                string messageToShown = IsPasswordAlreadySet ? Resources.AppResources.MessagePasswordChanged :
                    Resources.AppResources.MessagePasswordSet;
                await DialogService.ShowMessage(Resources.AppResources.TitlePassword, messageToShown, string.Empty, Resources.AppResources.ButtonOK);
                RecordEvent("Logger_Passkey_Set");
                RecordMixpanelEvent("HC_Logger_PassKey_Set", "Connected",
                    GetDeviceAnalyticsProperties(GalraLio.Session.ConnectedDevice.Device));
            }
            else
            {
                await DialogService.ShowMessage(Resources.AppResources.TitlePassword, Resources.AppResources.ErrorErrorWhileChangingPassword, "", Resources.AppResources.ButtonOK);
            }
            // Cleared after either outcome so the entered password does not stay in the bound
            // field.
            Password = "";
        }

        private async void ResetPasswordTapped(object obj)
        {
            await GoBack();
            var _deviceService = Bootstrapper.Container.GetInstance<IDeviceService>();
            await DialogService.ShowInderminate(Resources.AppResources.TitlePassword, Resources.AppResources.MessageResettingPassword);
            // Clearing first makes the empty string the value sent to the device, which is how the
            // reset is expressed.
            Password = "";
            var result = await _deviceService.SetPassword(Password);
            await NavigationService.HideDialog();
            if (result)
            {
                vm.IsLocked = false;
                (GalraLio.Session.ConnectedDevice as ViewModels.Devices.DeviceInfoViewModel).Refresh(GalraLio.Session.ConnectedDevice.Device);
                    // The stored entry is emptied rather than removed (secure storage takes no
                    // null value; an empty one reads as no password).
                    SecureStorageUtility.LoggerPassword[((_deviceService as BL.Services.DeviceService).
                    ConnectedDevice.Properties).SerialNumber.Value] = string.Empty;
               await DialogService.ShowMessage(Resources.AppResources.TitlePassword, Resources.AppResources.MessagePasswordReset, string.Empty, Resources.AppResources.ButtonOK);
                RecordEvent("Logger_Passkey_Cleared");
                RecordMixpanelEvent("HC_Logger_PassKey_Cleared", "Connected",
                    GetDeviceAnalyticsProperties(GalraLio.Session.ConnectedDevice.Device));
            }
            else
            {
                await DialogService.ShowMessage(Resources.AppResources.TitlePassword, Resources.AppResources.ErrorErrorWhileResettingPassword, string.Empty, Resources.AppResources.ButtonOK);
            }
        }

        /// <summary>
        /// Virtual so a subclass can change how the modal is dismissed before the device call.
        /// </summary>
        protected virtual async Task GoBack()
        {
            await NavigationService.RemoveModalPageAsync();
        }

        private void RecordEvent(string eventName)
        {
            // No event is recorded when the dispatcher could not be resolved, and every event
            // carries the scene "Connected".
            _analyticsDispatcher?.RecordEvent(eventName, new Dictionary<string, string>{
                { "Scene", "Connected"},});
        }

        private bool IsValidPassword()
        {
            char[] allowed_special_chars = new char[]{'!', '@', '#', '$', '%'};
            bool IsValid = true;
            // Stops at the first character that is not a letter, a digit or one of the five listed
            // symbols; "ab c1" fails at the space and reports it. Char.IsLetterOrDigit also
            // accepts non-ASCII letters such as "é".
            for (int i = 0; i < Password.Length; i++)
            {
                if (!allowed_special_chars.Contains(Password[i]) && !Char.IsLetterOrDigit(Password[i]))
                {
                    InvalidPassword?.Invoke(this, new InvalidPasswordCharacterEventArgs(Password[i]));
                    IsValid = false;
                    break;
                }
            }
            return IsValid;
        }
    }
}
