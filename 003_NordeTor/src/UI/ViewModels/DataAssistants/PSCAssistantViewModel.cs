/*
 * Drives a modal data assistant that derives barometric pressure, salinity and percent-saturation
 * channels for a dissolved-oxygen series in BaseHOBOFile. Init must run first: it binds the file
 * and the selected ordinal, resets the inputs and decides whether salinity input is needed. For
 * each input the user either enters a constant or picks an external file through
 * PickDataFileForDataAssistantViewModel, whose PickedFileSelected event fills PickedBaroData or
 * PickedSalinityData. Save validates the inputs and converts constants to SI. It then runs
 * ApplyDataAssistant on a background task, which interpolates the inputs for each reading,
 * computes the values and writes or replaces external channels and their sensor-port properties in
 * the file's device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using LightInject;

using NordeTor.BL.Helpers;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Utilities;

using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using static LorraVex.Utilities.Units;


namespace NordeTor.UI.ViewModels.DataAssistants
{
  public class PSCAssistantViewModel : DataAssistantViewModel
  {
    /// <summary>
    /// Passed with each sensor name to SensorTable.Instance and UtilityMethods.CreateChannel when
    /// new channels are built.
    /// </summary>
    const short SensorTableKey = 10240;

    string _pickedBaroDataFileName;
    string _pickedSalinityDataFileName;
    string _pickedBaroFileError;
    string _pickedSalinityFileError;
    /// <summary>
    /// When true, the matching constant text is used and the picked data for that input is ignored,
    /// both in Validate and in ApplyDataAssistant.
    /// </summary>
    bool _shouldUseConstantBaroValue;
    bool _shouldUseConstantSalinityValue;
    string _constantBaroPressureValue;
    string _constantSalinityValue;
    string _constBaroPressureError;
    string _constSalinityError;
    string _baroPressureUnit;
    string _salinityUnit;
    bool _isSalinityVisible;
    /// <summary>
    /// Set from Preferences.Units == 1. When false, the user types and sees US units, and values
    /// are converted to and from SI around the calculations.
    /// </summary>
    bool _isSIUint;
    /// <summary>
    /// Timestamp range offered to the file picker and shown in the info dialogs. It starts as the
    /// selected channel's first and last reading times and may be narrowed by
    /// HandlePickFileClicked.
    /// </summary>
    DateTime _fromDate;
    DateTime _toDate;
    /// <summary>
    /// Constant inputs already converted to SI by HandleSaveClicked and read by ApplyDataAssistant.
    /// </summary>
    float _actualConstBaroVal;
    float _actualConstSalinityVal;
    /// <summary>
    /// Set by ApplyDataAssistant when the file has no normal temperature channel, so
    /// HandleSaveClicked can choose a specific error message; it is reset once that message is
    /// shown.
    /// </summary>
    bool isTemperatureNull;

    public IHOBOParsedFile BaseHOBOFile { get; private set; }

    public SensorSelectionInfo SensorSelectionInfo { get; private set; }

    public IList<IReading> PickedBaroData { get; private set; }

    public IList<IReading> PickedSalinityData { get; private set; }

    public string PickedBaroDataFileName
    {
      get => _pickedBaroDataFileName;
      set
      {
        SetProperty(ref _pickedBaroDataFileName, value);
      }
    }

    public string PickedSalinityDataFileName
    {
      get => _pickedSalinityDataFileName;
      set
      {
        SetProperty(ref _pickedSalinityDataFileName, value);
      }
    }

    public string PickedBaroFileError
    {
      get => _pickedBaroFileError;
      set
      {
        SetProperty(ref _pickedBaroFileError, value);
      }
    }

    public string PickedSalinityFileError
    {
      get => _pickedSalinityFileError;
      set
      {
        SetProperty(ref _pickedSalinityFileError, value);
      }
    }

    public bool ShouldUseConstantBaroValue
    {
      get => _shouldUseConstantBaroValue;
      set
      {
        SetProperty(ref _shouldUseConstantBaroValue, value);
        // Toggling the mode revalidates at once, so errors left over from the other mode are
        // cleared.
        Validate();
      }
    }

    public bool ShouldUseConstantSalinityValue
    {
      get => _shouldUseConstantSalinityValue;
      set
      {
        SetProperty(ref _shouldUseConstantSalinityValue, value);
        Validate();
      }
    }

    public string ConstantBaroPressureValue
    {
      get => _constantBaroPressureValue;
      set
      {
        SetProperty(ref _constantBaroPressureValue, value);
      }
    }

    public string ConstantSalinityValue
    {
      get => _constantSalinityValue;
      set
      {
        SetProperty(ref _constantSalinityValue, value);
      }
    }

    public string ConstBaroPressureError
    {
      get => _constBaroPressureError;
      set
      {
        SetProperty(ref _constBaroPressureError, value);
      }
    }

    public string ConstSalinityError
    {
      get => _constSalinityError;
      set
      {
        SetProperty(ref _constSalinityError, value);
      }
    }

    public string BaroPressureUnit
    {
      get => _baroPressureUnit;
      set
      {
        SetProperty(ref _baroPressureUnit, value);
      }
    }

    public string SalinityUnit
    {
      get => _salinityUnit;
      set
      {
        SetProperty(ref _salinityUnit, value);
      }
    }

    /// <summary>
    /// When false, salinity is read from the file's own conductivity channel, so salinity input is
    /// neither validated nor written as a new channel.
    /// </summary>
    public bool IsSalinityVisible
    {
      get => _isSalinityVisible;
      set
      {
        SetProperty(ref _isSalinityVisible, value);
      }
    }

    public ICommand CancelCommand { get; private set; }

    public ICommand SaveCommand { get; private set; }

    public ICommand PickBaroFileCommand { get; private set; }

    public ICommand PickSalinityFileCommand { get; private set; }

    public ICommand BaroDataFileInfoTappedCommand { get; private set; }

    public ICommand SalinityDataFileInfoTappedCommand { get; private set; }

    /// <summary>
    /// Raised at the end of every Validate call, whether or not an error was found.
    /// </summary>
    public event EventHandler HandleUpdateUI;

    public event EventHandler OnDataAssistantApplied;

    public PSCAssistantViewModel()
    {
      // Units are read here and again in Init, so a preference change between uses is picked up.
      _isSIUint = Preferences.Units == 1;

      CancelCommand = new Command(HandleCancelClicked);
      SaveCommand = new Command(async (obj) => await HandleSaveClicked(obj));
      // Both pick commands share one handler; the FileType decides which date range is intersected
      // and which list the picker result fills.
      PickBaroFileCommand = new AsyncCommand(async () => await HandlePickFileClicked(FileType.Baro));
      PickSalinityFileCommand = new AsyncCommand(async () => await HandlePickFileClicked(FileType.Salinity));
      BaroDataFileInfoTappedCommand = new AsyncCommand(HandleBaroDataFileInfoTapped);
      SalinityDataFileInfoTappedCommand = new AsyncCommand(HandleSalinityDataFileInfoTapped);
    }

    public override void OnDisAppearing()
    {
      base.OnDisAppearing();
      // Detaches from the picker view model so a later pick does not update this instance.
      Bootstrapper.Container.GetInstance<PickDataFileForDataAssistantViewModel>().PickedFileSelected -= Vm_PickedFileSelected;
    }

    /// <summary>
    /// Must run before any command, because the other members read BaseHOBOFile and
    /// SensorSelectionInfo without null checks.
    /// </summary>
    public void Init(SensorSelectionInfo sensorSelectionInfo)
    {
      _isSIUint = Preferences.Units == 1;
      BaseHOBOFile = sensorSelectionInfo.HOBOParsedFile;
      SensorSelectionInfo = sensorSelectionInfo;

      ShouldUseConstantBaroValue = false;
      ShouldUseConstantSalinityValue = false;
      PickedBaroData = null;
      PickedSalinityData = null;
      // First() throws if no channel has the selected ordinal or if that channel has no readings,
      // so Init needs a populated selected channel.
      _fromDate = BaseHOBOFile.Channels.First(x => x.Ordinal == SensorSelectionInfo.SelectedOrdinal).Readings.First().Time;
      _toDate = BaseHOBOFile.Channels.First(x => x.Ordinal == SensorSelectionInfo.SelectedOrdinal).Readings.Last().Time;
      PickedBaroDataFileName = AppResources.LabelNoFileSelected;
      PickedSalinityDataFileName = AppResources.LabelNoFileSelected;
      // Constants start at "0.0". In SI the salinity default passes the 0 to 42 check, while the
      // baro default fails the 40 to 110 check once constant baro is chosen.
      ConstantBaroPressureValue = "0.0";
      ConstantSalinityValue = "0.0";
      BaroPressureUnit = _isSIUint ? Pressure.SIUnit : Pressure.USUnit;
      SalinityUnit = _isSIUint ? Salinity.SIUnit : Salinity.USUnit;

      // Salinity input is hidden when any non-external channel other than specific conductivity
      // has an associated conductivity sensor.
      IsSalinityVisible = !BaseHOBOFile.Channels.Any(x => x.SensorType != SensorType.SpecificConductivity && x.AssociatedChannel?.SensorSpec.SensorType == SensorType.Conductivity && !x.IsExternal);

      ApplicationLogger._LogInfo(this, "Percent Saturation data assistant. Base file name " + SensorSelectionInfo.BaseFileName);
      RecordMixpanelEvent("HC_Percent_Saturation_Data_Assistance", "Data File Viewer");
    }

    /// <summary>
    /// Null or empty text counts as valid here. The range checks then parse it as 0, so in SI an
    /// empty salinity passes and an empty baro fails.
    /// </summary>
    bool IsValidValue(string enteredValue)
    {
      if (string.IsNullOrEmpty(enteredValue))
        return true;

      return float.TryParse(enteredValue, out _);
    }

    /// <summary>
    /// Clears all four error texts, then checks salinity before baro and stops at the first
    /// failure, so at most one error is shown. Missing-file errors are raised only when
    /// isButtonClicked is true. _isValid marks a found error and its negation is returned, so true
    /// means the inputs can be applied.
    /// </summary>
    public bool Validate(bool isButtonClicked = false)
    {
      bool _isValid = false;

      ConstBaroPressureError = ConstSalinityError = PickedBaroFileError = PickedSalinityFileError = string.Empty;

      if (IsSalinityVisible && ShouldUseConstantSalinityValue && !IsValidValue(ConstantSalinityValue))
      {
        _isValid = true;
        ConstSalinityError = AppResources.MessageInvalidSalinityValue;
      }
      else if (IsSalinityVisible && ShouldUseConstantSalinityValue && !IsConstantSalinityValueValid())
      {
        // The limits are defined in SI and converted to US display units when needed, so the
        // message uses the units the user typed.
        float _min = _isSIUint ? 0f : (float)Salinity.ToUS(0d, true);
        float _max = _isSIUint ? 42f : (float)Salinity.ToUS(42d, true);
        _isValid = true;
        ConstSalinityError = string.Format(AppResources.ValueBetweenValidationMessage, _min, _max);
      }
      else if (IsSalinityVisible && isButtonClicked && !ShouldUseConstantSalinityValue && PickedSalinityData == null)
      {
        _isValid = true;
        PickedSalinityFileError = AppResources.ErrorSelectSalinityDataFile;
      }
      else if (ShouldUseConstantBaroValue && !IsValidValue(ConstantBaroPressureValue))
      {
        _isValid = true;
        ConstBaroPressureError = AppResources.MessageInvalidBaroValue;
      }
      else if (ShouldUseConstantBaroValue && !IsConstantBaroValueValid())
      {
        // Example in SI: a constant of 30 fails 30 >= 40, so the message reports the range 40 to
        // 110.
        float _min = _isSIUint ? 40f : (float)Pressure.ToUS(40d, true);
        float _max = _isSIUint ? 110f : (float)Pressure.ToUS(110d, true);
        _isValid = true;
        ConstBaroPressureError = string.Format(AppResources.ValueBetweenValidationMessage, _min, _max);
      }
      else if (isButtonClicked && !ShouldUseConstantBaroValue && PickedBaroData == null)
      {
        _isValid = true;
        PickedBaroFileError = AppResources.ErrorSelectDataFile;
      }

      HandleUpdateUI?.Invoke(this, EventArgs.Empty);

      return !_isValid;
    }

    async System.Threading.Tasks.Task HandleSalinityDataFileInfoTapped()
    {
      // Shows _fromDate and _toDate as last computed; after a pick this may be the overlap with
      // the other picked file rather than the base channel's own span.
      string _description = string.Format(AppResources.SalinityDataFileInfoDescription, _fromDate.ToString("MM/dd/yyyy HH:mm:ss"), _toDate.ToString("MM/dd/yyyy HH:mm:ss"));
      await DialogService.ShowMessage(AppResources.SalinityDataFileTitle, AppResources.DOSalinityDataFileInfoMessage, _description, AppResources.ButtonNameOk);
    }

    async System.Threading.Tasks.Task HandleBaroDataFileInfoTapped()
    {
      string _description = string.Format(AppResources.DataFileInfoDescription, _fromDate.ToString("MM/dd/yyyy HH:mm:ss"), _toDate.ToString("MM/dd/yyyy HH:mm:ss"));
      await DialogService.ShowMessage(AppResources.BaroDataFileTitle, AppResources.DOBaroDataFileInfoMessage, _description, AppResources.ButtonNameOk);
    }

    void HandleCancelClicked(object obj)
    {
      // The returned task is not awaited, so the handler returns before the page is removed.
      NavigationService.RemoveModalPageAsync();
    }

    async System.Threading.Tasks.Task HandleSaveClicked(object obj)
    {
      // Passing true also requires a picked file for each input that is not set to a constant.
      if (Validate(true))
      {
        RecordMixpanelEvent("HC_Percent_Saturation_Data_Assistance_Save", "Data File Viewer");

        if (ShouldUseConstantBaroValue)
        {
          // Validate has already checked this text, and a failed parse would leave 0. US entries
          // are converted to SI because the calculations work in SI.
          float.TryParse(ConstantBaroPressureValue, out float constBaroValue);
          _actualConstBaroVal = _isSIUint ? constBaroValue : (float)Pressure.ToSI(constBaroValue, true);
        }
        if (ShouldUseConstantSalinityValue)
        {
          float.TryParse(ConstantSalinityValue, out float constSalinityValue);
          _actualConstSalinityVal = _isSIUint ? constSalinityValue : (float)Salinity.ToSI(constSalinityValue, true);
        }

        // Runs the computation off the calling thread; ApplyDataAssistant catches its own
        // exceptions and reports failure as false.
        var applyStatus = await System.Threading.Tasks.Task.Run(() => ApplyDataAssistant());
        if (applyStatus)
        {
          // Unsubscribes only on success, so after a failure the picker can still feed this
          // instance.
          Bootstrapper.Container.GetInstance<PickDataFileForDataAssistantViewModel>().PickedFileSelected -= Vm_PickedFileSelected;
          OnDataAssistantApplied?.Invoke(this, EventArgs.Empty);
        }
        else
        {
          var errorMsg = isTemperatureNull ? AppResources.NoTempErrorApplyingPctSatAssistant : AppResources.ErrorApplyingPercentSaturationAssistant;
          // The dialog task is discarded; closing the dialog removes the modal page and navigates
          // back. isTemperatureNull is cleared right away, so a later attempt starts without the
          // temperature-specific message.
          _ = DialogService.ShowMessage(AppResources.TitleError, errorMsg, "", AppResources.ButtonOK, async () =>
          {
            await NavigationService.RemoveModalPageAsync();
            await NavigationService.NavigateBack();
          });
          isTemperatureNull = false;
        }
      }
    }

    async System.Threading.Tasks.Task HandlePickFileClicked(FileType fileType)
    {
      // Resets the offered range to the base channel's span before it may be narrowed.
      _fromDate = BaseHOBOFile.Channels.First(x => x.Ordinal == SensorSelectionInfo.SelectedOrdinal).Readings.First().Time;
      _toDate = BaseHOBOFile.Channels.First(x => x.Ordinal == SensorSelectionInfo.SelectedOrdinal).Readings.Last().Time;
      // Picking salinity while baro data is already picked, or the reverse, narrows the offered
      // range to the overlap of the base span with the other file's first-to-last times. At most
      // one branch runs per call.
      if (!ShouldUseConstantBaroValue && !string.IsNullOrEmpty(PickedBaroDataFileName) && fileType == FileType.Salinity && PickedBaroData != null)
      {
        var _fromDate1 = PickedBaroData.First().Time;
        var _toDate1 = PickedBaroData.Last().Time;
        var baseFileRange = new DateRange(_fromDate, _toDate);
        var userFileRange = new DateRange(_fromDate1, _toDate1);
        var mergedDate = baseFileRange.Intersect(userFileRange);
        _fromDate = mergedDate.Start;
        _toDate = mergedDate.End;
      }
      else if (!ShouldUseConstantSalinityValue && !string.IsNullOrEmpty(PickedSalinityDataFileName) && fileType == FileType.Baro && PickedSalinityData != null)
      {
        var _fromDate1 = PickedSalinityData.First().Time;
        var _toDate1 = PickedSalinityData.Last().Time;
        var baseFileRange = new DateRange(_fromDate, _toDate);
        var userFileRange = new DateRange(_fromDate1, _toDate1);
        var mergedDate = baseFileRange.Intersect(userFileRange);
        _fromDate = mergedDate.Start;
        _toDate = mergedDate.End;
      }
      var range = new Tuple<DateTime, DateTime>(_fromDate, _toDate);

      var vm = Bootstrapper.Container.GetInstance<PickDataFileForDataAssistantViewModel>();
      // Removing before adding keeps the handler attached only once to that instance, even after
      // repeated picks.
      vm.PickedFileSelected -= Vm_PickedFileSelected;
      vm.PickedFileSelected += Vm_PickedFileSelected;
      // The DataAssistantType tells the picker which input is wanted. The event args carry back a
      // FileType that Vm_PickedFileSelected uses.
      await NavigationService.NavigateToAsync<PickDataFileForDataAssistantViewModel>(new PickFilePolicy(SensorSelectionInfo.BaseFileName, (DataAssistantType)(fileType == FileType.Baro ? DataAssistantType.DOPctSatAssistantForBaro : DataAssistantType.DOPctSatAssistantForSalinity), range), NordeTor.UI.Services.NavigationService.DisplayType.Popup);
    }

    void Vm_PickedFileSelected(object sender, PickedFileEventArgs e)
    {
      // Any FileType other than Baro is treated as salinity. Validate then runs with
      // isButtonClicked false, so it can clear errors without reporting a missing file.
      if (e.FileType == FileType.Baro)
      {
        PickedBaroData = e.PickedData;
        PickedBaroDataFileName = e.FileName;
      }
      else
      {
        PickedSalinityData = e.PickedData;
        PickedSalinityDataFileName = e.FileName;
      }
      Validate();
    }

    /// <summary>
    /// Inclusive range check in the user's units: in SI, 40 and 110 pass and 39.9 fails. Unparsable
    /// text becomes 0 and fails; Validate checks parseability before calling this.
    /// </summary>
    bool IsConstantBaroValueValid()
    {
      float _min = _isSIUint ? 40f : (float)Pressure.ToUS(40d, true);
      float _max = _isSIUint ? 110f : (float)Pressure.ToUS(110d, true);
      float.TryParse(ConstantBaroPressureValue, out float constBaroVal);
      return constBaroVal >= _min && constBaroVal <= _max;
    }

    /// <summary>
    /// Same inclusive check for salinity, 0 to 42 in SI. Empty or unparsable text becomes 0 and so
    /// passes in SI.
    /// </summary>
    bool IsConstantSalinityValueValid()
    {
      float _min = _isSIUint ? 0f : (float)Salinity.ToUS(0d, true);
      float _max = _isSIUint ? 42f : (float)Salinity.ToUS(42d, true);
      float.TryParse(ConstantSalinityValue, out float constSalinityValue);
      return constSalinityValue >= _min && constSalinityValue <= _max;
    }

    /// <summary>
    /// Returns false on any exception, or when no normal temperature channel exists. Otherwise it
    /// builds three output lists keyed on the selected channel's timestamps and writes them into
    /// BaseHOBOFile.
    /// </summary>
    bool ApplyDataAssistant()
    {
      try
      {
        // dates holds the selected normal channel's readings; their times drive the loop and their
        // values are the unadjusted DO.
        var dates = BaseHOBOFile.Channels.First(x => x.DataCatagory == ChannelDataCategory.Normal && x.Ordinal == SensorSelectionInfo.SelectedOrdinal).Readings;

        // When the file has a normal dissolved-oxygen channel and the device has a conductivity
        // channel, DO values are read from that channel. Otherwise adjusted DO is computed into
        // the empty collection and saved later as a new channel.
        var isPctSatChannelAvailable = BaseHOBOFile.Channels.Any(x => x.DataCatagory == ChannelDataCategory.Normal && x.SensorType == SensorType.DissolvedOxygen)
          && BaseHOBOFile.Device.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == SensorType.Conductivity);
        var pctSaturationTimestamps = isPctSatChannelAvailable ? BaseHOBOFile.Channels.First(x => x.DataCatagory == ChannelDataCategory.Normal && x.SensorType == SensorType.DissolvedOxygen).Readings : new ObservableRangeCollection<IReading>();

        // Only the first normal temperature channel is used; null makes the method return false
        // before any output is written.
        var temperatureReadings = BaseHOBOFile
          .Channels
          .FirstOrDefault(x =>
          x.SensorType == SensorType.Temperature &&
          x.DataCatagory == ChannelDataCategory.Normal)
          ?.Readings;

        IList<IReading> baroData = null;
        if (!ShouldUseConstantBaroValue)
          baroData = PickedBaroData;

        IList<IReading> conductivities = null;
        // Conductivity comes from the file itself when salinity input is hidden, and from the
        // picked file when it is visible and not constant. With a constant it stays null and is
        // never indexed.
        if (!IsSalinityVisible)
        {
          conductivities = BaseHOBOFile
          .Channels
          .FirstOrDefault(x =>
          x.SensorType == SensorType.Conductivity &&
          x.DataCatagory == ChannelDataCategory.Normal)
          ?.Readings;
        }
        else if (!ShouldUseConstantSalinityValue)
        {
          conductivities = PickedSalinityData;
        }

        var baroDO2Readings = new List<IReading>();
        var percentSaturationReadings = new List<IReading>();
        var salinityReadings = new List<IReading>();
        Dictionary<DateTime, double> temperatures = null;

        if (temperatureReadings == null)
        {
          isTemperatureNull = true;
          return false;
        }

        temperatures = new Dictionary<DateTime, double>();
        // Later duplicates overwrite earlier ones: readings of 20.1 and then 20.3 at the same time
        // keep 20.3.
        foreach (var item in temperatureReadings)
        {
          if (temperatures.ContainsKey(
            item.Time))
            temperatures[item.Time] = item.Value;
          else
            temperatures.Add(
            item.Time, item.Value);
        }

        for (int i = 0; i < dates.Count; i++)
        {
          var dO2ReadingTime = dates[i].Time;
          // A NaN DO value still adds a NaN entry to all three outputs, so that timestamp is kept.
          if (double.IsNaN(dates[i].Value))
          {
            baroDO2Readings.Add(new DataReading(dO2ReadingTime, double.NaN));
            percentSaturationReadings.Add(new DataReading(dO2ReadingTime, double.NaN));
            salinityReadings.Add(new DataReading(dO2ReadingTime, double.NaN));
            continue;
          }

          // Get Nearest Baro readings
          var baroPressure = 0d;
          if (ShouldUseConstantBaroValue)
          {
            baroPressure = _actualConstBaroVal;
          }
          else
          {
            // The neighbours are the reading before the found index and the reading at it, each
            // clamped to the list bounds, then set to null if on the wrong side of the DO time.
            // Example: index 0 gives the first reading as both; if it lies after the DO time, only
            // next remains.
            var nearestIdx = FindNearestIndex(baroData, dO2ReadingTime);
            var prevBaroReading = baroData[Math.Max(0, nearestIdx - 1)];
            var nextBaroReading = baroData[Math.Min(baroData.Count - 1, nearestIdx)];
            if (prevBaroReading.Time > dO2ReadingTime)
              prevBaroReading = null;

            if (nextBaroReading.Time < dO2ReadingTime)
              nextBaroReading = null;

            baroPressure = GetInterpolatedData(dates[i], prevBaroReading, nextBaroReading);
          }

          var salinity = 0d;
          if (ShouldUseConstantSalinityValue)
          {
            salinity = _actualConstSalinityVal;
          }
          else
          {
            // GetNearest Salinity readings
            var nearestIdxSalinity = FindNearestIndex(conductivities, dO2ReadingTime);
            var prevSalinityReading = conductivities[Math.Max(0, nearestIdxSalinity - 1)];
            var nextSalinityReading = conductivities[Math.Min(conductivities.Count - 1, nearestIdxSalinity)];
            if (prevSalinityReading.Time > dO2ReadingTime)
              prevSalinityReading = null;

            if (nextSalinityReading.Time < dO2ReadingTime)
              nextSalinityReading = null;

            var saltVal = GetInterpolatedData(dates[i], prevSalinityReading, nextSalinityReading);
            // Only the file's own conductivity readings are converted from US to SI here; picked
            // salinity data is used as it comes.
            if (!_isSIUint && !double.IsNaN(saltVal) && !IsSalinityVisible)
            {
              saltVal = Salinity.ToSI(saltVal, false);
            }
            salinity = saltVal;
          }

          // Readings with NaN baro or salinity, or with no temperature at exactly the same
          // timestamp, add no entries at all, so the output lists can be shorter than dates.
          if (!double.IsNaN(baroPressure) && !double.IsNaN(salinity) && temperatures != null && temperatures.TryGetValue(dO2ReadingTime, out double temperature))
          {
            if (!_isSIUint)
            {
              temperature = Temperature.ToSI(temperature, false);
            }
            float dissolvedO2 = float.MinValue;
            if (isPctSatChannelAvailable)
            {
              // First throws if the DO channel has no reading at this exact time; the catch then
              // makes the whole apply fail.
              dissolvedO2 = (float)pctSaturationTimestamps.First(x => x.Time.Equals(dO2ReadingTime)).Value;
            }
            else
            {
              // The unadjusted value is corrected for salinity and also appended, so it can be
              // written out as the new DO channel.
              var unadjustedDOReading = dates.First(x => x.Time.Equals(dO2ReadingTime)).Value;
              dissolvedO2 = CalculateSalinityAdjustedDO((float)unadjustedDOReading, (float)salinity, (float)temperature);
              pctSaturationTimestamps.Add(new DataReading(dO2ReadingTime, dissolvedO2));
            }

            var percentSaturation = CalculatePercentSaturation((float)temperature, (float)salinity, (float)baroPressure, dissolvedO2);

            percentSaturationReadings.Add(new DataReading(dO2ReadingTime, percentSaturation));

            // When the user works in US units, baro and salinity are converted back to US for
            // storage; percent saturation is stored as computed.
            if (!_isSIUint)
            {
              baroPressure = Pressure.ToUS(baroPressure, false);
              salinity = Salinity.ToUS(salinity, false);
            }

            baroDO2Readings.Add(new DataReading(dO2ReadingTime, baroPressure));
            salinityReadings.Add(new DataReading(dO2ReadingTime, salinity));
          }
        }

        // add value
        if (BaseHOBOFile.Channels.Any(x => x.SensorType == SensorType.Pressure && x.IsExternal))
        {
          // An existing external pressure channel gets its readings replaced. Otherwise a new
          // channel is created with the next ordinal after the device's ordered channels and a
          // data ordinal of channel count plus one. In both cases the channel's sensor property is
          // rebuilt and added to the device.
          var numChannel = (ParsedChannel)BaseHOBOFile.Channels.First(x => x.SensorType == SensorType.Pressure && x.IsExternal);
          numChannel.Readings = baroDO2Readings.ToObservableRangeCollection();
          var _sensorChannelProp = DevicePropertyBuilder.Build($"Channel{numChannel.AssociatedChannel.ChannelId}", numChannel.AssociatedChannel, PropertyType.Sensor);
          UtilityMethods.AddToProperties(BaseHOBOFile.Device, _sensorChannelProp);
        }
        else
        {
          var numChannel = CreateParsedChannel("BarometricPressureSensor2C_32bit", (byte)(UtilityMethods.GetOrderedChannelsByOrdinal(BaseHOBOFile.Device.Properties.Channels)
            .Last().Ordinal + 1), BaseHOBOFile.Channels.Count + 1);
          numChannel.Readings = baroDO2Readings.ToObservableRangeCollection();
          BaseHOBOFile.Channels.Add(numChannel);
          var _sensorChannelProp = DevicePropertyBuilder.Build($"Channel{numChannel.AssociatedChannel.ChannelId}", numChannel.AssociatedChannel, PropertyType.Sensor);
          UtilityMethods.AddToProperties(BaseHOBOFile.Device, _sensorChannelProp);
        }

        // The salinity channel is written only when salinity input was visible, using the same
        // replace-or-create pattern.
        if (IsSalinityVisible)
        {
          if (BaseHOBOFile.Channels.Any(x => x.SensorType == SensorType.Conductivity && x.IsExternal))
          {
            var numChannel = (ParsedChannel)BaseHOBOFile.Channels.First(x => x.SensorType == SensorType.Conductivity && x.IsExternal);
            numChannel.Readings = salinityReadings.ToObservableRangeCollection();
            var _sensorChannelProp = DevicePropertyBuilder.Build($"Channel{numChannel.AssociatedChannel.ChannelId}", numChannel.AssociatedChannel, PropertyType.Sensor);
            UtilityMethods.AddToProperties(BaseHOBOFile.Device, _sensorChannelProp);
          }
          else
          {
            var numChannel = CreateParsedChannel("PracticalSalinitySensor", (byte)(UtilityMethods.GetOrderedChannelsByOrdinal(BaseHOBOFile.Device.Properties.Channels)
              .Last().Ordinal + 1), BaseHOBOFile.Channels.Count + 1);
            numChannel.Readings = salinityReadings.ToObservableRangeCollection();
            BaseHOBOFile.Channels.Add(numChannel);
            var _sensorChannelProp = DevicePropertyBuilder.Build($"Channel{numChannel.AssociatedChannel.ChannelId}", numChannel.AssociatedChannel, PropertyType.Sensor);
            UtilityMethods.AddToProperties(BaseHOBOFile.Device, _sensorChannelProp);
          }
        }

        // Any existing external DO channel is removed together with the device channels and the
        // property tied to its port name. This is the same name CreatePctSatChannelSourceString
        // uses for AdjustedDO.
        if (BaseHOBOFile.Channels.Any(x => x.SensorType == SensorType.DissolvedOxygen && x.IsExternal))
        {
          BaseHOBOFile.Channels.Remove(BaseHOBOFile.Channels.First(x => x.SensorType == SensorType.DissolvedOxygen && x.IsExternal));
          BaseHOBOFile.Device.Properties.Channels.RemoveAll(x => x.Value.SensorPort == "SensorPortExternalAdjustedDO");
          BaseHOBOFile.Device.Properties.Remove("SensorPortExternalAdjustedDO");
        }
        // Added only when DO was adjusted here; despite its name, pctSaturationTimestamps then
        // carries the adjusted DO values.
        if (!isPctSatChannelAvailable)
        {
          ParsedChannel channel = CreateParsedChannel("DissolvedOxygenSensor", (byte)(UtilityMethods.GetOrderedChannelsByOrdinal(BaseHOBOFile.Device.Properties.Channels)
            .Last().Ordinal + 1), BaseHOBOFile.Channels.Count + 1);
          channel.Readings = pctSaturationTimestamps.ToObservableRangeCollection();
          BaseHOBOFile.Channels.Add(channel);
          var _sensorChannelProp = DevicePropertyBuilder.Build($"Channel{channel.AssociatedChannel.ChannelId}", channel.AssociatedChannel, PropertyType.Sensor);
          UtilityMethods.AddToProperties(BaseHOBOFile.Device, _sensorChannelProp);
        }

        // Percent saturation uses the same replace-or-create pattern and is always written.
        if (BaseHOBOFile.Channels.Any(x => x.SensorType == SensorType.PercentSaturation && x.IsExternal))
        {
          var numChannel = (ParsedChannel)BaseHOBOFile.Channels.First(x => x.SensorType == SensorType.PercentSaturation && x.IsExternal);
          numChannel.Readings = percentSaturationReadings.ToObservableRangeCollection();
          var _sensorChannelProp = DevicePropertyBuilder.Build($"Channel{numChannel.AssociatedChannel.ChannelId}", numChannel.AssociatedChannel, PropertyType.Sensor);
          UtilityMethods.AddToProperties(BaseHOBOFile.Device, _sensorChannelProp);
        }
        else
        {
          var numChannel = CreateParsedChannel("PercentSaturationSensor", (byte)(UtilityMethods.GetOrderedChannelsByOrdinal(BaseHOBOFile.Device.Properties.Channels)
            .Last().Ordinal + 1), BaseHOBOFile.Channels.Count + 1);
          numChannel.Readings = percentSaturationReadings.ToObservableRangeCollection();
          BaseHOBOFile.Channels.Add(numChannel);
          var _sensorChannelProp = DevicePropertyBuilder.Build($"Channel{numChannel.AssociatedChannel.ChannelId}", numChannel.AssociatedChannel, PropertyType.Sensor);
          UtilityMethods.AddToProperties(BaseHOBOFile.Device, _sensorChannelProp);
        }

        return true;
      }
      catch (Exception e)
      {
        // Logs the message and stack trace; the exception is not rethrown.
        ApplicationLogger._LogError(this, $"Percent Saturation Assistant failed. ApplyAssistant Failed. Message => {e.Message}\n{e.StackTrace}", e.StackTrace);
        return false;
      }
    }

    /// <summary>
    /// Builds the readable source text for a port, naming either the constant with its unit or the
    /// picked file. It then creates the sensor port property, or updates Source on an existing one
    /// with that name, and returns the port name for the channel's SensorPort. The
    /// percent-saturation text lists baro, and also salinity when salinity input is visible.
    /// </summary>
    string CreatePctSatChannelSourceString(ExternalSourceType externalSourceType)
    {
      string baroSourceKey = ShouldUseConstantBaroValue ? string.Format(AppResources.DataSourceConstBaroValMessage, ConstantBaroPressureValue + " " + BaroPressureUnit) : string.Format(AppResources.DataSourceExternalFileMessage, PickedBaroDataFileName);
      string salinitySourceKey = ShouldUseConstantSalinityValue ? string.Format(AppResources.DataSourceConstSalinityValMessage, ConstantSalinityValue + " " + SalinityUnit) : string.Format(AppResources.DataSourceExternalFileMessage, PickedSalinityDataFileName);
      var source = string.Empty;
      var portName = string.Empty;
      switch (externalSourceType)
      {
        case ExternalSourceType.Barometric:
          source = AppResources.DataSourceCreatedForDOFromMessage + "\n" + baroSourceKey;
          portName = "SensorPortExternalBarometric";
          break;
        case ExternalSourceType.Salinity:
          portName = "SensorPortExternalSalinity";
          source = AppResources.DataSourceCreatedForDOFromMessage + "\n" + salinitySourceKey;
          break;
        case ExternalSourceType.PercentSaturation:
          portName = "SensorPortExternalPercentSaturation";
          string salinitySource = IsSalinityVisible ? "\n" + salinitySourceKey : string.Empty;
          source = AppResources.DataSourceCreatedForDOFromMessage + "\n" + baroSourceKey + salinitySource;
          break;
        case ExternalSourceType.AdjustedDO:
          portName = "SensorPortExternalAdjustedDO";
          source = AppResources.DataSourceCreatedForDOFromMessage + "\n" + salinitySourceKey;
          break;
      }
      var sensorPortProp = BaseHOBOFile.Device.Properties.SensorPorts.FirstOrDefault(sp => sp.PropertyName == portName);
      if (sensorPortProp == null)
      {
        var sensorPort = new SensorPort
        {
          PortType = SensorPortType.External,
          Source = source,
          SecondaryName = SensorSelectionInfo.SelectedOption
        };
        sensorPortProp = DevicePropertyBuilder.Build<ISensorPort>(portName, sensorPort, PropertyType.Sensor);
      }
      else
      {
        (sensorPortProp.Value as LorraVex.Devices.Properties.SensorPort).Source = source;
      }
      UtilityMethods.AddToProperties(BaseHOBOFile.Device, sensorPortProp);
      return portName;
    }

    /// <summary>
    /// Creates the port first so the channel can refer to it, then fills a channel from the sensor
    /// table entry for sensorName. Ordinal, Order and ChannelId take the same value, so the
    /// property name Channel{ChannelId} follows the ordinal. Names outside the four cases leave
    /// SensorPort empty.
    /// </summary>
    ParsedChannel CreateParsedChannel(string sensorName, byte ordinal, int dataOrdinal)
    {
      var sensorPort = string.Empty;
      switch (sensorName)
      {
        case "BarometricPressureSensor2C_32bit":
          sensorPort = CreatePctSatChannelSourceString(ExternalSourceType.Barometric);
          break;
        case "PracticalSalinitySensor":
          sensorPort = CreatePctSatChannelSourceString(ExternalSourceType.Salinity);
          break;
        case "PercentSaturationSensor":
          sensorPort = CreatePctSatChannelSourceString(ExternalSourceType.PercentSaturation);
          break;
        case "DissolvedOxygenSensor":
          sensorPort = CreatePctSatChannelSourceString(ExternalSourceType.AdjustedDO);
          break;
        default:
          break;
      }
      var (sensorSpec, channelSpec, xfer) = SensorTable.Instance[(SensorTableKey, sensorName)];
      var functionalChannel = (Channel)UtilityMethods.CreateChannel(sensorName, SensorTableKey);
      functionalChannel.Ordinal = ordinal;
      functionalChannel.Order = ordinal;
      functionalChannel.ChannelId = ordinal;
      functionalChannel.ConfiguredSensorId = sensorSpec.SID;
      functionalChannel.SensorSpec = sensorSpec;
      functionalChannel.ChannelSpec = channelSpec;
      functionalChannel.Xfer = xfer;
      functionalChannel.DefaultVisible = true;
      functionalChannel.ChannelEnabled = true;
      functionalChannel.IsLoggingEnabled = true;
      functionalChannel.Type = string.Empty;
      functionalChannel.SensorPort = sensorPort;
      functionalChannel.DependentOn = Array.Empty<int>();
      // IsExternal is what the replace branches in ApplyDataAssistant search for on a later run.
      var ph = new ParsedChannel(functionalChannel)
      {
        DataOrdinal = dataOrdinal,
        BitSize = (int)functionalChannel.ChannelSpec.DataBitSize,
        ChannelName = SensorLabels.STRING[(int)sensorSpec.SensorType],
        DataCatagory = ChannelDataCategory.Normal,
        IsExternal = true,
        IsDerived = false

      };
      ph.SetChannelUnits(functionalChannel.Unit.SIUnit);

      return ph;
    }

    /// <summary>
    /// Expects temperature in degrees Celsius and pressure in the SI unit used by validation;
    /// pressure is first scaled by a fixed factor. The temperature terms are exponentials of
    /// polynomials in 1/K and B is quadratic in Celsius. The result is multiplied by the salinity
    /// factor, giving the reference that CalculatePercentSaturation divides by.
    /// </summary>
    float CalculateMaxPercentSaturation(float salinityCorrection, float temperature, float pressure)
    {
      pressure = pressure * 0.00986923f;
      float tempK = temperature + 273.15f;    // K
      float pH2O = (float)Math.Exp(-0.589581 + 326.785 / tempK - 45284.1 / (tempK * tempK));
      float pv = (float)Math.Exp(11.8571 - 3840.7 / tempK - 216961f / (tempK * tempK));
      float Phi = (float)Math.Exp(3.71814 + 5596.17 / tempK - 1.049668e6 / (tempK * tempK));
      float V1 = 18.0152f;
      float B = 0.000975f - 0.00001426f * temperature + (6.436e-08f * temperature * temperature);
      float c = 0.20946f * (pressure - pv) * (1 - B * pressure);
      float a = pH2O * c / (Phi * V1);
      float b = 31998800f * a * salinityCorrection;
      return b;
    }

    float CalculateSalinityCorrectionFactor(float temperature, float salinity)
    {
      // Example: at 25 °C, TS is ln(273.15/298.15), about -0.0876. With salinity 0 the exponent is
      // 0 and the factor is 1, so there is no correction.
      float TS = (float)Math.Log((298.15 - temperature) / (273.15 + temperature));    // scaled temperature
      float c = salinity * (-0.00624609f - 0.007423444f * TS - 0.01048635f * TS * TS - 0.007987907f * TS * TS * TS) - 0.0000004679983f * salinity * salinity;
      return (float)Math.Exp(c);
    }

    float CalculateSalinityAdjustedDO(float measuredDO, float salinity, float temperatureC)
    {
      // With salinity 0 the exponent is 0 and measuredDO is returned unchanged. At 25 °C the
      // bracket is about 0.0057, so salinity 35 scales DO by exp(-0.199), roughly 0.82.
      float temperatureK = temperatureC + 273.15f;
      return (float)(measuredDO * Math.Exp(-1 * salinity * (0.017674 - (10.754 / temperatureK) + (2140.7 / (temperatureK * temperatureK)))));
    }

    float CalculatePercentSaturation(float temperature, float salinity, float baroPressure, float dissolvedO2)
    {
      float fSalinityCorrection = CalculateSalinityCorrectionFactor(temperature, salinity);
      float maxSat = CalculateMaxPercentSaturation(fSalinityCorrection, temperature, baroPressure);
      // A reference below 1e-6 yields NaN instead of a huge or infinite ratio. Otherwise the
      // result is DO divided by the reference times 100, so 8 over 10 gives 80.
      if (maxSat < 0.000001)
      {
        maxSat = float.NaN;
      }
      else
      {
        maxSat = dissolvedO2 / maxSat * 100.0f;
      }
      return maxSat;
    }
  }
}
