/*
 * Holds the bindable state of a kWh scaling editor: option lists and selections for WattNode,
 * Veris and other sources, a kWh-per-pulse choice, output series for energy, average power and
 * usage cost, and validation flags. Each bindable property notifies through
 * ObservableObject.SetProperty, which skips the event when the new value equals the old one;
 * LcdScale and five plain auto-properties behave differently, as noted below. The class computes
 * nothing itself: callers fill the lists, read the selections and set the flags. Clone gives an
 * editable copy that keeps the same Id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;

namespace LorraVex.Common.Devices.Properties;

public class KwhScalingAssistantModel : ObservableObject
{
    /// <summary>
    /// Each new instance gets a fresh Guid, but Clone copies it, so a clone and its source share
    /// one Id and can be matched by it.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// Replacing the whole collection raises PropertyChanged for PulseSeriesOptions; adding or
    /// removing items raises only the collection's own CollectionChanged.
    /// </summary>
    private ObservableCollection<string> _pulseSeriesOptions;
    public ObservableCollection<string> PulseSeriesOptions
    {
        get => _pulseSeriesOptions;
        set => SetProperty(ref _pulseSeriesOptions, value);
    }

    /// <summary>
    /// Holds a string value, not an index, so it stays set even when that string is absent from
    /// PulseSeriesOptions; nothing here checks membership.
    /// </summary>
    private string _selectedPulseSeries;
    public string SelectedPulseSeries
    {
        get => _selectedPulseSeries;
        set => SetProperty(ref _selectedPulseSeries, value);
    }

    private ObservableCollection<string> _wattNodeOptions;
    public ObservableCollection<string> WattNodeOptions
    {
        get => _wattNodeOptions;
        set => SetProperty(ref _wattNodeOptions, value);
    }

    private string _selectedWattNode;
    public string SelectedWattNode
    {
        get => _selectedWattNode;
        set => SetProperty(ref _selectedWattNode, value);
    }

    /// <summary>
    /// The three Is...Checked flags (WattNode, Veris, Other) are independent bools; no code here
    /// clears one when another is set, so keeping a single choice active is up to the caller.
    /// </summary>
    private bool _isWattNodeChecked;
    public bool IsWattNodeChecked
    {
        get => _isWattNodeChecked;
        set => SetProperty(ref _isWattNodeChecked, value);
    }

    private ObservableCollection<string> _verisOptions;
    public ObservableCollection<string> VerisOptions
    {
        get => _verisOptions;
        set => SetProperty(ref _verisOptions, value);
    }

    private string _selectedVeris;
    public string SelectedVeris
    {
        get => _selectedVeris;
        set => SetProperty(ref _selectedVeris, value);
    }

    private float _lcdScale;
    public float LcdScale
    {
        get => _lcdScale;
        // Unlike the other properties, this setter always raises PropertyChanged, even when the
        // value is unchanged, and it raises no PropertyChanging event.
        set
        {
            _lcdScale = value;
            OnPropertyChanged();
        }
    }

    private ObservableCollection<double> _kWhPulseOptions;
    public ObservableCollection<double> KWhPulseOptions
    {
        get => _kWhPulseOptions;
        set => SetProperty(ref _kWhPulseOptions, value);
    }

    /// <summary>
    /// Stores the chosen double itself rather than an index; SetProperty uses exact equality, so
    /// setting 0.1 again raises no event, but any value that differs by even one bit does.
    /// </summary>
    private double _selectedKWhPulse;
    public double SelectedKWhPulse
    {
        get => _selectedKWhPulse;
        set => SetProperty(ref _selectedKWhPulse, value);
    }

    private bool _isVerisChecked;
    public bool IsVerisChecked
    {
        get => _isVerisChecked;
        set => SetProperty(ref _isVerisChecked, value);
    }

    private ObservableCollection<string> _otherOptions;
    public ObservableCollection<string> OtherOptions
    {
        get => _otherOptions;
        set => SetProperty(ref _otherOptions, value);
    }

    private string _selectedOtherOptions;
    public string SelectedOtherOptions
    {
        get => _selectedOtherOptions;
        set => SetProperty(ref _selectedOtherOptions, value);
    }

    private bool _isOtherChecked;
    public bool IsOtherChecked
    {
        get => _isOtherChecked;
        set => SetProperty(ref _isOtherChecked, value);
    }

    /// <summary>
    /// Kept as text, not as a number; this class never parses it and never derives
    /// IsOtherTextRoundedNull from it.
    /// </summary>
    private string _otherTextRounded;
    public string OtherTextRounded
    {
        get => _otherTextRounded;
        set => SetProperty(ref _otherTextRounded, value);
    }

    /// <summary>
    /// CTSize is text as well; IsCTSizeNull and IsCTSizeLessThanZero are separate flags that this
    /// class never updates when CTSize changes.
    /// </summary>
    private string _cTSize;
    public string CTSize
    {
        get => _cTSize;
        set => SetProperty(ref _cTSize, value);
    }

    /// <summary>
    /// Each output below pairs an enable flag with a series name; clearing the flag leaves the name
    /// in place, and Clone carries both.
    /// </summary>
    private bool _isEnergyInkWhEnabled;
    public bool IsEnergyInkWhEnabled
    {
        get => _isEnergyInkWhEnabled;
        set => SetProperty(ref _isEnergyInkWhEnabled, value);
    }

    private string _energyInkWhSeriesName;
    public string EnergyInkWhSeriesName
    {
        get => _energyInkWhSeriesName;
        set => SetProperty(ref _energyInkWhSeriesName, value);
    }

    private bool _isAveragePowerEnabled;
    public bool IsAveragePowerEnabled
    {
        get => _isAveragePowerEnabled;
        set => SetProperty(ref _isAveragePowerEnabled, value);
    }

    private string _averagePowerSeriesName;
    public string AveragePowerSeriesName
    {
        get => _averagePowerSeriesName;
        set => SetProperty(ref _averagePowerSeriesName, value);
    }

    private bool _isUsageCostEnabled;
    public bool IsUsageCostEnabled
    {
        get => _isUsageCostEnabled;
        set => SetProperty(ref _isUsageCostEnabled, value);
    }

    private string _usageCostSeriesName;
    public string UsageCostSeriesName
    {
        get => _usageCostSeriesName;
        set => SetProperty(ref _usageCostSeriesName, value);
    }

    /// <summary>
    /// UsageCost (text) and UsageCostStepperValue (double) are stored separately; no code here
    /// keeps them in step, so setting one leaves the other unchanged.
    /// </summary>
    private string _usageCost;
    public string UsageCost
    {
        get => _usageCost;
        set => SetProperty(ref _usageCost, value);
    }

    private string _usageCostUnit;
    public string UsageCostUnit
    {
        get => _usageCostUnit;
        set => SetProperty(ref _usageCostUnit, value);
    }

    private double _usageCostStepperValue;
    public double UsageCostStepperValue
    {
        get => _usageCostStepperValue;
        set => SetProperty(ref _usageCostStepperValue, value);
    }

    private string _title;
    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    /// <summary>
    /// This flag and the ones through IsUsageCostSeriesNull are set only from outside; each starts
    /// false, which is also the value a clone has.
    /// </summary>
    private bool _isOtherTextRoundedNull;
    public bool IsOtherTextRoundedNull
    {
        get => _isOtherTextRoundedNull;
        set => SetProperty(ref _isOtherTextRoundedNull, value);
    }

    private bool _isCTSizeNull;
    public bool IsCTSizeNull
    {
        get => _isCTSizeNull;
        set => SetProperty(ref _isCTSizeNull, value);
    }

    private bool _isCTSizeLessThanZero;
    public bool IsCTSizeLessThanZero
    {
        get => _isCTSizeLessThanZero;
        set => SetProperty(ref _isCTSizeLessThanZero, value);
    }

    private bool _isUsageCostZero;
    public bool IsUsageCostZero
    {
        get => _isUsageCostZero;
        set => SetProperty(ref _isUsageCostZero, value);
    }

    private bool _isUsageCostNull;
    public bool IsUsageCostNull
    {
        get => _isUsageCostNull;
        set => SetProperty(ref _isUsageCostNull, value);
    }

    private bool _isEnergySeriesNull;
    public bool IsEnergySeriesNull
    {
        get => _isEnergySeriesNull;
        set => SetProperty(ref _isEnergySeriesNull, value);
    }

    private bool _isAverageSeriesNull;
    public bool IsAverageSeriesNull
    {
        get => _isAverageSeriesNull;
        set => SetProperty(ref _isAverageSeriesNull, value);
    }

    private bool _isUsageCostSeriesNull;
    public bool IsUsageCostSeriesNull
    {
        get => _isUsageCostSeriesNull;
        set => SetProperty(ref _isUsageCostSeriesNull, value);
    }

    /// <summary>
    /// HasTriedToSave starts false and nothing in this class sets it, so it reads true only after a
    /// caller assigns it.
    /// </summary>
    private bool _hasTriedToSave;
    public bool HasTriedToSave
    {
        get => _hasTriedToSave;
        set => SetProperty(ref _hasTriedToSave, value);
    }

    /// <summary>
    /// There is one scaling factor per source type. Each is stored as given, and none is looked up
    /// from the ScalingAssistantModel tables here, so a caller must keep each factor matched to its
    /// selection.
    /// </summary>
    private double _wattNodeScalingFactor;
    public double WattNodeScalingFactor
    {
        get => _wattNodeScalingFactor;
        set => SetProperty(ref _wattNodeScalingFactor, value);
    }

    private double _verisScalingFactor;
    public double VerisScalingFactor
    {
        get => _verisScalingFactor;
        set => SetProperty(ref _verisScalingFactor, value);
    }

    private double _otherScalingFactor;
    public double OtherScalingFactor
    {
        get => _otherScalingFactor;
        set => SetProperty(ref _otherScalingFactor, value);
    }

    /// <summary>
    /// Params and the DA_ strings are stored and copied as they are; the class does not parse them.
    /// </summary>
    private string _params;
    public string Params
    {
        get => _params;
        set => SetProperty(ref _params, value);
    }

    private string _dA_ID_KWH;
    public string DA_ID_KWH
    {
        get => _dA_ID_KWH;
        set => SetProperty(ref _dA_ID_KWH, value);
    }

    private string _dA_RAWSERIES;
    public string DA_RAWSERIES
    {
        get => _dA_RAWSERIES;
        set => SetProperty(ref _dA_RAWSERIES, value);
    }

    private string _dA_KWHVERSION;
    public string DA_KWHVERSION
    {
        get => _dA_KWHVERSION;
        set => SetProperty(ref _dA_KWHVERSION, value);
    }

    /// <summary>
    /// DA_SERIESNAME is a List, not an ObservableCollection, so changes to its items raise no
    /// events; Clone copies it into a new list, and a null list becomes an empty one.
    /// </summary>
    private List<string> _dA_SERIESNAME;
    public List<string> DA_SERIESNAME
    {
        get => _dA_SERIESNAME;
        set => SetProperty(ref _dA_SERIESNAME, value);
    }

    /// <summary>
    /// These five auto-properties raise no PropertyChanged, so a bound view will not refresh when
    /// one of them is assigned after binding.
    /// </summary>
    public string EnergyTransducerParameter { get; set; }

    public string CTSizeParameter { get; set; }

    public string ScalingFactorParameter { get; set; }

    public string UsageCostParameter { get; set; }

    public string KwhScalingParameterLabel { get; set; }

    /// <summary>
    /// Clone copies each collection into a new one, so adding or removing items on the copy leaves
    /// the source's lists unchanged. A null collection becomes an empty one in the copy.
    /// All the validation flags including HasTriedToSave are not copied, so the clone starts them
    /// at their defaults.
    /// </summary>
    public KwhScalingAssistantModel Clone()
    {
        // Each initializer runs the public setter, so the new object raises its own
        // PropertyChanged events before anyone can subscribe. Strings and numbers are carried over
        // as values, so reassigning one on the copy never affects the source.
        return new KwhScalingAssistantModel
        {
            Id = this.Id,
            PulseSeriesOptions = new ObservableCollection<string>(this.PulseSeriesOptions ?? new ObservableCollection<string>()),
            SelectedPulseSeries = this.SelectedPulseSeries,
            WattNodeOptions = new ObservableCollection<string>(this.WattNodeOptions ?? new ObservableCollection<string>()),
            SelectedWattNode = this.SelectedWattNode,
            IsWattNodeChecked = this.IsWattNodeChecked,
            VerisOptions = new ObservableCollection<string>(this.VerisOptions ?? new ObservableCollection<string>()),
            SelectedVeris = this.SelectedVeris,
            KWhPulseOptions = new ObservableCollection<double>(this.KWhPulseOptions ?? new ObservableCollection<double>()),
            SelectedKWhPulse = this.SelectedKWhPulse,
            IsVerisChecked = this.IsVerisChecked,
            OtherOptions = new ObservableCollection<string>(this.OtherOptions ?? new ObservableCollection<string>()),
            SelectedOtherOptions = this.SelectedOtherOptions,
            IsOtherChecked = this.IsOtherChecked,
            OtherTextRounded = this.OtherTextRounded,
            CTSize = this.CTSize,
            IsEnergyInkWhEnabled = this.IsEnergyInkWhEnabled,
            EnergyInkWhSeriesName = this.EnergyInkWhSeriesName,
            IsAveragePowerEnabled = this.IsAveragePowerEnabled,
            AveragePowerSeriesName = this.AveragePowerSeriesName,
            IsUsageCostEnabled = this.IsUsageCostEnabled,
            UsageCostSeriesName = this.UsageCostSeriesName,
            UsageCost = this.UsageCost,
            UsageCostUnit = this.UsageCostUnit,
            Title = this.Title,
            UsageCostStepperValue = this.UsageCostStepperValue,
            WattNodeScalingFactor = this.WattNodeScalingFactor,
            VerisScalingFactor = this.VerisScalingFactor,
            OtherScalingFactor = this.OtherScalingFactor,
            Params = this.Params,
            DA_ID_KWH = this.DA_ID_KWH,
            DA_RAWSERIES = this.DA_RAWSERIES,
            DA_KWHVERSION = this.DA_KWHVERSION,
            DA_SERIESNAME = new List<string>(this.DA_SERIESNAME ?? new List<string>()),
            LcdScale = this.LcdScale,

            EnergyTransducerParameter = this.EnergyTransducerParameter,
            CTSizeParameter = this.CTSizeParameter,
            ScalingFactorParameter = this.ScalingFactorParameter,
            UsageCostParameter = this.UsageCostParameter,
            KwhScalingParameterLabel = this.KwhScalingParameterLabel
        };
    }
}
