/*
 * Lets the user enter, save or reset the calibration constant and sensor serial number of a PAR or
 * silicon radiation sensor on the connected logger. OnAppearing sets the units text, serial
 * prefix, channel and PAR flag from the device model, and validation and both commands depend on
 * them. Save checks the form and sends SETPARAMS with the constant, the serial and a noon
 * timestamp for the chosen date. It then stores the constant locally, sends RESETPARAMS on channel
 * 6 and drops the stored user factor. Reset sends RESETPARAMS on the constant's channel, then
 * loads default factory values, and every outcome clears the form and closes the modal page.
 */
using CommunityToolkit.Mvvm.Input;
using NordeTor.BL.Helpers;
using NordeTor.UI.Constants;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Constants;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.MX2300Calibration
{
	public class VelravikCalibrationConstantPopupViewModel : BaseViewModel
	{
		private string _velravikCalibrationConstant;
		public string VelravikCalibrationConstant
		{
			get { return _velravikCalibrationConstant; }
			set { SetProperty(ref _velravikCalibrationConstant, value); }
		}

		private string _velravikCalibrationConstantError;
		public string VelravikCalibrationConstantError
		{
			get { return _velravikCalibrationConstantError; }
			set { SetProperty(ref _velravikCalibrationConstantError, value); }
		}

		/// <summary>
		/// Date picker bounds run from 1 January 2000 up to the moment the view model was built,
		/// because MaximumDate is set only in the constructor.
		/// </summary>
		public DateTime MinimumDate { get; set; }

		public DateTime MaximumDate { get; set; }


		private bool _isCalibConstantError;
		public bool IsCalibConstantError
		{
			get { return _isCalibConstantError; }
			set { SetProperty(ref _isCalibConstantError, value); }
		}

		private string _serialNumber;
		public string SerialNumber
		{
			get { return _serialNumber; }
			set { SetProperty(ref _serialNumber, value); }
		}

		private bool _isSerialNumberError;
		public bool IsSerialNumberError
		{
			get { return _isSerialNumberError; }
			set { SetProperty(ref _isSerialNumberError, value); }
		}

		/// <summary>
		/// Starts at the current time; closing the popup sets it back to MaximumDate.
		/// </summary>
		private DateTime _calibrationDate = DateTime.Now;
		public DateTime CalibrationDate
		{
			get { return _calibrationDate; }
			set { SetProperty(ref _calibrationDate, value); }
		}

		/// <summary>
		/// Climate Visualize/Launchpad model number 8970 - PAR_RECEIVER in units of mV/µmol/s/m²
		/// Climate Visualize/Launchpad model number 8972 - PAR_INTENSITY in units of mV/µmol/s/m²
		/// Climate Visualize/Launchpad model number 8971 - SOLAR_RECEIVER in units of mV/w/m²
		/// Climate Visualize/Launchpad model number 8973 - SOLAR_RADIATION in units of mV/w/m²
		/// </summary>
		private string _constantUnits;
		public string ConstantUnits
		{
			get { return _constantUnits; }
			set { SetProperty(ref _constantUnits, value); }
		}

		private string _serialNumberPredecessor;
		public string SerialNumberPredecessor
		{
			get { return _serialNumberPredecessor; }
			set { SetProperty(ref _serialNumberPredecessor, value); }
		}

		public AsyncRelayCommand ClosePopupCommand { get; private set; }
		public AsyncRelayCommand ResetCalibrationCommand { get; private set; }
		public AsyncRelayCommand ProceedClickedCommand { get; private set; }

		public ICommand ValidateCommand { get; private set; }

		/// <summary>
		/// Both are set in OnAppearing. channelID is 5 for the PAR and silicon radiation models and
		/// 0 otherwise. isPARSensor is true only for PAR_LGR and its backup, and it selects the
		/// narrower limits in ValidateLimits.
		/// </summary>
		private short channelID;
		private bool isPARSensor;
		public VelravikCalibrationConstantPopupViewModel()
		{
			ClosePopupCommand = new AsyncRelayCommand(HideVelravikCalibrationPopup);
			ResetCalibrationCommand = new AsyncRelayCommand(ResetCalibrationConstantClicked);
			ProceedClickedCommand = new AsyncRelayCommand(SaveVelravikCalibrationClicked);

			ValidateCommand = new Command(() => {
				ValidateLimits();
			});

			MinimumDate = new DateTime(2000, 1, 1);
			MaximumDate = DateTime.Now;
		}

		public override void OnAppearing()
		{
			base.OnAppearing();
			
			ConstantUnits = GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value switch
			{
				LoggerModel.PAR_LGR or LoggerModel.PAR_LGR_BACKUP => AppConstants.PARVelravikCalibConstantUnits,
				LoggerModel.SILICON_RADIATION or LoggerModel.SILICON_RADIATION_BACKUP => AppConstants.SRVelravikCalibConstantUnits,
				_ => ""
			};

			// Model-specific prefix kept for the serial entry; like the units above, it is empty
			// for an unlisted model.
			SerialNumberPredecessor = GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value switch
			{
				LoggerModel.PAR_LGR or LoggerModel.PAR_LGR_BACKUP => GlobalConstants.PARVelravikCalibConstantSerialNumberPredecessor,
				LoggerModel.SILICON_RADIATION or LoggerModel.SILICON_RADIATION_BACKUP => GlobalConstants.SRVelravikCalibConstantSerialNumberPredecessor,
				_ => ""
			};

			channelID = GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value switch
			{
				LoggerModel.PAR_LGR or LoggerModel.PAR_LGR_BACKUP => 5,
				LoggerModel.SILICON_RADIATION or LoggerModel.SILICON_RADIATION_BACKUP => (short)5,
				_ => 0,
			};
			isPARSensor = GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value.IsEqualsToAny(LoggerModel.PAR_LGR, LoggerModel.PAR_LGR_BACKUP);
		}


		/// <summary>
		/// Resets both error flags, the text fields and the date so the next opening shows an empty
		/// form.
		/// </summary>
		private async Task HideVelravikCalibrationPopup()
		{
			IsCalibConstantError = false;
			IsSerialNumberError = false;
			VelravikCalibrationConstant = String.Empty;
			SerialNumber = String.Empty;
			CalibrationDate = MaximumDate;
			await NavigationService.RemoveModalPageAsync();
		}

		private async Task SaveVelravikCalibrationClicked()
		{
			if (Validate())
			{
				await DialogService.ShowInderminate(AppResources.VelravikCalibrationconstant, AppResources.MessageSettingCalibration, string.Empty);
				var device = (Device)GalraLio.Session.ConnectedDevice.Device;

				// Uses the picked day at 12:00 local time rather than the current time. Midnight
				// of day D with the local offset, plus 12 hours, gives noon, and converting that
				// instant to any zone less than 12 hours away still falls on day D.
				var currentEpoch = (uint)new DateTimeOffset(CalibrationDate.Date).AddHours(12).ToUnixTimeSeconds();

				var fieldName = device.Properties.ModelNumber.Value switch
				{
					LoggerModel.PAR_LGR or LoggerModel.PAR_LGR_BACKUP => "PARCalConstant",
					LoggerModel.SILICON_RADIATION or LoggerModel.SILICON_RADIATION_BACKUP => "SRCalConstant",
					_ => ""
				};

				//Send Dev cmd here
				byte[] commandData = ParameterSerializer.Serialize(new Dictionary<string, object>()
				{
					{ "CalibrationEpochTime", currentEpoch },
					{ fieldName, float.Parse(VelravikCalibrationConstant) },
					{ "SensorSerialNumber", uint.Parse(SerialNumber) }
				}, channelID);
				var commandSETPARAMS = new CommandSETPARAMS(NorsaFen.Current.Logger, commandData);
				CommandResponse result = await device.ExecuteCommand(commandSETPARAMS, CancellationToken.None);
				await DialogService.Hide();

				// On failure the device properties stay as they were; the local constant is
				// written only after the device accepts the new values.
				if (result is null || result.CommandStatus != STATUS_CODES.STATUS_OK)
				{
					await HideVelravikCalibrationPopup();
					await DialogService.ShowMessage(AppResources.VelravikCalibrationconstant, AppResources.ErrorSettingCalibration,
															string.Empty, AppResources.ButtonNameOk, async () =>
															{
																await DialogService.Hide();
															});
					return;
				}

				// Stored before the user factor reset, so the constant stays saved even if the
				// next command fails. The returned object also supplies the value for the messages
				// after the form is cleared.
				var OnsetCalibration = SaveVelravikCalibrationConstant(currentEpoch);

				// Channel 6 is the one the user factor popup resets for these models, so saving a
				// constant also clears the user factor on the device.
				var commandRESETPARAMS = new CommandRESETPARAMS(NorsaFen.Current.Logger, 6);
				result = await device.ExecuteCommand(commandRESETPARAMS, CancellationToken.None);

				// If this reset fails, the constant is still reported as set, with an extra line
				// saying the user factor was not reset. The local user factor key is kept in that
				// case.
				if (result is null || result.CommandStatus != STATUS_CODES.STATUS_OK)
				{
					await HideVelravikCalibrationPopup();
					await DialogService.ShowMessage(AppResources.VelravikCalibrationconstant, AppResources.MessageCalibrationSuccess,
															$"{AppResources.VelravikCalibrationConstantSet} {OnsetCalibration.CalibrationValue}.{Environment.NewLine}{AppResources.UserCalibResetFailedAfterVelravikCalibrationMessage}",
															AppResources.ButtonNameOk, async () =>
															{
																await DialogService.Hide();
															});
					return;
				}

				// These are the same keys the user factor popup stores under, so its locally saved
				// factor is removed along with the reset on the device.
				var userFactorKey = device.Properties.ModelNumber.Value switch
				{
					LoggerModel.PAR_LGR or LoggerModel.PAR_LGR_BACKUP => "UserPARCalibrationFactor",
					LoggerModel.SILICON_RADIATION or LoggerModel.SILICON_RADIATION_BACKUP => "UserSRCalibrationFactor",
					_ => ""
				};

				device.Properties.Remove(userFactorKey);

				await HideVelravikCalibrationPopup();
				await DialogService.ShowMessage(AppResources.VelravikCalibrationconstant, AppResources.MessageCalibrationSuccess,
														$"{AppResources.VelravikCalibrationConstantSet} {OnsetCalibration.CalibrationValue}.{Environment.NewLine}{AppResources.UserCalibResetAfterVelravikCalibrationMessage}",
														AppResources.ButtonNameOk, async () =>
														{
															await DialogService.Hide();
														});

				RecordMixpanelEvent("HC_Velravik_Calibration_Proceed", "Velravik Calibration Constant");
			}
		}

		/// <summary>
		/// Builds a PARCalibration from the same text fields sent to the device, marks it as not
		/// holding only the factory value, and commits it under VelravikCalibrationConstant. The
		/// caller uses the returned object for its messages.
		/// </summary>
		private PARCalibration SaveVelravikCalibrationConstant(uint currentEpoch)
		{
			var onsetCalibration = new PARCalibration()
			{
				CalibrationDate = currentEpoch,
				CalibrationValue = float.Parse(VelravikCalibrationConstant),
				SerialNumber = uint.Parse(SerialNumber),
				HasOnlyFactoryCalibratedValue = false
			};
			GalraLio.Session.ConnectedDevice.Device.Properties.SetValue(PropertyKeys.VelravikCalibrationConstant, onsetCalibration);
			GalraLio.Session.ConnectedDevice.Device.Properties[PropertyKeys.VelravikCalibrationConstant].Commit();

			return onsetCalibration;
		}

		private async Task ResetCalibrationConstantClicked()
		{
			var device = (Device)GalraLio.Session.ConnectedDevice.Device;
			//Send reset cmd here with 5 which will reset PAR velravik calibration
			await DialogService.ShowInderminate(AppResources.VelravikCalibrationconstant, AppResources.ResettingVelravikCalibrationConstantMessage, string.Empty);
			var commandRESETPARAMS = new CommandRESETPARAMS(NorsaFen.Current.Logger, channelID);
			var result = await device.ExecuteCommand(commandRESETPARAMS, CancellationToken.None);
			await DialogService.Hide();

			// A failed reset leaves the stored constant untouched; only success goes on to request
			// the default factory constants through SensorInfoOperation.
			if (result is null || result.CommandStatus != STATUS_CODES.STATUS_OK)
			{
				await HideVelravikCalibrationPopup();
				await DialogService.ShowMessage(AppResources.VelravikCalibrationconstant, AppResources.ErrorResettingCalibration, string.Empty, AppResources.ButtonNameOk, async () =>
				{
					await DialogService.Hide();
				});
				return;
			}
			await new SensorInfoOperation(device, NorsaFen.Current.Logger, false).AddDefaultFactoryVelravikConstantValues();

			await HideVelravikCalibrationPopup();
			await DialogService.ShowMessage(AppResources.VelravikCalibrationconstant, AppResources.MessageResetCalibrationSuccess, string.Empty, AppResources.ButtonNameOk, async () =>
			{
				await DialogService.Hide();
			});
			RecordMixpanelEvent("HC_Velravik_Calibration_Reset", "Velravik Calibration Constant");
		}

		/// <summary>
		/// Runs the same check the view can trigger through ValidateCommand, and proceeds only if
		/// neither error flag was set.
		/// </summary>
		private bool Validate()
		{
			ValidateLimits();
			return !IsCalibConstantError && !IsSerialNumberError;
		}

		/// <summary>
		/// Clears both errors before checking, so a corrected entry drops old messages. The serial
		/// only has to be non-empty. Limits are inclusive, 50 to 90 by default and 3.5 to 8 when
		/// isPARSensor is set, so 7.2 passes for a PAR sensor but fails for silicon radiation, and
		/// 65 does the reverse.
		/// </summary>
		private void ValidateLimits()
		{
			IsCalibConstantError = false;
			VelravikCalibrationConstantError = string.Empty;
			IsSerialNumberError = string.IsNullOrEmpty(SerialNumber);
			double lowerLimit = 50;
			double upperLimit = 90;

			if (isPARSensor)
			{
				lowerLimit = 3.5;
				upperLimit = 8;
			}

			if (!float.TryParse(VelravikCalibrationConstant, out var velravikValue) || velravikValue < lowerLimit || velravikValue > upperLimit)
			{
				IsCalibConstantError = true;
				VelravikCalibrationConstantError = string.Format(AppResources.ValueBetweenValidationMessage, lowerLimit, upperLimit);
			}
		}
	}
}
