/*
 * Runs a popup that takes the user through a dissolved-oxygen concentration calibration of up to
 * two points. The first point is a non-zero reference and the second is a zero point. Init must
 * run first, since it stores the calibration process, locks channels, starts the preparation
 * countdown and creates the first point, and the commands and OnDisAppearing rely on those.
 * Commands forward user actions to the process (Start, Cancel, Stop, SetCalibration). Progress
 * comes back as DOCalibrationDataMessage through the subscription made in OnAppearing, and
 * UpdateReadings uses it to fill in the current point and switch the Can* flags that enable the
 * buttons. OnDisAppearing undoes the setup: it unsubscribes, restores the idle timeout, stops the
 * timer and unlocks channels.
 */
using CommunityToolkit.Mvvm.Input;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.UI.Constants;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Calibration;
using LorraVex.Devices.Calibration.DO;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.MBUSCalibration;

public class DOConcentrationCalibrationPopupViewModel : BaseViewModel
{
    #region Private Fields

    /// <summary>
    /// Raw text from the reference DO and salinity entry fields; it is parsed only in IsValid and
    /// StartTapped.
    /// </summary>
    private string _refDO;
    public string _salinity;
    private bool _isSummaryScreenIsDisplayed;
    private bool _isInitializationCompleted;
    private bool _isCounterVisible;
    private string _stopWatchValue;
    private string _loadingScreenMessage;
    private bool _canCancel;
    private bool _canDiscard;
    private bool _canStart;
    private bool _canAdd;
    private bool _canConfirm;
    private bool _canSave;
    private bool isCalibrationRunning;
    private bool isCalibrationReadingIdle;
    private DOConcentrationCalibrationInfo _currentCalibration;
    private System.Collections.ObjectModel.ObservableCollection<DOConcentrationCalibrationInfo> _calibrationSummary;
    private string _temperatureUnit;
    private string _dissolvedOxygenUnit;
    private string _salinityUnit;
    private string _concentrationSlope;
    private string _concentrationOffset;
    private IDOConcentrationCalibrationProcess _calibrationProcess;
    /// <summary>
    /// Used only in Init, where 2 × 450 gives the 900 one-second ticks of the 15-minute countdown.
    /// </summary>
    private const int _maxPointsToBeAdded = 2;
    /// <summary>
    /// Passed to ChangeMaxIdleTime in OnAppearing, the same method that later receives the
    /// AppConstants values named in seconds.
    /// </summary>
    private const int dOCalibrationScreenTimoutTime = 1800;
    private readonly IApplicationIdleObserverService _applicationIdleObserverService;
    private bool _isSIUnits;
    /// <summary>
    /// Created and started in Init, then stopped and closed by ProceedCalCommand and again by
    /// ResetCalibrationPoints.
    /// </summary>
    private Timer waitingTimer;

    #endregion Private Fields

    #region Public Properties

    public string RefDO
    {
        get => _refDO;
        set => SetProperty(ref _refDO, value);
    }

    public string Salinity
    {
        get => _salinity;
        set => SetProperty(ref _salinity, value);
    }

    public bool IsSummaryScreenIsDisplayed
    {
        get => _isSummaryScreenIsDisplayed;
        private set => SetProperty(ref _isSummaryScreenIsDisplayed, value);
    }

    public bool IsInitializationCompleted
    {
        get => _isInitializationCompleted;
        private set => SetProperty(ref _isInitializationCompleted, value);
    }

    public bool IsCounterVisible
    {
        get => _isCounterVisible;
        private set => SetProperty(ref _isCounterVisible, value);
    }

    public string StopWatchValue
    {
        get => _stopWatchValue;
        private set => SetProperty(ref _stopWatchValue, value);
    }

    public string LoadingScreenMessage
    {
        get => _loadingScreenMessage;
        set => SetProperty(ref _loadingScreenMessage, value);
    }

    public bool CanCancel
    {
        get => _canCancel;
        private set => SetProperty(ref _canCancel, value);
    }

    public bool CanDiscard
    {
        get => _canDiscard;
        private set => SetProperty(ref _canDiscard, value);
    }

    public bool CanStart
    {
        get => _canStart;
        private set => SetProperty(ref _canStart, value);
    }

    public bool CanAdd
    {
        get => _canAdd;
        private set => SetProperty(ref _canAdd, value);
    }

    public bool CanConfirm
    {
        get => _canConfirm;
        private set => SetProperty(ref _canConfirm, value);
    }

    public bool CanSave
    {
        get => _canSave;
        private set => SetProperty(ref _canSave, value);
    }
    private bool _isSalinityFieldEnabled = true;

    #endregion Public Properties
    #region Binding Properties

    /// <summary>
    /// IsCalibrationReadingStatusVisible has no backing field, so both of its inputs raise its
    /// change notification by hand.
    /// </summary>
    public bool IsCalibrationRunning
    {
        get => isCalibrationRunning;
        private set
        {
            SetProperty(ref isCalibrationRunning, value);
            OnPropertyChanged(nameof(IsCalibrationReadingStatusVisible));
        }
    }

    public bool IsCalibrationReadingIdle
    {
        get => isCalibrationReadingIdle;
        private set
        {
            SetProperty(ref isCalibrationReadingIdle, value);
            OnPropertyChanged(nameof(IsCalibrationReadingStatusVisible));
        }
    }

    /// <summary>
    /// True only while a run is active and the latest reading status is not idle.
    /// </summary>
    public bool IsCalibrationReadingStatusVisible
    {
        get => IsCalibrationRunning && !IsCalibrationReadingIdle;
    }

    public DOConcentrationCalibrationInfo CurrentCalibration
    {
        get => _currentCalibration;
        set => SetProperty(ref _currentCalibration, value);
    }

    public System.Collections.ObjectModel.ObservableCollection<DOConcentrationCalibrationInfo> CalibrationSummary
    {
        get => _calibrationSummary;
        private set => SetProperty(ref _calibrationSummary, value);
    }

    public string TemperatureUnit
    {
        get => _temperatureUnit;
        set => SetProperty(ref _temperatureUnit, value);
    }

    public string DissolvedOxygenUnit
    {
        get => _dissolvedOxygenUnit;
        set => SetProperty(ref _dissolvedOxygenUnit, value);
    }

    public string SalinityUnit
    {
        get => _salinityUnit;
        set => SetProperty(ref _salinityUnit, value);
    }

    public string ConcentrationSlope
    {
        get => _concentrationSlope;
        set => SetProperty(ref _concentrationSlope, value);
    }

    public string ConcentrationOffset
    {
        get => _concentrationOffset;
        set => SetProperty(ref _concentrationOffset, value);
    }

    public bool IsSalinityFieldEnabled
    {
        get => _isSalinityFieldEnabled;
        private set => SetProperty(ref _isSalinityFieldEnabled, value);
    }

    #endregion Binding Properties

    #region Commands

    public ICommand CancelCommand { get; private set; }
    public ICommand StartCalCommand { get; private set; }
    public ICommand ConfirmCalCommand { get; private set; }
    public ICommand DiscardCommand { get; private set; }
    public IAsyncRelayCommand FinishCalCommand { get; private set; }
    public ICommand CloseCalPopCommand { get; private set; }
    public ICommand AddCalPointCommand { get; private set; }
    public ICommand ProceedCalCommand { get; private set; }

    #endregion Commands

    public DOConcentrationCalibrationPopupViewModel()
    {
        _isSIUnits = Preferences.Units == UnitSystem.SI;
        CancelCommand = new AsyncCommand(CancelTapped);
        StartCalCommand = new AsyncCommand(StartTapped);
        ConfirmCalCommand = new AsyncCommand(ConfirmTapped);
        AddCalPointCommand = new Command(AddPointTapped);
        DiscardCommand = new Command(DiscardTapped);
        // The predicate reports the command as not executable while its own save task is still
        // running.
        FinishCalCommand = new AsyncRelayCommand(FinishCalTapped, () => !FinishCalCommand.IsRunning);
        CloseCalPopCommand = new AsyncCommand(HideCalibrationPopup);
        // Leaves the preparation screen early: it shows the calibration UI, hides the countdown
        // and detaches the tick handler before closing the timer.
        ProceedCalCommand = new Command((object obj) =>
        {
            IsInitializationCompleted = true;
            IsCounterVisible = false;
            waitingTimer.Stop();
            waitingTimer.Elapsed -= WaitingTimer_Elapsed;
            waitingTimer.Close();
        });
        CalibrationSummary = new System.Collections.ObjectModel.ObservableCollection<DOConcentrationCalibrationInfo>();

        _applicationIdleObserverService = Bootstrapper.Container.GetInstance<IApplicationIdleObserverService>();
    }

    #region Command Methods

    /// <summary>
    /// Resets the buttons before awaiting the process, so the UI shows the cancelling message
    /// (IsInitializationCompleted false) for as long as Cancel takes. It then returns the current
    /// point to editing.
    /// </summary>
    private async Task CancelTapped()
    {
        IsCalibrationRunning = false;
        IsInitializationCompleted = false;
        LoadingScreenMessage = AppResources.MessageCancellingCalibration;
        CanDiscard = CanConfirm = CanSave = CanCancel = false;
        CanStart = true;

        // On the second point the first point is still in the summary, so it can still be
        // discarded.
        if (_currentPointNumber > 1)
            CanDiscard = true;

        await _calibrationProcess.Cancel();
        _applicationIdleObserverService.Start();
        CurrentCalibration.IsEditing = true;
        CurrentCalibration.IsInstructionVisible = false;
        IsInitializationCompleted = true;
    }

    /// <summary>
    /// Validation runs after IsCalibrationRunning is set, and the flag is cleared again if the
    /// input is rejected.
    /// </summary>
    private async Task StartTapped()
    {
        IsCalibrationRunning = true;

        if (!IsValid())
        {
            IsCalibrationRunning = false;
            return;
        }

        // IsValid has already rejected empty or unparsable text, so float.Parse here sees a
        // number.
        CurrentCalibration.RefDO = !string.IsNullOrEmpty(RefDO) ? float.Parse(RefDO) : 0;
        CurrentCalibration.Salinity = !string.IsNullOrEmpty(Salinity) ? float.Parse(Salinity) : 0;

        CurrentCalibration.IsEditing = false;
        CurrentCalibration.IsInstructionVisible = true;
        CurrentCalibration.IsCalibrated = false;
        // The idle observer stays paused while readings are taken. Cancel, Confirm and the
        // Cal_Complete/Cal_Error branches of UpdateReadings start it again.
        _applicationIdleObserverService.Stop();
        CanAdd = CanDiscard = CanSave = CanStart = CanConfirm = false;
        CanCancel = true;
        RecordMixpanelEvent("HC_Do_Concentration_Calibration_Start", "Do Concentration Calibration");

        // The point number tells the process whether this is the first (non-zero) or second (zero)
        // point.
        await _calibrationProcess.Start((double)CurrentCalibration.RefDO, CurrentCalibration.Salinity, _currentPointNumber);
    }

    /// <summary>
    /// Readings and the calibrated state arrive later through UpdateReadings, not as a result of
    /// this call.
    /// </summary>
    private async Task ConfirmTapped()
    {
        await _calibrationProcess.Stop();
        RecordMixpanelEvent("HC_Do_Concentration_Calibration_Confirm", "Do Concentration Calibration");
        _applicationIdleObserverService.Start();
    }

    /// <summary>
    /// Adds a point only from point 1. For example, _currentPointNumber goes from 1 to 2, and the
    /// new entry gets Index = Count + 1 = 2 and the zero-point title. The IsValid result is
    /// ignored; the call only refreshes the new point's error messages.
    /// </summary>
    private void AddPointTapped(object obj)
    {
        if (_currentPointNumber <= 1)
        {
            _currentPointNumber++;
            InitializeNewCalibrationPoint();
            _calibrationProcess.AddNewCalibrationPoint();
            HideCalibrationSummary();
            IsValid();
        }
        else
        {
            CanAdd = false;
        }

        // The event is recorded even when no point was added.
        RecordMixpanelEvent("HC_Do_Concentration_Add_Calibration_Point", "Do Concentration Calibration");
    }

    /// <summary>
    /// Removes the point being worked on and steps back one point. For example, discarding point 2
    /// leaves one entry and point number 1, and ShowCalibrationSummary then re-enables Add.
    /// </summary>
    private void DiscardTapped(object obj)
    {
        IsCalibrationRunning = false;
        CalibrationSummary.Remove(CurrentCalibration);
        _currentPointNumber--;

        RecordMixpanelEvent("HC_Do_Concentration_Calibration_Discard", "Do Concentration Calibration");
        ShowCalibrationSummary();
    }

    /// <summary>
    /// 1-based index of the point being calibrated; it is kept at 1 or 2 by AddPointTapped and
    /// DiscardTapped.
    /// </summary>
    private int _currentPointNumber = 1;
    private int countDownValue = 900;
    private TimeSpan countDownTimer = TimeSpan.FromMinutes(15);

    /// <summary>
    /// The indeterminate dialog shown here is hidden by UpdateReadings when Cal_Complete or
    /// Cal_Error arrives. That is also where the idle observer is restarted.
    /// </summary>
    private async Task FinishCalTapped()
    {
        _applicationIdleObserverService.Stop();
        await DialogService.ShowInderminate(String.Empty, AppResources.MessageSavingCalibration);
        await _calibrationProcess.SetCalibration();
        RecordMixpanelEvent("HC_Do_Concentration_Calibration_Finish", "Do Concentration Calibration");
    }

    private async Task HideCalibrationPopup()
    {
        await NavigationService.RemoveModalPageAsync();
    }

    #endregion Command Methods

    #region Overrides

    /// <summary>
    /// Raises the idle timeout for this screen, then starts receiving calibration messages.
    /// </summary>
    public override void OnAppearing()
    {
        base.OnAppearing();
        _applicationIdleObserverService.ChangeMaxIdleTime(dOCalibrationScreenTimoutTime);
        NorsaFen.Current.Subscribe<LorraVex.Devices.Calibration.DO.DOCalibrationDataMessage>(UpdateReadings);
    }

    /// <summary>
    /// Restores the normal idle timeout, choosing the long or short value from the preference, and
    /// tears down everything Init set up.
    /// </summary>
    public override void OnDisAppearing()
    {
        base.OnDisAppearing();
        if (Preferences.ShouldDisableShortInactivityTimer)
            _applicationIdleObserverService.ChangeMaxIdleTime(AppConstants.ConnectedTimoutLongTimeInSeconds);
        else
            _applicationIdleObserverService.ChangeMaxIdleTime(AppConstants.ConnectedTimoutTimeInSeconds);
        NorsaFen.Current.Unsubscribe<LorraVex.Devices.Calibration.DO.DOCalibrationDataMessage>(UpdateReadings);
        ResetCalibrationPoints();
        _calibrationProcess.UnlockChannels();
        ConcentrationOffset = string.Empty;
        ConcentrationSlope = string.Empty;
    }

    #endregion Overrides

    #region Private Methods

    /// <summary>
    /// Resets all per-session state, so the same instance can be reused for a new session. Here
    /// countDownValue = 2 × 450 = 900 ticks, which matches the 15-minute TimeSpan at one tick per
    /// second.
    /// </summary>
    public void Init(IDOConcentrationCalibrationProcess calibrationProcess)
    {
        RefDO = string.Empty;
        Salinity = string.Empty;
        _isSIUnits = Preferences.Units == UnitSystem.SI;
        countDownTimer = TimeSpan.FromMinutes(15);
        countDownValue = _maxPointsToBeAdded * 450;
        IsInitializationCompleted = false;
        IsCounterVisible = true;
        // The escaped colon is a literal separator in a TimeSpan format, so 15 minutes shows as
        // "15:00".
        StopWatchValue = countDownTimer.ToString("mm\\:ss");
        waitingTimer = new Timer(1000);
        waitingTimer.Start();
        waitingTimer.Elapsed += WaitingTimer_Elapsed;
        LoadingScreenMessage = AppResources.MessagePreparingForDOConcentrationCalibration;
        _calibrationProcess = calibrationProcess;
        // Paired with UnlockChannels in OnDisAppearing.
        _calibrationProcess.LockChannels();
        IsSummaryScreenIsDisplayed = false;

        TemperatureUnit = _isSIUnits ? LorraVex.Utilities.Units.Temperature.SIUnit : LorraVex.Utilities.Units.Temperature.USUnit;
        DissolvedOxygenUnit = LorraVex.Utilities.Units.DissolvedOxygen.SIUnit;
        SalinityUnit = _isSIUnits ? LorraVex.Utilities.Units.Salinity.SIUnit : LorraVex.Utilities.Units.Salinity.USUnit;

        _currentPointNumber = 1;
        ConcentrationOffset = string.Empty;
        ConcentrationSlope = string.Empty;
        CalibrationSummary = new System.Collections.ObjectModel.ObservableCollection<DOConcentrationCalibrationInfo>();

        // The salinity field is editable only when the connected device has no salinity channel.
        // Otherwise UpdateReadings copies the measured salinity into the point.
        IsSalinityFieldEnabled = GalraLio.Session.ConnectedDevice.Device.Properties.Channels.Exists(x => x.Value.SensorSpec.SensorType == SensorType.Salinity) == false;

        InitializeNewCalibrationPoint();
    }

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread. Each tick removes one second,
    /// and the timer stops when the counter reaches 0 (900 ticks, showing "00:00").
    /// </summary>
    private void WaitingTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        countDownValue--;
        countDownTimer = countDownTimer.Subtract(TimeSpan.FromSeconds(1));
        StopWatchValue = countDownTimer.ToString("mm\\:ss");
        if (countDownValue == 0)
        {
            waitingTimer.Stop();
        }
    }

    /// <summary>
    /// Non-empty text that fails to parse returns false at once and sets no message. Otherwise
    /// every check runs and the last failing RefDO check decides which message is shown. For
    /// example, an empty RefDO on point 1 parses as 0, so the range message is replaced by the
    /// non-zero error. The allowed ranges are RefDO 0–60 and salinity 0–42, both inclusive.
    /// float.TryParse uses the current culture.
    /// </summary>
    public bool IsValid()
    {
        if (CurrentCalibration == null)
            return false;

        bool isValidated = true;
        CurrentCalibration.SalinityErrorMessage = string.Empty;
        CurrentCalibration.RefDOErrorMessage = string.Empty;

        if (!float.TryParse(RefDO, out float refDO) && !string.IsNullOrWhiteSpace(RefDO))
            return false;
        if (!float.TryParse(Salinity, out float refSalinity) && !string.IsNullOrWhiteSpace(Salinity))
            return false;

        if (string.IsNullOrWhiteSpace(RefDO) || refDO < 0 || refDO > 60)
        {
            CurrentCalibration.RefDOErrorMessage = string.Format(AppResources.ValueBetweenValidationMessage, 0, 60);
            isValidated = false;
        }
        if(_currentPointNumber == 1 && refDO == 0)
        {
            CurrentCalibration.RefDOErrorMessage = AppResources.NonZeroCalibrationPointValueError;
            isValidated = false;
        }
        // On point 2, CalibrationSummary[0] is the first point, and its reference may not be
        // reused.
        if (_currentPointNumber == 2 && refDO == CalibrationSummary[0].RefDO)
        {
            CurrentCalibration.RefDOErrorMessage = AppResources.CalibrationPointSameAsPrevious;
            isValidated = false;
        }
        if (string.IsNullOrWhiteSpace(Salinity) || refSalinity < 0 || refSalinity > 42)
        {
            CurrentCalibration.SalinityErrorMessage = string.Format(AppResources.ValueBetweenValidationMessage, 0, 42);
            isValidated = false;
        }
        return isValidated;
    }

    public event EventHandler HandleUpdateUI;

    /// <summary>
    /// CanDiscard is computed before the new entry is added, so it is true only when an earlier
    /// point exists. The entry fields are then reloaded from the new point's default values.
    /// </summary>
    private void InitializeNewCalibrationPoint()
    {
        CanStart = true;
        CanCancel = CanConfirm = CanAdd = CanSave = false;
        CanDiscard = CalibrationSummary.Any();

        var pointNum = CalibrationSummary.Count + 1;

        var calibration = new DOConcentrationCalibrationInfo
        {
            Index = pointNum,
            Title = pointNum == 1 ? AppResources.NonZeroCalibrationPointTitle : AppResources.ZeroCalibrationPointTitle,
            Temperature = $"0 ",
            MeasuredDO = $"0 ",
            IsInstructionVisible = false,
            CurrentReadingStatus = ReadingStatus.READING_IDLE,
            IsEditing = true,
            IsCalibrationSummary = false,
            IsDeleteVisible = false
        };
        CurrentCalibration = calibration;
        CalibrationSummary.Add(calibration);

        //Initialize RefDO
        RefDO = CurrentCalibration.RefDO.ToString();
        Salinity = CurrentCalibration.Salinity.ToString();
    }

    /// <summary>
    /// Handles messages from the calibration process. Terminal states are checked first and return
    /// early. Then the live reading is copied into the current point, and the run state decides the
    /// button flags.
    /// </summary>
    private void UpdateReadings(DOCalibrationDataMessage message)
    {
        #region Process finished

        if (message.CalibrationState == DOCalibrationState.Cal_Complete)
        {
            RefDO = string.Empty;
            Salinity = string.Empty;

            //HACK: Close the process instructions popup.
            NavigationService.RemoveModalPageAsync()
                .ContinueWith(async (t) =>
                {
                    await DialogService.Hide();
                    _applicationIdleObserverService.Start();
                    await DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.MessageCalibrationSuccess, string.Empty, AppResources.ButtonNameOk);
                });
            return;
        }
        if (message.CalibrationState == DOCalibrationState.Cal_Error)
        {
            //HACK: Close the process instructions popup.
            NavigationService.RemoveModalPageAsync()
                .ContinueWith(async (t) =>
                {
                    await DialogService.Hide();
                    _applicationIdleObserverService.Start();
                    await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorSettingCalibration, string.Empty, AppResources.ButtonNameOk);
                });
            return;
        }

        #endregion Process finished

        // After the summary is shown, CurrentCalibration is null, so readings are dropped until a
        // new point is created.
        if (CurrentCalibration == null)
            return;

        CurrentCalibration.Temperature = GetDisplayValue(LorraVex.Utilities.Units.Temperature, message.CurrentReading.Temp, _isSIUnits);
        CurrentCalibration.MeasuredDO = GetDisplayValue(LorraVex.Utilities.Units.DissolvedOxygen, message.CurrentReading.SalinityAdjustedDO, _isSIUnits);
        if (!IsSalinityFieldEnabled)
        {
            CurrentCalibration.Salinity = (float)message.CurrentReading.Salinity;
        }
        CurrentCalibration.NumberOfReadigs = message.NumberOfReadings;
        CurrentCalibration.CurrentReadingStatus = message.ReadingStatus;

        #region Process not started yet
        // The run has not started or has stopped, so the point becomes editable again.
        if (message.CurrentRunState == DORunState.Run_Stopped)
        {
            CurrentCalibration.IsEditing = true;
            IsCalibrationRunning = false;
            return;
        }

        #endregion Process not started yet

        #region Process started

        IsCalibrationRunning = true;
        IsCalibrationReadingIdle = false;
        CanStart = CanConfirm = false;
        CanCancel = true;

        #region Running state
        // Cancelling is disabled once the process reports it is actively calibrating.
        if (message.CurrentRunState == DORunState.Run_Calibrating)
        {
            CanCancel = false;
        }
        #endregion Running state

        if (message.ReadingStatus == ReadingStatus.READING_IDLE)
        {
            IsCalibrationReadingIdle = true;
        }

        // Confirm is enabled as soon as a valid reading exists, whether or not it is stable.
        if (message.ReadingStatus.IsEqualsToAny(new[] { ReadingStatus.READING_VALID_UNSTABLE, ReadingStatus.READING_VALID }))
        {
            CanConfirm = true;
        }

        #region Finished Collecting Measurement Data
        if (message.CurrentRunState == DORunState.Run_Calibrated)
        {
            // The zero point passes only if the measured DO is within −0.2 to 0.2. For example,
            // "0.35 " fails, which shows an error, cancels the run and steps the process back.
            // float.Parse accepts the trailing space added by GetDisplayValue.
            if(_currentPointNumber == 2)
            {
                if(float.Parse(CurrentCalibration.MeasuredDO) < -0.2 || 
                    float.Parse(CurrentCalibration.MeasuredDO) > 0.2)
                {
                    DialogService.ShowMessage(AppResources.CalibrationErrorTitle, AppResources.ZeroPointCalErrorMessage, string.Empty, AppResources.ButtonNameOk);
                    CancelTapped();
                    _calibrationProcess.Back();
                    return;
                }
            }
            // The slope is shown with three decimals and the offset with two.
            ConcentrationSlope = message.Slope.ToString("0.000");
            ConcentrationOffset = message.Offset.ToString("0.00");
            CurrentCalibration.IsCalibrated = true;
            CurrentCalibration.IsInstructionVisible = false;
            ShowCalibrationSummary();
        }
        #endregion Finished Collecting Measurement Data

        #endregion Process started
    }

    /// <summary>
    /// Clearing CurrentCalibration switches the view to the summary. Add stays enabled only while
    /// fewer than two points exist.
    /// </summary>
    private void ShowCalibrationSummary()
    {
        CurrentCalibration = null;
        CanAdd = CalibrationSummary.Count < 2;
        CanSave = true;
        CanStart = CanCancel = CanConfirm = CanDiscard = false;
        IsSummaryScreenIsDisplayed = true;
    }

    /// <summary>
    /// Returns to editing a point; Discard is enabled only if the summary already has an entry.
    /// </summary>
    private void HideCalibrationSummary()
    {
        CanAdd = CanSave = CanConfirm = false;
        CanDiscard = CalibrationSummary.Any();
        CanStart = true;
        IsSummaryScreenIsDisplayed = false;
    }

    /// <summary>
    /// Converts to US units when SI is off, then formats the value. The trailing space matches the
    /// "0 " placeholders set for new points.
    /// </summary>
    private string GetDisplayValue(IUnit unit, double measurement, bool isSIUnit)
    {
        measurement = isSIUnit ? measurement : (unit.ToUS(measurement));
        return $"{unit.FormatReading(measurement)} ";
    }

    /// <summary>
    /// Stops the countdown again in case ProceedCalCommand never ran, then clears all points.
    /// </summary>
    private void ResetCalibrationPoints()
    {
        IsInitializationCompleted = false;
        waitingTimer.Stop();
        waitingTimer.Elapsed -= WaitingTimer_Elapsed;
        waitingTimer.Close();
        IsCalibrationRunning = false;
        CalibrationSummary.Clear();
        CurrentCalibration = null;
    }

    #endregion Private Methods
}
