/*
 * Defines the sensor model: measurement and reading-state enums, and mostly get-only interfaces
 * for sensors, specs, channels, ports and readings. An ISensorSpec holds a MeasurementType and an
 * array of ISensorRangeSpec. An IChannel ties together its IChannelSpec, ISensorSpec and IXfer,
 * and an ISensorReading points at its ISensorSpec. An ISensorPort reports both a connected and a
 * configured ISensor. Specialised channel interfaces add per-sensor calibration fields to
 * IChannel, and separate interfaces turn raw values into readings and battery percentages.
 */
namespace LorraVex.Sensors;

using System;
using LorraVex.Devices.Properties;
using LorraVex.Sensors.Xfers;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using System.ComponentModel;
using LorraVex.Common;
using LorraVex.Common.Utilities;
using LorraVex.Utilities;

/// <summary>
/// Members have no explicit numbers, so each value is its position: Temperature 0, Unknown 21,
/// WindDirection 55. Inserting or reordering a member shifts every value after it. The Description
/// text is display wording, which can be read through System.ComponentModel.
/// </summary>
public enum MeasurementType
{
    [Description("Temperature")]
    Temperature,
    [Description("RH")]
    RH,
    [Description("CO2")]
    CO2,
    [Description("Diff Pressure")]
    DifferentialPressure,
    [Description("Absolute Pressure")]
    AbsolutePressure,
    [Description("Barometric Pressure")]
    BarometricPressure,
    [Description("Water Level")]
    WaterLevel,
    [Description("Elec Conductivity")]
    Conductivity,
    [Description("Light Intensity")]
    LightIntensity,
    [Description("Millivolts")]
    Millivolts,
    [Description("pH")]
    pH,
    [Description("AC Current")]
    AlternatingCurrent,
    [Description("Voltage")]
    Voltage,
    [Description("Current")]
    Current,
    [Description("Air Velocity")]
    AirVelocity,
    [Description("Compressed Airflow")]
    CompressedAirflow,
    [Description("DC Current")]
    DirectCurrent,
    [Description("Gauge-Pressure")]
    GaugePressure,
    [Description("Power")]
    Power,
    [Description("Volatile Organic Compound")]
    VolatileOrganicCompound,
    [Description("Dew Point")]
    DewPoint,
    /// <summary>
    /// Unknown is not at either end; it sits at 21, between DewPoint and Battery.
    /// </summary>
    [Description("Unknown")]
    Unknown,
    [Description("Battery")]
    Battery,
    [Description("Water Content")]
    WaterContent,
    [Description("Dielectric Permittivity")]
    DielectricPermittivity,
    [Description("Percent Field Capacity")]
    PercentOfFieldCapacity,
    [Description("Specific Conductivity")]
    SpecificConductivity,
    [Description("Practical Salinity")]
    Salinity,
    [Description("Total Dissolvable Solids")]
    TotalDissolvableSolids,
    [Description("Dissolved Oxygen")]
    DissolvedOxygen,
    [Description("Percent Saturation")]
    PercentSaturation,
    [Description("Freshwater Dissolved oxygen")]
    DOFreshwater,
    [Description("PX Pressure")]
    PXPressure,
    [Description("PX Flow Rate")]
    PXFlowRate,
    [Description("PX Renal Resistance")]
    PXRenalResistance,
    [Description("Photosynthetically Active Radiation")]
    PhotosyntheticallyActiveRadiation,
    [Description("Vapor Pressure Deficit")]
    VaporPressureDeficit,
    [Description("Daily Light Integral")]
    DailyLightIntegral,
    [Description("Solar Radiation")]
    SolarRadiation,
    [Description("Accumulated PAR")]
    AccumulatedPAR,
    [Description("Accumulated Solar Radiation")]
    AccumulatedSR,
    [Description("DLI of Solar Radiation")]
    DailySolarIntegral,
    [Description("State")]
    State,
    [Description("Underwater PAR")]
    UnderwaterPAR,
    [Description("Underwater DLI")]
    UnderwaterDLI,
    [Description("Accumulated Underwater PAR")]
    UnderwaterAccumulatedPAR,
    [Description("Tilt")]
    Tilt,
    [Description("Tilt Direction")]
    TiltDirection,
    [Description("In-Air PAR")]
    InAirPAR,
    [Description("Soil Temperature")]
    SoilTemperature,
    [Description("Volumetric Water Content (Mineral)")]
    VolumetricWaterContentMineral,
    [Description("Volumetric Water Content Soil less")]
    VolumetricWaterContentSoilless,
    [Description("Thermocouple")]
    Thermocouple,
    [Description("Rainfall")]
    Rainfall,
    [Description("Wind Speed")]
    WindSpeed,
    [Description("Wind Direction")]
    WindDirection,
    // Motion sensors. No file gives its value: the next one is assigned.
    [Description("Motion")]
    Motion
}

/// <summary>
/// Error is 0, so a zero-initialised ReadingValueType reads as Error, not Valid.
/// </summary>
public enum ReadingValueType
{
    Error = 0,
    Open = 1,
    Valid = 2,
    Invalid = 3,
    NaN = 4,

    /// <summary>
    /// A reading taken from an event or a measurement (RX loggers). No file gives these values:
    /// the next free ones are assigned.
    /// </summary>
    Event = 5,
    Measurement = 6,
}

public enum AnalogSensorType
{
    Dumb,
    SelfDescribing,
}

/// <summary>
/// SerialNumber is unsigned 32-bit, while the IDs, model number, revision and version are signed
/// 16-bit.
/// </summary>
public interface ISensor
{
    short SensorID { get; }
    AnalogSensorType SensorType { get; }
    uint SerialNumber { get; }
    short ModelNumber { get; }
    bool IsFWUpdatable { get; }
    bool IsFWUpdateAvailable { get; }
    short HWRevision { get; }
    short FWVersion { get; }
    ISensorOperationStatus OperationStatus { get; }
    bool IsUpdatingFirmware { get; }
    short SensorPID { get; }
}

/// <summary>
/// One range tagged by unit system, with alarm and real bounds as doubles. ISensorSpec.SensorRanges
/// holds several of these.
/// </summary>
public interface ISensorRangeSpec
{
    bool IsUSUnits { get; }
    double AlarmLow { get; }
    double AlarmHigh { get; }
    double RealLow { get; }
    double RealHigh { get; }
}

/// <summary>
/// Precision is kept separately for US and SI units and again for the LCD, giving four settings.
/// </summary>
public interface ISensorSpec
{
    short SID { get; }
    string SensorName { get; }
    SensorType SensorType { get; }
    bool IsInvertedRange { get; }
    int USPrecision { get; }
    int SIPrecision { get; }
    int LCDUSPrecision { get; }
    int LCDSIPrecision { get; }
    bool AllowsCustomScaling { get; }
    string ProductCode { get; }
    MeasurementType MeasurementType { get; }
    ISensorRangeSpec[] SensorRanges { get; }
    bool IsExternalSensor { get; }
    IUnit Unit { get; }
    double Frequency { get; }
    bool HasRJ45Connector { get; }
}

/// <summary>
/// DataBitSize, StatsBitSize and AdvBitSize are byte-typed bit counts; the raw sensor range bounds
/// are ints.
/// </summary>
public interface IChannelSpec
{
    string Id { get; }
    byte DataBitSize { get; }
    byte StatsBitSize { get; }
    byte AdvBitSize { get; }
    bool IsInvertedRange { get; }
    bool IsAlarmsUseReal { get; }
    int SensorRangeLowRaw { get; }
    int SensorRangeHighRaw { get; }
}

/// <summary>
/// ReadingValueType classifies Value as Error, Open, Valid, Invalid, NaN, Event or Measurement.
/// </summary>
public interface ISensorReading
{
    ISensorSpec SensorSpec { get; }
    int Ordinal { get; }
    bool DefaultVisible { get; }
    ReadingValueType ReadingValueType { get; }
    double Value { get; }
}

/// <summary>
/// Clone and equality come from ICloneable and IEquatable&lt;IChannel&gt;. User scaling, real
/// range, alarm levels and alarm deltas are nullable doubles. The high and low alarms each have
/// their own raise-after time and trigger, besides the shared AlarmRaiseAfterTime and AlarmTrigger.
/// </summary>
public interface IChannel : ICloneable, IEquatable<IChannel>
{
    string SensorPort { get; }
    byte Ordinal { get; }
    byte ChannelNumber { get; }
    int ChannelId { get; }
    bool ChannelEnabled { get; }
    string ChannelName { get; }
    short ConfiguredSensorId { get; }
    IUnit Unit { get; }
    bool IsDerived { get; }
    bool IsConfigurable { get; }
    bool IsAdvertised { get; }
    bool IsLoggingEnabled { get; }
    string Param { get; }
    string CustomUnit { get; }
    double? UserScaledLow { get; }
    double? UserScaledHigh { get; }
    bool IsCustomScaling { get; }
    string SeriesName { get; }
    double? UserRealLow { get; }
    double? UserRealHigh { get; }
    int ScalingRange { get; }
    int[] DependentOn { get; }
    bool IsHighAlarmConfigurable { get; }
    bool HighAlarmEnabled { get; }
    double? HighAlarm { get; }
    double? HighAlarmDelta { get; }
    TimeSpan HighAlarmRaiseAfterTime { get; }
    AlarmTriggerType HighAlarmTrigger { get; }
    bool IsLowAlarmConfigurable { get; }
    bool LowAlarmEnabled { get; }
    double? LowAlarm { get; }
    double? LowAlarmDelta { get; }
    TimeSpan LowAlarmRaiseAfterTime { get; }
    AlarmTriggerType LowAlarmTrigger { get; }
    TimeSpan AlarmRaiseAfterTime { get; }
    AlarmTriggerType AlarmTrigger { get; }
    bool IsAudibleAlarmEnabled { get; }
    IXfer Xfer { get; }
    IChannelSpec ChannelSpec { get; }
    ISensorSpec SensorSpec { get; }
    int Order { get; }
    bool DefaultVisible { get; }
    string Type { get; }
    int SIPrecision { get; }
    int USPrecision { get; }
    /// <summary>
    /// This is the only method of IChannel; every other member is a property.
    /// </summary>
    string DisplayPattern(MeasurementSystem measurementSystem);
}

/// <summary>
/// ConnectedSensor and ConfiguredSensor are separate properties, so the plugged-in sensor and the
/// configured sensor are reported independently. SecondaryName is the port's only settable member.
/// </summary>
public interface ISensorPort
{
    bool IsPluggedIn { get; }

    bool IsInterchangeable { get; }

    SensorPortType PortType { get; }

    ISensor ConnectedSensor { get; }

    ISensor ConfiguredSensor { get; }

    string Source { get; }

    string SecondaryName { get; set; }
}

/// <summary>
/// With no access modifier, this interface is internal to its assembly, as are the
/// specific-conductivity, TDS and DO channel interfaces. The CO2 and water-level channel interfaces
/// are public.
/// </summary>
interface IElectricalConductivityChannel : IChannel, IEquatable<IElectricalConductivityChannel>
{
    IConductivityCalibration ConductivityCalbration { get; }
}

interface ISpecficConductivityChannel : IChannel, IEquatable<ISpecficConductivityChannel>
{
    float CompensationLinearValue { get; }
    TempCompensationMode TempCompensationMode { get; }
}

[ReviewLater("Rename this to follow pascal case for consistency")]
interface ITDSChannel : IChannel, IEquatable<ITDSChannel>
{
    float TDSConstant { get; }
}

/// <summary>
/// Unlike its sibling channel interfaces, this one adds no IEquatable of itself. It carries two
/// sets of reference, measured and temperature values, plus a calibration type and uint date
/// fields.
/// </summary>
interface IDOChannel : IChannel
{
    float ConcentrationSlope { get; }
    float ConcentrationOffset { get; }
    float Salinity { get; }
    uint CapExpirationEpochDateTime { get; }
    uint RDOCalDate { get; }
    ParameterInfo.CalibrationType RDOCalType { get; }
    float RDOCalRef1 { get; }
    float RDOCalMeasured1 { get; }
    float RDOCalTemp1 { get; }
    float RDOCalRef2 { get; }
    float RDOCalMeasured2 { get; }
    float RDOCalTemp2 { get; }
    float RDOCal100Baro { get; }
}

public interface ICO2Channel : IChannel, IEquatable<ICO2Channel>
{
    bool UseAutoCalibration { get; }
    bool UseManualCalibration { get; }
    bool UseAltituteCompansation { get; }
    float AltitudeValue { get; }
    bool AltitudeUnitsInMetric { get; }
}

/// <summary>
/// IsRefWaterLevelSet is the only settable member here.
/// </summary>
public interface IWaterLevelChannel : IChannel, IEquatable<IWaterLevelChannel>
{
    float ReferenceWaterLevel { get; }
    float RefWaterLevelOffset { get; }
    float WaterDensity { get; }
    bool IsRefWaterLevelSet { get; set; }
}

public interface ISensorBatteryInterface
{
    double GetRealValueAsPercentage(double realValue);
    bool IsLowBattery(double realValue);
}

/// <summary>
/// Reduces an array of raw integers to one double, so a value can draw on several raw inputs.
/// </summary>
public interface ISensorInterface
{
    double Xfer(int[] raw);
}

/// <summary>
/// Operation status that is comparable and cloneable, identified by a job ID and its job info.
/// </summary>
public interface ISensorOperationStatus : IComparable, ICloneable
{
    uint JobId { get; }
    IJobInfo JobInfo { get; }
}
