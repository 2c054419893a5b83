/*
 * A dialog view model for importing CSV sensor data. The user picks the file's time zone, the
 * value column and the unit. Init reads the header of the file held in ImportCSVFileInfo and fills
 * the column and unit choices, guessing the likely ones. When the user taps Done, DoneClickedAsync
 * parses every data line on a background task, converts each time stamp and value, and raises
 * CSVFileParsed with the readings. Init must run before Done, because both methods share _fileInfo
 * and _actualStartData, the index of the first data line.
 */
using CommunityToolkit.Mvvm.Input;
using NordeTor.Helpers;
using NordeTor.BL.Helpers;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities ;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex;
using LorraVex.HOBO;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System.Collections.ObjectModel;
using System.Globalization;

namespace NordeTor.UI.ViewModels.DataAssistants
{
    /// <summary>
    /// Display strings and error flags are bindable properties, and each raises change notification
    /// through SetProperty.
    /// </summary>
    public class ParseCSVFileForDataAssistantViewModel : BaseViewModel
    {
        private ObservableCollection<IOptionItem> _timezones;
        private IOptionItem _selectedTimezone;

        public ObservableCollection<IOptionItem> Timezones
        {
            get { return _timezones; }
            set { SetProperty(ref _timezones, value); }
        }

        public IOptionItem SelectedTimezone
        {
            get { return _selectedTimezone; }
            set
            {
                SetProperty(ref _selectedTimezone, value);
                // Validate with no argument only clears all three error flags, so picking a value
                // removes any error shown from an earlier Done click.
                Validate();
            }
        }

        private ObservableCollection<IOptionItem> _dataColumns;
        private IOptionItem _selectedData;

        public ObservableCollection<IOptionItem> DataColumnsInFile
        {
            get { return _dataColumns; }
            set { SetProperty(ref _dataColumns, value); }
        }

        public IOptionItem SelectedDataColumn
        {
            get { return _selectedData; }
            set
            {
                SetProperty(ref _selectedData, value);
                Validate();
            }
        }

        private ObservableCollection<IOptionItem> _avblUnits;
        private IOptionItem _selectedUnit;

        public ObservableCollection<IOptionItem> AvailableUnits
        {
            get { return _avblUnits; }
            set { SetProperty(ref _avblUnits, value); }
        }

        public IOptionItem SelectedUnit
        {
            get { return _selectedUnit; }
            set
            {
                SetProperty(ref _selectedUnit, value);
                Validate();
            }
        }

        private string _selectDataColumnName;
        private string _selectUnitName;

        public string SelectDataColumnName { get { return _selectDataColumnName; } set { SetProperty(ref _selectDataColumnName, value); } }
        public string SelectUnitName { get { return _selectUnitName; } set { SetProperty(ref _selectUnitName, value); } }

        private bool _isTimeZoneError;
        private bool _isDataColumnError;
        private bool _isUnitsError;

        /// <summary>
        /// These flags are set only by Validate(true), and at most one of them is true after a Done
        /// click.
        /// </summary>
        public bool IsTimezoneError { get { return _isTimeZoneError; } set { SetProperty(ref _isTimeZoneError, value); } }

        public bool IsDataColumnError { get { return _isDataColumnError; } set { SetProperty(ref _isDataColumnError, value); } }

        public bool IsUnitsError { get { return _isUnitsError; } set { SetProperty(ref _isUnitsError, value); } }

        /// <summary>
        /// This event notifies when a file is picked
        /// </summary>
        public event EventHandler<PickedFileEventArgs> CSVFileParsed;

        /// <summary>
        /// TryParseExact tries these formats with the invariant culture, and the first match wins.
        /// A date stamp that fits none of them makes its line be skipped while parsing.
        /// </summary>
        private string[] dateFormats = new string[]
        {
            "MM/dd/yyyy HH:mm:ss", // 09/01/2023 00:00:00
            "MM/dd/yy hh:mm:ss tt", // 06/01/23 12:00:00 AM
            "M/d/yyyy H:mm", // 8/30/2023 11:44
            "M/d/yyyy H:mm:ss", // 8/30/2023 11:44:00
            "M/d/yyyy h:mm tt", // 7/19/2023 11:44 PM
            "M/d/yyyy h:mm:ss tt", //10/19/2023 12:00:00 AM
            "MM/dd/yyyy HH:mm", // 09/01/2023 00:00
            "MM/dd/yyyy HH:mm:ss", // 09/01/2023 00:00:00
            "MM/dd/yyyy hh:mm tt", //10/19/2023 12:00 AM
            "MM/dd/yyyy hh:mm:ss tt", //10/19/2023 12:00:00 AM
            "MM-dd-yyyy HH:mm:ss", // 01-05-2025 14:25:00
            "M-d-yyyy H:mm:ss" // 1-5-2016 14:25:00
        };

        /// <summary>
        /// Init and DoneClickedAsync both index this map by the file's ImportDataType, so the type
        /// must be one of these three keys or the indexer throws. In Done that exception is caught
        /// and shown as the parse error dialog.
        /// </summary>
        private readonly Dictionary<SensorType, IUnit> _sensorUnitMapping = new Dictionary<SensorType, IUnit>();

        /// <summary>
        /// The time stamp is always read from comma token 1, because token 0 holds the row number
        /// (the "#" column).
        /// </summary>
        private const int _dateColumn = 1;
        private readonly ITimeZoneService _timeZoneService = NorsaFen.Current.GetInstance<ITimeZoneService>();
        /// <summary>
        /// Set by Init and read by DoneClickedAsync.
        /// </summary>
        private ImportCSVFileInfo _fileInfo;
        /// <summary>
        /// The index of the first data line, which is one past the header line Init finds.
        /// </summary>
        private int _actualStartData = 0;

        public ParseCSVFileForDataAssistantViewModel()
        {
            Timezones = new ObservableCollection<IOptionItem>();
            // Time zone names come in the current UI language, sorted by display name. Value holds
            // the zone id that DoneClickedAsync resolves later.
            TimeZoneNamesHelper.GetTimeZoneNamesByLanguageNames(Bootstrapper.Container.GetInstance<ILocalize>().GetCurrentCultureInfo().TwoLetterISOLanguageName, true).OrderBy(c => c.Value).ToList().ForEach((obj) =>
                {
                    string name = obj.Value;
                    string timeZoneId = obj.Key;

                    var tzInf = _timeZoneService.GetTimeZoneInfoById(timeZoneId);
                    OptionItem op = new OptionItem()
                    {
                        IsCheckVisible = tzInf.Equals(TimeZoneInfo.Local),
                        Option = name,
                        OptionKey = name,
                        Value = timeZoneId
                    };
                    Timezones.Add(op);
                });

            // Preselects the zone equal to the device's local zone, or leaves none selected if no
            // listed zone matches.
            SelectedTimezone = Timezones.FirstOrDefault(x => x.IsCheckVisible);

            _sensorUnitMapping.Add(SensorType.Pressure, Units.Pressure);
            _sensorUnitMapping.Add(SensorType.Salinity, Units.Salinity);
            _sensorUnitMapping.Add(SensorType.Conductivity, Units.Conductivity);

            // Cancel only hides the dialog, with no parsing and no event.
            CancelCommand = new AsyncRelayCommand(NavigationService.HideDialog);
            DoneClickedCommand = new AsyncRelayCommand(DoneClickedAsync);
        }

        /// <summary>
        /// Rebuilds both choice lists from scratch, so the dialog can be reused for another file.
        /// The sensor label taken from ImportDataType is used in the prompts and also to guess the
        /// matching column.
        /// </summary>
        public void Init(ImportCSVFileInfo fileInfo)
        {
            _actualStartData = 0;
            _fileInfo = fileInfo;
            string sensorTypeName = SensorLabels.STRING[(int)fileInfo.ImportDataType];
            SelectDataColumnName = string.Format(AppResources.SelectColumnName, sensorTypeName);
            SelectUnitName = string.Format(AppResources.SelectUnitName, sensorTypeName);
            DataColumnsInFile = new ObservableCollection<IOptionItem>();
            AvailableUnits = new ObservableCollection<IOptionItem>();
            SelectedDataColumn = null;
            SelectedUnit = null;

            // The header is the first non-blank line that starts with '#', "\"#\"" or "Line#".
            // Data starts on the next line.
            for (int i = 0; i < _fileInfo.AllLines.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(_fileInfo.AllLines[i]))
                {
                    var line = _fileInfo.AllLines[i];
                    if (line.StartsWith('#') || line.StartsWith("\"#\"") || line.StartsWith("Line#"))
                    {
                        _actualStartData = i + 1;
                        break;
                    }
                }
            }

            if(_actualStartData == 0)
            {
                _actualStartData = 1;
            }

            //Get the columns fot the CSV file
            string col = _fileInfo.AllLines[_actualStartData - 1];
            // Quoted headers are split on the quote-comma-quote sequence, so commas inside column
            // names survive. Plain headers are split on commas.
            string sep = col.StartsWith("\"#\"") || col.StartsWith("Line#") ? "\",\"" : ",";
            string[] columns = col.Split(sep, StringSplitOptions.TrimEntries);
            // In a "Line#" header the first split piece still holds the first fields joined by
            // commas. For "Line#,Date,Pressure" the parts give dc = [Line#, Date, Pressure].
            // "Line#" is dropped, and the list becomes Date, Pressure and then the remaining
            // columns, in file order. The reverse, edit and reverse steps keep the other columns
            // in their places.
            if(col.StartsWith("Line#"))
            {
                List<string> cols = columns.ToList();
                cols.Reverse();
                var dateCol = cols.Last();
                string[] dc = dateCol.Split(',');
                cols.Remove(dateCol);
                cols.Add(dateCol.Replace(dc[0] + "," + dc[1]+",", ""));
                cols.Add(dc[1]);
                cols.Reverse();
                columns = cols.ToArray();
            }

            // Value is the comma token index used when parsing. Row-number entries are skipped, so
            // the first kept column gets 1. For "#,Date Time,Pressure", Date Time gets 1 and
            // Pressure gets 2, matching tokens[1] and tokens[2] of a data line.
            int opValue = 1;
            foreach (var column in columns)
            {
                //Add the columns to the drop down
                if (column.IsEqualsToAny(",", "#", "\"#"))
                    continue;
                string opName = column.Replace("\"", "");
                OptionItem op = new OptionItem()
                {
                    Option = opName,
                    OptionKey = opName,
                    Value = opValue,
                    IsCheckVisible = opName.Contains(sensorTypeName, StringComparison.InvariantCultureIgnoreCase)
                };
                DataColumnsInFile.Add(op);
                ++opValue;
            }

            // Preselects the first column whose header contains the sensor label, ignoring case,
            // or none.
            SelectedDataColumn = DataColumnsInFile.FirstOrDefault(x => x.IsCheckVisible);


            // Value 0 marks the US unit, and DoneClickedAsync converts values in that unit with
            // ToSI. It is preselected when the chosen column's header names it.
            AvailableUnits.Add(new OptionItem()
            {
                Option = _sensorUnitMapping[fileInfo.ImportDataType].USUnit,
                OptionKey = _sensorUnitMapping[fileInfo.ImportDataType].USUnit,
                Value = 0,

                //If the selected column has the specifc units
                IsCheckVisible = (SelectedDataColumn != null && SelectedDataColumn.Option.Contains(_sensorUnitMapping[fileInfo.ImportDataType].USUnit, StringComparison.InvariantCultureIgnoreCase))
            });

            // Value 1 marks the SI unit, whose values are stored as read.
            AvailableUnits.Add(new OptionItem()
            {
                Option = _sensorUnitMapping[fileInfo.ImportDataType].SIUnit,
                OptionKey = _sensorUnitMapping[fileInfo.ImportDataType].SIUnit,
                Value = 1,
                
                //If the selected column has the specifc units
                IsCheckVisible = (SelectedDataColumn != null && SelectedDataColumn.Option.Contains(_sensorUnitMapping[fileInfo.ImportDataType].SIUnit, StringComparison.InvariantCultureIgnoreCase))
            });

            // If neither unit string appears in the selected header, no unit is preselected and
            // the user must choose one.
            SelectedUnit = AvailableUnits.FirstOrDefault(x => x.IsCheckVisible);
        }

        public AsyncRelayCommand CancelCommand { get; private set; }

        public AsyncRelayCommand DoneClickedCommand { get; private set; }

        /// <summary>
        /// Clears all flags first. On a Done click it checks time zone, then column, then unit,
        /// flags only the first missing one and returns false.
        /// </summary>
        private bool Validate(bool isDoneClicked = false)
        {
            IsDataColumnError = IsUnitsError = IsTimezoneError = false;

            if (isDoneClicked == true)
            {
                //Check if the options are selected or not
                if (SelectedTimezone == null)
                {
                    IsTimezoneError = true;
                    return false;
                }
                if (SelectedDataColumn == null)
                {
                    IsDataColumnError = true;
                    return false;
                }

                if (SelectedUnit == null)
                {
                    IsUnitsError = true;
                    return false;
                }
            }

            return true;
        }

        private async Task DoneClickedAsync()
        {
            // The progress dialog is shown before validation, so every exit path, including a
            // failed validation, relies on the finally block to hide it.
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                //Show dialog
                var t1 = DialogService.ShowInderminate(AppResources.LabelCurrentProcessingFile, AppResources.MessageProcessingDataFile);
                await t1; //Always await
            });
            IList<IReading> readings = null;
            Exception caught = null;
            try
            {
                await Task.Yield(); //Inform UI to update the progress dialog
                
                // A return here still runs the finally block. readings stays null and caught stays
                // null, so no event is raised.
                if (!Validate(true))
                    return;

                string[] fileLines = _fileInfo.AllLines;
                int selectedDataIndex = (int)SelectedDataColumn.Value;
                int selectedUnitIndex = (int)SelectedUnit.Value;
                IUnit unit = _sensorUnitMapping[_fileInfo.ImportDataType];
                // Target zone: the zone currently chosen in the file viewer. Readings are shifted
                // into it.
                TimeZoneInfo selectedTZ = _timeZoneService.GetTimeZoneInfoById(Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>().SelectedTimeZone);
                // Source zone: the zone the user says the CSV time stamps are in.
                TimeZoneInfo gotTZ = _timeZoneService.GetTimeZoneInfoById((string)SelectedTimezone.Value);
                bool tZEqual = selectedTZ.Equals(gotTZ);
                var tReadings = await Task.Run(() =>
                {
                    IList<IReading> readings1 = new List<IReading>();
                    ApplicationLogger._LogInfo(this, "CSV parsing loop started", nameof(DoneClickedAsync));
                    var inv = CultureInfo.InvariantCulture;
                    // Runs off the UI thread. Lines that cannot give a reading are skipped
                    // quietly, so the result may be empty but is never null.
                    for (int i = _actualStartData; i < fileLines.Length; i++)
                    {
                        var line = fileLines[i];
                        if (string.IsNullOrWhiteSpace(line)) continue;
                        var tokens = line.Split(',');
                        // The line is split on every comma with no quote handling, and lines
                        // shorter than the needed token indices are skipped.
                        if (_dateColumn >= tokens.Length || selectedDataIndex >= tokens.Length) continue;
                        string csvDate = tokens[_dateColumn];
                        string data = tokens[selectedDataIndex];
                        if (string.IsNullOrWhiteSpace(data)) continue;

                        // A date equal to default(DateTime) counts as a failed parse, as does a
                        // stamp fitting no format.
                        if (!(DateTime.TryParseExact(csvDate, dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) && date != default)) continue;

                        if (!tZEqual)
                        {
                            // A wall-clock time that does not exist in the source zone, such as
                            // one inside a daylight-saving gap, would make ConvertTime throw an
                            // ArgumentException, so such lines are skipped.
                            if (gotTZ.IsInvalidTime(date)) continue;
                            date = TimeZoneInfo.ConvertTime(date,gotTZ, selectedTZ);
                        }
                        // Values parse with the invariant culture, so "12.5" or "1.2e3" work and a
                        // decimal comma does not.
                        if (!double.TryParse(data, NumberStyles.Float | NumberStyles.AllowThousands, inv, out double val)) continue;
                        // Unit Value 0 is the US unit, and those values are converted to SI before
                        // storing. SI values pass through unchanged.
                        if (selectedUnitIndex == 0)
                            val = unit.ToSI(val, false);
                        readings1.Add(new Reading(date, val));
                    }
                    ApplicationLogger._LogInfo(this, "CSV parsing loop finished", nameof(DoneClickedAsync));
                    return readings1;
                });
                readings = tReadings;

            }   
            catch (Exception ex)
            {
                caught = ex;
                // Any exception, including one from the background task, is logged here and
                // reported to the user only after the progress dialog is hidden.
                ApplicationLogger._LogError(this, "Catching exception while parsing csv file. ", ex.StackTrace, nameof(DoneClickedAsync));
            }
            finally
            {
                //Need to run this on MainThread
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    //Hide dialog
                    var t1 = DialogService.Hide();
                    await t1; //Always await
                });
            }

            // Exactly one outcome follows the hidden dialog: an error message, the CSVFileParsed
            // event on the main thread carrying the readings and file name, or nothing when
            // validation failed.
            if (caught != null)
            {

                //Show dialog
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    var t1 = DialogService.ShowMessage(AppResources.ErrorParsingCSVTitle, AppResources.ErrorParsingCSVMessage,
                        details: string.Empty, AppResources.ButtonNameOk, null);
                    await t1; //Always await
                });
            }
            else if (readings != null)
            {
                //Need to run this on MainThread
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    //Notify CSV file is picked
                    CSVFileParsed?.Invoke(this, new PickedFileEventArgs(readings, _fileInfo.FileName, FileType.Default));
                });
            }
        }
    }
}
