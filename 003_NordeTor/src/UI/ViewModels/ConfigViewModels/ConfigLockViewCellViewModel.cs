/*
 * Edits the connected device's configuration lock flag and its password pair, loading both from
 * the device's properties when the cell is built. Toggling the flag writes it to the device at
 * once through SaveProperty. Password text is written only when the password and confirmation
 * match, through TextValueChanged. Each path ends in Validate, which sets IsError and Error and
 * publishes any change in error state.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Resources;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
	public class ConfigLockViewCellViewModel : ConfigViewCellViewModel
	{
		private bool _isConfigLockEnabled;
		public bool IsConfigLockEnabled
		{
			get
			{
				return _isConfigLockEnabled;
			}
			set
			{
				// Only a real change saves, so assigning the value already held writes nothing;
				// the constructor's assignment of true does pass through SaveProperty.
				if (_isConfigLockEnabled != value)
				{
					SetProperty(ref _isConfigLockEnabled, value);
					SaveProperty();
				}
			}
		}
		private string _password;
		public string Password
		{
			get
			{
				return _password;
			}
			set
			{
				SetProperty(ref _password, value);
			}
		}

		private string _confirmPassword;
		public string ConfirmPassword
		{
			get
			{
				return _confirmPassword;
			}
			set
			{
				SetProperty(ref _confirmPassword, value);
			}
		}

		public ConfigLockViewCellViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
		{
			IProperties properties = GalraLio.Session.ConnectedDevice.Device.Properties;
			// A device without an IsConfigLockEnabled property reads as unlocked.
			IsConfigLockEnabled = properties.IsConfigLockEnabled?.Value ?? false;
			if (IsConfigLockEnabled)
			{
				if (!string.IsNullOrEmpty(properties.ConfigPassword?.Value))
				{
					Password = ConfirmPassword = properties.ConfigPassword.Value;
				}
				Validate();
			}
		}

		public override bool Validate()
		{
			IsError = false;
			Error = "";
			// Checks run in order and stop at the first failure, so Error holds one message: empty
			// password, pattern, empty confirmation, then mismatch.
			if (IsConfigLockEnabled)
			{
				if (string.IsNullOrWhiteSpace(Password))
				{
					IsError = true;
					Error = AppResources.EmptyPasswordError;
				}
				else if (!Regex.IsMatch(Password, @"^(?=.*[a-zA-Z])(?=.*[0-9])(?=.*[!@#$%])[a-zA-Z0-9!@#$%]{6,}$"))
				{
					// The pattern needs six or more characters, drawn only from ASCII letters,
					// digits and !@#$%, with at least one of each kind: "abc12!" passes, while
					// "abc123" fails for lacking a symbol.
					IsError = true;
					Error = AppResources.InvalidPasswordError;
				}
				else if (string.IsNullOrEmpty(ConfirmPassword))
				{
					IsError = true;
					Error = AppResources.EmptyConfirmPasswordError;
				}
				else if (!Password.Equals(ConfirmPassword))
				{
					IsError = true;
					Error = AppResources.ConfirmPasswordMimatchError;
				}
			}
			// Runs even when the lock is off, so turning it off clears any earlier error shown.
			NotifyUIForUpdate();
			CompareErrorStateAndPublishMessage();
			return !IsError;
		}

		internal void TextValueChanged()
		{
			// A null password compares false here, so nothing is written until both fields hold
			// the same text.
			if (Password?.Equals(ConfirmPassword) == true)
			{
				IDeviceProperty<string> configPassword = GalraLio.Session.ConnectedDevice.Device.Properties.ConfigPassword;
				if (configPassword == null)
				{
					// Returning here also skips Validate, so the previous error state stays in
					// place.
					return;
				}
				configPassword.Value = Password;
			}
			Validate();
		}

		public override void SaveProperty()
		{
			IDeviceProperty<bool> isConfigLockEnabled = GalraLio.Session.ConnectedDevice.Device.Properties.IsConfigLockEnabled;
			// Without the device property, neither the write nor Validate happens.
			if (isConfigLockEnabled == null)
			{
				return;
			}
			isConfigLockEnabled.Value = IsConfigLockEnabled;
			Validate();
		}

		/// <summary>
		/// Empty, so configuration update messages never refresh this cell.
		/// </summary>
		public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
		{ }
	}
}
