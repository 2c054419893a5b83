/*
 * Runs a popup that takes a dissolved-oxygen percent-saturation calibration of one or two points,
 * a 100% point first and an optional 0% point second. Init receives the calibration process, locks
 * its channels, starts a 15-minute countdown and creates the first editable point; readings are
 * ignored until the proceed command ends that waiting phase. OnAppearing subscribes UpdateReadings
 * to DOCalibrationDataMessage, which fills the current point and moves the command flags through
 * the start, confirm and summary states. Finish converts the summary points to SI and sends them
 * through SetCalibration; a later Cal_Complete message writes the gain and offset computed on the
 * summary screen to the DO channel and closes the modal page. OnDisAppearing undoes the
 * subscription, clears every point and unlocks the channels, so Init must have run before the page
 * disappears.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.Input;
using NordeTor.BL.Helpers;
using NordeTor.UI.Constants;
using NordeTor.UI.Models;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Abstractions.Devices;
using LorraVex.Abstractions.Devices.Calibration.DO;
using LorraVex.Common.Models;
using LorraVex.Devices;
using LorraVex.Devices.Calibration;
using LorraVex.Devices.Calibration.DO;
using LorraVex.Sensors;
using LorraVex.Utilities;
using Microsoft.Maui;
using System;
using System.Threading.Tasks;
using System.Timers;
using System.Linq;
using System.Windows.Input;
using NordeTor.UI.ViewModels.DeviceDetails;
using LorraVex.Devices.Calibration.Conductivity;
using static LorraVex.Utilities.ParameterInfo;
using static LorraVex.Utilities.Units;
using LightInject;

namespace NordeTor.UI.ViewModels.MBUSCalibration;

public class DOPercentSaturationCalibrationPopupViewModel : BaseViewModel
{
    private readonly DataAssistantCalculations dataAssistantCalculations = new DataAssistantCalculations();

    public ICommand CancelCalCommand { get; private set; }

    /// <summary>
    /// Typed as IAsyncRelayCommand so the constructor's CanExecute predicate can read IsRunning and
    /// refuse a second finish while the first save is still awaiting.
    /// </summary>
    public IAsyncRelayCommand FinishCalCommand { get; private set; }

    public ICommand CloseCalPopCommand { get; set; }

    public ICommand AddCalPointCommand { get; private set; }

    public ICommand ProceedCalCommand { get; set; }

    public ICommand StartCalCommand { get; set; }

    public ICommand ConfirmCalCommand { get; private set; }

    public ICommand DiscardCommand { get; private set; }

    private readonly IApplicationIdleObserverService _applicationIdleObserverService;

    /// <summary>
    /// True while the summary list is shown instead of the single point being edited;
    /// ShowCalibrationSummary sets it and HideCalibrationSummary clears it.
    /// </summary>
    private bool _isSummaryScreenIsDisplayed;

    public bool IsSummaryScreenIsDisplayed
    {
        get
        {
            return _isSummaryScreenIsDisplayed;
        }
        private set
        {
            SetProperty(ref _isSummaryScreenIsDisplayed, value);
        }
    }

    /// <summary>
    /// Countdown text in mm:ss form, written once by Init and then once per tick by
    /// WaitingTimer_Elapsed.
    /// </summary>
    private string _stopWatchValue;

    public string StopWatchValue
    {
        get
        {
            return _stopWatchValue;
        }
        private set
        {
            SetProperty(ref _stopWatchValue, value);
        }
    }

    /// <summary>
    /// Starts at 1.0 and is replaced by CalculateGain each time the summary is shown;
    /// UpdateReadings copies it to the DO channel on Cal_Complete.
    /// </summary>
    private double _gainAdjustment = 1.0;

    public double GainAdjustment
    { get => _gainAdjustment; private set => SetProperty(ref _gainAdjustment, value); }

    /// <summary>
    /// Recomputed from the current gain each time the summary is shown and written to the DO
    /// channel together with GainAdjustment.
    /// </summary>
    private double _offsetAdjustment;
    public double OffsetAdjustment
    { get => _offsetAdjustment; private set => SetProperty(ref _offsetAdjustment, value); }

    /// <summary>
    /// One-based number of the point being taken, passed to the process on Start; AddPointTapped
    /// only raises it from 1 to 2 and DiscardTapped lowers it again.
    /// </summary>
    private int _currentPointNumber = 1;
    /// <summary>
    /// Turned off while a reading runs and for one model number, whose pressure comes from the
    /// instrument readings instead of user input.
    /// </summary>
    private bool _isPressureFieldEnabled;

    public bool IsPressureFieldEnabled
    {
        get
        {
            return _isPressureFieldEnabled;
        }
        private set
        {
            SetProperty(ref _isPressureFieldEnabled, value);
        }
    }

    bool isCalibrationReadingIdle = false;
    /// <summary>
    /// Set from UpdateReadings when the process reports READING_IDLE during a run; the setter also
    /// raises a change for IsCalibrationReadingStatusVisible because that property derives from
    /// this one.
    /// </summary>
    public bool IsCalibrationReadingIdle
    {
        get
        {
            return isCalibrationReadingIdle;
        }
        private set
        {
            SetProperty(ref isCalibrationReadingIdle, value);
            OnPropertyChanged(nameof(IsCalibrationReadingStatusVisible));
        }
    }

    /// <summary>
    /// Computed only, with no backing field, so both source setters raise its change notification;
    /// for example, running and not idle gives true.
    /// </summary>
    public bool IsCalibrationReadingStatusVisible
    {
        get
        { return IsCalibrationRunning && IsCalibrationReadingIdle == false; }
    }

    bool _isInitializationCompleted;
    /// <summary>
    /// Gate for UpdateReadings: while false every incoming message is dropped. FetchReadings sets
    /// it after the waiting phase, and CancelTapped clears it for the duration of the cancel call.
    /// </summary>
    public bool IsInitializationCompleted
    {
        get
        {
            return _isInitializationCompleted;
        }
        private set
        {
            SetProperty(ref _isInitializationCompleted, value);
        }
    }

    string _loadingScreenMessage = String.Empty;
    public string LoadingScreenMessage
    {
        get
        {
            return _loadingScreenMessage;
        }
        set
        {
            SetProperty(ref _loadingScreenMessage, value);
        }
    }

    string _temperatureUnit = String.Empty;
    public string TemperatureUnit
    {
        get
        {
            return _temperatureUnit;
        }
        set
        {
            SetProperty(ref _temperatureUnit, value);
        }
    }

    string _dissolvedOxygenUnit = String.Empty;
    public string DissolvedOxygenUnit
    {
        get
        {
            return _dissolvedOxygenUnit;
        }
        set
        {
            SetProperty(ref _dissolvedOxygenUnit, value);
        }
    }

    string _pressureUnit = String.Empty;
    public string PressureUnit
    {
        get
        {
            return _pressureUnit;
        }
        set
        {
            SetProperty(ref _pressureUnit, value);
        }
    }

    /// <summary>
    /// Text bound to the pressure entry; StartTapped and IsValid parse it, and for the model
    /// without a pressure field UpdateReadings overwrites it with each reading.
    /// </summary>
    string _pressureValue;
    public string PressureValue
    {
        get
        {
            return _pressureValue;
        }
        set
        {
            SetProperty(ref _pressureValue, value);
        }
    }

    string _expectedOxygenConcentraion = String.Empty;
    public string ExpectedOxygenConcentraion
    {
        get
        {
            return _expectedOxygenConcentraion;
        }
        set
        {
            SetProperty(ref _expectedOxygenConcentraion, value);
        }
    }

    string _currentOxygenConcentraion = String.Empty;
    public string CurrentOxygenConcentraion
    {
        get
        {
            return _currentOxygenConcentraion;
        }
        set
        {
            SetProperty(ref _currentOxygenConcentraion, value);
        }
    }

    /// <summary>
    /// The Can* flags below are set in groups by each state change (new point, running, summary,
    /// cancel), so a change to one state should be checked against the others.
    /// </summary>
    bool _canCancel = false;
    public bool CanCancel
    {
        get
        {
            return _canCancel;
        }
        private set
        {
            SetProperty(ref _canCancel, value);
        }
    }

    bool _canDiscard = false;
    public bool CanDiscard
    {
        get
        {
            return _canDiscard;
        }
        private set
        {
            SetProperty(ref _canDiscard, value);
        }
    }

    bool _canStart = false;

    public bool CanStart
    {
        get
        {
            return _canStart;
        }
        private set
        {
            SetProperty(ref _canStart, value);
        }
    }

    bool _canAdd = false;
    public bool CanAdd
    {
        get
        {
            return _canAdd;
        }
        private set
        {
            SetProperty(ref _canAdd, value);
        }
    }

    bool _canConfirm = false;
    public bool CanConfirm
    {
        get
        {
            return _canConfirm;
        }
        private set
        {
            SetProperty(ref _canConfirm, value);
        }
    }

    bool _canSave = false;
    public bool CanSave
    {
        get
        {
            return _canSave;
        }
        private set
        {
            SetProperty(ref _canSave, value);
        }
    }


    bool isCalibrationRunning;

    /// <summary>
    /// Besides its own change, the setter raises the change for IsCalibrationReadingStatusVisible,
    /// which depends on this flag.
    /// </summary>
    public bool IsCalibrationRunning
    {
        get
        {
            return isCalibrationRunning;
        }
        private set
        {
            SetProperty(ref isCalibrationRunning, value);
            OnPropertyChanged(nameof(IsCalibrationReadingStatusVisible));
        }
    }

    /// <summary>
    /// Read from Preferences in the constructor and again in Init; it decides whether readings are
    /// shown in US units and whether stored values must be converted back with ToSI.
    /// </summary>
    bool _isSIUnits;

    /// <summary>
    /// The point that incoming readings are written into; it is null while the summary is shown,
    /// which makes UpdateReadings skip the reading updates.
    /// </summary>
    DOPercentSaturationCalibrationInfo _currentCalibration;
    public DOPercentSaturationCalibrationInfo CurrentCalibration
    {
        get
        {
            return _currentCalibration;
        }
        set
        {
            SetProperty(ref _currentCalibration, value);
        }
    }



    /// <summary>
    /// Ordered list of points: index 0 is always the 100% point and index 1, when present, the 0%
    /// point; the gain, offset and finish code depend on this order.
    /// </summary>
    ObservableCollection<DOPercentSaturationCalibrationInfo> _calibrationSummary;
    public ObservableCollection<DOPercentSaturationCalibrationInfo> CalibrationSummary
    {
        get
        {
            return _calibrationSummary;
        }
        private set
        {
            SetProperty(ref _calibrationSummary, value);
        }
    }


    /// <summary>
    /// Set only by Init; every command, OnDisAppearing and the gain and offset calculations use it
    /// without a null check, so Init must come first.
    /// </summary>
    IDOPercentSaturationCalibrationProcess _calibrationProcess;

    /// <summary>
    /// The maximum calibration points that can be added for calibration. 
    /// </summary>
    const int _maxPointsToBeAdded = 2;
    /// <summary>
    /// Passed to the idle observer while the popup is shown; OnDisAppearing swaps it back for one
    /// of the two connected timeouts.
    /// </summary>
    private const int dOCalibrationScreenTimoutTime = 1800;

    /// <summary>
    /// Both countdown fields are reset by Init: 15 minutes for the display and 900 one-second ticks
    /// for the stop test (15 × 60 = 900).
    /// </summary>
    TimeSpan countDownTimer = TimeSpan.FromMinutes(15);

    /// <summary>
    /// Created by Init with a 1000 ms interval; FetchReadings and ResetCalibrationPoints stop it,
    /// detach the handler and close it.
    /// </summary>
    private System.Timers.Timer waitingTimer;

    private int countDownValue;

    public event EventHandler HandleUpdateUI;

    /// <summary>
    /// Wires every command to its handler and gets the idle observer from the LightInject
    /// container; the units read here are read again in Init.
    /// </summary>
    public DOPercentSaturationCalibrationPopupViewModel()
    {
        _isSIUnits = Preferences.Units == Units.SI;
        CancelCalCommand = new AsyncCommand(CancelTapped);
        FinishCalCommand = new AsyncRelayCommand(FinishCalTapped, () => !FinishCalCommand.IsRunning);
        AddCalPointCommand = new AsyncCommand(AddPointTapped);
        CloseCalPopCommand = new AsyncCommand(HideCalibrationPopup);
        ProceedCalCommand = new Command(FetchReadings);
        DiscardCommand = new Command(DiscardTapped);
        ConfirmCalCommand = new AsyncCommand(ConfirmTapped);
        StartCalCommand = new AsyncCommand(StartTapped);
        CalibrationSummary = new ObservableCollection<DOPercentSaturationCalibrationInfo>();
        _applicationIdleObserverService = Bootstrapper.Container.GetInstance<IApplicationIdleObserverService>();
    }

    /// <summary>
    /// Leaves the running state, drops the point being edited from the list, steps the point number
    /// back and returns to the summary, where gain and offset are recomputed from the points that
    /// are left.
    /// </summary>
    private void DiscardTapped(object obj)
    {
        IsCalibrationRunning = false;
        CalibrationSummary.Remove(CurrentCalibration);
        _currentPointNumber--;
        RecordMixpanelEvent("HC_Do_Percent_Sat_Calibration_Discard", "Do Percent Saturation Calibration", null);
        ShowCalibrationSummary();
    }

    /// <summary>
    /// Stops the calibration process and restarts the idle observer that StartTapped stopped.
    /// </summary>
    private async Task ConfirmTapped()
    {
        await _calibrationProcess.Stop();
        _applicationIdleObserverService.Start();
        RecordMixpanelEvent("HC_Do_Percent_Sat_Calibration_Confirm", "Do Percent Saturation Calibration", null);
    }

    /// <summary>
    /// Ends the waiting phase: after this UpdateReadings accepts messages, and the countdown timer
    /// is stopped, unhooked and closed.
    /// </summary>
    void FetchReadings(object obj)
    {
        IsInitializationCompleted = true;
        waitingTimer.Stop();
        waitingTimer.Elapsed -= WaitingTimer_Elapsed;
        waitingTimer.Close();
    }

    /// <summary>
    /// Extends the idle timeout and starts receiving calibration data; OnDisAppearing reverses both
    /// steps.
    /// </summary>
    public override void OnAppearing()
    {
        base.OnAppearing();
        _applicationIdleObserverService.ChangeMaxIdleTime(dOCalibrationScreenTimoutTime);
        NorsaFen.Current.Subscribe<DOCalibrationDataMessage>(UpdateReadings);
    }

    /// <summary>
    /// The idle timeout goes back to the long or the short connected value, depending on the
    /// preference.
    /// </summary>
    public override void OnDisAppearing()
    {
        base.OnDisAppearing();
        if (Preferences.ShouldDisableShortInactivityTimer == true)
        {
            _applicationIdleObserverService.ChangeMaxIdleTime(AppConstants.ConnectedTimoutLongTimeInSeconds);
        }
        else
        {
            _applicationIdleObserverService.ChangeMaxIdleTime(AppConstants.ConnectedTimoutTimeInSeconds);
        }
        NorsaFen.Current.Unsubscribe<DOCalibrationDataMessage>(UpdateReadings);
        // Resetting first stops the countdown timer and clears the points; the channels locked in
        // Init are unlocked last.
        ResetCalibrationPoints();
        _calibrationProcess.UnlockChannels();
    }

    /// <summary>
    /// Must run before the page appears: it resets every per-session value, locks the process
    /// channels and adds the first (100%) point, so the summary holds exactly one entry afterwards.
    /// </summary>
    public void Init(IDOPercentSaturationCalibrationProcess calibrationProcess)
    {
        PressureValue = string.Empty;
        _isSIUnits = Preferences.Units == Units.SI;
        countDownTimer = TimeSpan.FromMinutes(15);
        // 900 ticks of one second match the 15-minute display, so the timer stops as the text
        // reaches 00:00.
        countDownValue = 900;
        LoadingScreenMessage = AppResources.MessagePreparingFor100PercentCalibration;
        StopWatchValue = countDownTimer.ToString(@"mm\:ss");
        waitingTimer = new System.Timers.Timer(1000);
        waitingTimer.Start();
        waitingTimer.Elapsed += WaitingTimer_Elapsed;
        _calibrationProcess = calibrationProcess;
        _calibrationProcess.LockChannels();
        IsInitializationCompleted = false;
        TemperatureUnit = _isSIUnits ? Temperature.SIUnit : Temperature.USUnit;
        _currentPointNumber = 1;
        DissolvedOxygenUnit = DissolvedOxygen.SIUnit;
        PressureUnit = _isSIUnits ? Pressure.SIUnit : Pressure.USUnit;
        // Clearing first makes InitializeNewCalibrationPoint see an empty list, so it builds the
        // 100% point with the default pressure.
        CalibrationSummary.Clear();
        InitializeNewCalibrationPoint();
    }

    /// <summary>
    /// Runs once a second: 900 becomes 899 and the text goes from 15:00 to 14:59; the timer stops
    /// when the counter reaches zero.
    /// </summary>
    private void WaitingTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        countDownValue -= 1;
        countDownTimer = countDownTimer.Subtract(TimeSpan.FromSeconds(1));
        StopWatchValue = countDownTimer.ToString(@"mm\:ss");
        if (countDownValue == 0)
        {
            waitingTimer.Stop();
        }
    }

    /// <summary>
    /// Sets pressure field access according to the Hydra Bactsense Device.
    /// </summary>
    private void SetPressureFieldAccess()
    {
        // For the one model number checked here, pressure is filled in from readings, so the entry
        // stays read-only; for every other model the user types it.
        if (GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value == ModelNumbers.HydraBactsense)
        {
            IsPressureFieldEnabled = false;
        }
        else
        {
            IsPressureFieldEnabled = true;
        }
    }

    /// <summary>
    /// Resets the command flags for a new editable point and appends it to the summary; Discard is
    /// enabled only when the list already held a point before this one is added.
    /// </summary>
    void InitializeNewCalibrationPoint()
    {
        CanStart = true;
        CanCancel = false;
        CanConfirm = false;
        CanSave = false;
        CanDiscard = CalibrationSummary.Any();
        SetPressureFieldAccess();
        // The title depends on how many points exist before this one is added: none gives the 100%
        // title, one gives the 0% title.
        var title = CalibrationSummary.Count == 0 ? AppResources._100PctPoint : AppResources._0PctPoint;
        var instructions = new DOPercentSaturationCalibrationInfo()
        {
            Index = CalibrationSummary.Count + 1,
            Title = title,
            IsInstructionVisible = false,
            CurrentReadingStatus = ReadingStatus.READING_IDLE,
            IsEditing = true,
            IsCalibrationSummary = false,
            Temperature = "0",
            MeasuredDO = "0"
        };

        // The first point gets a default pressure in the active unit system, or 0 for the model
        // whose pressure comes from readings; the second point copies the first point's pressure,
        // since only index 0's pressure is used later.
        if (CalibrationSummary.Count == 0)
        {
            if (GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value != ModelNumbers.HydraBactsense)
            {
                instructions.Pressure = _isSIUnits ? 101.325f : 14.696f;
            }
            else
            {
                instructions.Pressure = 0;
            }
        }
        else
        {
            instructions.Pressure = CalibrationSummary[0].Pressure;
        }
        CurrentCalibration = instructions; // set the current edit entry     
        CalibrationSummary.Add(instructions);
        // Shows the new point's pressure in the entry; for example, a first point in SI units
        // shows 101.325.
        PressureValue = CurrentCalibration?.Pressure.ToString();
    }

    /// <summary>
    /// Runs for every DOCalibrationDataMessage once the waiting phase is over. Final states close
    /// the popup; otherwise it copies the reading into the current point and sets the run flags
    /// from the reported run state and reading status.
    /// </summary>
    private void UpdateReadings(DOCalibrationDataMessage message)
    {
        if (!IsInitializationCompleted) return;

        // On completion the gain and offset shown on the summary are written to the DO channel and
        // committed before the modal page is removed.
        if (message.CalibrationState == DOCalibrationState.Cal_Complete)
        {
            PressureValue = string.Empty;
            //update the gain setting to Channel D-Property

            var doChannelProperty = GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(_calibrationProcess.KSENSOR_ORD_F_DO);

            if (doChannelProperty != null)
            {
                (doChannelProperty.Value as DOChannel).GainAdjustment = GainAdjustment;
                (doChannelProperty.Value as DOChannel).OffsetAdjustment = OffsetAdjustment;
                doChannelProperty.Commit();
            }

            // The dialog hide, idle observer restart and success message run in a continuation,
            // only after the modal page has been removed.
            NavigationService.RemoveModalPageAsync().ContinueWith(async t =>
            {
                await DialogService.Hide();
                _applicationIdleObserverService.Start();
                await DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.MessageCalibrationSuccess, string.Empty,
                AppResources.ButtonNameOk, null, TextAlignment.Center);
            });
            return;
        }
        else if (message.CalibrationState == DOCalibrationState.Cal_Error)
        {
            // On error nothing is written to the channel; the page closes and an error message
            // follows.
            NavigationService.RemoveModalPageAsync().ContinueWith(async t =>
            {
                await DialogService.Hide();
                _applicationIdleObserverService.Start();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorSettingCalibration, string.Empty,
                AppResources.ButtonNameOk, null, TextAlignment.Center);
            });
            return;
        }

        if (CurrentCalibration == null) return;//not initialized yet

        #region Updates

        // Temperature and DO are stored as formatted display strings; the summary, gain and finish
        // code later parse them back with the current culture.
        CurrentCalibration.Temperature = GetDisplayValue(Temperature, message.CurrentReading.Temp, _isSIUnits);
        CurrentCalibration.MeasuredDO = GetDisplayValue(DissolvedOxygen, message.CurrentReading.FreshwaterDO, _isSIUnits);

        if (GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value == ModelNumbers.HydraBactsense)
        {
            // For this model the pressure reading is formatted like the others and parsed back to
            // a float, so the stored value has the display unit and precision.
            CurrentCalibration.Pressure = float.Parse(GetDisplayValue(Pressure, message.CurrentReading.Pressure, _isSIUnits), NumberFormatInfo.CurrentInfo);
            PressureValue = CurrentCalibration.Pressure.ToString();
        }

        CurrentCalibration.NumberOfReadigs = message.NumberOfReadings;
        CurrentCalibration.CurrentReadingStatus = message.ReadingStatus;

        // A stopped run returns the point to editing; any other run state counts as running and
        // recomputes the Start, Confirm and Cancel flags from the message.
        if (message.CurrentRunState == DORunState.Run_Stopped)
        {
            CurrentCalibration.IsEditing = true;
            IsCalibrationRunning = false;
        }
        else
        {
            CurrentCalibration.IsEditing = false;
            IsCalibrationRunning = true;
            IsCalibrationReadingIdle = false;
            CanStart = CanConfirm = false;
            CanCancel = true;
            // In the EndEarly state Cancel is turned off even though the run continues.
            if (message.CurrentRunState == DORunState.EndEarly)
            {
                CanCancel = false;
            }
            if (message.ReadingStatus == ReadingStatus.READING_IDLE)
            {
                IsCalibrationReadingIdle = true;
            }
            // Confirm is allowed once the reading is valid, whether stable or unstable.
            if (message.ReadingStatus.IsEqualsToAny(ReadingStatus.READING_VALID_UNSTABLE, ReadingStatus.READING_VALID))
            {
                CanConfirm = true;
            }
            // A calibrated point is closed and the summary opens, which nulls CurrentCalibration
            // so later messages update no point.
            if (message.CurrentRunState == DORunState.Run_Calibrated)
            {
                CurrentCalibration.IsCalibrated = true;
                CurrentCalibration.IsInstructionVisible = false;
                ShowCalibrationSummary();
            }
        }
        #endregion
    }

    /// <summary>
    /// Opens the summary and computes gain and offset from the stored points; Add is offered only
    /// below the two-point limit, for example with one point CanAdd is 1 &lt; 2, which is true.
    /// </summary>
    private void ShowCalibrationSummary()
    {
        CurrentCalibration = null;
        CanAdd = CalibrationSummary.Count < _maxPointsToBeAdded;
        CanSave = true;
        CanStart = false;
        CanCancel = false;
        CanConfirm = false;
        CanDiscard = false;
        GainAdjustment = CalculateGain();
        // The offset is computed after the gain because it takes the new gain as input.
        OffsetAdjustment = CalculateOffset(gain: GainAdjustment);
        IsSummaryScreenIsDisplayed = true;
    }

    /// <summary>
    /// Returns from the summary to point editing; Discard stays on when any point exists.
    /// </summary>
    private void HideCalibrationSummary()
    {
        CanAdd = false;
        CanSave = false;
        CanConfirm = false;
        CanDiscard = CalibrationSummary.Any();
        CanStart = true;
        IsSummaryScreenIsDisplayed = false;
    }

    /// <summary>
    /// Adds the 0% point only while the 100% point is the current one (point number 1 becomes 2);
    /// once a second point exists, Add is just switched off.
    /// </summary>
    async Task AddPointTapped()
    {
        if (_currentPointNumber <= 1)
        {
            _currentPointNumber++;
            InitializeNewCalibrationPoint();
            // The local point is added before the process is told about it, and the summary is
            // then hidden so the new point can be edited.
            _calibrationProcess.AddNewCalibrationPoint();
            HideCalibrationSummary();
        }
        else
        {
            CanAdd = false;
        }
        RecordMixpanelEvent("HC_Do_Percent_Sat_Add_Calibration_Point", "Do Percent Saturation Calibration", null);
    }

    /// <summary>
    /// Gets the display value for the application from the 'unit' System.
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="measurement"></param>
    /// <param name="isSIUnit"></param>
    /// <returns></returns>
    string GetDisplayValue(IUnit unit, double measurement, bool isSIUnit)
    {
        // Readings arrive in SI; in US mode they are converted first, then formatted by the unit,
        // and a trailing space is appended, which the later culture-based float.Parse calls
        // accept.
        measurement = isSIUnit ? measurement : unit.ToUS(measurement);
        return string.Format("{0} ", unit.FormatReading(measurement));
    }

    /// <summary>
    /// Builds one measurement set from the summary, in SI units, and hands it to the process;
    /// nothing happens when the list is empty.
    /// </summary>
    async Task FinishCalTapped()
    {
        if ((CalibrationSummary != null) && (CalibrationSummary.Count > 0))
        {
            ApplicationLogger._LogInfo(this, "Finish calibration tapped..", "FinishCalTapped");
            _applicationIdleObserverService.Stop();
            // The idle observer is stopped and an indeterminate dialog is shown for the save; both
            // are undone by the completion or error path in UpdateReadings.
            await DialogService.ShowInderminate(string.Empty, AppResources.MessageSavingCalibration, "", null, TextAlignment.Center);

            var calPoint = new DOPercentSaturationMeasurements
            {
                RDOCalBaro = 0,
                RDOCalSalinity = 0
            };
            
            // Stored SI values go over as they are; US values are converted with ToSI. Only the
            // 100% point supplies pressure, and a missing 0% point gives 0 for its fields.
            if (_isSIUnits)
            {
                calPoint.RDOCalPct100BaroReg = CalibrationSummary[0].Pressure;
                calPoint.RDOCalPct100TempReg = float.Parse(CalibrationSummary[0].Temperature, NumberFormatInfo.CurrentInfo);
                calPoint.RDOCalPct0TempReg = CalibrationSummary.Count() > 1 ? float.Parse(CalibrationSummary[1].Temperature, NumberFormatInfo.CurrentInfo) : 0;
            }
            else
            {
                calPoint.RDOCalPct100BaroReg = (float)Pressure.ToSI(CalibrationSummary[0].Pressure);
                calPoint.RDOCalPct100TempReg = (float)Temperature.ToSI((double.Parse(CalibrationSummary[0].Temperature, NumberFormatInfo.CurrentInfo)));
                var calTemp = CalibrationSummary.Count() > 1 ? double.Parse(CalibrationSummary[1].Temperature, NumberFormatInfo.CurrentInfo) : 0;
                calPoint.RDOCalPct0TempReg = (float)Temperature.ToSI((calTemp));
            }

            calPoint.RDOCalPct100DO2Reg = (float.Parse(CalibrationSummary[0].MeasuredDO, NumberFormatInfo.CurrentInfo));
            calPoint.RDOCalPct0DO2Reg = CalibrationSummary.Count() > 1 ? (float.Parse(CalibrationSummary[1].MeasuredDO, NumberFormatInfo.CurrentInfo)) : 0;
            calPoint.RDOCalPct100SalinityReg = 0;
            // The point count picks the type: two entries give TWO_POINT, one gives ONE_POINT.
            calPoint.CalType = CalibrationSummary.Count() > 1 ? ParameterInfo.CalibrationType.TWO_POINT_DO_PCT_SATURATION : ParameterInfo.CalibrationType.ONE_POINT_DO_PCT_SATURATION;
            RecordMixpanelEvent("HC_DO_Percent_Sat_Calibration_Finish", "Do Percent Saturation Calibration", null);
            await _calibrationProcess.SetCalibration(calPoint);
        }
    }

    /// <summary>
    /// Clears IsInitializationCompleted while the process cancels, so messages that arrive
    /// meanwhile are dropped, then returns the current point to editing and accepts messages again.
    /// </summary>
    async Task CancelTapped()
    {
        IsCalibrationRunning = false;
        IsInitializationCompleted = false;
        LoadingScreenMessage = AppResources.MessageCancellingCalibration;
        CanCancel = CanSave = CanDiscard = CanConfirm = false;
        // Discard is offered only when the second point is the one being cancelled.
        if (_currentPointNumber > 1)
        {
            CanDiscard = true;
        }
        CanStart = true;
        await _calibrationProcess.Cancel();
        _applicationIdleObserverService.Start();
        SetPressureFieldAccess();
        CurrentCalibration.IsEditing = true;
        CurrentCalibration.IsInstructionVisible = false;
        IsInitializationCompleted = true;
    }

    /// <summary>
    /// Sets IsCalibrationRunning before validation and clears it again if validation fails.
    /// </summary>
    async Task StartTapped()
    {
        IsCalibrationRunning = true;
        if (!IsValid())
        {
            IsCalibrationRunning = false;
            return;
        }
        // An empty pressure becomes 0; otherwise the entry is parsed with the current culture, as
        // IsValid did.
        CurrentCalibration.Pressure = !string.IsNullOrEmpty(PressureValue) ? float.Parse(PressureValue) : 0;
        CurrentCalibration.IsEditing = false;
        CurrentCalibration.IsCalibrated = false;
        CurrentCalibration.IsInstructionVisible = true;
        IsPressureFieldEnabled = false;
        _applicationIdleObserverService.Stop();
        CanDiscard = CanConfirm = CanAdd = CanSave = CanStart = false;
        CanCancel = true;
        RecordMixpanelEvent("HC_Do_Percent_Sat_Calibration_Start", "Do Percent Saturation Calibration", null);
        // A measured DO of "--" is sent as 0; otherwise the display string is converted, along
        // with the current point number.
        await _calibrationProcess.Start(CurrentCalibration.MeasuredDO == "--" ? 0 : Convert.ToDouble(CurrentCalibration.MeasuredDO), currentPoint: _currentPointNumber);
    }

    /// <summary>
    /// Validates the values in the view.
    /// </summary>
    /// <returns></returns>
    public bool IsValid()
    {
        if (CurrentCalibration == null)
        {
            return false;
        }

        var minPressureValue = _isSIUnits ? 66d : Pressure.ToUS(66d);
        var maxPressureValue = _isSIUnits ? 107d : Pressure.ToUS(107d);

        // Text that is not a number and not blank fails without a message; blank text falls
        // through with pressure 0.
        if (!float.TryParse(PressureValue, out float pressure) && !string.IsNullOrWhiteSpace(PressureValue))
        {
            return false;
        }
        else if (pressure == 0 && GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value != ModelNumbers.HydraBactsense)
        {
            CurrentCalibration.PressureErrorMessage = AppResources.EnterBaroPressurePrompt;
            return false;
        }

        else if (pressure < minPressureValue || pressure > maxPressureValue)
        {
            CurrentCalibration.PressureErrorMessage = string.Format(AppResources.ValueBetweenValidationMessage,
                minPressureValue, maxPressureValue);
            return false;
        }
        CurrentCalibration.PressureErrorMessage = string.Empty;
        return true;
    }

    private async Task HideCalibrationPopup()
    {
        await NavigationService.RemoveModalPageAsync();
    }

    /// <summary>
    /// The local names say temperature, but the first two values hold the measured DO of the 100%
    /// and 0% points; actual temperature and pressure come from point 0, in SI.
    /// </summary>
    private double CalculateGain()
    {
        var temperature1 = float.Parse(CalibrationSummary[0].MeasuredDO, NumberFormatInfo.CurrentInfo);
        // Set default second temp to -1 which will be ignored when one point calibration is being performed.
        var temperature2 = CalibrationSummary.Count() > 1 ? float.Parse(CalibrationSummary[1].MeasuredDO, NumberFormatInfo.CurrentInfo) : -1;
        float temperature;
        float pressure;
        if (_isSIUnits)
        {
            pressure = CalibrationSummary[0].Pressure;
            temperature = float.Parse(CalibrationSummary[0].Temperature, NumberFormatInfo.CurrentInfo);
        }
        else
        {
            pressure = (float)Pressure.ToSI(CalibrationSummary[0].Pressure);
            temperature = (float)Temperature.ToSI((double.Parse(CalibrationSummary[0].Temperature, NumberFormatInfo.CurrentInfo)));
        }
        // The DO channel's current offset goes into the gain calculation as the previous offset.
        var doOffset = ((GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(_calibrationProcess.KSENSOR_ORD_F_DO).Value) as DOChannel).OffsetAdjustment;

        return UtilityMethods.CalculateGain(temperature: temperature,
                                            measured100: temperature1,
                                            measuredLow: temperature2,
                                            barometricPressure: pressure,
                                            previousOffset: doOffset);
    }

    /// <summary>
    /// Uses the same -1 default for a missing second point as CalculateGain, together with the
    /// channel's current offset.
    /// </summary>
    private double CalculateOffset(double gain)
    {
        var doOffset = ((GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(_calibrationProcess.KSENSOR_ORD_F_DO).Value) as DOChannel).OffsetAdjustment;
        var temperature2 = CalibrationSummary.Count() > 1 ? float.Parse(CalibrationSummary[1].MeasuredDO, NumberFormatInfo.CurrentInfo) : -1;

        return UtilityMethods.CalculateOffset(gain, doOffset, temperature2);
    }


    /// <summary>
    /// Used by OnDisAppearing: leaves the summary, blocks incoming messages, shuts down the
    /// countdown timer and empties the points so the next Init starts from nothing.
    /// </summary>
    void ResetCalibrationPoints()
    {
        HideCalibrationSummary();
        IsInitializationCompleted = false;
        waitingTimer.Stop();
        waitingTimer.Elapsed -= WaitingTimer_Elapsed;
        waitingTimer.Close();
        IsCalibrationRunning = false;
        CurrentCalibration = null;
        CalibrationSummary.Clear();
    }
}
