/*
 * Bundle of LCD display settings: visibility and enable flags, a description, state-runtime
 * options and the chosen one, sensor and raw pulse units, and a derived-series list with its
 * selection. The copy constructor carries each value across one by one; the two
 * ObservableCollection properties are shared references rather than duplicates, so adding or
 * removing items through the copy also changes the source.
 */
using NordeTor.UI.Controls.Components;
using System.Collections.ObjectModel;

namespace NordeTor.UI.Models;

public class UpdateLcdScale
{
    public bool IsStateEventLCDVisible { get; set; }
    public string LCDDescription { get; set; }
    public bool IsLCDDescriptionForStateRuntimeVisible { get; set; }
    public string LCDStateRuntimeOptionsSelected { get; set; }
    public ObservableCollection<string> LCDStateRuntimeOptions { get; set; }
    public string LCDSensorUnits { get; set; }
    public bool IsLCDEventEntryEnabled { get; set; }
    public bool IsLCDEventEntryVisible { get; set; }
    public ObservableCollection<DerivedSeriesItem> CombinedDerivedSeriesList { get; set; }
    public bool IsCombinedDerivedSeriesListVisible { get; set; }
    public bool IsRawPulseLCDVisible { get; set; }
    public DerivedSeriesItem CombinedDerivedSeriesSelected { get; set; }
    public string LCDRawPulseSensorUnits { get; set; }
    public bool IsWithUnitsVisible { get; set; }

    /// <summary>
    /// Leaves every string, collection and selection null and every flag false.
    /// </summary>
    public UpdateLcdScale()
    {
    }

    /// <summary>
    /// obj must not be null, since every property is read from it; a null argument throws
    /// NullReferenceException.
    /// </summary>
    public UpdateLcdScale(UpdateLcdScale obj)
    {
        IsStateEventLCDVisible = obj.IsStateEventLCDVisible;
        LCDDescription = obj.LCDDescription;
        IsLCDDescriptionForStateRuntimeVisible = obj.IsLCDDescriptionForStateRuntimeVisible;
        LCDStateRuntimeOptionsSelected = obj.LCDStateRuntimeOptionsSelected;
        LCDStateRuntimeOptions = obj.LCDStateRuntimeOptions;
        LCDSensorUnits = obj.LCDSensorUnits;
        IsLCDEventEntryEnabled = obj.IsLCDEventEntryEnabled;
        IsLCDEventEntryVisible = obj.IsLCDEventEntryVisible;
        CombinedDerivedSeriesList = obj.CombinedDerivedSeriesList;
        IsCombinedDerivedSeriesListVisible = obj.IsCombinedDerivedSeriesListVisible;
        IsRawPulseLCDVisible = obj.IsRawPulseLCDVisible;
        CombinedDerivedSeriesSelected = obj.CombinedDerivedSeriesSelected;
        LCDRawPulseSensorUnits = obj.LCDRawPulseSensorUnits;
        IsWithUnitsVisible = obj.IsWithUnitsVisible;
    }
}
