/*
 * Lets the user enter, save or reset a user calibration factor on the connected logger.
 * OnAppearing picks the channel number and the local property key from the device model, and both
 * the save and reset commands use them, so it has to run before either command. Save checks the
 * text, then sends SETPARAMS with the factor and the current time, and on success stores the value
 * under that key. Reset sends RESETPARAMS for the channel and removes the key. Every outcome
 * clears the entry, closes the modal page and shows a result message.
 */
using CommunityToolkit.Mvvm.Input;
using NordeTor.BL.Helpers;
using NordeTor.UI.Constants;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Constants;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using System.Windows.Input;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.MX2300Calibration
{
	public class UserCalibrationFactorViewModel : BaseViewModel
	{
		public AsyncRelayCommand ClosePopupCommand { get; private set; }
		public AsyncRelayCommand ResetCalibrationCommand { get; private set; }
		public AsyncRelayCommand ProceedClickedCommand { get; private set; }
		public AsyncRelayCommand InfoClickedCommand { get; private set; }

		private string _userCalibrationFactorValue;
		public string UserCalibrationFactorValue
		{
			get { return _userCalibrationFactorValue; }
			set { SetProperty(ref _userCalibrationFactorValue, value); }
		}

		private string _userCalibrationEntryError;
		public string UserCalibrationEntryError
		{
			get { return _userCalibrationEntryError; }
			set { SetProperty(ref _userCalibrationEntryError, value); }
		}

		public ICommand ValidateCommand { get; private set; }

		private short channelID;
		private string propKey;
		public UserCalibrationFactorViewModel()
		{
			UserCalibrationEntryError = string.Empty;
			InfoClickedCommand = new AsyncRelayCommand(OpenInfoPopup);
			ClosePopupCommand = new AsyncRelayCommand(HideUserCalibrationPopup);
			ResetCalibrationCommand = new AsyncRelayCommand(ResetCalibrationFactorClicked);
			ProceedClickedCommand = new AsyncRelayCommand(SaveUserCalibrationClicked);

			// Lets the view trigger the same range check that Proceed runs, without sending
			// anything to the device.
			ValidateCommand = new Command(() => {
				ValidateUserCalibFactor();
			});
		}

		public override void OnAppearing()
		{
			base.OnAppearing();

			// Channel sent with both SETPARAMS and RESETPARAMS: 6 for the PAR and silicon
			// radiation loggers and their backups, 5 for MX_PAR_LGR, and 0 for any other model.
			channelID = GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value switch
			{
				LoggerModel.PAR_LGR or LoggerModel.PAR_LGR_BACKUP => (short)6,
				LoggerModel.SILICON_RADIATION or LoggerModel.SILICON_RADIATION_BACKUP => (short)6,
				LoggerModel.MX_PAR_LGR  => 5,
				_ => 0,
			};
			// MX_PAR_LGR shares the PAR key, so it also stores its factor under
			// UserPARCalibrationFactor; an unlisted model gets an empty key.
			propKey = GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value switch
			{
				LoggerModel.PAR_LGR or LoggerModel.PAR_LGR_BACKUP => "UserPARCalibrationFactor",
				LoggerModel.SILICON_RADIATION or LoggerModel.SILICON_RADIATION_BACKUP => "UserSRCalibrationFactor",
				LoggerModel.MX_PAR_LGR => "UserPARCalibrationFactor",
				_ => ""
			};
		}

		/// <summary>
		/// Clears the typed value and the error before leaving, so the form starts blank when it is
		/// next displayed. On Android the dialog is hidden before the modal page is removed.
		/// </summary>
		private async Task HideUserCalibrationPopup()
		{
			UserCalibrationFactorValue = String.Empty;
			UserCalibrationEntryError= String.Empty;
			if(DeviceInfo.Current.Platform == DevicePlatform.Android)
			{
				await DialogService.Hide();
			}
			await NavigationService.RemoveModalPageAsync();
		}

		private async Task SaveUserCalibrationClicked()
		{
			// Goes on only when ValidateUserCalibFactor leaves no error, so float.Parse below sees
			// text that has already parsed as a number from 0.5 to 1.5.
			if (Validate())
			{
				var device = GalraLio.Session.ConnectedDevice.Device;
				await DialogService.ShowInderminate(AppResources.UserCalibrationFactor, AppResources.SavingUserCalibrationFactorMessage, string.Empty);

				// Seconds since the Unix epoch in UTC, narrowed to uint; the same number goes to
				// the device and is kept as CalibrationDate.
				var currentEpoch = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

				// Device parameter name, which differs from propKey. For example, MX_PAR_LGR sends
				// UWPARUserFactor but stores its value locally under UserPARCalibrationFactor.
				var fieldName = device.Properties.ModelNumber.Value switch
				{
					LoggerModel.PAR_LGR or LoggerModel.PAR_LGR_BACKUP => "PARUserFactor",
					LoggerModel.SILICON_RADIATION or LoggerModel.SILICON_RADIATION_BACKUP => "SRUserFactor",
					LoggerModel.MX_PAR_LGR => "UWPARUserFactor",
					_ => ""
				};

				// Send Dev cmd here
				byte[] commandData = ParameterSerializer.Serialize(new Dictionary<string, object>()
				{
					{ "CalibrationEpochTime", currentEpoch },
					{ fieldName, float.Parse(UserCalibrationFactorValue) }
				}, channelID);
				var commandSETPARAMS = new CommandSETPARAMS(NorsaFen.Current.Logger, commandData);
				CommandResponse result = await ((Device)device).ExecuteCommand(commandSETPARAMS, CancellationToken.None);
				await DialogService.Hide();

				// A null response fails the same way as a non-OK status, and nothing is stored
				// locally, so the saved factor changes only after the device accepts it.
				if (result is null || result.CommandStatus != STATUS_CODES.STATUS_OK)
				{
					await HideUserCalibrationPopup();
					await DialogService.ShowMessage(AppResources.UserCalibrationFactor, AppResources.ErrorSettingCalibration,
															string.Empty, AppResources.ButtonNameOk, async () =>
															{
																await DialogService.Hide();
															});
					return;
				}

				// The value is parsed here, before HideUserCalibrationPopup clears
				// UserCalibrationFactorValue, so the success message below reads it from
				// userCalibration.
				var userCalibration = new PARCalibration()
				{
					CalibrationDate = currentEpoch,
					CalibrationValue = float.Parse(UserCalibrationFactorValue)
				};
				device.Properties.SetValue(propKey, userCalibration);
				device.Properties[propKey].Commit();

				await HideUserCalibrationPopup();
				await DialogService.ShowMessage(AppResources.UserCalibrationFactor, AppResources.MessageCalibrationSuccess,
														$"{AppResources.UserCalibrationFactorSet} {userCalibration.CalibrationValue}",
														AppResources.ButtonNameOk, async () =>
														{
															await DialogService.Hide();
														});

				RecordMixpanelEvent("HC_User_Calibration_Factor_Proceed", "User Calibration Factor");
			}
		}

		private async Task ResetCalibrationFactorClicked()
		{
			await DialogService.ShowInderminate(AppResources.UserCalibrationFactor, AppResources.ResettingUserCalibrationFactorMessage, string.Empty);
			var device = GalraLio.Session.ConnectedDevice.Device;
			//Send reset cmd here with 6 which will reset PAR user calibration
			var commandRESETPARAMS = new CommandRESETPARAMS(NorsaFen.Current.Logger, channelID);
			CommandResponse result = await ((Device)device).ExecuteCommand(commandRESETPARAMS, CancellationToken.None);
			await DialogService.Hide();

			// On failure the local key stays as it was; propKey is removed only after an OK
			// status.
			if (result is null || result.CommandStatus != STATUS_CODES.STATUS_OK)
			{
				await HideUserCalibrationPopup();
				await DialogService.ShowMessage(AppResources.UserCalibrationFactor, AppResources.ErrorResettingCalibration, string.Empty, AppResources.ButtonNameOk, async () =>
				{
					await DialogService.Hide();
				});
				return;
			}

			GalraLio.Session.ConnectedDevice.Device.Properties.Remove(propKey);

			await HideUserCalibrationPopup();
			await DialogService.ShowMessage(AppResources.UserCalibrationFactor, AppResources.MessageResetCalibrationSuccess, string.Empty, AppResources.ButtonNameOk, async () =>
			{
				await DialogService.Hide();
			});
			RecordMixpanelEvent("HC_User_Calibration_Factor_Reset", "User Calibration Factor");
		}

		private async Task OpenInfoPopup()
		{
			await NavigationService.NavigateToAsync("UserCalibrationFactorInfoPopup", DisplayType.Popup);
		}

		private bool Validate()
		{
			ValidateUserCalibFactor();
			return string.IsNullOrEmpty(UserCalibrationEntryError);
		}

		/// <summary>
		/// Clears the error first so that a valid entry removes an earlier message. Bounds are
		/// inclusive: "1.5" passes, while "1.51", "abc" or an empty entry set the message with 0.5
		/// and 1.5 filled in.
		/// </summary>
		private void ValidateUserCalibFactor()
		{
			UserCalibrationEntryError = string.Empty;
			double lowerLimit = 0.5;
			double upperLimit = 1.5;

			if (!float.TryParse(UserCalibrationFactorValue, out var userCalibValue) || userCalibValue < lowerLimit || userCalibValue > upperLimit)
			{
				UserCalibrationEntryError = string.Format(AppResources.ValueBetweenValidationMessage, lowerLimit, upperLimit);
			}
		}
	}
}
