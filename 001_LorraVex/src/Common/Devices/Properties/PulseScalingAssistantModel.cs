/*
 * Holds the bindable state of a pulse scaling editor: the raw series list and choice, scaled units
 * and scaled data as text, a stepper value, the resultant series name and validation flags.
 * Bindable properties notify through SetProperty, which skips the event when the value is
 * unchanged; the two parameter properties are plain auto-properties with no notification. Clone
 * returns a copy with the same Id.
 */
using System;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;

namespace LorraVex.Common.Devices.Properties;

public class PulseScalingAssistantModel : ObservableObject
{
    /// <summary>
    /// Each new instance gets a fresh Guid; Clone copies it, so a copy and its source share the Id.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    private ObservableCollection<string> _rawSeriesOptions;
    public ObservableCollection<string> RawSeriesOptions
    {
        get => _rawSeriesOptions;
        set => SetProperty(ref _rawSeriesOptions, value);
    }

    private string _selectedRawSeries;
    public string SelectedRawSeries
    {
        get => _selectedRawSeries;
        set => SetProperty(ref _selectedRawSeries, value);
    }

    private string _scaledUnits;
    public string ScaledUnits
    {
        get => _scaledUnits;
        set => SetProperty(ref _scaledUnits, value);
    }

    /// <summary>
    /// ScaledData is text; IsScaledDataNull and IsScaledDataZero are not derived from it here and
    /// must be set by the caller.
    /// </summary>
    private string _scaledData;
    public string ScaledData
    {
        get => _scaledData;
        set => SetProperty(ref _scaledData, value);
    }

    /// <summary>
    /// Stored separately from ScaledData; setting one leaves the other unchanged.
    /// </summary>
    private double _pulseScalingStepperValue;
    public double PulseScalingStepperValue
    {
        get => _pulseScalingStepperValue;
        set => SetProperty(ref _pulseScalingStepperValue, value);
    }

    private string _resultantSeries;
    public string ResultantSeries
    {
        get => _resultantSeries;
        set => SetProperty(ref _resultantSeries, value);
    }

    /// <summary>
    /// This setter uses SetProperty, so assigning the same float again raises no event.
    /// </summary>
    private float _lcdScale;
    public float LcdScale
    {
        get => _lcdScale;
        set => SetProperty(ref _lcdScale, value);
    }

    /// <summary>
    /// These raise no change notification, so a bound view only sees a value that was set before
    /// binding.
    /// </summary>
    public string PulseScalingParameterValue { get; set; }

    public string PulseScalingParameterLabel { get; set; }

    public PulseScalingAssistantModel Clone()
    {
        // RawSeriesOptions goes into a new collection, with null becoming empty, so list edits on
        // the copy stay local; every other copied value is a string or a number and is assigned
        // directly.
        return new PulseScalingAssistantModel
        {
            Id = this.Id,
            RawSeriesOptions = new ObservableCollection<string>(this.RawSeriesOptions ?? new ObservableCollection<string>()),
            SelectedRawSeries = this.SelectedRawSeries,
            ScaledUnits = this.ScaledUnits,
            ScaledData = this.ScaledData,
            PulseScalingStepperValue = this.PulseScalingStepperValue,
            ResultantSeries = this.ResultantSeries,
            Params = this.Params,
            DA_ID_PULSE = this.DA_ID_PULSE,
            DA_SERIESNAME = this.DA_SERIESNAME,
            DA_RAWSERIES = this.DA_RAWSERIES,
            DA_PULSEVERSION = this.DA_PULSEVERSION,

            LcdScale = this.LcdScale,

            PulseScalingParameterLabel = this.PulseScalingParameterLabel,
            PulseScalingParameterValue = this.PulseScalingParameterValue
        };
    }

    /// <summary>
    /// These flags and HasTriedToSave are left out of Clone, so a copy starts with all of them
    /// false.
    /// </summary>
    private bool _isResultantSeriesNull;
    public bool IsResultantSeriesNull
    {
        get => _isResultantSeriesNull;
        set => SetProperty(ref _isResultantSeriesNull, value);
    }

    private bool _isScaledDataZero;
    public bool IsScaledDataZero
    {
        get => _isScaledDataZero;
        set => SetProperty(ref _isScaledDataZero, value);
    }
    private bool _isScaledDataNull;
    public bool IsScaledDataNull
    {
        get => _isScaledDataNull;
        set => SetProperty(ref _isScaledDataNull, value);
    }

    private bool _hasTriedToSave;
    public bool HasTriedToSave
    {
        get => _hasTriedToSave;
        set => SetProperty(ref _hasTriedToSave, value);
    }

    private string _dA_ID_PULSE;
    public string DA_ID_PULSE
    {
        get => _dA_ID_PULSE;
        set => SetProperty(ref _dA_ID_PULSE, value);
    }

    private string _dA_PULSEVERSION;
    public string DA_PULSEVERSION
    {
        get => _dA_PULSEVERSION;
        set => SetProperty(ref _dA_PULSEVERSION, value);
    }

    private string _dA_RAWSERIES;
    public string DA_RAWSERIES
    {
        get => _dA_RAWSERIES;
        set => SetProperty(ref _dA_RAWSERIES, value);
    }

    private string _params;
    public string Params
    {
        get => _params;
        set => SetProperty(ref _params, value);
    }

    /// <summary>
    /// DA_SERIESNAME is a single string here, so Clone copies it directly rather than into a new
    /// list.
    /// </summary>
    private string _dA_SERIESNAME;
    public string DA_SERIESNAME
    {
        get => _dA_SERIESNAME;
        set => SetProperty(ref _dA_SERIESNAME, value);
    }

    private bool _isScaledUnitsNull;
    public bool IsScaledUnitsNull
    {
        get => _isScaledUnitsNull;
        set => SetProperty(ref _isScaledUnitsNull, value);
    }
}
