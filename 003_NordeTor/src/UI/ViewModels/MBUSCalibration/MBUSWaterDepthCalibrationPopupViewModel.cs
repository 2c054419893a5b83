/*
 * Runs a popup where the user enters a reference water level and picks or types a water density
 * for a water-depth channel, then starts a calibration. Init locks the channels through the
 * calibration process, reads the channel's current values, converts them to US units when the unit
 * preference is not SI, and builds the density option list. Save validates, writes SI values back
 * into the channel, starts the process and publishes an update message. The result comes back as a
 * WaterLevelCalibrationOperationMessage, subscribed only while the popup is shown, which closes
 * the popup and shows a dialog. Init must run before Save or Cancel, since both use the process
 * and channel fields it sets.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Messaging;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.BL.Services;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Devices.Calibration;
using LorraVex.Devices.Calibration.WaterDepth;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;
using static NordeTor.UI.Utilities.Preferences;
using Microsoft.Maui.ApplicationModel;

namespace NordeTor.UI.ViewModels.MBUSCalibration
{
	public class MBUSWaterDepthCalibrationPopupViewModel : BaseViewModel
	{
		#region Private fields

		string _referenceWaterLevelValue;
		string _referenceWaterLevelUnit;
		ObservableCollection<IOptionItem> _waterDensities;
		string _waterLevelError;
		string _waterDensityError;
		bool _isManualWaterDensity;
		string _waterDensityValue;
		string _waterDensityUnit;
        ICalibrationProcess _calibrationProcess;
		WaterLevelChannel _waterDepthChannel;
		IChannel _tempChannel;

		bool _isSIUint;
		/// <summary>
		/// Label and SI density pairs for the presets. A density of 0 marks the
		/// temperature-adjusted entry: it is listed without a number and only when temperature
		/// logging is enabled.
		/// </summary>
		readonly (string type, float density)[] _waterLevelDensities;
		readonly WaterDensity _densityUnit;
        /// <summary>
        /// For example, 1025.005 is shown as "1025.005" followed by the unit.
        /// </summary>
        const string _waterDensityStringFormat = "{0:#.000} {1:S}";

		/// <summary>
		/// Reference level bounds that Validate uses, chosen by _isSIUint: metres for SI, feet
		/// otherwise.
		/// </summary>
		const float _minimumReferenceWaterLevelInM = -540;
		const float _maximumReferenceWaterLevelInM = 3600;
		const float _minimumReferenceWaterLevelInfeet = -1800;
		const float _maximumReferenceWaterLevelInFeet = 12000;

		/// <summary>
		/// Manual density bounds. The first pair is in kg/m³ for SI; the second pair is used for US
		/// units.
		/// </summary>
		const float _minimumWaterDensityInKgm = 500;
		const float _maximumWaterDensityInKgm = 1500;
		const float _minimumWaterDensityInFtlb = 30;
		const float _maximumWaterDensityInFtlb = 90;

		/// <summary>
		/// SI density of the chosen preset. Save writes it to the channel when manual entry is off.
		/// </summary>
		float _selectedDensity;

		#endregion

		#region Public properties

		public string ReferenceWaterLevelValue
		{
			get => _referenceWaterLevelValue;
			set => SetProperty(ref _referenceWaterLevelValue, value);
		}

		public string ReferenceWaterLevelUnit
		{
			get => _referenceWaterLevelUnit;
			set => SetProperty(ref _referenceWaterLevelUnit, value);
		}

		public ObservableCollection<IOptionItem> WaterDensities
		{
			get => _waterDensities;
			set => SetProperty(ref _waterDensities, value);
		}

		public string WaterLevelError
		{
			get => _waterLevelError;
			set => SetProperty(ref _waterLevelError, value);
		}

		public string WaterDensityError
		{
			get => _waterDensityError;
			set => SetProperty(ref _waterDensityError, value);
		}

		public bool IsManualWaterDensity
		{
			get => _isManualWaterDensity;
			set
			{
				// Acts only on a real change. Turning manual on clears the preset checkmarks on
				// the main thread; turning it off clears the typed density. SetProperty runs
				// either way.
				if (value != _isManualWaterDensity)
				{
					if (value)
						MainThread.BeginInvokeOnMainThread(ClearDensitySelection);
					else
						WaterDensityValue = "";
				}

				SetProperty(ref _isManualWaterDensity, value);
			}
		}

		public string WaterDensityValue
		{
			get => _waterDensityValue;
			set => SetProperty(ref _waterDensityValue, value);
		}

		public string WaterDensityUnit
		{
			get => _waterDensityUnit;
			set => SetProperty(ref _waterDensityUnit, value);
		}

		public ICommand WaterDensityChangedCommand { get; private set; }
		public ICommand CancelCommand { get; private set; }
		public ICommand SaveCommand { get; private set; }

		#endregion

		#region Event

		public event EventHandler HandleUpdateUI;

		#endregion

		#region Ctor

		public MBUSWaterDepthCalibrationPopupViewModel()
		{
			_isSIUint = Preferences.Units == UnitSystem.SI;
			WaterDensities = new ObservableCollection<IOptionItem>();
			_waterLevelDensities = new[]
			{
			(AppResources.LabelFreshWaterAdjustedForTemp,0f),
			(AppResources.LabelFreshWater,1000),
			(AppResources.LabelSaltWater, 1025.005f),
			(AppResources.LabelBrackishWater, 1009.996f)
			};
			// The library's water density unit gives the SI/US conversions, unit labels and
			// display decimals used below.
			_densityUnit = (WaterDensity)LorraVex.Utilities.Units.WaterDensity;
			// _tempChannel is still null here, so the temperature-adjusted entry is included and
			// nothing is ticked (selectedVal -1).
			GenerateWaterDensities();
			WaterLevelError = WaterDensityError = string.Empty;

			CancelCommand = new AsyncCommand(CancelTapped);
			SaveCommand = new AsyncCommand(SaveTapped);
			WaterDensityChangedCommand = new Command(WaterDensityChanged);
		}

		#endregion

		#region Overriden methods

		public override void OnAppearing()
		{
			base.OnAppearing();
			// Calibration status messages are handled only between OnAppearing and OnDisAppearing.
			NorsaFen.Current.Subscribe<WaterLevelCalibrationOperationMessage>(WaterCalibrationStatusUpdate);
		}

		public override void OnDisAppearing()
		{
			base.OnDisAppearing();
			NorsaFen.Current.Unsubscribe<WaterLevelCalibrationOperationMessage>(WaterCalibrationStatusUpdate);
		}

		#endregion

		public void Init(ICalibrationProcess calibrationProcess)
		{
			WaterLevelError = WaterDensityError = string.Empty;
			// Reread because the unit preference may change between showings of the popup.
			_isSIUint = Preferences.Units == UnitSystem.SI;
			WaterDensityValue = "";
			_calibrationProcess = calibrationProcess;
			((MBUSWaterDepthCalibrationProcess)_calibrationProcess).LockChannels();
			var device = GalraLio.Session.ConnectedDevice.Device;
			_waterDepthChannel = (WaterLevelChannel)device.Properties.ChannelBy(((MBUSWaterDepthCalibrationProcess)_calibrationProcess).k_SENSOR_ORD_WTR_DEPTH).Value;
			_tempChannel = device.Properties.ChannelBy(((MBUSWaterDepthCalibrationProcess)_calibrationProcess).k_SENSOR_ORD_TEMP).Value;
			ReferenceWaterLevelValue = (_isSIUint ?
				_waterDepthChannel.ReferenceWaterLevel :
				LorraVex.Utilities.Units.WaterDepth.ToUS(_waterDepthChannel.ReferenceWaterLevel, true)).ToString();
			// Rebuilds the list so that a preset whose SI density exactly equals the stored one is
			// ticked. For example, a stored 1025.005 ticks salt water.
			GenerateWaterDensities(_waterDepthChannel.WaterDensity);
			_selectedDensity = _waterDepthChannel.WaterDensity;

			// No preset matched, so the stored density is shown as manual text in the current
			// unit.
			if (!WaterDensities.Any(x => x.IsCheckVisible))
			{
				IsManualWaterDensity = true;
				WaterDensityValue = _isSIUint ? _densityUnit.FormatReading(_waterDepthChannel.WaterDensity).ToString() : _densityUnit.ToUS(_waterDepthChannel.WaterDensity, true).ToString();
			}

			ReferenceWaterLevelUnit = _isSIUint ? LorraVex.Utilities.Units.WaterDepth.SIUnit : LorraVex.Utilities.Units.WaterDepth.USUnit;
			WaterDensityUnit = _isSIUint ? _densityUnit.SIUnit : _densityUnit.USUnit;
		}

		/// <summary>
		/// Both the clear and the adds are posted to the main thread in order, so the list is
		/// rebuilt there. index matters only for the first entry: it is skipped when temperature
		/// logging is off.
		/// </summary>
		private void GenerateWaterDensities(float selectedVal = -1)
		{
			byte index = 0;
			MainThread.BeginInvokeOnMainThread(() => WaterDensities.Clear());
			foreach (var (type, density) in _waterLevelDensities)
			{
				if (!IsTempChannelLoggingEnabled() && index == 0)
				{
					index++;
					continue;
				}

				// Only the label uses the converted value. Value keeps the SI density, rounded to
				// the unit's display decimals.
				var wtrDensity = _isSIUint ? density : _densityUnit.ToUS(density, true);

                MainThread.BeginInvokeOnMainThread(() => WaterDensities.Add(new OptionItem
				{
					IsCheckVisible = (selectedVal > -1) && selectedVal == density, //Used Custom property as setting the Selected levels value to SelectionChanged is firing the event
					OptionKey = type,
					Option = density == 0 ? type : type + " (" + string.Format(_waterDensityStringFormat, wtrDensity, _isSIUint ? _densityUnit.SIUnit : _densityUnit.USUnit) + ")",
					Value = Math.Round(density, _densityUnit.DisplayPattern.GetDecimalPointsAllowed())
				}));

			}



		}

		/// <summary>
		/// A missing temperature channel counts as logging enabled.
		/// </summary>
		private bool IsTempChannelLoggingEnabled() => _tempChannel?.IsLoggingEnabled ?? true;

		private void WaterDensityChanged(object obj)
		{
			IsManualWaterDensity = false;
			// Value holds a boxed double from Math.Round. It must be unboxed as double before
			// narrowing, because a direct float cast of the object would throw.
			_selectedDensity = (float)(double)((OptionItem)obj).Value;
			Validate();
		}

		private async Task SaveTapped()
		{
			if (Validate())
			{
				await DialogService.ShowInderminate(string.Empty, AppResources.MsgSavingRefWaterLevel);
				// Validate has already ensured the text parses. US input is converted so the
				// channel always stores SI.
				_waterDepthChannel.ReferenceWaterLevel = _isSIUint ? float.Parse(ReferenceWaterLevelValue) : (float)LorraVex.Utilities.Units.WaterDepth.ToSI(float.Parse(ReferenceWaterLevelValue), true);
				if (IsManualWaterDensity)
				{
					_waterDepthChannel.WaterDensity = _isSIUint ? float.Parse(WaterDensityValue) : (float)_densityUnit.ToSI(float.Parse(WaterDensityValue), true);
				}
				else
				{
					_waterDepthChannel.WaterDensity = _selectedDensity;
				}

				// Analytics event recorded before the calibration starts.
				RecordMixpanelEvent("HC_Ref_Water_Level_Calibration", "Ref Water Level Calibration");
				await _calibrationProcess.Start();
				// Published after Start has been awaited.
				GalraLio.AppMessenger.Publish<UpdateWaterLevelCalibrationMessage>(null);
			}
		}


		private async Task CancelTapped()
		{
			((IDeviceProperty)GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(((MBUSWaterDepthCalibrationProcess)_calibrationProcess).k_SENSOR_ORD_WTR_DEPTH)).Revert();
            ((MBUSWaterDepthCalibrationProcess)_calibrationProcess).UnlockChannels();
			IsManualWaterDensity = false;
			WaterLevelError = WaterDensityError = string.Empty;
			await NavigationService.RemoveModalPageAsync();
		}

		private void WaterCalibrationStatusUpdate(WaterLevelCalibrationOperationMessage message)
		{
			// The popup is closed first; the progress dialog from SaveTapped is hidden and a
			// success message shown. Statuses other than COMPLETED and ERROR are ignored.
			if (message.CalibrationStatus == WaterLevelCalibrationStatus.COMPLETED)
			{
				NavigationService.RemoveModalPageAsync().ContinueWith(async t =>
				{
					await DialogService.Hide();
					await DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.MessageRefWaterLevelSaveSuccess, string.Empty, AppResources.ButtonNameOk, null);
				});
				return;
			}

			if (message.CalibrationStatus == WaterLevelCalibrationStatus.ERROR)
			{
				NavigationService.RemoveModalPageAsync()
					.ContinueWith(async t =>
				{
					await DialogService.Hide();
					await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorSettingCalibration, AppResources.ButtonOK, "", null);
				});
			}
		}



		/// <summary>
		/// Clears both errors and checks level and density independently, so both messages can show
		/// at once. HandleUpdateUI is always raised, and the method returns true only when neither
		/// check failed. A preset density is not range-checked.
		/// </summary>
		public bool Validate()
		{
			bool validationFailed = false;
			WaterLevelError = WaterDensityError = string.Empty;


			// Blank or unparseable text gets the invalid-value message; only parsable text reaches
			// the range check.
			if (string.IsNullOrWhiteSpace(ReferenceWaterLevelValue) || !IsValidValue(ReferenceWaterLevelValue))
			{
				validationFailed = true;
				WaterLevelError = AppResources.MessageInvalidWaterLevelValue;
			}
			else if (!IsReferenceWaterLevelValueValid())
			{
				float min = _isSIUint ? _minimumReferenceWaterLevelInM : _minimumReferenceWaterLevelInfeet;
				float max = _isSIUint ? _maximumReferenceWaterLevelInM : _maximumReferenceWaterLevelInFeet;
				validationFailed = true;
				WaterLevelError = string.Format(AppResources.ValueBetweenValidationMessage, min, max);
			}

			// An empty manual density passes IsValidValue. It then fails the range check, since it
			// parses as 0, which is below both minimums.
			if (IsManualWaterDensity && !IsValidValue(WaterDensityValue))
			{
				validationFailed = true;
				WaterDensityError = AppResources.MessageInvalidWaterDensityValue;
			}
			else if (IsManualWaterDensity && !IsWaterDensityValueValid())
			{
				float min = _isSIUint ? _minimumWaterDensityInKgm : _minimumWaterDensityInFtlb;
				float max = _isSIUint ? _maximumWaterDensityInKgm : _maximumWaterDensityInFtlb;
				validationFailed = true;
				WaterDensityError = string.Format(AppResources.ValueBetweenValidationMessage, min, max);
			}

			HandleUpdateUI?.Invoke(this, EventArgs.Empty);
			return !validationFailed;
		}

		/// <summary>
		/// Null or empty text counts as valid; only non-empty text must parse as float.
		/// </summary>
		private bool IsValidValue(string enteredValue)
		{
			bool isValid = true;
			if (!string.IsNullOrEmpty(enteredValue))
			{
				isValid = float.TryParse(enteredValue, out float refWaterLevel);
			}

			return isValid;
		}

		private bool IsWaterDensityValueValid()
		{
			float minVal = _isSIUint ? _minimumWaterDensityInKgm : _minimumWaterDensityInFtlb;
			float maxVal = _isSIUint ? _maximumWaterDensityInKgm : _maximumWaterDensityInFtlb;
			// A failed parse leaves 0. With SI bounds of 500 to 1500, that is out of range.
			float.TryParse(WaterDensityValue, out float renfenceWaterLevel);

			return renfenceWaterLevel >= minVal && renfenceWaterLevel <= maxVal;
		}

		private bool IsReferenceWaterLevelValueValid()
		{
			float minVal = _isSIUint ? _minimumReferenceWaterLevelInM : _minimumReferenceWaterLevelInfeet;
			float maxVal = _isSIUint ? _maximumReferenceWaterLevelInM : _maximumReferenceWaterLevelInFeet;
			// A failed parse leaves 0, which is inside both level ranges. Validate relies on
			// IsValidValue running first.
			float.TryParse(ReferenceWaterLevelValue, out float renfenceWaterLevel);

			return renfenceWaterLevel >= minVal && renfenceWaterLevel <= maxVal;
		}

		/// <summary>
		/// Called on the main thread from the IsManualWaterDensity setter so that no preset stays
		/// ticked in manual mode.
		/// </summary>
		private void ClearDensitySelection()
		{
			foreach (var item in WaterDensities)
				item.IsCheckVisible = false;
		}
	}
}
