using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Constants;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Calibration;
using LorraVex.Devices.Calibration.Conductivity;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels.ConnectedServices
{
    public class ConductivityCalibrationPopupViewModel : BaseViewModel
    {
        private readonly int _maximumNumberOfCalibration = 8;
        private readonly IApplicationIdleObserverService _applicationIdleObserverService;
        private readonly ObservableCollection<ConductivityCalibrationInfo> _calibrations;
        private IConductivityCalibrationProcess _conductivityCalibration;
        private ConductivityCalibrationDataMessage _latestStatus;
        private double _calibrationFactoryCal;
        private IChannel _tempChannel;
        private IChannel _conductivityChannel;
        private const int conductivityScreenTimoutTime = 1800;
        private readonly IConductivityCalibrationService _conductivityCalibrationService;
        private ConductivityCalibrationModel _calibrationModel;
        private IConductivityCalibrationReading _calibReading;
        private uint _sensorSN;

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

        public ConductivityCalibrationInfo CurrentCalibration
        {
            get => _currentCalibration;
            set => SetProperty(ref _currentCalibration, value);
        }

        public ObservableCollection<ConductivityCalibrationInfo> CalibrationSummary
        {
            get => _calibrationSummary;
            private set => SetProperty(ref _calibrationSummary, value);
        }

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

        public bool IsCalibrationReadingStatusVisible => IsCalibrationRunning && !isCalibrationReadingIdle;

        public CalibrationState CurrentCalibrationState
        {
            get => currentCalibrationState;
            set => SetProperty(ref currentCalibrationState, value);
        }

        public string TemperatureUnit
        {
            get => _temperatureUnit;
            set => SetProperty(ref _temperatureUnit, value);
        }
        public string ConductivityUnit
        {
            get => _conductivityCalibrationUnit;
            set => SetProperty(ref _conductivityCalibrationUnit, value);
        }
        public string TempCoefficientUnit
        {
            get => _tempCoefficientUnit;
            set => SetProperty(ref _tempCoefficientUnit, value);
        }
        public string CurrentTempCoefficient
        {
            get => _currentTempCoefficient;
            set => SetProperty(ref _currentTempCoefficient, value);
        }
        public string TempCompensationAdjustMessage
        {
            get => _tempCompensationAdjustMessage;
            set => SetProperty(ref _tempCompensationAdjustMessage, value);
        }

        public string LoadingScreenMessage
        {
            get => _loadingScreenMessage;
            set => SetProperty(ref _loadingScreenMessage, value);
        }

        public string ConductivityCalibrationValue
        {
            get => _conductivityCalibrationValue;
            set => SetProperty(ref _conductivityCalibrationValue, value);
        }

        public string TempCoefficient
        {
            get => _tempCoefficient;
            set => SetProperty(ref _tempCoefficient, value);
        }

        public ICommand CloseCalPopCommand { get; set; }
        public ICommand CancelCalCommand { get; set; }
        public ICommand DiscardCalPointCommand { get; set; }
        public ICommand StartCalCommand { get; set; }
        public ICommand AddCalPointCommand { get; set; }
        public ICommand ConfirmCalCommand { get; set; }
        public ICommand SaveCalCommand { get; set; }
        public ICommand DeleteCalibrationCommand { get; set; }
        public ObservableCollection<IOptionItem> CalibrationSolutions { get; set; }
        public event EventHandler StartedCalibration;

        public ConductivityCalibrationPopupViewModel(IConductivityCalibrationService conductivityCalibrationService)
        {
            _conductivityCalibrationService = conductivityCalibrationService;
            CloseCalPopCommand = new AsyncCommand(HideCalibrationPopup);
            StartCalCommand = new AsyncCommand(StartCalibration);
            CancelCalCommand = new AsyncCommand(CancelCalibration);
            DiscardCalPointCommand = new AsyncCommand(DiscardCalibrationPointAsync);
            ConfirmCalCommand = new AsyncCommand(ConfirmCalbration);
            SaveCalCommand = new AsyncCommand(SaveCalibrationDetails);
            AddCalPointCommand = new AsyncCommand(AddNewCalibrationPoint);
            _calibrations = new ObservableCollection<ConductivityCalibrationInfo>();
            CalibrationSummary = new ObservableCollection<ConductivityCalibrationInfo>();
            DeleteCalibrationCommand = new AsyncCommand<CalibrationInfo>(OnDeleteCalibrationClicked);
            JsonPropertyParser jsonPropertyParser = new JsonPropertyParser(NorsaFen.Current.Logger);
            _calibrationSolutions = jsonPropertyParser.ParseConductivitySolutionReferenceFile("");
            int index = 0;
            List<OptionItem> options = new List<OptionItem>()
            {
                new OptionItem
                {
                    Option = AppResources.OtherManualInputLabel,
                    Value = index++,
                }
            };

            foreach (var solution in _calibrationSolutions)
            {
                options.Add(new OptionItem
                {
                    Option = solution.Key,
                    Value = index++,
                });
            }
            CalibrationSolutions = new ObservableCollection<IOptionItem>(options);

            _applicationIdleObserverService = Bootstrapper.Container.GetInstance<IApplicationIdleObserverService>();
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            _applicationIdleObserverService.ChangeMaxIdleTime(conductivityScreenTimoutTime);
            NorsaFen.Current.Subscribe<ConductivityCalibrationDataMessage>(UpdateReadings);
            NorsaFen.Current.Subscribe<ConductivityMeasurementsDataMessage>(UpdateSensorReadings);
        }

        public override void OnDisAppearing()
        {
            base.OnDisAppearing();
            if (Preferences.ShouldDisableShortInactivityTimer)
                _applicationIdleObserverService.ChangeMaxIdleTime(AppConstants.ConnectedTimoutLongTimeInSeconds);
            else
                _applicationIdleObserverService.ChangeMaxIdleTime(AppConstants.ConnectedTimoutTimeInSeconds);
            NorsaFen.Current.Unsubscribe<ConductivityCalibrationDataMessage>(UpdateReadings);
            NorsaFen.Current.Unsubscribe<ConductivityMeasurementsDataMessage>(UpdateSensorReadings);
            ResetCalibrationInfo();
            _conductivityCalibration.UnlockChannels();
            IsSummaryScreenIsDisplayed = false;
            IsCalibrationRunning = false;
        }

        internal async Task Init(IConductivityCalibrationProcess calibration)
        {
            CurrentTempCoefficient = TempCompensationAdjustMessage = string.Empty;
            ConductivityCalibrationValue = string.Empty;
            TempCoefficient = string.Empty;
            _conductivityCalibration = calibration;
            _conductivityCalibration.LockChannels();
            _conductivityCalibration.SetCalibrationSolutionReferenceData(_calibrationSolutions);
            LoadingScreenMessage = AppResources.MessagePreparingForCalibration;
            IDevice device = Bootstrapper.Container.GetInstance<IDeviceService>().ConnectedDevice;
            var tempOrdinal = (_conductivityCalibration as ConductivityCalibrationProcess).KSENSOR_ORD_TEMP;
            var conductivityOrdinal = (_conductivityCalibration as ConductivityCalibrationProcess).KSENSOR_ORD_COND_FACTORY;

            _tempChannel = device.Properties.ChannelBy(tempOrdinal).Value;
            _conductivityChannel = device.Properties.ChannelBy(conductivityOrdinal).Value;
            var specificConductivityChannel = device.Properties.ChannelBy((_conductivityCalibration as ConductivityCalibrationProcess).KSENSOR_ORD_SPC).Value;

            _sensorSN = device.Properties.SensorPort(_conductivityChannel).Value.ConnectedSensor.SerialNumber;
            _calibrationModel = await _conductivityCalibrationService.GetConductivityCalibration(_sensorSN);
            TemperatureUnit = GetUnit(_tempChannel);
            ConductivityUnit = GetUnit(_conductivityChannel);
            TempCoefficientUnit = "%/" + _tempChannel.Unit.SIUnit;
            if (specificConductivityChannel is SpecficConductivityChannel currentSpC)
            {
                if (currentSpC.TempCompensationMode == TempCompensationMode.Linear)
                {
#if IOS
                    CurrentTempCoefficient = Math.Round(currentSpC.CompensationLinearValue, 2) + " " + TempCoefficientUnit;
#else
                    CurrentTempCoefficient = Math.Round(currentSpC.CompensationLinearValue, 2).ToString() + " " + TempCoefficientUnit;
#endif
                }
                else
                {
                    TempCompensationAdjustMessage = AppResources.TempAdjustmentConductanceMessage;
                }
            }
            if (_calibrationModel is null || DateTime.UtcNow.AddDays(-1) > _calibrationModel.CalibrationDate)
            {
                await InitiateCalibration();
            }
            else
            {
                await DialogService.ShowMessage(AppResources.TitleConductivityCalibration,
                    AppResources.OldCalibrationFoundMessage,
                    string.Empty,
                    AppResources.ButtonNameContinue,
                    AppResources.ButtonNameStartOver, async result =>
                    {
                        if (result)
                        {
                            IsCalibrationRunning = false;
                            foreach (var pointInfo in _calibrationModel.Points)
                            {
                                ConductivityCalibrationInfo info = new ConductivityCalibrationInfo
                                {
                                    Title = string.Format(AppResources.TitleCalibrationPoint, pointInfo.Index),
                                    Index = pointInfo.Index,
                                    IsInstructionVisible = false,
                                    CurrentReadingStatus = ReadingStatus.READING_VALID,
                                    Temperature = GetDisplayValue(_tempChannel, pointInfo.Temperature, shouldHaveDecimals: true),
                                    ScCalibratedValue = GetDisplayValue(_conductivityChannel, pointInfo.ScCalibrationValue, shouldHaveDecimals: true),
                                    ScReferenceValue = Math.Round(pointInfo.ScSolutionValue, 2),
                                    IsRefConductivityEnabled = false,
                                    IsDeleteVisible = false,
                                    IsCalibrationSummary = true,
                                    TempCoefficient = Convert.ToSingle(Math.Round(pointInfo.TemperatureCoefficientValue, 2)),
                                    EcConductivityFactoryCal = GetDisplayValue(_conductivityChannel, pointInfo.EcFactoryCalibratedValue, shouldHaveDecimals: false),
                                    ScConductivityUserCal = GetDisplayValue(_conductivityChannel, pointInfo.ScUserCalibratedValue, shouldHaveDecimals: false),
                                    EcConductivityUserCal = GetDisplayValue(_conductivityChannel, pointInfo.EcUserCalibratedValue, shouldHaveDecimals: false),
                                    EcReferenceValue = Math.Round(pointInfo.EcSolutionValue, 0),
                                };
                                _calibrations.Add(info);
                                _conductivityCalibration.AddOldCalibrationPoint(pointInfo.Index,
                                    pointInfo.Temperature, pointInfo.ScCalibrationValue, pointInfo.ScUserCalibratedValue, pointInfo.EcFactoryCalibratedValue,
                                    pointInfo.EcUserCalibratedValue, pointInfo.TemperatureCoefficientValue, pointInfo.ScSolutionValue, pointInfo.EcSolutionValue);
                            }
                            CurrentCalibrationState = (CalibrationState)(_calibrationModel.Points.Count - 1);
                            IsInitializationCompleted = true;
                            ShowCalibrationSummary();
                        }
                        else
                            await InitiateCalibration();
                    },
                    Microsoft.Maui.TextAlignment.Center);
            }
            if ((_conductivityChannel as ElectricalConductivityChannel).ConductivityCalbration is null)
                (_conductivityChannel as ElectricalConductivityChannel).ConductivityCalbration = new ConductivityCalibration();
        }

        private async Task InitiateCalibration()
        {
            var flag = _calibrationModel != null;
            if (flag)
                flag = await _conductivityCalibrationService.RemoveCalibration(_calibrationModel);
            if (flag)
                _calibrationModel = null;
            _calibrations.Clear();
            CalibrationSummary = new ObservableCollection<ConductivityCalibrationInfo>();
            CurrentCalibrationState = CalibrationState.CAL_0;
            IsCalibrationRunning = false;
            InitializeNewCalibrationPoint();
            _conductivityCalibration.AddNewCalibrationPoint();
            IsInitializationCompleted = true;
        }

        private void InitializeNewCalibrationPoint()
        {
            CanStart = true;
            CanCancel = false;
            CanConfirm = false;
            CanAdd = false;
            CanSave = false;
            CanDiscard = CalibrationSummary.Any();
            ConductivityCalibrationInfo entity = new ConductivityCalibrationInfo()
            {
                Title = string.Format(AppResources.TitleCalibrationPoint, (int)(CurrentCalibrationState + 1)),
                Index = (int)(CurrentCalibrationState + 1),
                IsInstructionVisible = false,
                CurrentReadingStatus = ReadingStatus.Low,
                Temperature = 0.ToString(),
                ScCalibratedValue = 0.ToString(),
                ScReferenceValue = 0,
                EcConductivityFactoryCal = 0.ToString("#"),
                EcConductivityUserCal = 0.ToString("#"),
                ScConductivityUserCal = 0.ToString("#"),
                IsRefConductivityEnabled = true,
                IsDeleteVisible = _calibrations.Count != 0,
                IsCalibrationSummary = false,
            };
            CurrentCalibration = entity;
            _calibrations.Add(entity);
            ConductivityCalibrationValue = CurrentCalibration?.ScReferenceValue.ToString();
            TempCoefficient = CurrentCalibration?.TempCoefficient.ToString();
        }

        void UpdateSensorReadings(ConductivityMeasurementsDataMessage message)
        {
            ApplicationLogger._LogInfo(this, "Displying updated sensorReadings", nameof(UpdateSensorReadings));
            if (!IsCalibrationRunning && IsSummaryScreenIsDisplayed)
                return;
            if (CurrentCalibration is null)
                return;
            ApplicationLogger._LogInfo(this, $"Adding SensorReadingValues Temp={message.Temperature}, EC Factory Cal={message.EcFactoryCalibValue}, " +
                $"EC User Cal={message.EcUserCalibValue}, SC User Cal={message.ScUserCalibValue}", nameof(UpdateSensorReadings));
            CurrentCalibration.Temperature = GetDisplayValue(_tempChannel, message.Temperature, shouldHaveDecimals: true);
            CurrentCalibration.EcConductivityFactoryCal = GetDisplayValue(_conductivityChannel, message.EcFactoryCalibValue, shouldHaveDecimals: false);
            CurrentCalibration.EcConductivityUserCal = GetDisplayValue(_conductivityChannel, message.EcUserCalibValue, shouldHaveDecimals: false);
            CurrentCalibration.ScConductivityUserCal = GetDisplayValue(_conductivityChannel, message.ScUserCalibValue, shouldHaveDecimals: false);
            if (CurrentCalibration.SolutionIndex != 0)
            {
                CurrentCalibration.TempCoefficient = Convert.ToSingle(Math.Round(message.TemperatureCoefficient, 2));
                CurrentCalibration.ScReferenceValue = Math.Round(message.ScSolutionReference, 0);
                TempCoefficient = CurrentCalibration.TempCoefficient.ToString("0.00");
                ConductivityCalibrationValue = CurrentCalibration.ScReferenceValue.ToString("0.00");
            }
            CurrentCalibration.EcReferenceValue = Math.Round(message.EcSolutionReference, 0);
        }

        private void UpdateReadings(ConductivityCalibrationDataMessage status)
        {
            if (status.GetCalibration().CalPoints.Count == 0)
                return;
            _latestStatus = status;
            CurrentCalibrationState = status.GetCalibrationState();
            if (CurrentCalibrationState == CalibrationState.CAL_COMPLETE)
            {
                ConductivityCalibrationValue = string.Empty;
                TempCoefficient = string.Empty;
                NavigationService.RemoveModalPageAsync().ContinueWith(async t =>
                {
                    await DialogService.Hide();
                    _applicationIdleObserverService.Start();
                    await _conductivityCalibrationService.RemoveCalibration(_calibrationModel);
                    await DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.MessageCalibrationSuccess, string.Empty, AppResources.ButtonNameOk, (Action)null, Microsoft.Maui.TextAlignment.Center);
                });
            }
            else if (CurrentCalibrationState == CalibrationState.CAL_ERROR)
            {
                NavigationService.RemoveModalPageAsync().ContinueWith(async t =>
                {
                    await DialogService.Hide();
                    _applicationIdleObserverService.Start();
                    await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorSettingCalibration, string.Empty, AppResources.ButtonNameOk, (Action)null, Microsoft.Maui.TextAlignment.Center);
                });
            }
            else if (status.GetRunState() == RunState.RUN_RUNNING && CurrentCalibration is not null)
            {
                _calibReading = status.GetReading();
                CurrentCalibration.Temperature = GetDisplayValue(_tempChannel, _calibReading.TempC, shouldHaveDecimals: true);
                CurrentCalibration.ScCalibratedValue = GetDisplayValue(_conductivityChannel, _calibReading.ScCalibratedVal, shouldHaveDecimals: true);
                CurrentCalibration.EcConductivityFactoryCal = GetDisplayValue(_conductivityChannel, _calibReading.ECConductivityFactoryCal, shouldHaveDecimals: false);
                CurrentCalibration.EcConductivityUserCal = GetDisplayValue(_conductivityChannel, _calibReading.ECConductivityUserCal, shouldHaveDecimals: false);
                CurrentCalibration.ScConductivityUserCal = GetDisplayValue(_conductivityChannel, _calibReading.SConductivityUserCal, shouldHaveDecimals: false);
                CurrentCalibration.ScReferenceValue = Math.Round(_calibReading.SConductivitySolution, 0);
                CurrentCalibration.EcReferenceValue = Math.Round(_calibReading.ECConductivitySolution, 0);
                CurrentCalibration.TempCoefficient = Convert.ToSingle(Math.Round(_calibReading.TemperatureCoefficient, 2));
                TemperatureUnit = GetUnit(_tempChannel);
                ConductivityUnit = GetUnit(_conductivityChannel);
                CurrentCalibration.CurrentReadingStatus = status.GetStatus();
                CurrentCalibration.NumberOfReadigs = status.GetNumberOfReadings();
                _calibrationFactoryCal = _calibReading.ScCalibratedVal;
            }
            UpdateUIState();
        }

        private void UpdateUIState()
        {
            if (_latestStatus is not null)
            {
                IsCalibrationRunning = _latestStatus.GetRunState() == RunState.RUN_RUNNING;
                if (_latestStatus.GetRunState() == RunState.RUN_RUNNING)
                {
                    switch (_latestStatus.GetStatus())
                    {
                        case ReadingStatus.High:
                        case ReadingStatus.Low:
                            CanStart = false;
                            CanConfirm = false;
                            CanCancel = true;
                            IsCalibrationReadingIdle = false;
                            return;
                        case ReadingStatus.READING_IDLE:
                            CanStart = false;
                            CanConfirm = false;
                            CanCancel = true;
                            IsCalibrationReadingIdle = true;
                            return;
                        case ReadingStatus.READING_VALID:
                        case ReadingStatus.READING_VALID_UNSTABLE:
                            CanStart = false;
                            CanCancel = true;
                            CanConfirm = true;
                            IsCalibrationReadingIdle = false;
                            return;
                        default:
                            return;
                    }
                }
                else
                {
                    if (CurrentCalibration == null)
                        return;
                    ICalibrationPoint calibrationPoint = _latestStatus.GetCalibration().CalPoints.FirstOrDefault(cal => (int)cal.Type == (int)CurrentCalibrationState);
                    switch (CurrentCalibrationState)
                    {
                        case CalibrationState.CAL_0:
                            CanStart = (calibrationPoint is not null) ? (calibrationPoint.Status == CalibrationPointStatus.POINT_STATUS_PENDING) : false;
                            return;

                        default:
                            return;

                        case CalibrationState.CAL_1:
                        case CalibrationState.CAL_2:
                        case CalibrationState.CAL_3:
                        case CalibrationState.CAL_4:
                            CanStart = calibrationPoint is not null ? (calibrationPoint.Status == CalibrationPointStatus.POINT_STATUS_PENDING) : false;
                            return;
                    }
                }
            }
        }

        private async Task DiscardCalibrationPointAsync()
        {
            ApplicationLogger._LogInfo(this, "Discard calibration point from UI", nameof(DiscardCalibrationPointAsync));
            IsCalibrationRunning = false;
            RecordMixpanelEvent("HC_Conductivity_Calibration_Discard", "Conductivity Calibration", null);
            await OnDeleteCalibrationClicked(CurrentCalibration);
            ShowCalibrationSummary();
        }

        public void ReferenceSolutionIndexChanged()
        {
            if (CurrentCalibration is null)
                return;
            if (CurrentCalibration.SolutionIndex == 0)
            {
                CurrentCalibration.IsRefConductivityEnabled = true;
                ConductivityCalibrationValue = "0";
                TempCoefficient = "1.91";
            }
            else
                CurrentCalibration.IsRefConductivityEnabled = false;
            _conductivityCalibration.SetReferenceSolution(CalibrationSolutions.First(x => x.Value.Equals(CurrentCalibration.SolutionIndex)).Option);
        }

        public bool IsValid()
        {
            bool valid = true;
            if (CurrentCalibration is null)
                return false;
            CurrentCalibration.ShowRefConductivityErrorMessage = false;
            CurrentCalibration.TempCoefficientErrorMessage = string.Empty;
            if (string.IsNullOrEmpty(ConductivityCalibrationValue)
                || !double.TryParse(ConductivityCalibrationValue, out double conductivityCalibrationValue)
                || conductivityCalibrationValue <= 0)
            {
                CurrentCalibration.ShowRefConductivityErrorMessage = true;
                valid = false;
            }
            if (string.IsNullOrEmpty(TempCoefficient)
                || !float.TryParse(TempCoefficient, out float tempCoefficient)
                || tempCoefficient < 0 || tempCoefficient > 3)
            {
                CurrentCalibration.TempCoefficientErrorMessage = string.Format(AppResources.ValueBetweenValidationMessage,
                                                                            "0.0", "3.0");
                valid = false;
            }
            if (valid)
            {
                _conductivityCalibration.SetSCSolutionAndTempCoefficientValue(double.Parse(ConductivityCalibrationValue), float.Parse(TempCoefficient));
            }
            return valid;
        }

        private async Task StartCalibration()
        {
            ApplicationLogger._LogInfo(this, "Starting calibration for point from UI", nameof(StartCalibration));
            IsCalibrationRunning = true;
            if (!IsValid())
            {
                IsCalibrationRunning = false;
                return;
            }
            CurrentCalibration.ScReferenceValue = !string.IsNullOrEmpty(ConductivityCalibrationValue) ? double.Parse(ConductivityCalibrationValue) : 0;
            CurrentCalibration.TempCoefficient = !string.IsNullOrEmpty(TempCoefficient) ? float.Parse(TempCoefficient) : 0;
            CurrentCalibration.IsRefConductivityEnabled = false;
            CurrentCalibration.IsCalibrated = false;
            CurrentCalibration.IsInstructionVisible = true;
            CanStart = false;
            CanDiscard = false;
            CanCancel = true;
            _applicationIdleObserverService.Stop();
            RecordMixpanelEvent("HC_Conductivity_Calibration_Start", "Conductivity Calibration", null);
            StartedCalibration?.Invoke(this, EventArgs.Empty);
            await _conductivityCalibration.Start(CurrentCalibration.ScReferenceValue, CurrentCalibration.TempCoefficient);
        }

        private async Task CancelCalibration()
        {
            ApplicationLogger._LogInfo(this, "Cancelling calibration point from UI", nameof(CancelCalibration));
            IsCalibrationRunning = false;
            IsInitializationCompleted = false;
            LoadingScreenMessage = AppResources.MessageCancellingCalibration;
            await _conductivityCalibration.Cancel();
            _applicationIdleObserverService.Start();
            CanCancel = false;
            CanConfirm = false;
            CanStart = true;
            CanDiscard = CalibrationSummary.Any();
            CurrentCalibration.IsRefConductivityEnabled = CurrentCalibration.SolutionIndex == 0;
            CurrentCalibration.IsInstructionVisible = false;
            IsInitializationCompleted = true;
        }

        private async Task ConfirmCalbration()
        {
            ApplicationLogger._LogInfo(this, "Saving calibration point from UI", nameof(ConfirmCalbration));
            IsInitializationCompleted = false;
            LoadingScreenMessage = AppResources.MessageSavingCalibrationPoint;
            await _conductivityCalibration.Stop();
            _applicationIdleObserverService.Start();
            if (CurrentCalibration is null)
                return;
            CurrentCalibration.IsCalibrated = true;
            CurrentCalibration.IsInstructionVisible = false;
            CurrentCalibration.ScCalibratedValue = GetDisplayValue(_conductivityChannel, _calibrationFactoryCal, false, false);
            ConductivityCalibrationPointInfoModel conductivityCalibration = new ConductivityCalibrationPointInfoModel
            {
                Index = CurrentCalibration.Index,
                Temperature = (float)_calibReading.TempC,
                EcSolutionValue = (float)_calibReading.ECConductivitySolution,
                EcFactoryCalibratedValue = (float)_calibReading.ECConductivityFactoryCal,
                ScSolutionValue = (float)_calibReading.SConductivitySolution,
                ScCalibrationValue = (float)_calibReading.ScCalibratedVal,
                TemperatureCoefficientValue = (float)_calibReading.TemperatureCoefficient,
                ScUserCalibratedValue = (float)_calibReading.SConductivityUserCal,
                EcUserCalibratedValue = (float)_calibReading.ECConductivityUserCal
            };
            if (_calibrationModel is null)
            {
                _calibrationModel = new ConductivityCalibrationModel
                {
                    CalibrationDate = DateTime.UtcNow,
                    SensorSerialNumber = _sensorSN
                };
            }
            if (_calibrationModel.Points is null)
            {
                _calibrationModel.Points = new List<ConductivityCalibrationPointInfoModel>();
            }
            _calibrationModel.Points.Add(conductivityCalibration);

            await _conductivityCalibrationService.AddOrUpdateConductivityCalibration(_calibrationModel);
            IsInitializationCompleted = true;
            RecordMixpanelEvent("HC_Conductivity_Calibration_Confirm", "Conductivity Calibration", null);
            ShowCalibrationSummary();
        }

        private async Task AddNewCalibrationPoint()
        {
            ApplicationLogger._LogInfo(this, "Add new calibration point from UI", nameof(AddNewCalibrationPoint));
            await _conductivityCalibration.Next();
            _conductivityCalibration.AddNewCalibrationPoint();
            InitializeNewCalibrationPoint();
            RecordMixpanelEvent("HC_Conductivity_Add_Calibration_Point", "Conductivity Calibration", null);
            HideCalibrationSummary();
        }

        private async Task SaveCalibrationDetails()
        {
            ApplicationLogger._LogInfo(this, "Finishing calibration from UI", nameof(SaveCalibrationDetails));
            _applicationIdleObserverService.Stop();
            await DialogService.ShowInderminate(string.Empty, AppResources.MessageSavingCalibration, "", null, Microsoft.Maui.TextAlignment.Center);
            RecordMixpanelEvent("HC_Conductivity_Calibration_Save", "Conductivity Calibration", null);
            await _conductivityCalibration.SaveCalibration();
        }

        private async Task OnDeleteCalibrationClicked(CalibrationInfo obj)
        {
            ApplicationLogger._LogInfo(this, "Deleting calibration point from UI", nameof(OnDeleteCalibrationClicked));
            var calibration = _calibrations.FirstOrDefault(c => c.Id == obj.Id);
            if (calibration is not null)
            {
                _conductivityCalibration.RemoveCalibrationPoint((CalibrationPointType)(calibration.Index - 1));
                _calibrations.Remove(calibration);
                if (_calibrationModel.Points.Exists(x => x.Index == calibration.Index))
                {
                    ConductivityCalibrationPointInfoModel pointToRemove = _calibrationModel.Points.First(x => x.Index == calibration.Index);
                    await _conductivityCalibrationService.RemoveCalibrationPoint(pointToRemove);
                    _calibrationModel.Points.Remove(pointToRemove);
                }
                var count = GetCalibrationPointsCount();
                for (int i = 0; i < count; i++)
                {
                    _calibrations[i].Index = i + 1;
                    _calibrations[i].Title = string.Format(AppResources.TitleCalibrationPoint, _calibrations[i].Index);
                    _calibrations[i].IsDeleteVisible = !(i == 0 && count == 1);
                    _calibrationModel.Points[i].Index = _calibrations[i].Index;
                }
                CanAdd = GetCalibrationPointsCount() < _maximumNumberOfCalibration;
                CalibrationSummary = new ObservableCollection<ConductivityCalibrationInfo>(_calibrations);
                await _conductivityCalibrationService.AddOrUpdateConductivityCalibration(_calibrationModel);
            }
        }

        private async Task HideCalibrationPopup()
        {
            if (IsCalibrationRunning)
            {
                await DialogService.ShowMessage(AppResources.TitleCancelCalibration, AppResources.MessageCancelCalibration,
                        "", AppResources.ButtonYes, AppResources.ButtonNo, async choice =>
                        {
                            if (choice)
                            {
                                await CancelCalibration();
                                ResetCalibrationInfo();
                                await NavigationService.RemoveModalPageAsync();
                            }
                        },
                        Microsoft.Maui.TextAlignment.Center);
            }
            else
            {
                ResetCalibrationInfo();
                await NavigationService.RemoveModalPageAsync();
            }
        }

        void HideCalibrationSummary()
        {
            CanAdd = false;
            CanSave = false;
            CanConfirm = false;
            CanDiscard = CalibrationSummary.Any();
            IsSummaryScreenIsDisplayed = false;
        }

        void ShowCalibrationSummary()
        {
            CurrentCalibration = null;
            CanAdd = !(GetCalibrationPointsCount() == _maximumNumberOfCalibration);
            CanSave = true;
            CanStart = false;
            CanCancel = false;
            CanConfirm = false;
            CanDiscard = false;
            CalibrationSummary = new ObservableCollection<ConductivityCalibrationInfo>(_calibrations);
            if (CalibrationSummary.Count() > 1)
            {
                foreach (var calibration in CalibrationSummary)
                {
                    calibration.IsDeleteVisible = true;
                }
            }
            IsSummaryScreenIsDisplayed = true;
        }

        private string GetDisplayValue(IChannel sensor, double value, bool skipConversion = false, bool shouldHaveDecimals = true)
        {
            if (double.IsNaN(value))
                return "--";
            if (!skipConversion)
                value = Preferences.Units == UnitSystem.US ? sensor.Unit.ToUS(value, true) : value;
            if (shouldHaveDecimals)
                return DeviceSensors.FormatReading(value, sensor.Unit.DisplayPattern) + " ";
            else
            {
                return value.ToString("#") + " ";
            }
        }

        private string GetUnit(IChannel sensor)
        {
            if (Preferences.Units == UnitSystem.US)
                return sensor.Unit.USUnit;
            return sensor.Unit.SIUnit;
        }

        void ResetCalibrationInfo()
        {
            lock (_calibrations)
            {
                IsInitializationCompleted = false;
                IsCalibrationRunning = false;
                CurrentCalibrationState = CalibrationState.CAL_0;
                _calibrations.Clear();
                CalibrationSummary?.Clear();
                _latestStatus = null;
            }
        }

        private int GetCalibrationPointsCount()
        {
            return _calibrations.Count();
        }

        #region Fields
        private bool _isSummaryScreenIsDisplayed;
        private bool _isInitializationCompleted;
        private bool _canCancel;
        private bool _canDiscard;
        private bool _canStart;
        private bool _canAdd;
        private bool _canConfirm;
        private bool _canSave;
        private ConductivityCalibrationInfo _currentCalibration;
        private ObservableCollection<ConductivityCalibrationInfo> _calibrationSummary;
        private bool isCalibrationRunning;
        private bool isCalibrationReadingIdle;
        private CalibrationState currentCalibrationState;
        private string _temperatureUnit;
        private string _conductivityCalibrationUnit;
        private string _tempCoefficientUnit;
        private string _currentTempCoefficient;
        private string _tempCompensationAdjustMessage;
        private string _loadingScreenMessage;
        private string _conductivityCalibrationValue;
        private string _tempCoefficient;
        private readonly Dictionary<string, List<ConductivitySolutionReferenceModel>> _calibrationSolutions;

        #endregion
    }
}
