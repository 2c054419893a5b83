/*
 * Declares plain enums for offloader data models. Members take implicit values from 0 in
 * declaration order, except TransferFunctionType, which is numbered explicitly from 1.
 */
namespace LorraVex.Models.RxOffloader;

using Newtonsoft.Json;

public enum ConfigDtoStatus
{
    PRESENT,
    MISSING,
    ERROR,
    UNCONFIGURED,
    INITIALIZING,
    DELETED,
    FUTURE,
    UNKNOWN
}

public enum ConfigDtoType
{
    UNKNOWN,
    OBUS_MODULE,
    ANALOG_MODULE,
    RELAY_MODULE,
    WIRELESS_MODULE,
    WIRELESS_NODE_MODULE,
    MODBUS_MODULE,
    SDI12_MODULE,
    LCD_MODULE,
    CELL_MODEM_MODULE,
    WIFI_MODULE,
    ETHERNET_MODULE,
    SENSOR,
    DEVICE
}

public enum SensorDtoAnalogMeasurementUnits
{
    VOLTS,
    MILLIAMPS
}

public enum SensorDtoAnalogSensorMode
{
    NONE,
    CURRENT,
    VOLTAGE
}

/// <summary>
/// Values 0 to 22 line up name for name with HoboTalk's SensorMeasurementType, so a numeric cast
/// between the two keeps the same measurement. UNKNOWN is 23 and has no counterpart there.
/// </summary>
public enum SensorDtoMeasurementType
{
    TEMP_MEASUREMENT,
    RH_MEASUREMENT,
    LIGHT_INTENSITY_MEASUREMENT,
    CURRENT_MEASUREMENT,
    VOLTAGE_MEASUREMENT,
    BATT_MEASUREMENT,
    PRESSURE_MEASUREMENT,
    CO2_MEASUREMENT,
    WIND_SPEED_MEASUREMENT,
    WIND_DIR_MEASUREMENT,
    GUST_SPEED_MEASUREMENT,
    SOLAR_RAD_MEASUREMENT,
    RAIN_MEASUREMENT,
    PAR_MEASUREMENT,
    WATER_CONT_MEASUREMENT,
    WETNESS_MEASUREMENT,
    COUNTS_MEASUREMENT,
    WATER_COLUMN_MEASUREMENT,
    POWER_MEASUREMENT,
    GAUGE_PRESSURE_MEASUREMENT,
    COMPRESSED_AIR_FLOW_MEASUREMENT,
    DIFF_PRESS_MEASUREMENT,
    VOC_MEASUREMENT,
    UNKNOWN
}

/// <summary>
/// Starts at 1, so default(TransferFunctionType) is 0, which matches no member; it is not UNKNOWN,
/// which is 6.
/// </summary>
public enum TransferFunctionType
{
    OBUS = 1,
    STRING = 2,
    SCRIPT = 3,
    LINEAR = 4,
    CUSTOM_SCRIPT = 5,
    UNKNOWN = 6
}
