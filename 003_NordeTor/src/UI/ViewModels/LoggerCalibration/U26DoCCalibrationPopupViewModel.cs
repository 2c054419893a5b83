/*
 * Runs a step-by-step dissolved oxygen calibration popup for a connected logger, driven by an
 * integer state from 0 to 3. The passive, active and tertiary buttons move between states, take
 * readings through the U26DoCalibrationProcess and write gain and offset to the device. Init must
 * run first because every handler uses the process it stores. Each change of CalibrationState
 * reapplies the button labels. A single 15-minute countdown timer is shared across states: it
 * starts when the user enters or re-enters a reading step and is stopped when they leave it. The
 * "---" placeholder marks values not yet read and is tested by several handlers.
 */
using CommunityToolkit.Mvvm.Input;
using NordeTor.BL.Helpers;
using NordeTor.UI.Constants;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Common.Devices.Properties;
using LorraVex.Devices;
using LorraVex.Devices.Calibration.DO;
using LorraVex.Utilities;
using LightInject;
using ToMaui = Microsoft.Maui.TextAlignment;

namespace NordeTor.UI.ViewModels.LoggerCalibration;

/// <summary>
/// Dissolved Oxygen U26-001 Calibration popup view model.
/// </summary>
public class U26DoCCalibrationPopupViewModel : BaseViewModel
{
    private string _tertiaryButtonText;

    private bool _tertiaryButtonIsVisible;

    private string _passiveButtonText;

    private bool _isActiveButtonEnabled;

    private string _activeButtonText;

    private string _calibrationGain;

    private string _calibrationOffset;

    private string _constantBaroValue;

    private string _baroPressureUnit;

    private string _errorMessageForBaro;

    private bool _shouldUseElevation;

    private string _constantElevationValue;

    private string _elevationUnit;

    private string _errorMessageForElevation;

    private string _percent100MeasuredDOValue;

    private string _percent100CalculatedDOValue;

    private string _percent0MeasuredDOValue;

    private string _newGainAdjValue;

    private string _newOffsetAdjValue;

    private string _summaryViewError;

    private bool _isLoading;

    private string _loadingMessage;

    private string _stopWatchValue;

    /// <summary>
    /// Current step, 0 to 3. Change it through the CalibrationState property so that the button
    /// labels and enablement follow.
    /// </summary>
    private int _calibrationState;

    private bool _isSIUnit;

    /// <summary>
    /// Seconds left in the countdown. StartTheCountDown sets it to 900, and each timer tick
    /// subtracts one until it reaches 0.
    /// </summary>
    private int countDownValue;

    /// <summary>
    /// Holds the same remaining time as a TimeSpan so it can be formatted as mm:ss for
    /// StopWatchValue.
    /// </summary>
    private TimeSpan countDownTimer;

    /// <summary>
    /// Null whenever no countdown is running. StartTheCountDown creates it only when it is null,
    /// and StopTheCountDown disposes it and sets it back to null.
    /// </summary>
    private System.Timers.Timer waitingTimer;

    /// <summary>
    /// Assigned by Init and null before that, so none of the button handlers can run before Init.
    /// </summary>
    private U26DoCalibrationProcess _calibrationProcess;

    /// <summary>
    /// Resolved from the container in the constructor, then used to lengthen the idle timeout while
    /// the popup is shown and to restore it afterwards.
    /// </summary>
    private readonly IApplicationIdleObserverService _applicationIdleObserverService;

    /// <summary>
    /// The tertiary button text.
    /// </summary>
    public string TertiaryButtonText
    {
        get
        {
            return _tertiaryButtonText;
        }
        set
        {
            SetProperty(ref _tertiaryButtonText, value, nameof(TertiaryButtonText));
        }
    }

    /// <summary>
    /// The tertiary button visibility.
    /// <c>True</c> if view should be visible; else, <c>false</c>.
    /// </summary>
    public bool TertiaryButtonIsVisible
    {
        get
        {
            return _tertiaryButtonIsVisible;
        }
        set
        {
            SetProperty(ref _tertiaryButtonIsVisible, value, nameof(TertiaryButtonIsVisible));
        }
    }

    /// <summary>
    /// The passive button text.
    /// </summary>
    public string PassiveButtonText
    {
        get
        {
            return _passiveButtonText;
        }
        set
        {
            SetProperty(ref _passiveButtonText, value, nameof(PassiveButtonText));
        }
    }

    /// <summary>
    /// The active button status.
    /// <c>True</c> if view is enabled; else, <c>false</c>.
    /// </summary>
    public bool IsActiveButtonEnabled {
        get
        {
            return _isActiveButtonEnabled;
        }
        set
        {
            SetProperty(ref _isActiveButtonEnabled, value, nameof(IsActiveButtonEnabled));
        }
    }

    /// <summary>
    /// The active button text.
    /// </summary>
    public string ActiveButtonText
    {
        get
        {
            return _activeButtonText;
        }
        set
        {
            SetProperty(ref _activeButtonText, value, nameof(ActiveButtonText));
        }
    }

    /// <summary>
    /// The calibration gain value.
    /// </summary>
    public string CalibrationGain {
        get
        {
            return _calibrationGain;
        }
        set
        {
            SetProperty(ref _calibrationGain, value, nameof(CalibrationGain));
        }
    }

    /// <summary>
    /// The calibration offset value.
    /// </summary>
    public string CalibrationOffset
    {
        get
        {
            return _calibrationOffset;
        }
        set
        {
            SetProperty(ref _calibrationOffset, value, nameof(CalibrationOffset));
        }
    }

    /// <summary>
    /// The large bottle barometric pressure value.
    /// </summary>
    public string ConstantBaroValue
    {
        get
        {
            return _constantBaroValue;
        }
        set
        {
            SetProperty(ref _constantBaroValue, value, nameof(ConstantBaroValue));
        }
    }

    /// <summary>
    /// The barometric pressure unit.
    /// </summary>
    public string BaroPressureUnit
    {
        get
        {
            return _baroPressureUnit;
        }
        set
        {
            SetProperty(ref _baroPressureUnit, value, nameof(BaroPressureUnit));
        }
    }

    /// <summary>
    /// Error message for the barometric pressure value.
    /// </summary>
    public string ErrorMessageForBaro
    {
        get
        {
            return _errorMessageForBaro;
        }
        set
        {
            SetProperty(ref _errorMessageForBaro, value, nameof(ErrorMessageForBaro));
        }
    }

    /// <summary>
    /// Indicates if the elevation should be used.
    /// <c>True</c> if the elevation should be used; else, <c>false</c>.
    /// </summary>
    public bool ShouldUseElevation
    {
        get
        {
            return _shouldUseElevation;
        }
        set
        {
            SetProperty(ref _shouldUseElevation, value, nameof(ShouldUseElevation));
        }
    }

    /// <summary>
    /// The Elevation value.
    /// </summary>
    public string ConstantElevationValue
    {
        get
        {
            return _constantElevationValue;
        }
        set
        {
            SetProperty(ref _constantElevationValue, value, nameof(ConstantElevationValue));
        }
    }

    /// <summary>
    /// The elevation unit.
    /// </summary>
    public string ElevationUnit
    {
        get
        {
            return _elevationUnit;
        }
        set
        {
            SetProperty(ref _elevationUnit, value, nameof(ElevationUnit));
        }
    }

    /// <summary>
    /// The error message for elevation value.
    /// </summary>
    public string ErrorMessageForElevation
    {
        get
        {
            return _errorMessageForElevation;
        }
        set
        {
            SetProperty(ref _errorMessageForElevation, value, nameof(ErrorMessageForElevation));
        }
    }

    /// <summary>
    /// The dissolved oxygen measured at 100% saturation.
    /// </summary>
    public string Percent100MeasuredDOValue
    {
        get
        {
            return _percent100MeasuredDOValue;
        }
        set
        {
            SetProperty(ref _percent100MeasuredDOValue, value, nameof(Percent100MeasuredDOValue));
        }
    }

    /// <summary>
    /// The dissolved oxygen measured at 100% theoretical value.
    /// </summary>
    public string Percent100CalculatedDOValue
    {
        get
        {
            return _percent100CalculatedDOValue;
        }
        set
        {
            SetProperty(ref _percent100CalculatedDOValue, value, nameof(Percent100CalculatedDOValue));
        }
    }

    /// <summary>
    /// The dissolved oxygen measured at 0% value.
    /// </summary>
    public string Percent0MeasuredDOValue
    {
        get
        {
            return _percent0MeasuredDOValue;
        }
        set
        {
            SetProperty(ref _percent0MeasuredDOValue, value, nameof(Percent0MeasuredDOValue));
        }
    }

    /// <summary>
    /// The new gain adjustment value.
    /// </summary>
    public string NewGainAdjValue
    {
        get
        {
            return _newGainAdjValue;
        }
        set
        {
            SetProperty(ref _newGainAdjValue, value, nameof(NewGainAdjValue));
        }
    }

    /// <summary>
    /// The new offset adjustment value.
    /// </summary>
    public string NewOffsetAdjValue
    {
        get
        {
            return _newOffsetAdjValue;
        }
        set
        {
            SetProperty(ref _newOffsetAdjValue, value, nameof(NewOffsetAdjValue));
        }
    }

    /// <summary>
    /// The summary view error message.
    /// </summary>
    public string SummaryViewError
    {
        get
        {
            return _summaryViewError;
        }
        set
        {
            SetProperty(ref _summaryViewError, value, nameof(SummaryViewError));
        }
    }

    /// <summary>
    /// The loading status for the view.
    /// <c>True</c> if the page is loading; else, <c>false</c>.
    /// </summary>
    public bool IsLoading
    {
        get
        {
            return _isLoading;
        }
        set
        {
            SetProperty(ref _isLoading, value, nameof(IsLoading));
        }
    }

    /// <summary>
    /// The loading message during loading.
    /// </summary>
    public string LoadingMessage
    {
        get
        {
            return _loadingMessage;
        }
        set
        {
            SetProperty(ref _loadingMessage, value, nameof(LoadingMessage));
        }
    }

    /// <summary>
    /// The remaining time for the calibration.
    /// </summary>
    public string StopWatchValue
    {
        get
        {
            return _stopWatchValue;
        }
        // Only the countdown methods set this. Ticks of a System.Timers.Timer arrive on a
        // thread-pool thread, so its change notifications are raised off the UI thread.
        private set
        {
            SetProperty(ref _stopWatchValue, value, nameof(StopWatchValue));
        }
    }


    /// <summary>
    /// The previous gain adjustment values during the calibration.
    /// </summary>
    public string PreviousGainAdjustment { get; set; }

    /// <summary>
    /// The previous offset adjustment values during the calibration.
    /// </summary>
    public string PreviousOffsetAdjustment { get; set; }

    /// <summary>
    /// The last calibration date.
    /// </summary>
    public string LastCalibrationDate { get; set; }

    /// <summary>
    /// The calibration state.
    /// </summary>
    public int CalibrationState
    {
        get
        {
            return _calibrationState;
        }
        set
        {
            // The equality guard means assigning the current state does nothing, including not
            // refreshing the buttons. This is why Init calls SetActionButtonTexts explicitly after
            // setting 0.
            if (value != _calibrationState)
            {
                SetProperty(ref _calibrationState, value, nameof(CalibrationState));
                // SetActionButtonTexts first resets the tertiary visibility and the active-button
                // enablement. Any enablement a handler wants must therefore be set after the state
                // change, not before.
                SetActionButtonTexts();
            }
        }
    }

    /// <summary>
    /// The command for the passive button click.
    /// </summary>
    public RelayCommand PassiveButtonTappedCommand { get; private set; }

    /// <summary>
    /// The command for the active button click.
    /// </summary>
    public AsyncRelayCommand ActiveButtonTappedCommand { get; private set; }

    /// <summary>
    /// The command for the tertiary button click.
    /// </summary>
    public AsyncRelayCommand TertiaryButtonTappedCommand { get; private set; }

    /// <summary>
    /// The command for cancel button click.
    /// </summary>
    public AsyncRelayCommand CancelCommand { get; private set; }


    /// <summary>
    /// Initializes a new instance of the <see cref="U26DoCCalibrationPopupViewModel"/> class.
    /// </summary>
    public U26DoCCalibrationPopupViewModel()
    {
        // Init reads the unit preference again, so a change made between construction and Init is
        // still picked up.
        _isSIUnit = Preferences.Units == UnitSystem.SI;
        // The null-conditional makes the predicate return false if it runs before the property is
        // assigned, because null == false is false. While the command is running, IsRunning blocks
        // a second execution.
        TertiaryButtonTappedCommand = new AsyncRelayCommand(TertiaryButtonClickedAsync, () => TertiaryButtonTappedCommand?.IsRunning == false);
        PassiveButtonTappedCommand = new RelayCommand(PassiveButtonClicked);
        ActiveButtonTappedCommand = new AsyncRelayCommand(ActiveButtonClickedAsync, () => ActiveButtonTappedCommand?.IsRunning == false);
        // Cancel is also refused while IsLoading is true, so the popup cannot be closed through
        // this command in the middle of a device read or write.
        CancelCommand = new AsyncRelayCommand(CancelClickedAsync, () => !IsLoading && CancelCommand?.IsRunning == false);
        // Resolved directly from the bootstrapper container instead of being passed in.
        _applicationIdleObserverService = Bootstrapper.Container.GetInstance<IApplicationIdleObserverService>();
    }

    /// <summary>
    /// Initialize the view model
    /// </summary>
    /// <param name="process">The DO calibration process.</param>
    public void Init(U26DoCalibrationProcess process)
    {
        // Resets every field for a new run. FillLastCalibrationInfoAsync below is not awaited, so
        // Init finishes while the EEPROM read is still pending, and the previous-calibration
        // fields appear later when the read completes.
        _isSIUnit = Preferences.Units == UnitSystem.SI;
        _calibrationProcess = process;
        CalibrationState = 0;
        SetActionButtonTexts();
        // Neutral defaults: a gain of 1 and an offset of 0. These match the values the
        // reset-to-default write sends.
        CalibrationOffset = "0.0";
        CalibrationGain = "1.0";

        //Populate last calibration information.
        FillLastCalibrationInfoAsync();
        ShouldUseElevation = false;
        ConstantBaroValue = "0.0";
        ConstantElevationValue = "0.0";
        // Units follow the user's preference. Validate and TertiaryButtonClickedAsync convert
        // entered values to SI before range checks or device calls.
        BaroPressureUnit = _isSIUnit ? Units.Pressure.SIUnit : Units.Pressure.USUnit;
        ElevationUnit = _isSIUnit ? Units.WaterDepth.SIUnit : Units.WaterDepth.USUnit;
        // "---" is a sentinel, not a number. float.TryParse rejects it, which makes
        // ActiveButtonClickedAsync fall back to the previous values. PassiveButtonClicked and
        // CancelClickedAsync compare Percent100MeasuredDOValue against it to tell whether a 100%
        // reading has been taken.
        Percent100MeasuredDOValue = "---";
        Percent100CalculatedDOValue = "---";
        Percent0MeasuredDOValue = "---";
        NewGainAdjValue = "---";
        NewOffsetAdjValue = "---";
        IsLoading = false;
        LoadingMessage = string.Empty;
    }

    /// <inheritdoc/>>
    public override void OnAppearing()
    {
        base.OnAppearing();
        // Raises the idle timeout to 1800 seconds so the session is not dropped during the long
        // wait of the calibration steps.
        _applicationIdleObserverService.ChangeMaxIdleTime(1800); //30 mins
    }

    /// <inheritdoc/>
    public override void OnDisAppearing()
    {
        base.OnDisAppearing();
        // Restores one of the two normal connected timeouts, chosen by the user's preference, when
        // the popup goes away.
        if (Preferences.ShouldDisableShortInactivityTimer)
        {
            _applicationIdleObserverService.ChangeMaxIdleTime(AppConstants.ConnectedTimoutLongTimeInSeconds);
        }
        else
        {
            _applicationIdleObserverService.ChangeMaxIdleTime(AppConstants.ConnectedTimoutTimeInSeconds);
        }
    }


    /// <summary>
    /// Reads the stored calibration block. Bytes 0–7 hold the calibration time in UTC, and bytes
    /// 8–15 hold two floats: gain first, then offset. The time is shown in the device's start time
    /// zone with its abbreviation.
    /// </summary>
    private async Task FillLastCalibrationInfoAsync()
    {
        // Reached from Init without an await, so this read overlaps the rest of Init.
        byte[] caliData = await _calibrationProcess.ReadCalibrationDataFromEEPromAsync();

        // First calibration: read shows 0x00 or 0xFF
        if (caliData == null || caliData[0].IsEqualsToAny(0x00, 0xFF))
        {
            // A first byte of 0x00 or 0xFF, or no data, is treated as never calibrated, so the
            // factory-neutral gain and offset are shown.
            PreviousGainAdjustment = "1.000";
            PreviousOffsetAdjustment = "0.000";
            LastCalibrationDate = AppResources.LabelNever;
        }
        else
        {
            // ConvertTimeFromUtc below requires that these 8 bytes decode to a UTC time.
            DateTime selCalibDateTime = UtilityMethods.ConvertBytesToDateTime(caliData.Take(8).ToArray());
            // Bytes 8 to 15 give two floats. Index 0 is shown as the previous gain and index 1 as
            // the previous offset, for example "0.982" and "0.015".
            float[] calibVal = UtilityMethods.ToFloatArray(caliData.Skip(8).Take(8).ToArray());
            PreviousGainAdjustment = calibVal[0].ToString("0.000");
            PreviousOffsetAdjustment = calibVal[1].ToString("0.000");

            // The time zone comes from the connected device's StartTimezoneId, so the shown date
            // depends on how the logger was launched.
            TimeZoneInfo timeZone = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(GalraLio.Session.ConnectedDevice.Device.Properties.StartTimezoneId.Value);
            DateTime calibrationConvertedDateTime = TimeZoneInfo.ConvertTimeFromUtc(selCalibDateTime, timeZone);
            string timeZoneAbbrString = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneAbbrivationById(GalraLio.Session.ConnectedDevice.Device.Properties.StartTimezoneId.Value, calibrationConvertedDateTime);
            // Gives text such as "03/14/2024 09:05:00" followed by the zone abbreviation.
            LastCalibrationDate = $"{calibrationConvertedDateTime.ToString("MM/dd/yyyy HH:mm:ss")} {timeZoneAbbrString}";
        }
        // These are auto-properties, so the bindings only see the new values through these
        // explicit notifications.
        OnPropertyChanged(nameof(PreviousGainAdjustment));
        OnPropertyChanged(nameof(PreviousOffsetAdjustment));
        OnPropertyChanged(nameof(LastCalibrationDate));
    }

    /// <summary>
    /// Handles method to execute when ActiveButton is clicked.
    /// </summary>
    private async Task ActiveButtonClickedAsync()
    {

        // Receives parse results that are never used. Only the success of each TryParse matters
        // here.
        float result;
        // In state 0 the active button is labelled Skip to finish and jumps straight to the
        // summary. When no reading has been taken, "---" fails to parse, so the previous values
        // are shown instead, for example "1.000" and "0.000" on a first calibration.
        if (CalibrationState == 0)
        {
            CalibrationState = 3;
            if (!float.TryParse(NewGainAdjValue, out result))
            {
                NewGainAdjValue = PreviousGainAdjustment;
            }
            if (!float.TryParse(NewOffsetAdjValue, out result))
            {
                NewOffsetAdjValue = PreviousOffsetAdjustment;
            }
        }
        else if (CalibrationState.IsEqualsToAny(1, 2))
        {
            // In state 1, Next restarts the countdown at 15:00 before moving to state 2, so the 0%
            // step gets its own full wait.
            if (CalibrationState == 1)
            {
                StartTheCountDown();
            }
            // Leaving state 2 without a 0% result keeps the previous offset and stops the
            // countdown. When an offset was obtained, the timer is left running into the summary.
            if ((CalibrationState == 2) && !float.TryParse(NewOffsetAdjValue, out result))
            {
                NewOffsetAdjValue = PreviousOffsetAdjustment;
                StopTheCountDown();
            }
            // Goes through the setter, so 1 becomes 2 and 2 becomes 3 with the labels for the new
            // step.
            CalibrationState++;
        }
        else if (CalibrationState == 3 && Validate())
        {
            // Reached only in state 3 when Validate accepts a gain in [0.5, 1.5] and an offset in
            // [-1, 1]. When Validate fails, SummaryViewError is set and nothing else happens.
            IsActiveButtonEnabled = false;
            IsLoading = true;
            LoadingMessage = AppResources.WritingCalibrationLoadingMessage;
            // These parses cannot fail here because Validate has just parsed the same strings.
            _ = float.TryParse(NewGainAdjValue, out float gain);
            _ = float.TryParse(NewOffsetAdjValue, out float offset);


            // After a successful write, the popup is hidden and a success message is shown. Its
            // callback reads the block back and copies the time and the raw 8 calibration bytes
            // into the device's cached EEPROM data for channel 0, then commits it.
            if (await _calibrationProcess.WriteCalibrationAsync(gain, offset))
            {
                await NavigationService.HideDialog();
                IsLoading = false;
                await DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.MessageCalibrationSuccess, string.Empty, AppResources.ButtonNameOk, async () =>
                {
                    byte[] caliData = await _calibrationProcess.ReadCalibrationDataFromEEPromAsync();
                    if (caliData != null)
                    {
                        DateTime selCalibDateTime = UtilityMethods.ConvertBytesToDateTime(caliData.Take(8).ToArray());
                        byte[] calibVal = caliData.Skip(8).Take(8).ToArray();
                        IDevice device = GalraLio.Session.ConnectedDevice.Device;
                        // An explicit cast, so a Value of another type throws. The null check
                        // below only covers a missing value.
                        var eepromData = (EEPROMData)device.Properties.EEPROMData.Value;
                        if (eepromData != null)
                        {
                            eepromData.CalibrationDate = selCalibDateTime;
                            ((EEPROMChannel)eepromData.Channels[0]).ChannelCalib = calibVal;
                            device.Properties.EEPROMData.Commit();
                        }
                    }
                    await NavigationService.HideDialog();
                }, ToMaui.Center);
            }
            else
            {
                // After a failed write, the state stays 3 and the button is re-enabled, so the
                // user can try again or change the values.
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorSettingCalibration, string.Empty, AppResources.ButtonNameOk, null, ToMaui.Center);
                IsActiveButtonEnabled = true;
                IsLoading = false;
            }

        }
    }

    /// <summary>
    /// Handles method to execute when PassiveButton is clicked.
    /// </summary>
    private void PassiveButtonClicked()
    {
        // In state 0 the passive button is labelled Next. It enters the 100% step and starts its
        // countdown.
        if (CalibrationState == 0)
        {
            CalibrationState = 1;
            StartTheCountDown();
        }
        else if (CalibrationState == 3)
        {
            // Going back from the summary returns to the 100% step if no 100% reading exists, for
            // example when state 0 skipped straight here, and clears the placeholders. Otherwise
            // it returns to the 0% step. The countdown is restarted in both cases.
            if (Percent100MeasuredDOValue == "---")
            {
                NewGainAdjValue = "---";
                NewOffsetAdjValue = "---";
                CalibrationState = 1;
            }
            else
            {
                CalibrationState = 2;
            }
            StartTheCountDown();
        }
        else
        {
            // This branch covers states 1 and 2. Going from 2 back to 1 restarts the countdown for
            // a fresh 100% wait, and going from 1 back to 0 stops it.
            if (CalibrationState == 2)
            {
                StartTheCountDown();
            }
            else
            {
                StopTheCountDown();
            }
            // The setter reapplies the defaults for the new state, which disables the active
            // button for state 1, before the gain check below.
            CalibrationState--;
            // A previous 100% gain within [0.5, 1.5], for example "0.982", re-enables Next so the
            // reading need not be repeated. Anything else, such as "---" or "1.600", is reset to
            // "---".
            if (float.TryParse(NewGainAdjValue, out float gain) && gain >= 0.5 && gain <= 1.5)
            {
                IsActiveButtonEnabled = true;
            }
            else
            {
                NewGainAdjValue = "---";
            }
        }
    }

    /// <summary>
    /// Starts the count down for the wait.
    /// </summary>
    private void StartTheCountDown()
    {
        // 900 seconds appears as "15:00".
        countDownValue = 900;
        countDownTimer = TimeSpan.FromSeconds(countDownValue);
        StopWatchValue = countDownTimer.ToString(@"mm\:ss");
        // If a timer already exists, only the counters are reset, so a restart never creates a
        // second timer or a second handler.
        if (waitingTimer == null)
        {
            waitingTimer = new System.Timers.Timer(1000);
            // The timer starts before the handler is attached. The remove-then-add pair keeps
            // exactly one subscription.
            waitingTimer.Start();
            waitingTimer.Elapsed -= WaitingTimer_Elapsed;
            waitingTimer.Elapsed += WaitingTimer_Elapsed;
        }
    }

    /// <summary>
    /// Stop the timer.
    /// </summary>
    private void StopTheCountDown()
    {
        // Safe to call when no countdown is running, as ActiveButtonClickedAsync and
        // PassiveButtonClicked do.
        if (waitingTimer == null)
        {
            return;
        }
        // Detaching and closing before nulling means a tick already queued cannot keep a disposed
        // timer alive, and the next start builds a fresh timer.
        waitingTimer.Stop();
        waitingTimer.Elapsed -= WaitingTimer_Elapsed;
        waitingTimer.Close();
        waitingTimer = null;
    }

    /// <summary>
    /// Update timer each second.
    /// </summary>
    private void WaitingTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        // Both counters move together. After the first tick the display reads "14:59", and after
        // 900 ticks it reads "00:00".
        countDownValue--;
        countDownTimer = countDownTimer.Subtract(TimeSpan.FromSeconds(1));
        StopWatchValue = countDownTimer.ToString(@"mm\:ss");
        // At zero the timer is torn down, so the display stays at "00:00" until a new countdown
        // starts.
        if (countDownValue == 0)
        {
            StopTheCountDown();
        }
    }

    /// <summary>
    /// Handles method to execute when Tertiary Button is clicked.
    /// </summary>
    private async Task TertiaryButtonClickedAsync()
    {
        // In state 1 the tertiary button takes the 100% saturation reading, using the entered
        // barometric pressure and, when enabled, the elevation.
        if (CalibrationState == 1)
        {
            // A failed check leaves the field error messages set by Validate and does nothing
            // else.
            if (!Validate())
            {
                return;
            }
            IsActiveButtonEnabled = false;
            IsLoading = true;
            LoadingMessage = AppResources.Getting100SatReadingLoadingMessage;
            // Stays 0 when elevation is not used, so the process receives 0 in that case.
            float constantElevationValue = 0;
            // Validate has already confirmed the value parses and lies in range, so the result is
            // ignored.
            _ = float.TryParse(ConstantBaroValue, out float constBaro);
            // The device call takes SI values, so a US reading is converted first.
            if (!_isSIUnit)
            {
                constBaro = (float)Units.Pressure.ToSI(constBaro, false);
            }
            if (ShouldUseElevation)
            {
                _ = float.TryParse(ConstantElevationValue, out constantElevationValue);
                if (!_isSIUnit)
                {
                    constantElevationValue = (float)Units.WaterDepth.ToSI(constantElevationValue, false);
                }
            }
            // After a successful reading, the gain and offset are range-checked. On a rejection, a
            // message is shown and the method returns with the active button still disabled from
            // above, so Next stays off until a valid reading is taken.
            if (await _calibrationProcess.Perform100SaturationDOCalibration(constBaro, constantElevationValue))
            {
                if (_calibrationProcess.Gain < 0.5 || _calibrationProcess.Gain > 1.5)
                {
                    IsLoading = false;
                    await DialogService.ShowMessage(AppResources.InvalidGainPopupTitle, string.Format(AppResources.DOCalibrationGainAdjustmentErrorMessage, _calibrationProcess.Gain.ToString("0.000")), string.Empty, AppResources.ButtonNameOk, null, ToMaui.Center);
                    return;
                }
                if (_calibrationProcess.Offset < -1 || _calibrationProcess.Offset > 1)
                {
                    IsLoading = false;
                    await DialogService.ShowMessage(AppResources.InvalidOffsetPopupTitle, string.Format(AppResources.DOCalibrationOffsetAdjustmentErrorMessage, _calibrationProcess.Offset.ToString("0.000")), string.Empty, AppResources.ButtonNameOk, null, ToMaui.Center);
                    return;
                }
                // Only the gain is kept from this step. The offset comes from the 0% step or falls
                // back to the previous value.
                NewGainAdjValue = _calibrationProcess.Gain.ToString("0.000");
                Percent100MeasuredDOValue = LorraVex.Utilities.Units.DissolvedOxygen.FormatReading(_calibrationProcess.DO100Val).ToString();
                Percent100CalculatedDOValue = LorraVex.Utilities.Units.DissolvedOxygen.FormatReading(_calibrationProcess.DO100Sat).ToString();
                IsActiveButtonEnabled = true;
                IsLoading = false;
            }
            else
            {
                // On a failed reading, the active button also stays disabled.
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorWhileDoing100PercentCalibrationMessage, string.Empty, AppResources.ButtonNameOk, null, ToMaui.Center);
                IsLoading = false;
            }
        }
        else if (CalibrationState == 2)
        {
            // In state 2 the tertiary button takes the 0% saturation reading.
            IsActiveButtonEnabled = false;
            IsLoading = true;
            LoadingMessage = AppResources.Getting0SatReadingLoadingMessage;
            // On any rejection or failure, the active button is re-enabled as Skip to finish.
            // ActiveButtonClickedAsync then uses the previous offset, but only when
            // NewOffsetAdjValue does not parse.
            if (await _calibrationProcess.Perform0SaturationCalibration())
            {
                if (_calibrationProcess.Gain < 0.5 || _calibrationProcess.Gain > 1.5)
                {
                    IsLoading = false;
                    IsActiveButtonEnabled = true;
                    ActiveButtonText = AppResources.SkipToFinishLabel;
                    await DialogService.ShowMessage(AppResources.InvalidGainPopupTitle, string.Format(AppResources.DOCalibrationGainAdjustmentErrorMessage, _calibrationProcess.Gain.ToString("0.000")), string.Empty, AppResources.ButtonNameOk, null, ToMaui.Center);
                    return;
                }
                if (_calibrationProcess.Offset < -1 || _calibrationProcess.Offset > 1)
                {
                    IsLoading = false;
                    IsActiveButtonEnabled = true;
                    ActiveButtonText = AppResources.SkipToFinishLabel;
                    await DialogService.ShowMessage(AppResources.InvalidOffsetPopupTitle, string.Format(AppResources.DOCalibrationOffsetAdjustmentErrorMessage, _calibrationProcess.Offset.ToString("0.000")), string.Empty, AppResources.ButtonNameOk, null, ToMaui.Center);
                    return;
                }
                // A successful reading sets both the gain and the offset, and Next carries them to
                // the summary.
                NewGainAdjValue = _calibrationProcess.Gain.ToString("0.000");
                NewOffsetAdjValue = _calibrationProcess.Offset.ToString("0.000");
                Percent0MeasuredDOValue = LorraVex.Utilities.Units.DissolvedOxygen.FormatReading(_calibrationProcess.DO0Val).ToString();
                ActiveButtonText = AppResources.ButtonNameNext;
                IsActiveButtonEnabled = true;
                IsLoading = false;
            }
            else
            {
                await DialogService.ShowMessage(AppResources.TitleError, string.Empty, string.Empty, AppResources.ButtonNameOk, null, ToMaui.Center);
                IsLoading = false;
                IsActiveButtonEnabled = true;
                ActiveButtonText = AppResources.SkipToFinishLabel;
            }

        }
        else if (CalibrationState == 3)
        {
            // In state 3 the tertiary button offers a reset to the factory gain of 1.0 and offset
            // of 0.0 after confirmation. The follow-up read-back and cache update mirror the
            // normal write path.
            IsActiveButtonEnabled = false;
            await DialogService.ShowMessage(AppResources.ResetToDefaultLabel, AppResources.DOCalRessetToFactoryDefaultPopupMessage, string.Empty, AppResources.DOCalRessetToFactoryDefaultPopupConfirm, AppResources.ButtonNameCancel,
                async (result) =>
                {
                    if (result)
                    {
                        IsLoading = true;
                        LoadingMessage = AppResources.WritingCalibrationLoadingMessage;
                        if (await _calibrationProcess.WriteCalibrationAsync(1.0f, 0.0f))
                        {
                            // Unlike the normal write, the popup here is hidden only inside the
                            // message callback.
                            await DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.MessageCalibrationSuccess, string.Empty, AppResources.ButtonNameOk, async () =>
                            {
                                byte[] caliData = await _calibrationProcess.ReadCalibrationDataFromEEPromAsync();
                                if (caliData != null)
                                {
                                    DateTime selCalibDateTime = UtilityMethods.ConvertBytesToDateTime(caliData.Take(8).ToArray());
                                    byte[] calibVal = caliData.Skip(8).Take(8).ToArray();
                                    IDevice device = GalraLio.Session.ConnectedDevice.Device;
                                    var eepromData = (EEPROMData)device.Properties.EEPROMData.Value;
                                    if (eepromData != null)
                                    {
                                        eepromData.CalibrationDate = selCalibDateTime;
                                        ((EEPROMChannel)eepromData.Channels[0]).ChannelCalib = calibVal;
                                        device.Properties.EEPROMData.Commit();
                                    }
                                }
                                await NavigationService.HideDialog();
                            }, ToMaui.Center);
                        }
                        else
                        {
                            await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorSettingCalibration, string.Empty, AppResources.ButtonNameOk, async () =>
                            {
                                await NavigationService.HideDialog();
                            }, ToMaui.Center);
                        }
                    }
                    // Runs whether the user confirmed or not and whatever the write result, so the
                    // buttons come back after the dialog.
                    IsActiveButtonEnabled = true;
                    IsLoading = false;

                }, ToMaui.Center);
        }
    }

    /// <summary>
    /// Handles method to execute when Cancel command is clicked.
    /// </summary>
    private async Task CancelClickedAsync()
    {
        // Once a 100% reading exists, closing asks for confirmation. A true result from the dialog
        // closes the popup, and any other answer keeps it open. Without a reading, the popup
        // closes immediately.
        if (Percent100MeasuredDOValue != "---")
        {
            await DialogService.ShowMessage(AppResources.DOCalResultPendingPopupTitle, AppResources.DOCalResultPendingPopupMessage, string.Empty, AppResources.CloseLabCalButton, AppResources.ButtonNameContinue, async (result) =>
            {
                if (result)
                {
                    await NavigationService.HideDialog();
                }
            }, ToMaui.Center);
        }
        else
        {
            await NavigationService.HideDialog();
        }
    }

    /// <summary>
    /// Set action button texts.
    /// </summary>
    private void SetActionButtonTexts()
    {
        // Defaults are applied first, so each case only sets what differs: the tertiary button is
        // hidden and the active button enabled.
        TertiaryButtonIsVisible = false;
        IsActiveButtonEnabled = true;
        switch (CalibrationState)
        {
            case 0:
                PassiveButtonText = AppResources.ButtonNameNext;
                ActiveButtonText = AppResources.SkipToFinishLabel;
                break;
            // The active button is disabled in state 1 until a valid 100% reading is taken.
            case 1:
                PassiveButtonText = AppResources.ButtoNameBack;
                ActiveButtonText = AppResources.ButtonNameNext;
                TertiaryButtonIsVisible = true;
                IsActiveButtonEnabled = false;
                TertiaryButtonText = AppResources.GetValueFromLoggerLabel;
                break;
            case 2:
                PassiveButtonText = AppResources.ButtoNameBack;
                ActiveButtonText = AppResources.SkipToFinishLabel;
                TertiaryButtonIsVisible = true;
                TertiaryButtonText = AppResources.GetValueFromLoggerLabel;
                break;
            case 3:
                PassiveButtonText = AppResources.ButtoNameBack;
                ActiveButtonText = AppResources.ButtonFinishCalibration;
                TertiaryButtonIsVisible = true;
                TertiaryButtonText = AppResources.ResetToDefaultLabel;
                break;
        }
    }

    /// <summary>
    /// Validate the values to be between a certain range.
    /// </summary>
    /// <returns> Returns true if the input values are valid; else, false.</returns>
    public bool Validate()
    {
        // Old messages are cleared on every call, so only the first failure of this run is shown.
        SummaryViewError = string.Empty;
        ErrorMessageForBaro = string.Empty;
        ErrorMessageForElevation = string.Empty;
        if (CalibrationState == 1)
        {
            // Pressure must lie between 40 and 110 in the SI pressure unit. For US users the
            // limits are converted so that they match the units being typed.
            float minBaroVal = _isSIUnit ? 40 : (float)Units.Pressure.ToUS(40, true);
            float maxBaroVal = _isSIUnit ? 110 : (float)Units.Pressure.ToUS(110, true);

            // Elevation limits are given in the SI water-depth unit and converted for US display
            // in the same way.
            float minElevationVal = (float)-304.8;
            float maxElevationVal = (float)2438.4;

            minElevationVal = _isSIUnit ? minElevationVal : (float)Units.WaterDepth.ToUS(minElevationVal, true);
            maxElevationVal = _isSIUnit ? maxElevationVal : (float)Units.WaterDepth.ToUS(maxElevationVal, true);

            // Checks stop at the first failure. Elevation is checked only when it is enabled.
            if (!IsValueValid(ConstantBaroValue, minBaroVal, maxBaroVal))
            {
                ErrorMessageForBaro = string.Format(AppResources.ValueBetweenValidationMessage, minBaroVal, maxBaroVal);
                return false;
            }
            if (ShouldUseElevation && !IsValueValid(ConstantElevationValue, minElevationVal, maxElevationVal))
            {
                ErrorMessageForElevation = string.Format(AppResources.ValueBetweenValidationMessage, minElevationVal, maxElevationVal);
                return false;
            }
        }
        // The summary step checks the values about to be written. States 0 and 2 always pass.
        if (CalibrationState == 3)
        {
            if (!IsValueValid(NewGainAdjValue, 0.5f, 1.5f))
            {
                SummaryViewError = AppResources.InvalidGainPopupTitle + $" ({string.Format(AppResources.ValueBetweenValidationMessage, 0.5, 1.5)})";
                return false;
            }
            if (!IsValueValid(NewOffsetAdjValue, -1.0f, 1.0f))
            {
                SummaryViewError = AppResources.InvalidOffsetPopupTitle + $"({string.Format(AppResources.ValueBetweenValidationMessage, -1, 1)})";
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Is value valid.
    /// </summary>
    private bool IsValueValid(string bindVal, float min, float max)
    {
        // Bounds are inclusive: "1.5" passes and "1.51" fails. Text that does not parse, such as
        // "---" or an empty string, fails. Parsing follows the current culture's number format.
        return float.TryParse(bindVal, out float result) && result >= min && result <= max;
    }
}
