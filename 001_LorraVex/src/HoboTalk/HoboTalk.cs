#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LorraVex.HoboTalk {
  #region Enums
  /// <summary><code>enum SensorMeasurementType</code></summary>
  public enum SensorMeasurementType {
    /// <summary><code>TEMP_MEASUREMENT = 0;</code></summary>
    [pbr::OriginalName("TEMP_MEASUREMENT")] TempMeasurement = 0,
    /// <summary><code>RH_MEASUREMENT = 1;</code></summary>
    [pbr::OriginalName("RH_MEASUREMENT")] RhMeasurement = 1,
    /// <summary><code>LIGHT_INTENSITY_MEASUREMENT = 2;</code></summary>
    [pbr::OriginalName("LIGHT_INTENSITY_MEASUREMENT")] LightIntensityMeasurement = 2,
    /// <summary><code>CURRENT_MEASUREMENT = 3;</code></summary>
    [pbr::OriginalName("CURRENT_MEASUREMENT")] CurrentMeasurement = 3,
    /// <summary><code>VOLTAGE_MEASUREMENT = 4;</code></summary>
    [pbr::OriginalName("VOLTAGE_MEASUREMENT")] VoltageMeasurement = 4,
    /// <summary><code>BATT_MEASUREMENT = 5;</code></summary>
    [pbr::OriginalName("BATT_MEASUREMENT")] BattMeasurement = 5,
    /// <summary><code>PRESSURE_MEASUREMENT = 6;</code></summary>
    [pbr::OriginalName("PRESSURE_MEASUREMENT")] PressureMeasurement = 6,
    /// <summary><code>CO2_MEASUREMENT = 7;</code></summary>
    [pbr::OriginalName("CO2_MEASUREMENT")] Co2Measurement = 7,
    /// <summary><code>WIND_SPEED_MEASUREMENT = 8;</code></summary>
    [pbr::OriginalName("WIND_SPEED_MEASUREMENT")] WindSpeedMeasurement = 8,
    /// <summary><code>WIND_DIR_MEASUREMENT = 9;</code></summary>
    [pbr::OriginalName("WIND_DIR_MEASUREMENT")] WindDirMeasurement = 9,
    /// <summary><code>GUST_SPEED_MEASUREMENT = 10;</code></summary>
    [pbr::OriginalName("GUST_SPEED_MEASUREMENT")] GustSpeedMeasurement = 10,
    /// <summary><code>SOLAR_RAD_MEASUREMENT = 11;</code></summary>
    [pbr::OriginalName("SOLAR_RAD_MEASUREMENT")] SolarRadMeasurement = 11,
    /// <summary><code>RAIN_MEASUREMENT = 12;</code></summary>
    [pbr::OriginalName("RAIN_MEASUREMENT")] RainMeasurement = 12,
    /// <summary><code>PAR_MEASUREMENT = 13;</code></summary>
    [pbr::OriginalName("PAR_MEASUREMENT")] ParMeasurement = 13,
    /// <summary><code>WATER_CONT_MEASUREMENT = 14;</code></summary>
    [pbr::OriginalName("WATER_CONT_MEASUREMENT")] WaterContMeasurement = 14,
    /// <summary><code>WETNESS_MEASUREMENT = 15;</code></summary>
    [pbr::OriginalName("WETNESS_MEASUREMENT")] WetnessMeasurement = 15,
    /// <summary><code>COUNTS_MEASUREMENT = 16;</code></summary>
    [pbr::OriginalName("COUNTS_MEASUREMENT")] CountsMeasurement = 16,
    /// <summary><code>WATER_COLUMN_MEASUREMENT = 17;</code></summary>
    [pbr::OriginalName("WATER_COLUMN_MEASUREMENT")] WaterColumnMeasurement = 17,
    /// <summary><code>POWER_MEASUREMENT = 18;</code></summary>
    [pbr::OriginalName("POWER_MEASUREMENT")] PowerMeasurement = 18,
    /// <summary><code>GAUGE_PRESSURE_MEASUREMENT = 19;</code></summary>
    [pbr::OriginalName("GAUGE_PRESSURE_MEASUREMENT")] GaugePressureMeasurement = 19,
    /// <summary><code>COMPRESSED_AIR_FLOW_MEASUREMENT = 20;</code></summary>
    [pbr::OriginalName("COMPRESSED_AIR_FLOW_MEASUREMENT")] CompressedAirFlowMeasurement = 20,
    /// <summary><code>DIFF_PRESS_MEASUREMENT = 21;</code></summary>
    [pbr::OriginalName("DIFF_PRESS_MEASUREMENT")] DiffPressMeasurement = 21,
    /// <summary><code>VOC_MEASUREMENT = 22;</code></summary>
    [pbr::OriginalName("VOC_MEASUREMENT")] VocMeasurement = 22
  }

  /// <summary><code>enum SensorType</code></summary>
  public enum SensorType {
    /// <summary><code>ANALOG_SENSOR = 0;</code></summary>
    [pbr::OriginalName("ANALOG_SENSOR")] AnalogSensor = 0,
    /// <summary><code>OBUS_SENSOR = 1;</code></summary>
    [pbr::OriginalName("OBUS_SENSOR")] ObusSensor = 1,
    /// <summary><code>SPER_SENSOR = 2;</code></summary>
    [pbr::OriginalName("SPER_SENSOR")] SperSensor = 2,
    /// <summary><code>MODBUS_SENSOR = 3;</code></summary>
    [pbr::OriginalName("MODBUS_SENSOR")] ModbusSensor = 3,
    /// <summary><code>SDI12_SENSOR = 4;</code></summary>
    [pbr::OriginalName("SDI12_SENSOR")] Sdi12Sensor = 4,
    /// <summary><code>RELAY_SENSOR = 5;</code></summary>
    [pbr::OriginalName("RELAY_SENSOR")] RelaySensor = 5,
    /// <summary><code>MOTE_SENSOR = 6;</code></summary>
    [pbr::OriginalName("MOTE_SENSOR")] MoteSensor = 6
  }

  /// <summary><code>enum SessionOpenStatus</code></summary>
  public enum SessionOpenStatus {
    /// <summary><code>SESSION_OPEN_SUCCESS = 0;</code></summary>
    [pbr::OriginalName("SESSION_OPEN_SUCCESS")] SessionOpenSuccess = 0,
    /// <summary><code>CGM_OFF_SESSION_ACTIVE = 1;</code></summary>
    [pbr::OriginalName("CGM_OFF_SESSION_ACTIVE")] CgmOffSessionActive = 1,
    /// <summary><code>CGM_UNRESPONSIVE = 2;</code></summary>
    [pbr::OriginalName("CGM_UNRESPONSIVE")] CgmUnresponsive = 2,
    /// <summary><code>CGM_ON_NO_ACTIVE_SESSION = 3;</code></summary>
    [pbr::OriginalName("CGM_ON_NO_ACTIVE_SESSION")] CgmOnNoActiveSession = 3,
    /// <summary><code>CGM_ON_ACTIVE_SESSION = 4;</code></summary>
    [pbr::OriginalName("CGM_ON_ACTIVE_SESSION")] CgmOnActiveSession = 4
  }

  /// <summary><code>enum StationState</code></summary>
  public enum StationState {
    /// <summary><code>STATION_NOT_STARTED = 0;</code></summary>
    [pbr::OriginalName("STATION_NOT_STARTED")] StationNotStarted = 0,
    /// <summary><code>STATION_STARTED = 1;</code></summary>
    [pbr::OriginalName("STATION_STARTED")] StationStarted = 1,
    /// <summary><code>STATION_START_ON_TRIGGER = 2;</code></summary>
    [pbr::OriginalName("STATION_START_ON_TRIGGER")] StationStartOnTrigger = 2,
    /// <summary><code>STATION_START_AFTER_DELAY = 3;</code></summary>
    [pbr::OriginalName("STATION_START_AFTER_DELAY")] StationStartAfterDelay = 3
  }

  /// <summary><code>enum StatisticsType</code></summary>
  public enum StatisticsType {
    /// <summary><code>NONE = 0;</code></summary>
    [pbr::OriginalName("NONE")] None = 0,
    /// <summary><code>MIN = 1;</code></summary>
    [pbr::OriginalName("MIN")] Min = 1,
    /// <summary><code>MAX = 2;</code></summary>
    [pbr::OriginalName("MAX")] Max = 2,
    /// <summary><code>AVG = 4;</code></summary>
    [pbr::OriginalName("AVG")] Avg = 4,
    /// <summary><code>STD = 8;</code></summary>
    [pbr::OriginalName("STD")] Std = 8
  }

  /// <summary><code>enum StopStatus</code></summary>
  public enum StopStatus {
    /// <summary><code>STOP_NO_ERROR = 0;</code></summary>
    [pbr::OriginalName("STOP_NO_ERROR")] StopNoError = 0,
    /// <summary><code>STOP_ALREADY_STOPPED = 1;</code></summary>
    [pbr::OriginalName("STOP_ALREADY_STOPPED")] StopAlreadyStopped = 1,
    /// <summary><code>STOP_ERROR = 2;</code></summary>
    [pbr::OriginalName("STOP_ERROR")] StopError = 2
  }

  /// <summary><code>enum TimeAdjustMethod</code></summary>
  public enum TimeAdjustMethod {
    /// <summary><code>ABSOLUTE_TIME_ADJUST = 1;</code></summary>
    [pbr::OriginalName("ABSOLUTE_TIME_ADJUST")] AbsoluteTimeAdjust = 1,
    /// <summary><code>RELATIVE_TIME_ADJUST = 2;</code></summary>
    [pbr::OriginalName("RELATIVE_TIME_ADJUST")] RelativeTimeAdjust = 2
  }

  /// <summary><code>enum TimeUnits</code></summary>
  public enum TimeUnits {
    /// <summary><code>SECONDS = 0;</code></summary>
    [pbr::OriginalName("SECONDS")] Seconds = 0,
    /// <summary><code>MINUTES = 1;</code></summary>
    [pbr::OriginalName("MINUTES")] Minutes = 1,
    /// <summary><code>HOURS = 2;</code></summary>
    [pbr::OriginalName("HOURS")] Hours = 2,
    /// <summary><code>DAYS = 3;</code></summary>
    [pbr::OriginalName("DAYS")] Days = 3,
    /// <summary><code>MILLISECONDS = 4;</code></summary>
    [pbr::OriginalName("MILLISECONDS")] Milliseconds = 4,
    /// <summary><code>MICROSECONDS = 5;</code></summary>
    [pbr::OriginalName("MICROSECONDS")] Microseconds = 5
  }

  /// <summary><code>enum TransferFuncType</code></summary>
  public enum TransferFuncType {
    /// <summary><code>ONSET_TEMPERATURE = 0;</code></summary>
    [pbr::OriginalName("ONSET_TEMPERATURE")] OnsetTemperature = 0,
    /// <summary><code>POLYNOMIAL = 1;</code></summary>
    [pbr::OriginalName("POLYNOMIAL")] Polynomial = 1
  }

  /// <summary><code>enum WiFiEncryptionType</code></summary>
  public enum WiFiEncryptionType {
    /// <summary><code>WIFI_CCMP = 1;</code></summary>
    [pbr::OriginalName("WIFI_CCMP")] WifiCcmp = 1,
    /// <summary><code>WIFI_TKIP = 2;</code></summary>
    [pbr::OriginalName("WIFI_TKIP")] WifiTkip = 2,
    /// <summary><code>WIFI_CCMP_AND_TKIP = 3;</code></summary>
    [pbr::OriginalName("WIFI_CCMP_AND_TKIP")] WifiCcmpAndTkip = 3
  }

  /// <summary>
  /// Selects whether a Wi-Fi security key is given as an integer key or as a passphrase. Like
  /// TimeAdjustMethod, WiFiEncryptionType and the two enums below, its members start at 1 rather
  /// than 0. A zero-initialised value such as default(WiFiSecurityKeyType) therefore matches no
  /// member, and Enum.IsDefined returns false for it. Protobuf encodes these numbers, not the
  /// names, so renumbering a member changes what data that was already encoded means when it is
  /// read back.
  /// </summary>
  public enum WiFiSecurityKeyType {
    /// <summary><code>WIFI_INTEGER_KEY = 1;</code></summary>
    [pbr::OriginalName("WIFI_INTEGER_KEY")] WifiIntegerKey = 1,
    /// <summary><code>WIFI_PASSPHRASE_KEY = 2;</code></summary>
    [pbr::OriginalName("WIFI_PASSPHRASE_KEY")] WifiPassphraseKey = 2
  }

  /// <summary>
  /// Identifies the Wi-Fi security suite by wire number: 1 none, 2 WPA2, 3 WPA, 4 WEP. The numbers
  /// only identify a suite and do not rank strength: WPA2 is 2 and WEP is 4. As with the other
  /// Wi-Fi enums there is no member for 0, so an unset or zero value does not mean WifiNoSecurity.
  /// </summary>
  public enum WiFiSecuritySuite {
    /// <summary><code>WIFI_NO_SECURITY = 1;</code></summary>
    [pbr::OriginalName("WIFI_NO_SECURITY")] WifiNoSecurity = 1,
    /// <summary><code>WIFI_WPA2 = 2;</code></summary>
    [pbr::OriginalName("WIFI_WPA2")] WifiWpa2 = 2,
    /// <summary><code>WIFI_WPA = 3;</code></summary>
    [pbr::OriginalName("WIFI_WPA")] WifiWpa = 3,
    /// <summary><code>WIFI_WEP = 4;</code></summary>
    [pbr::OriginalName("WIFI_WEP")] WifiWep = 4
  }

  /// <summary>
  /// Chooses the transmit power mode: maximum (1), minimum (2) or a specific level (3). The enum
  /// only names the mode; no numeric power level is part of it. Zero has no member here either, so
  /// a default value of this type is not WifiMaxPower.
  /// </summary>
  public enum WiFiTxPowerLevelType {
    /// <summary><code>WIFI_MAX_POWER = 1;</code></summary>
    [pbr::OriginalName("WIFI_MAX_POWER")] WifiMaxPower = 1,
    /// <summary><code>WIFI_MIN_POWER = 2;</code></summary>
    [pbr::OriginalName("WIFI_MIN_POWER")] WifiMinPower = 2,
    /// <summary><code>WIFI_SPECIFIC_POWER_LEVEL = 3;</code></summary>
    [pbr::OriginalName("WIFI_SPECIFIC_POWER_LEVEL")] WifiSpecificPowerLevel = 3
  }

  #endregion

}

#endregion Designer generated code
