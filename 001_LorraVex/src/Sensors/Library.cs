using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors;

/// <summary>
/// Defines sensor port types.
/// Some sensors can be used in various port types.
/// </summary>
public enum SensorPortType
{
    /// <summary>
    /// OnBoard
    /// </summary>
    OnBoard = 0,

    /// <summary>
    /// For MX2000 series loggers, it represents "Analog" port. For any other loggers, it represents "Input" port.
    /// </summary>
    MXAnalog = 1,

    /// <summary>
    /// MBUS
    /// </summary>
    MBUS = 2,

    /// <summary>
    /// External
    /// </summary>
    External = 255,

    /// <summary>
    /// SDI-12 and Bluetooth sensor ports. No file gives their values: the next free ones are
    /// assigned.
    /// </summary>
    Sdi = 3,
    BluetoothSensor = 4
}

/// <summary>
/// Sensor type.
/// </summary>
public enum SensorType : byte
{
    /// <summary>
    /// HOBO internal temp. Default is Celsius
    /// </summary>
    Temperature = 0x01,

    /// <summary>
    /// Relative Humidity (RH). %
    /// </summary>
    Humidity = 0x02,

    /// <summary>
    /// Pressure and Abosolute Pressure
    /// </summary>
    Pressure = 0x03,

    /// <summary>
    /// Battery voltage. Volts
    /// </summary>
    Battery = 0x04,

    /// <summary>
    /// Carbondioxide. ppb, ppm or %
    /// </summary>
    CO2 = 0x05,

    /// <summary>
    /// Light intensity, lux
    /// </summary>
    Light = 0x06,

    /// <summary>
    /// RF signal strength
    /// </summary>
    RFSignal = 0x07,

    /// <summary>
    /// State changes
    /// </summary>
    Event = 0x08,

    /// <summary>
    /// Stats for internal memory
    /// </summary>
    MemoryStat = 0x09,

    /// <summary>
    /// AC Current. Amperes
    /// </summary>
    ACCurrent = 0x0A,

    /// <summary>
    /// AC/DC Voltage. Volts
    /// </summary>
    Voltage = 0x0B,

    /// <summary>
    /// Air Velocity. m/s
    /// </summary>
    AirVelocity = 0x0C,

    /// <summary>
    /// Compressed Airflow. cfm
    /// </summary>
    CompressedAirflow = 0x0D,

    /// <summary>
    /// Differential Pressure. Pa
    /// </summary>
    DifferentialPressure = 0x0E,

    /// <summary>
    /// Gauge Pressure
    /// </summary>
    GaugePressure = 0x0F,

    /// <summary>
    /// AC Power. Watts
    /// </summary>
    Power = 0x10,

    /// <summary>
    /// Volatile Ogranic Compound
    /// </summary>
    VolatileOgranicCompound = 0x11,

    /// <summary>
    /// DC Current. Amperes
    /// </summary>
    DCCurrent = 0x12,

    /// <summary>
    /// Dew point
    /// </summary>
    DewPoint = 0x13,

    /// <summary>
    /// Millivolt values
    /// </summary>
    Millivolt = 0x14,

    /// <summary>
    /// Acidity
    /// </summary>
    pH = 0x15,

    /// <summary>
    /// Water depth. ft
    /// </summary>
    WaterDepth = 0x16,

    /// <summary>
    /// External barometric pressure. in Hg
    /// </summary>
    BarometricPressure = 0x17,

    /// <summary>
    /// Absolute pressure sensor. psia
    /// </summary>
    AbsolutePressure = 0x18,

    /// <summary>
    /// Conductivity. uS/cm
    /// </summary>
    Conductivity = 0x19,

    /// <summary>
    /// Volumetric Water Content (VWC). % Volume
    /// </summary>
    VolumetricWaterContent = 0x1A,

    /// <summary>
    /// Apperent Dielectric Permittivity (ADP)
    /// </summary>
    ApperentDielectricPermittivity = 0x1B,

    /// <summary>
    /// Percentage of Field Capacity. %
    /// </summary>
    PercentFieldCapacity = 0x1C,

    /// <summary>
    /// Unsupported
    /// </summary>
    Unknown = 0x1D,

    /// <summary>
    /// Specific Conductivity. uS/cm
    /// </summary>
    SpecificConductivity = 0x1E,

    /// <summary>
    /// Salinity. Every code is given explicitly, so adding or reordering members leaves existing
    /// values unchanged. The byte backing limits codes to 0x00 through 0xFF.
    /// </summary>
    Salinity = 0x1F,

    /// <summary>
    /// Total dissolvable solids(TDS) ppm, g/L
    /// </summary>
    TotalDissolvableSolids = 0x20,

    /// <summary>
    /// Dissolved Oxygen (mg/l)
    /// </summary>
    DissolvedOxygen = 0x21,

    /// <summary>
    /// Percent Saturation. %
    /// </summary>
    PercentSaturation = 0x22,

    /// <summary>
    /// Dissolved Oxygen - Freshwater
    /// This is used for Rinko DO Sensor
    /// </summary>
    DOFreshwater = 0x23,

    /// <summary>
    /// Pressure
    /// </summary>
    PXPressure = 0x24,

    /// <summary>
    /// Flow Rate
    /// </summary>
    PXFlowRate = 0x25,

    /// <summary>
    /// Renal Resistance
    /// </summary>
    PXRenalResistance = 0x26,

    /// <summary>
    /// High Range Conductivity
    /// </summary>
    HighRangeConductivity = 0x27,

    /// <summary>
    /// Low Rang Conductivity
    /// </summary>
    LowRangeConductivity = 0x28,

    /// <summary>
    /// Photosynthetically Active Radiation (PAR), uMole/m²/s
    /// </summary>
    PhotosyntheticallyActiveRadiation = 0x29,

    /// <summary>
    /// Vapor Pressure Deficit (VPD), kPa
    /// </summary>
    VaporPressureDeficit = 0x2A,

    /// <summary>
    /// Daily Light Integral (DLI), mol/m²/day
    /// </summary>
    DailyLightIntegral = 0x2B,

    /// <summary>
    /// Solar Radiation (SR), W/m²
    /// </summary>
    SolarRadiation = 0x2C,

    /// <summary>
    /// Accumulated PhotosyntheticallyActiveRadiation (PAR), mol/m²
    /// </summary>
    AccumulatedPAR = 0x2D,

    /// <summary>
    /// Accumulated Solar Radiation (SR), W/m²
    /// </summary>
    AccumulatedSR = 0x2E,

    /// <summary>
    /// Daily Solar Integral (DSI), kilojoules per square meter per day(kJ*m-2*day-1)
    /// </summary>
    DailySolarIntegral = 0x2F,

    /// <summary>
    /// State Input Channel
    /// </summary>
    State = 0x30,

    /// <summary>
    /// Energy
    /// </summary>
    Energy = 0x31,

    /// <summary>
    /// Water Flow
    /// </summary>
    WaterFlow = 0x32,

    /// <summary>
    /// Count Input Channel
    /// </summary>
    Count = 0x33,

    /// <summary>
    /// Pulse Scaling
    /// </summary>
    PulseScaling = 0x34,

    /// <summary>
    /// Amp Hour Demand
    /// </summary>
    ElectricCharge = 0x35,

    /// <summary>
    /// Reactive Energy
    /// </summary>
    ReactiveEnergy = 0x36,

    /// <summary>
    /// Underwater PAR (uMole/m²/s)
    /// </summary>
    UnderwaterPAR = 0x37,

    /// <summary>
    /// Underwater DLI (mol/m²/day)
    /// </summary>
    UnderwaterDLI = 0x38,

    /// <summary>
    /// Underwater Accumulated PAR (mol/m²)
    /// </summary>
    UnderwaterAccumulatedPAR = 0x39,

    /// <summary>
    /// Tilt
    /// </summary>
    Tilt = 0x3A,

    /// <summary>
    /// Tilt Direction
    /// </summary>
    TiltDirection = 0x3B,

    /// <summary>
    /// In Air PAR
    /// </summary>
    InAirPAR = 0x3C,

    /// <summary>
    /// Soil Temperature. °F
    /// </summary>
    SoilTemperature = 0x3D,

    /// <summary>
    /// Volumetric Water Content - Inorganic
    /// </summary>
    VolumetricWaterContentMineral = 0x3E,

    /// <summary>
    /// Volumetric Water Content - Organic. %
    /// </summary>
    VolumetricWaterContentSoilless = 0x3F,

    /// <summary>
    /// Power Factor
    /// </summary>
    PowerFactor = 0x40,

    /// <summary>
    /// RMS Voltage
    /// </summary>
    RMSVoltage = 0x41,

    /// <summary>
    /// RMS Current
    /// </summary>
    RMSCurrent = 0x42,

    /// <summary>
    /// Active Power
    /// </summary>
    ActivePower = 0x43,

    /// <summary>
    /// Active Energy
    /// </summary>
    ActiveEnergy = 0x44,

    /// <summary>
    /// Apparent Power (KVA)
    /// </summary>
    ApparentPower = 0x45,
    
    /// <summary>
    /// Pulse
    /// </summary>
    Pulse = 0x46,
    
    /// <summary>
    /// Thermocouple
    /// </summary>
    Thermocouple = 0x47,
    
    /// <summary>
    /// Rain Gauge
    /// </summary>
    RainGauge = 0x48,
    
    /// <summary>
    /// Wind Speed
    /// </summary>
    WindSpeed = 0x49,
    
    /// <summary>
    /// Wind Direction
    /// </summary>
    WindDirection = 0x4A,
    
    /// <summary>
    /// Leaf Wetness
    /// </summary>
    LeafWetness = 0x4B,

    /// <summary>
    /// Continuous d temp series of USB files (series type 0x2C). No file gives its value: the
    /// next free one is assigned.
    /// </summary>
    DTemperature = 0x4C,

    /// <summary>
    /// Sensor types the UI compares channels against. No file gives their values: the next free
    /// ones are assigned.
    /// </summary>
    Acceleration = 0x4D,
    AngularVelocity = 0x4E,
    Stress = 0x4F,
    Strain = 0x50,
    Alarm = 0x51,
    AmbientTemperature = 0x52,
    WaterTemperature = 0x53,
    Bacnet = 0x54,
    BulkElectricalConductivity = 0x55,
    VWC_EC_Temp = 0x56,
    CTDCalibration = 0x57,
    CalculatedDry = 0x58,
    CalculatedWet = 0x59,
    ConductivityIon = 0x5A,
    Date = 0x5B,
    FOURTH_TEMP = 0x5C,
    MX2321PSC = 0x5D,
    MX_ACCELERATION = 0x5E,
    MX_CONNECTED = 0x5F,
    MX_INTEGER = 0x60,
    MX_OTHER_STATUS_FLAGS = 0x61,
    MX_STATUS_FLAGS = 0x62,
    Potentiometer = 0x63,
    PotentiometerU33 = 0x64,
    Rotator = 0x65,
    SoilMoistureRes3 = 0x66,
    Tilt2 = 0x67,
    dctype = 0x68,
    ms10 = 0x69,
}
