/*
 * Runs a three-point pH electrode calibration (pH 7, 4, 10) inside a popup. The button commands
 * forward user taps to an ICalibrationProcess that Init supplies, so Init must run before any
 * command is used. The device reports progress through PHCalibrationDataMessage.
 * OnPHCalibrationStatusChanged stores each message as latestStatus, maps it to a step and to
 * per-point values, and then calls UpdateUIState to work out which buttons are enabled. Readings
 * are shown in US or SI units according to Preferences.Units. The app idle observer is stopped
 * while a reading starts, and started again on stop, confirm or cancel.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LightInject;
using Mopups.Services;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Models;
using NordeTor.UI.Converters.CalibrationConverters;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Calibration;
using LorraVex.Devices.Calibration.pH;
using LorraVex.Sensors;
using LorraVex.Utilities;
using MeasurementSystem = LorraVex.Common.MeasurementSystem;
using ServiceLocator = NordeTor.UI.Utilities.Bootstrapper;

namespace NordeTor.UI.ViewModels.ConnectedServices;

public class PHCalibrationPopupViewModel : BaseViewModel
{
    /// <summary>
    /// Holds the CalibrationValues row for the current step and is replaced on every status
    /// message. It becomes an empty Calibration when no row matches, for example step 3 after the
    /// last point.
    /// </summary>
    public Calibration CurrentStepValue
    {
        get => _currentStepValue;
        set
        {
            _currentStepValue = value;
            OnPropertyChanged(nameof(CurrentStepValue));
        }
    }

    /// <summary>
    /// Every status message clears this flag first. It is set again only when the state is complete
    /// or error.
    /// </summary>
    public bool IsCalibrationCompleted
    {
        get => _isCalibrationCompleted;
        set
        {
            _isCalibrationCompleted = value;
            OnPropertyChanged(nameof(IsCalibrationCompleted));
        }
    }

    public CalibrationState CurrentCalibrationState
    {
        get => _currentCalibrationState;
        set => SetProperty(ref _currentCalibrationState, value);
    }

    /// <summary>
    /// CurrentTempC and CurrentMV are display strings that already include the unit. They change
    /// only while the run state is RUN_RUNNING.
    /// </summary>
    public string CurrentTempC
    {
        get => _currentTempC;
        set => SetProperty(ref _currentTempC, value);
    }

    public string CurrentMV
    {
        get => _currentMv;
        set => SetProperty(ref _currentMv, value);
    }


    public double CurrentBufferPH
    {
        get => _currentBufferPH;
        set => SetProperty(ref _currentBufferPH, value);
    }

    public string CurrentSlope
    {
        get => _currentSlope;
        set => SetProperty(ref _currentSlope, value);
    }

    public string CurrentOffset
    {
        get => _currentOffset;
        set => SetProperty(ref _currentOffset, value);
    }

    public ReadingStatus CurrentReadingStatus
    {
        get => _currentStatus;
        set => SetProperty(ref _currentStatus, value);
    }

    public string CurrentCalibrationMessage
    {
        get => _currentCalibrationMessage;
        set => SetProperty(ref _currentCalibrationMessage, value);
    }

    public bool IsCalibrationRunning
    {
        get => _isCalibrationRunning;
        set => SetProperty(ref _isCalibrationRunning, value);
    }

    /// <summary>
    /// Ranges over 0 to 2 for the pH 7, 4 and 10 points, and is 3 for any other state.
    /// UpdateUIState uses it as an index into CalibrationValues after a Count check.
    /// </summary>
    public int CurrentStep
    {
        get => _currentStep;
        set => SetProperty(ref _currentStep, value);
    }

    public bool CanStop
    {
        get => _canStop;
        set => SetProperty(ref _canStop, value);
    }

    public bool CanConfirm
    {
        get => _canConfirm;
        set => SetProperty(ref _canConfirm, value);
    }

    public bool IsReadingSensors
    {
        get => _isReadingSensors;
        set => SetProperty(ref _isReadingSensors, value);
    }

    public bool CanStart
    {
        get => _canStart;
        set => SetProperty(ref _canStart, value);
    }

    public ICommand StartCalCommand { get; set; }
    public bool CanSave
    {
        get => _canSave;
        set => SetProperty(ref _canSave, value);
    }

    public ICommand StopCalCommand { get; set; }
    public ICommand CancelCalCommand { get; set; }
    public ICommand ConfirmCalCommand { get; set; }
    public bool CanGoNext
    {
        get => _canGoNext;
        set => SetProperty(ref _canGoNext, value);
    }

    public bool CanSkip
    {
        get => _canSkip;
        set => SetProperty(ref _canSkip, value);
    }

    public ICommand SkipCalCommand { get; set; }
    public ICommand NextCalCommand { get; set; }

    /// <summary>
    /// The three rows are updated in place when points are recorded; the collection itself is never
    /// replaced.
    /// </summary>
    public ObservableCollection<Calibration> CalibrationValues { get; set; }

    private string _currentTempC = "";
    private string _currentMv = "";
    private string _currentCalibrationMessage = "";

    private Calibration _currentStepValue;
    private bool _isCalibrationCompleted;
    private CalibrationState _currentCalibrationState;
    private double _currentBufferPH;
    private string _currentSlope;
    private string _currentOffset;
    private ReadingStatus _currentStatus;
    private bool _isCalibrationRunning;
    private int _currentStep;
    private bool _canStop;
    private bool _canConfirm;
    private bool _isReadingSensors;
    private bool _canStart;
    private bool _canSave;
    private bool _canGoNext;
    private bool _canSkip;

    /// <summary>
    /// These are the Ordinal values that Init uses to find the temperature and mV channels among
    /// the connected device's channels.
    /// </summary>
    private const int tempSensorOrdinal = 1;
    private const int mVSensorOrdinal = 2;
    /// <summary>
    /// Set when Next is tapped after the process has reached complete or error and the
    /// indeterminate dialog is shown. The status handler uses it to decide whether to close that
    /// dialog and report an error, then clears it.
    /// </summary>
    private bool settingCalibration = false;
    readonly BufferToTitleConverter _bufferToTileConverter = new();
    private readonly IApplicationIdleObserverService _applicationIdleObserverService =
        ServiceLocator.Container.GetInstance<IApplicationIdleObserverService>();
    private IDevice _connectedDevice;
    /// <summary>
    /// This field is null until Init runs, and every command handler calls into it.
    /// </summary>
    private ICalibrationProcess calibration;
    private IChannel _tempSensor;
    private IChannel _mvSensor;

    public PHCalibrationPopupViewModel()
    {
        // The order (pH 7, then 4, then 10) and CalIndex must match the values GetCurrentStep
        // returns, because a step number picks its entry by CalIndex.
        CalibrationValues = new ObservableCollection<Calibration>
        {
            new Calibration
            {
                CalIndex = 0,
                CalPointType = pHSolution.pH7,
                CanGoBack = false,
                CalPointStatus = CalibrationPointStatus.POINT_STATUS_PENDING
            },
            new Calibration
            {
                CalIndex = 1,
                CalPointType = pHSolution.pH4,
                CanGoBack = true,
                CalPointStatus = CalibrationPointStatus.POINT_STATUS_PENDING
            },
            new Calibration
            {
                CalIndex = 2,
                CalPointType = pHSolution.pH10,
                CanGoBack = true,
                CalPointStatus = CalibrationPointStatus.POINT_STATUS_PENDING
            }
        };


        // The pH 7 row starts as the current step, matching the CAL_7 state that Init sets; the ??
        // fallback keeps the property non-null.
        CurrentStepValue = CalibrationValues?.FirstOrDefault(x => x.CalPointType == pHSolution.pH7) ??
                           new Calibration();
        // The subscription is made at construction. The channel fields that status formatting
        // reads are only filled in later, by Init.
        NorsaFen.Current.Subscribe<PHCalibrationDataMessage>(OnPHCalibrationStatusChanged);
        StartCalCommand = new AsyncCommand(StartTapped);
        StopCalCommand = new AsyncCommand(StopTapped);
        CancelCalCommand = new AsyncCommand(CancelTapped);
        ConfirmCalCommand = new AsyncCommand(ConfirmTapped);
        SkipCalCommand = new AsyncCommand(SkipTapped);
        NextCalCommand = new AsyncCommand(NextTapped);
        // BackCommand comes from the base class and steps the calibration process back one point.
        BackCommand = new AsyncCommand(BackTapped);
        CurrentReadingStatus = ReadingStatus.READING_IDLE;
    }

    private async Task BackTapped()
    {
        await calibration.Back();
    }

    /// <summary>
    /// Cancellation asks for confirmation only if some point already holds a stable or unstable
    /// reading, or a reading is running. A null latestStatus, meaning no message has arrived yet,
    /// counts as not running. Otherwise the process is cancelled at once.
    /// </summary>
    private async Task CancelTapped()
    {
        if (CalibrationValues.Any(c =>
                c.CalPointStatus == CalibrationPointStatus.POINT_STATUS_STABLE ||
                c.CalPointStatus == CalibrationPointStatus.POINT_STATUS_UNSTABLE) ||
            latestStatus?.GetRunState() == RunState.RUN_RUNNING)
        {
            await DialogService.ShowMessage(AppResources.TitleCancelCalibration, AppResources.MessageCancelCalibration
                , "", AppResources.ButtonYes, AppResources.ButtonNo, async choice =>
                {
                    // Choosing No does nothing, and the popup stays open.
                    if (choice)
                    {
                        await calibration.Cancel();
                        await NavigationService.HideDialog();
                        // The idle observer is restarted because the popup is closing.
                        _applicationIdleObserverService.Start();
                    }
                });
        }
        else
        {
            await calibration.Cancel();
            await NavigationService.HideDialog();
            _applicationIdleObserverService.Start();
        }
    }

    private async Task StopTapped()
    {
        // CancelReading drops only the current reading, so the popup and the calibration stay
        // open.
        await calibration.CancelReading();
        RecordMixpanelEvent("HC_PH_Calibration_Stop", "Ph Calibration");
        _applicationIdleObserverService.Start();
    }

    private async Task ConfirmTapped()
    {
        // Stop ends the current reading, and Next is started once Stop has finished, moving the
        // process to the next point.
        await calibration.Stop().ContinueWith(t => calibration.Next());
        RecordMixpanelEvent("HC_PH_Calibration_Confirm", "Ph Calibration");
        _applicationIdleObserverService.Start();
    }

    private async Task NextTapped()
    {
        // Tapping Next from a complete or error state shows an indeterminate "setting calibration"
        // dialog. The flag tells the status handler to close that dialog later.
        if (latestStatus.GetCalibrationState() == CalibrationState.CAL_COMPLETE ||
            latestStatus.GetCalibrationState() ==
            CalibrationState.CAL_ERROR)
        {
            settingCalibration = true;
            await DialogService.ShowInderminate("", AppResources.MessageSettingCalibration, "");
        }

        await calibration.Next();
    }

    /// <summary>
    /// Starts a reading for the current point. The idle observer is stopped for the duration, and
    /// Stop, Confirm or Cancel restart it.
    /// </summary>
    public async Task StartTapped()
    {
        await calibration.Start();
        RecordMixpanelEvent("HC_PH_Calibration_Start", "Ph Calibration");
        _applicationIdleObserverService.Stop();
    }

    /// <summary>
    /// Skip calls Next directly, without Stop. Whether the point ends up marked skipped is decided
    /// by the process and seen in later CalPoints statuses.
    /// </summary>
    private async Task SkipTapped()
    {
        await calibration.Next();
    }

    /// <summary>
    /// Relies on the CAL_7, CAL_4 and CAL_10 values of CalibrationState matching
    /// CalIndex 0, 1 and 2. Every other state maps to 3, past the last point.
    /// </summary>
    private int GetCurrentStep(CalibrationState currentState)
    {
        if (currentState == CalibrationState.CAL_7 ||
            currentState == CalibrationState.CAL_10 ||
            currentState == CalibrationState.CAL_4)
        {
            return (int)currentState;
        }

        // For example, CAL_COMPLETE maps to 3. That fails the Count check in UpdateUIState and
        // selects the empty CurrentStepValue.
        return 3;
    }

    /// <summary>
    /// Null until the first message arrives. While it is null, UpdateUIState changes nothing.
    /// </summary>
    PHCalibrationDataMessage latestStatus;

    /// <summary>
    /// Handles each status message in this order: reset the completed flag, store the message,
    /// derive the step and select its row, refresh live readings, copy recorded points, rebuild
    /// offset and slope, recompute buttons, then handle the terminal states.
    /// </summary>
    private async void OnPHCalibrationStatusChanged(PHCalibrationDataMessage status)
    {
        IsCalibrationCompleted = false;
        latestStatus = status;
        CurrentStep = GetCurrentStep(status.GetCalibrationState());
        CurrentCalibrationState = status.GetCalibrationState();
        CurrentStepValue = CalibrationValues?.FirstOrDefault(x => x.CalIndex == CurrentStep) ?? new Calibration();
        // Live readings refresh only while a reading runs; otherwise they keep their last values.
        if (status.GetRunState() == RunState.RUN_RUNNING)
        {
            CurrentTempC = GetDisplayValue(_tempSensor, status.GetReading().TempC);
            CurrentMV = GetDisplayValue(_mvSensor, status.GetReading().Mv);
            CurrentBufferPH = status.GetReading().BufferPH;
            CurrentReadingStatus = status.GetStatus();
        }

        // Assumes the device lists CalPoints in the same order as CalibrationValues (pH 7, 4, 10)
        // and has no more than three of them; a longer list would index past the collection.
        if (status.GetRunState() == RunState.CalPointsRecorded)
        {
            var list = status.GetCalibration().CalPoints;
            for (var i = 0; i < list.Count; i++)
            {
                CalibrationValues[i].TempC = GetDisplayValue(_tempSensor, list[i].Reading.TempC);
                CalibrationValues[i].mV = GetDisplayValue(_mvSensor, list[i].Reading.Mv);
                CalibrationValues[i].BufferPH = list[i].Reading.BufferPH;
                CalibrationValues[i].CalPointStatus = list[i].Status;
            }
        }

        // The offset is formatted in the mV channel's units. The slope is multiplied by 100 and
        // shown with up to two decimals, so 0.9876 becomes 98.76 and 0.95 becomes 95; the format
        // string itself adds a leading space.
        CurrentOffset = AppResources.LabelOffset + GetDisplayValue(_mvSensor, status.GetCalibration().Offset);
        CurrentSlope = $"{AppResources.LabelSlope} {status.GetCalibration().Slope * 100: 0.##} %";


        // Button states are refreshed before the terminal branches, so they reflect this message
        // even while the dialogs below are awaited.
        UpdateUIState();

        // An error is reported only while a calibration is being set. Any other error state shows
        // only through the button states from UpdateUIState.
        if (status.GetCalibrationState() == CalibrationState.CAL_ERROR && settingCalibration)
        {
            await NavigationService.HideDialog();
            await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorSettingCalibration
                , AppResources.ButtonOK, "");
            settingCalibration = false;
        }
        else if (status.GetCalibrationState() == CalibrationState.CAL_COMPLETE)
        {
            // On completion, the handler announces updated configuration values and calls
            // HideDialog twice before showing success. settingCalibration is cleared whether or
            // not it was set.
            IsCalibrationCompleted = true;
            GalraLio.AppMessenger.Publish(
                new DeviceConfigurationValuesUpdatedMessage("PHCalibrations"));
            await NavigationService.HideDialog();
            await NavigationService.HideDialog();
            settingCalibration = false;
            await DialogService.ShowMessage(AppResources.TitleSuccess,
                AppResources.MessageCalibrationSuccess, string.Empty, AppResources.ButtonNameOk);
        }
    }

    private string GetDisplayValue(IChannel channel, double value)
    {
        // A Units value of 0 selects US: the value is converted with ToUS and the US unit label is
        // used. Any other value keeps SI. The result is the formatted reading, a space, and the
        // unit.
        value = Preferences.Units == 0 ? channel.Unit.ToUS(value, true) : value;
        string unit = Preferences.Units == 0 ? channel.Unit.USUnit : channel.Unit.SIUnit;
        return UtilityMethods.FormatReading(value, channel.DisplayPattern(Preferences.Units == 0 ? MeasurementSystem.US : MeasurementSystem.SI)) + " " +
               unit;
    }

    /// <summary>
    /// Stores the process, finds the two channels by ordinal, and resets the popup to the pH 7 step
    /// with only Start enabled. UpdateUIState then changes nothing unless a status message has
    /// already arrived.
    /// </summary>
    internal void Init(ICalibrationProcess calibration)
    {
        this.calibration = calibration;
        _connectedDevice = GalraLio.Session.ConnectedDevice.Device;
        _tempSensor = _connectedDevice.Properties.Channels
            .FirstOrDefault(c => c.Value.Ordinal == tempSensorOrdinal)
            .Value;
        _mvSensor = _connectedDevice.Properties.Channels
            .FirstOrDefault(c => c.Value.Ordinal == mVSensorOrdinal)
            .Value;
        CurrentStep = 0;
        CurrentCalibrationState = CalibrationState.CAL_7;
        IsCalibrationRunning = false;
        CurrentCalibrationMessage = string.Format(AppResources.MessageRinseElectrode,
            _bufferToTileConverter.Convert(CurrentCalibrationState, null, null, null));
        CanStop = false;
        CanSkip = false;
        CanGoNext = false;
        CanStart = true;
        CanConfirm = false;
        UpdateUIState();
    }

    void UpdateUIState()
    {
        if (latestStatus != null)
        {
            // While a reading runs, Next and Skip are disabled and the current row cannot go back.
            // Confirm becomes available only once the reading is valid, whether stable or
            // unstable. Any reading status not listed leaves the flags unchanged.
            if (latestStatus.GetRunState() == RunState.RUN_RUNNING)
            {
                IsCalibrationRunning = true;
                CanGoNext = false;
                CanSkip = false;
                // The Count guard stops step 3 from indexing past the three rows. CurrentStep and
                // _currentStep read the same field.
                if (CurrentStep < CalibrationValues.Count())
                {
                    CalibrationValues[_currentStep].CanGoBack = false;
                }

                switch (latestStatus.GetStatus())
                {
                    case ReadingStatus.READING_INVALID:
                    case ReadingStatus.READING_STABILIZING:
                    case ReadingStatus.READING_IDLE:
                        CanStart = false;
                        CanConfirm = false;
                        CanStop = true;
                        break;
                    case ReadingStatus.READING_VALID:
                    case ReadingStatus.READING_VALID_UNSTABLE:
                        CanStart = false;
                        CanStop = true;
                        CanConfirm = true;
                        break;
                }
            }
            else
            {
                // When no reading runs, the rinse instruction is rebuilt for the current state
                // through the buffer title converter.
                CurrentCalibrationMessage =
                    string.Format(AppResources.MessageRinseElectrode,
                        _bufferToTileConverter.Convert(CurrentCalibrationState, null, null, null));
                IsCalibrationRunning = false;
                CanConfirm = false;
                CanStop = false;
                CanStart = true;
                if (CurrentStep < CalibrationValues.Count())
                {
                    // Going back is allowed on every row except the first.
                    CalibrationValues[_currentStep].CanGoBack = _currentStep != 0;
                }

                IsCalibrationCompleted = false;
                // For each point, Next is enabled once that point is no longer pending. pH 7 can
                // never be skipped. pH 10 can be skipped while pending. pH 4 can be skipped while
                // pending only if pH 10 is not already skipped, so at most one of the two can be
                // skipped. CalPoints must hold an entry of each type, because First throws
                // otherwise.
                switch (CurrentCalibrationState)
                {
                    case CalibrationState.CAL_7:
                        if (latestStatus.GetCalibration().CalPoints
                                .First(s =>
                                    s.Type == pHSolution.pH7).Status ==
                            CalibrationPointStatus.POINT_STATUS_PENDING)
                        {
                            CanSave = false;
                            CanGoNext = false;
                            CanSkip = false;
                        }
                        else
                        {
                            CanSave = false;
                            CanGoNext = true;
                            CanSkip = false;
                        }

                        break;
                    case CalibrationState.CAL_10:
                        if (latestStatus.GetCalibration().CalPoints
                                .First(s =>
                                    s.Type == pHSolution.pH10).Status ==
                            CalibrationPointStatus.POINT_STATUS_PENDING)
                        {
                            CanSave = false;
                            CanGoNext = false;
                            CanSkip = true;
                        }
                        else
                        {
                            CanSave = false;
                            CanGoNext = true;
                            CanSkip = false;
                        }

                        break;
                    case CalibrationState.CAL_4:
                        if (latestStatus.GetCalibration().CalPoints
                                .First(s =>
                                    s.Type == pHSolution.pH4).Status ==
                            CalibrationPointStatus.POINT_STATUS_PENDING)
                        {
                            CanSave = false;
                            CanGoNext = false;
                            var solution10 = latestStatus.GetCalibration().CalPoints
                                .First(s =>
                                    s.Type == pHSolution.pH10);

                            CanSkip = solution10.Status != CalibrationPointStatus.POINT_STATUS_SKIPPED;
                        }
                        else
                        {
                            CanSave = false;
                            CanGoNext = true;
                            CanSkip = false;
                        }

                        break;
                    // Complete and error are treated alike: Save is enabled and Start, Next and
                    // Skip are disabled. States not listed keep the flags set above.
                    case CalibrationState.CAL_COMPLETE:
                    case CalibrationState.CAL_ERROR:
                        IsCalibrationCompleted = true;
                        CanSkip = false;
                        CanStart = false;
                        CanGoNext = false;
                        CanSave = true;
                        break;
                }
            }
        }
    }
}
