/*
 * Defines the value sets used for HoboTalk messaging: packet field positions, and byte-backed
 * device, command and station codes. A block of int-backed enums follows, and each of their
 * members carries a Google.Protobuf OriginalName attribute holding the upper-case proto-side name,
 * so protobuf reflection can map between those names and the C# names. Several enums start above
 * zero, skip numbers or share a number between two names. A number cast from received data can
 * therefore be a valid value of the enum type that matches no member, or one that matches two.
 */
using System;

namespace LorraVex.HoboTalk
{
    /// <summary>
    /// Members take implicit values counted from 0, so BOF1 is 0, AddressDestination is 3,
    /// HeaderCheck is 6, Command is 7 and Arguments is 8; inserting or reordering a member shifts
    /// every later value and any position taken from it.
    /// </summary>
    public enum Index
    {
        BOF1,
        BOF2,
        AddressSource,
        AddressDestination,
        PayloadLengthHigh,
        PayloadLengthLow,
        HeaderCheck,        
        Command,
        Arguments
    }

    /// <summary>
    /// Byte-backed, so every value fits in one byte; the members up to GPSManager count from 0 to
    /// 9, and the explicit 11 restarts the count, giving PICOManager 12, DatalogManager 13 and
    /// NodeManager 14.
    /// </summary>
    public enum HTDevice : byte
    {
        SystemManager,
        SCMManager,
        LSCMManager,
        DevLogManager,
        PMManager,
        CGMMManager,
        Bootloader,
        AEMManager,
        RMManager,
        GPSManager,
        /// <summary>
        /// Dropping the explicit 11 would move ConfigManager to 10 and shift each of the three
        /// members after it down by one.
        /// </summary>
        ConfigManager = 11, //10 is unused by the device to define a specific service..
        PICOManager,
        DatalogManager,
        NodeManager
    }

    /// <summary>
    /// Values are explicit and run from 63 to 103, with no members at 92, 93, 95 and 96; a byte
    /// cast from one of those is still an OSERCMD but has no name.
    /// </summary>
    public enum OSERCMD : byte
    {
        CMD_LOADER_INFO = 63,
        CMD_IDLE = 64,
        CMD_GET_INFO = 65,
        CMD_WRITE_TO_ADDR = 66,
        CMD_GET_CONVERSION = 67,
        CMD_STOP_LOGGING = 68,
        CMD_READ_AT_ADDR = 69,
        CMD_LAUNCH = 70,
        CMD_BATTERY = 71,
        CMD_LOW_POWER = 72,
        CMD_TERMINATE_COMM = 73,
        CMD_WRITE_PROTECT_OFF = 74,
        CMD_GET_RTC = 75,
        CMD_SET_RTC = 76,
        CMD_GET_DATAFILE_PTR = 77,
        CMD_SET_DATAFILE_PTR = 78,
        CMD_GET_LOGGER_STATUS = 79,
        CMD_GET_SENSOR_HEADER = 80,
        CMD_ATTACHED_SENSORS = 81,
        CMD_ASSIGN_SENSORS = 82,
        CMD_OBUS_ERROR = 83,
        CMD_LED_TEST = 84,
        CMD_CALIBRATE_RTC = 85,
        /// <summary>
        /// CMD_SENS_MEAS_ASCII and CMD_WRITE_PROG_TO_ADDR share 86, so the two compare equal, a
        /// switch cannot hold a case label for both, and ToString on 86 may return either name.
        /// </summary>
        CMD_SENS_MEAS_ASCII = 86,
        CMD_WRITE_PROG_TO_ADDR = 86,
        /// <summary>
        /// CMD_READ_FLASH_PROGRAM and CMD_SENS_NAME_ASCII likewise share 87, so code that must tell
        /// them apart needs something other than the byte value.
        /// </summary>
        CMD_READ_FLASH_PROGRAM = 87,
        CMD_SENS_NAME_ASCII = 87,
        CMD_RESTART = 88,
        CMD_WRITE_TO_OB_EE_ADDR = 89,
        CMD_READ_OB_EE_AT_ADDR = 90,
        CMD_SYS_STATUS = 91,
        CMD_CFG_EXCT = 94,
        CMD_SET_ALARM_PARAM = 97,
        CMD_GET_ALARM_PARAM = 98,
        CMD_CURRENT_READING16 = 99,
        CMD_CURRENT_ALLREADING = 100,
        CMD_CLEAR_ALARM_PARAM = 101,
        CMD_BATT_TENBIT = 102,
        CMD_CONTROL_ALARM_LED = 103,
    }

    /// <summary>
    /// Byte-backed with implicit values, so None is 0, Cell 1, Ethernet 2, Wifi 3 and FiveModePlus
    /// 4, and an unset field reads as None.
    /// </summary>
    public enum RXStationType : byte
    {
        None,
        Cell,
        Ethernet,
        Wifi,
        // Station type whose receiver dongle can be configured. No file gives its value: the
        // next one is assigned.
        FiveModePlus,
    }

    /// <summary>
    /// 
    /// 
    /// Used to inform if there was and issue or some condition with the DFP value from the HoboTalk service function call.
    /// This is primarily to inform if there is a problem with the Time on the device. 
    /// 
    /// </summary>
    public enum DfpErrors : int
    {
        /// <summary>
        /// Values 0 to 4 are explicit, and NoDfpError is 0, so a default or unset DfpErrors reads
        /// as no error.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("NO_DFP_ERROR")]
        NoDfpError = 0,
        [Google.Protobuf.Reflection.OriginalName("GENERAL_DFP_ERROR")]
        GeneralDfpError = 1,
        [Google.Protobuf.Reflection.OriginalName("DFP_WRAP")]
        DfpWrap = 2,
        [Google.Protobuf.Reflection.OriginalName("BOGUS_DFP")]
        BogusDfp = 3,
        [Google.Protobuf.Reflection.OriginalName("OUT_OF_RANGE_DFP")]
        OutOfRangeDfp = 4,
    }

    #region Global Enums From HoboTalk Proto 
    /// <summary>
    /// Values run from 0 to 11 without gaps; Unknown is 0, so a default-initialised field reads as
    /// Unknown.
    /// </summary>
    public enum ModuleType
    {
        [Google.Protobuf.Reflection.OriginalName("UNKNOWN")]
        Unknown = 0,
        [Google.Protobuf.Reflection.OriginalName("OBUS")]
        Obus = 1,
        [Google.Protobuf.Reflection.OriginalName("ANALOG")]
        Analog = 2,
        [Google.Protobuf.Reflection.OriginalName("RELAY")]
        Relay = 3,
        [Google.Protobuf.Reflection.OriginalName("WIRELESS")]
        Wireless = 4,
        [Google.Protobuf.Reflection.OriginalName("WIRELESS_NODE")]
        WirelessNode = 5,
        [Google.Protobuf.Reflection.OriginalName("MODBUS")]
        Modbus = 6,
        [Google.Protobuf.Reflection.OriginalName("SDI12")]
        Sdi12 = 7,
        [Google.Protobuf.Reflection.OriginalName("LCD")]
        Lcd = 8,
        [Google.Protobuf.Reflection.OriginalName("CELL_MODEM")]
        CellModem = 9,
        [Google.Protobuf.Reflection.OriginalName("WIFI_MODULE")]
        WifiModule = 10,
        [Google.Protobuf.Reflection.OriginalName("ETHERNET_MODULE")]
        EthernetModule = 11,
    }

    /// <summary>
    /// NoExcitation is 0, so an unset field reads as no excitation.
    /// </summary>
    public enum ExcitationType
    {
        [Google.Protobuf.Reflection.OriginalName("NO_EXCITATION")]
        NoExcitation = 0,
        [Google.Protobuf.Reflection.OriginalName("CONTINUOUS_EXCITATION")]
        ContinuousExcitation = 1,
        [Google.Protobuf.Reflection.OriginalName("MEASUREMENT_EXCITATION")]
        MeasurementExcitation = 2,
    }

    /// <summary>
    /// ConnectionEthernet takes 0, so a default value reads as an Ethernet connection; no member
    /// stands for having no connection.
    /// </summary>
    public enum ConnectionType
    {
        [Google.Protobuf.Reflection.OriginalName("CONNECTION_ETHERNET")]
        ConnectionEthernet = 0,
        [Google.Protobuf.Reflection.OriginalName("CONNECTION_WIFI")]
        ConnectionWifi = 1,
        [Google.Protobuf.Reflection.OriginalName("CONNECTION_CELLULAR")]
        ConnectionCellular = 2,
    }

    /// <summary>
    /// LatLong is 0, so a default value selects it over the two relative members.
    /// </summary>
    public enum LocationType
    {
        [Google.Protobuf.Reflection.OriginalName("LAT_LONG")]
        LatLong = 0,
        [Google.Protobuf.Reflection.OriginalName("RELATIVE_METERS")]
        RelativeMeters = 1,
        [Google.Protobuf.Reflection.OriginalName("RELATIVE_FEET")]
        RelativeFeet = 2,
    }

    /// <summary>
    /// Values 0 to 11 are sequential; NoAlarmType is 0, so a default value means no alarm type.
    /// </summary>
    public enum AlarmType
    {
        [Google.Protobuf.Reflection.OriginalName("NO_ALARM_TYPE")]
        NoAlarmType = 0,
        [Google.Protobuf.Reflection.OriginalName("OUTSIDE_BOUNDS_ALARM")]
        OutsideBoundsAlarm = 1,
        [Google.Protobuf.Reflection.OriginalName("INSIDE_BOUNDS_ALARM")]
        InsideBoundsAlarm = 2,
        [Google.Protobuf.Reflection.OriginalName("LOW_MEASUREMENT_ALARM")]
        LowMeasurementAlarm = 3,
        [Google.Protobuf.Reflection.OriginalName("HIGH_MEASUREMENT_ALARM")]
        HighMeasurementAlarm = 4,
        [Google.Protobuf.Reflection.OriginalName("COMPONENT_MISSING_ALARM")]
        ComponentMissingAlarm = 5,
        [Google.Protobuf.Reflection.OriginalName("COMPONENT_ERROR_ALARM")]
        ComponentErrorAlarm = 6,
        [Google.Protobuf.Reflection.OriginalName("COMPONENT_BATTERY_LOW_ALARM")]
        ComponentBatteryLowAlarm = 7,
        [Google.Protobuf.Reflection.OriginalName("DEVICE_LOW_MEMORY_ALARM")]
        DeviceLowMemoryAlarm = 8,
        [Google.Protobuf.Reflection.OriginalName("LOW_BUS_VOLTAGE_ALARM")]
        LowBusVoltageAlarm = 9,
        [Google.Protobuf.Reflection.OriginalName("LOW_EXCITATION_VOLTAGE_ALARM")]
        LowExcitationVoltageAlarm = 10,
        [Google.Protobuf.Reflection.OriginalName("COMPONENT_TABLE_FULL")]
        ComponentTableFull = 11,
    }

    /// <summary>
    /// Every value is a distinct power of two, so actions can be combined with bitwise OR and
    /// tested with AND; for example CloseRelay | ContactHost is 1 + 16 = 17. Without a Flags
    /// attribute, ToString on 17 prints the number rather than names, and since no member is 0, a
    /// default value names no action.
    /// </summary>
    public enum AlarmActions
    {
        [Google.Protobuf.Reflection.OriginalName("CLOSE_RELAY")]
        CloseRelay = 1,
        [Google.Protobuf.Reflection.OriginalName("OPEN_RELAY")]
        OpenRelay = 2,
        [Google.Protobuf.Reflection.OriginalName("TOGGLE_RELAY")]
        ToggleRelay = 4,
        [Google.Protobuf.Reflection.OriginalName("PULSE_RELAY")]
        PulseRelay = 8,
        [Google.Protobuf.Reflection.OriginalName("CONTACT_HOST")]
        ContactHost = 16,
        /// <summary>
        /// Bits 32 and 64 have no member, so the values step from ContactHost at 16 to SystemAlarm
        /// at 128.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("SYSTEM_ALARM")]
        SystemAlarm = 128,
        [Google.Protobuf.Reflection.OriginalName("ACTIVATE_RELAY")]
        ActivateRelay = 256,
        [Google.Protobuf.Reflection.OriginalName("DEACTIVATE_RELAY")]
        DeactivateRelay = 512,
    }

    /// <summary>
    /// Starts at 1 with no member at 0, so a default AlarmConfigState matches neither active nor
    /// deleted.
    /// </summary>
    public enum AlarmConfigState
    {
        [Google.Protobuf.Reflection.OriginalName("ALARM_ACTIVE")]
        AlarmActive = 1,
        [Google.Protobuf.Reflection.OriginalName("ALARM_DELETED")]
        AlarmDeleted = 2,
    }

    /// <summary>
    /// Success is 1 and Failure is 2; the default 0 is neither, so a test such as status != Failure
    /// also passes for an unset value.
    /// </summary>
    public enum OperationStatus
    {
        [Google.Protobuf.Reflection.OriginalName("SUCCESS")]
        Success = 1,
        [Google.Protobuf.Reflection.OriginalName("FAILURE")]
        Failure = 2,
    }

    /// <summary>
    /// RelayUnknown is 0 and the default; RelayUninitialized stands apart at 255, leaving 3 to 254
    /// unnamed.
    /// </summary>
    public enum RelayState
    {
        [Google.Protobuf.Reflection.OriginalName("RELAY_UNKNOWN")]
        RelayUnknown = 0,
        [Google.Protobuf.Reflection.OriginalName("RELAY_OPENED")]
        RelayOpened = 1,
        [Google.Protobuf.Reflection.OriginalName("RELAY_CLOSED")]
        RelayClosed = 2,
        [Google.Protobuf.Reflection.OriginalName("RELAY_UNINITIALIZED")]
        RelayUninitialized = 255,
    }

    /// <summary>
    /// RelayOpen is 0, so a default RelayAction means open, whereas a default RelayState means
    /// unknown.
    /// </summary>
    public enum RelayAction
    {
        [Google.Protobuf.Reflection.OriginalName("RELAY_OPEN")]
        RelayOpen = 0,
        [Google.Protobuf.Reflection.OriginalName("RELAY_CLOSE")]
        RelayClose = 1,
        [Google.Protobuf.Reflection.OriginalName("RELAY_PULSE")]
        RelayPulse = 2,
        [Google.Protobuf.Reflection.OriginalName("RELAY_TOGGLE")]
        RelayToggle = 3,
    }

    /// <summary>
    /// Values run from 1 to 15 with no member at 0, so a default EventTypes value names no event.
    /// </summary>
    public enum EventTypes
    {
        [Google.Protobuf.Reflection.OriginalName("EV_START_LOGGING")]
        EvStartLogging = 1,
        [Google.Protobuf.Reflection.OriginalName("EV_STOP_LOGGING")]
        EvStopLogging = 2,
        [Google.Protobuf.Reflection.OriginalName("EV_ENUMERATE_SENSORS")]
        EvEnumerateSensors = 3,
        [Google.Protobuf.Reflection.OriginalName("EV_LOW_BATTERY_SHUTDOWN")]
        EvLowBatteryShutdown = 4,
        [Google.Protobuf.Reflection.OriginalName("EV_COMPONENT_DELETED")]
        EvComponentDeleted = 5,
        [Google.Protobuf.Reflection.OriginalName("EV_START_REQUEST")]
        EvStartRequest = 6,
        [Google.Protobuf.Reflection.OriginalName("EV_SYSTEM_RESET")]
        EvSystemReset = 7,
        [Google.Protobuf.Reflection.OriginalName("EV_SYSTEM_HARDFAULT")]
        EvSystemHardfault = 8,
        [Google.Protobuf.Reflection.OriginalName("EV_WATCHDOG_RESET")]
        EvWatchdogReset = 9,
        [Google.Protobuf.Reflection.OriginalName("EV_SYSTEM_FAULT")]
        EvSystemFault = 10,
        [Google.Protobuf.Reflection.OriginalName("EV_NODE_FAULT")]
        EvNodeFault = 11,
        [Google.Protobuf.Reflection.OriginalName("EV_SRWNODE_SILENT")]
        EvSrwnodeSilent = 12,
        [Google.Protobuf.Reflection.OriginalName("EV_SRWNODE_OK")]
        EvSrwnodeOk = 13,
        [Google.Protobuf.Reflection.OriginalName("EV_DATA_RECOVERY_START")]
        EvDataRecoveryStart = 14,
        [Google.Protobuf.Reflection.OriginalName("EV_DATA_RECOVERY_END")]
        EvDataRecoveryEnd = 15,
    }

    /// <summary>
    /// NoReset is 0 and the default; 2 has no member, so the values go from ArmPowerUpReset at 1
    /// straight to WatchdogReset at 3.
    /// </summary>
    public enum PowerResetReason
    {
        [Google.Protobuf.Reflection.OriginalName("NO_RESET")]
        NoReset = 0,
        [Google.Protobuf.Reflection.OriginalName("ARM_POWER_UP_RESET")]
        ArmPowerUpReset = 1,
        [Google.Protobuf.Reflection.OriginalName("WATCHDOG_RESET")]
        WatchdogReset = 3,
        [Google.Protobuf.Reflection.OriginalName("SOFTWARE_RESET")]
        SoftwareReset = 4,
        [Google.Protobuf.Reflection.OriginalName("USER_RESET")]
        UserReset = 5,
        [Google.Protobuf.Reflection.OriginalName("BROWN_OUT_RESET")]
        BrownOutReset = 6,
        [Google.Protobuf.Reflection.OriginalName("LOCKUP_RESET")]
        LockupReset = 7,
    }

    /// <summary>
    /// Device is 0, so an unset ComponentType reads as a device.
    /// </summary>
    public enum ComponentType
    {
        [Google.Protobuf.Reflection.OriginalName("DEVICE")]
        Device = 0,
        [Google.Protobuf.Reflection.OriginalName("MODULE")]
        Module = 1,
        [Google.Protobuf.Reflection.OriginalName("SENSOR")]
        Sensor = 2,
    }

    /// <summary>
    /// Present is 0, so an unset status reads as present rather than missing; values run up to
    /// Future at 6.
    /// </summary>
    public enum ComponentStatus
    {
        [Google.Protobuf.Reflection.OriginalName("PRESENT")]
        Present = 0,
        [Google.Protobuf.Reflection.OriginalName("MISSING")]
        Missing = 1,
        [Google.Protobuf.Reflection.OriginalName("ERROR")]
        Error = 2,
        [Google.Protobuf.Reflection.OriginalName("UNCONFIGURED")]
        Unconfigured = 3,
        [Google.Protobuf.Reflection.OriginalName("INITIALIZING")]
        Initializing = 4,
        [Google.Protobuf.Reflection.OriginalName("DELETED")]
        Deleted = 5,
        [Google.Protobuf.Reflection.OriginalName("FUTURE")]
        Future = 6,
    }

    /// <summary>
    /// DirectMeasurements is 0, so an inverted direction must be set explicitly.
    /// </summary>
    public enum SensorDirection
    {
        [Google.Protobuf.Reflection.OriginalName("DIRECT_MEASUREMENTS")]
        DirectMeasurements = 0,
        [Google.Protobuf.Reflection.OriginalName("INVERTED_MEASUREMENTS")]
        InvertedMeasurements = 1,
    }

    /// <summary>
    /// AnalogNone is 0 and the default.
    /// </summary>
    public enum AnalogSensorMode
    {
        [Google.Protobuf.Reflection.OriginalName("ANALOG_NONE")]
        AnalogNone = 0,
        [Google.Protobuf.Reflection.OriginalName("ANALOG_CURRENT")]
        AnalogCurrent = 1,
        [Google.Protobuf.Reflection.OriginalName("ANALOG_VOLTAGE")]
        AnalogVoltage = 2,
    }

    /// <summary>
    /// AnalogVolts is 0, so a default unit is volts; unlike AnalogSensorMode, this enum has no
    /// member for none.
    /// </summary>
    public enum AnalogMeasurementUnits
    {
        [Google.Protobuf.Reflection.OriginalName("ANALOG_VOLTS")]
        AnalogVolts = 0,
        [Google.Protobuf.Reflection.OriginalName("ANALOG_MILLIAMPS")]
        AnalogMilliamps = 1,
    }

    /// <summary>
    /// Call is 0 and therefore the default; values run up to Burst at 4.
    /// </summary>
    public enum IntervalType
    {
        [Google.Protobuf.Reflection.OriginalName("CALL")]
        Call = 0,
        [Google.Protobuf.Reflection.OriginalName("LOGGING")]
        Logging = 1,
        [Google.Protobuf.Reflection.OriginalName("STAT_SAMPLE")]
        StatSample = 2,
        [Google.Protobuf.Reflection.OriginalName("SENSOR_SAMPLE")]
        SensorSample = 3,
        [Google.Protobuf.Reflection.OriginalName("BURST")]
        Burst = 4,
    }

    /// <summary>
    /// StaticIp is 0, so a default NetworkMode selects StaticIp rather than DhcpIp.
    /// </summary>
    public enum NetworkMode
    {
        [Google.Protobuf.Reflection.OriginalName("STATIC_IP")]
        StaticIp = 0,
        [Google.Protobuf.Reflection.OriginalName("DHCP_IP")]
        DhcpIp = 1,
    }

    /// <summary>
    /// Values are the eight single bits of a byte, 1 to 128, so several conditions can be ORed into
    /// one value and tested with AND; for example SensorError | ReadingOutOfRangeHigh is 2 + 8 =
    /// 10. Without a Flags attribute, ToString on 10 prints the number, and 0, which has no member,
    /// means no bit is set.
    /// </summary>
    public enum DataInfo
    {
        [Google.Protobuf.Reflection.OriginalName("UNLOGGED_DATA")]
        UnloggedData = 1,
        [Google.Protobuf.Reflection.OriginalName("SENSOR_ERROR")]
        SensorError = 2,
        [Google.Protobuf.Reflection.OriginalName("MISSING_SENSOR")]
        MissingSensor = 4,
        [Google.Protobuf.Reflection.OriginalName("READING_OUT_OF_RANGE_HIGH")]
        ReadingOutOfRangeHigh = 8,
        [Google.Protobuf.Reflection.OriginalName("READING_OUT_OF_RANGE_LOW")]
        ReadingOutOfRangeLow = 16,
        [Google.Protobuf.Reflection.OriginalName("SENSOR_OUT_OF_CALIBRATION")]
        SensorOutOfCalibration = 32,
        [Google.Protobuf.Reflection.OriginalName("SENSOR_EXPIRED")]
        SensorExpired = 64,
        [Google.Protobuf.Reflection.OriginalName("BURST_INTERVAL_USED")]
        BurstIntervalUsed = 128,
    }

    /// <summary>
    /// Triggered is 1 and Cleared is 2; a default 0 is neither.
    /// </summary>
    public enum AlarmState
    {
        [Google.Protobuf.Reflection.OriginalName("TRIGGERED")]
        Triggered = 1,
        [Google.Protobuf.Reflection.OriginalName("CLEARED")]
        Cleared = 2,
    }

    /// <summary>
    /// U30Model is 0, so an unset DeviceModel reads as that model.
    /// </summary>
    public enum DeviceModel
    {
        [Google.Protobuf.Reflection.OriginalName("U30_MODEL")]
        U30Model = 0,
        [Google.Protobuf.Reflection.OriginalName("RX3000_MODEL")]
        Rx3000Model = 1,
    }

    /// <summary>
    /// Values run from UnknownLocation at 0 to Rx3000Battery at 8, and the default is
    /// UnknownLocation.
    /// </summary>
    public enum RX3000Location
    {
        [Google.Protobuf.Reflection.OriginalName("UNKNOWN_LOCATION")]
        UnknownLocation = 0,
        [Google.Protobuf.Reflection.OriginalName("OBUS_SLOT")]
        ObusSlot = 1,
        [Google.Protobuf.Reflection.OriginalName("FLEX_SLOT1")]
        FlexSlot1 = 2,
        [Google.Protobuf.Reflection.OriginalName("FLEX_SLOT2")]
        FlexSlot2 = 3,
        [Google.Protobuf.Reflection.OriginalName("LCD_SLOT")]
        LcdSlot = 4,
        [Google.Protobuf.Reflection.OriginalName("PICO_SLOT")]
        PicoSlot = 5,
        [Google.Protobuf.Reflection.OriginalName("CELL_SLOT")]
        CellSlot = 6,
        [Google.Protobuf.Reflection.OriginalName("WSN_SLOT")]
        WsnSlot = 7,
        [Google.Protobuf.Reflection.OriginalName("RX3000_BATTERY")]
        Rx3000Battery = 8,
    }

    /// <summary>
    /// Raw is 1 and Converted is 2, with no member at 0, so a default value is neither.
    /// </summary>
    public enum MeasurementType
    {
        [Google.Protobuf.Reflection.OriginalName("RAW")]
        Raw = 1,
        [Google.Protobuf.Reflection.OriginalName("CONVERTED")]
        Converted = 2,
    }

    /// <summary>
    /// Real is 0 and therefore the default; Delta is 1.
    /// </summary>
    public enum EncodingType
    {
        [Google.Protobuf.Reflection.OriginalName("REAL")]
        Real = 0,
        [Google.Protobuf.Reflection.OriginalName("DELTA")]
        Delta = 1,
    }
    #endregion
}
