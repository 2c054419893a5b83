using LorraVex.Common;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Sensor ids the configuration views treat specially. Ids the SDK has a constant for take it
    /// from <see cref="Definitions"/>; the others get distinct negative values, which no sensor
    /// reports.
    /// </summary>
    public enum KnownSensors
    {
        SoilDielectricPermittivity = Definitions.kSENSOR_DIELECTRIC_PERMITTIVITY_SID,
        SoilTemperature = -1,
        SensorPressureLevel = -2
    }

    /// <summary>
    /// Product ids of sensors that override their spec. The ids named with a hex suffix carry it;
    /// the SDK knows none of the others, which get distinct negative values.
    /// </summary>
    public enum SensorPID
    {
        HOBODOT_AC_CURRENT_4B = 0x4B,
        HOBODOT_AC_VOLTAGE_4C = 0x4C,
        POTENTIOMETER_HOBODOTPRO_U33_4E = 0x4E,
        POTENTIOMETER_HOBODOT_MICRO_4F = 0x4F,
        ULT_AC_VOLTAGE = -1,
        HOBODOT_AC_VOLTAGE = -2,
        DYNAMIC_INACTIVE_DUMB_SENSOR = -3,
        DYNAMIC_INACTIVE_DUMB_SENSOR_WIPER_KIT = -4,
        DYNAMIC_INACTIVE_SMART_SENSOR = -5
    }

    /// <summary>
    /// Ids an analog (dumb) sensor port reports when it holds no usable sensor: the ids the SDK
    /// excludes from valid sensors.
    /// </summary>
    public enum DumbSensorIds
    {
        NN = Definitions.kSENSOR_ANALOG_GENERIC_SID,
        NotConnected = Definitions.kSENSOR_ANALOG_OPEN_SID,
        SensorError = Definitions.kSENSOR_ANALOG_ERROR_SID
    }

    /// <summary>
    /// Statistics a logger can record; the values of the statistics options.
    /// </summary>
    public enum StatisticsMode
    {
        Maximum,
        Minimum,
        Average,
        StandardDeviation
    }

    /// <summary>
    /// How a state input is labelled; the values of the state description options.
    /// </summary>
    public enum OnOffType
    {
        OffOn,
        UnOccupiedOccupied,
        OpenClosed,
        LowHigh,
        CustomerSupplied
    }

    /// <summary>
    /// Where a pulse input's calibration comes from; the values of the calibration options.
    /// </summary>
    public enum CalibrationMethod
    {
        CalibrationFromLogger,
        MaxSensitivity,
        MinSensitivity
    }
}
