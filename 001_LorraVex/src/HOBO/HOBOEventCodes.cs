using LorraVex.Common;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Names for the event and sub-event codes of a HOBO data file. Where HOBOEventTable or
    /// Definitions gives the code its value is taken from there. No file of the project gives
    /// the others; they are assigned here, in this one file, from 0xF0 up (sub-codes) or from
    /// 0xF000 up (logger values), apart from every code that the event table uses.
    /// </summary>
    public enum EventCodes : uint
    {
        /// <summary>
        /// The all-ones code that ends the event data.
        /// </summary>
        NullEventCode1 = HOBOEventTable.EVENT_END_OF_FILE,
        StateChangeEventCode = HOBOEventTable.EVENT_EXTENDED_EVENT,
    }

    /// <summary>
    /// Sub-codes of the state-change events that carry a note or a channel value.
    /// </summary>
    public enum SubEventCodes : uint
    {
        StateNote = 0xF0,
        StartedWithFileMark2 = 0xF1,
        RTCEvent = 0xF2,
        RTCSyncPt = 0xF3,
        BinaryChannelCounter = 0xF4,
    }

    /// <summary>
    /// Sub-codes of the alarm and battery events.
    /// </summary>
    public enum EventSubCode : uint
    {
        HostAlarm1TrippedCleared = HOBOEventTable.SUB_EVENT_CHAN1_ALARM_CLEAR,
        HostAlarm2TrippedCleared = HOBOEventTable.SUB_EVENT_CHAN2_ALARM_CLEAR,
        HostAlarm3TrippedCleared = HOBOEventTable.SUB_EVENT_CHAN3_ALARM_CLEAR,
        HostAlarm4TrippedCleared = HOBOEventTable.SUB_EVENT_CHAN4_ALARM_CLEAR,
        HostAlarm5TrippedCleared = 0xF5,
        HostAndSmartSensorAlarmClearEvent = HOBOEventTable.SUB_EVENT_ALARM_CLEAR,
        BatteryVoltageLogged = HOBOEventTable.SUB_EVENT_BATTERY_DATA,
    }

    /// <summary>
    /// Sub-codes of the utility (extended) events of the BLE loggers.
    /// </summary>
    public enum UtilitySubCode : uint
    {
        LogBegin = HOBOEventTable.SUB_EVENT_STARTED,
        pHCalibrationStart = HOBOEventTable.SUB_EVENT_START_PH_CAL,
        pHCalibrationRecord = HOBOEventTable.SUB_EVENT_PH_CAL_VALUES,
        pHCalibrationNote = HOBOEventTable.SUB_EVENT_PH_CAL_TIME,
        pHCalibrationBuffer = HOBOEventTable.SUB_EVENT_PH_CAL_BUFFERS,
        UnderwaterDailyLight = HOBOEventTable.SUB_EVENT_DLI_LOGGED,
        DailySolarRadiation = HOBOEventTable.SUB_EVENT_DLI_SR_LOGGED,
        LoggerEvent = 0xF6,
        FrontButtonWasPressedToStartLogging = 0xF7,
        FrontButtonWasPressedToStopLogging = 0xF8,
        DeviceStatus = 0xF9,
        T3Low = 0xFA,
        T3High = 0xFB,
    }

    /// <summary>
    /// Event kinds of a HOBO data file.
    /// </summary>
    public static class HOBOTransforms
    {
        public enum EventType : uint
        {
            Utility = HOBOEventTable.EVENT_EXTENDED_EVENT,
        }
    }

    /// <summary>
    /// Start type codes stored in the header of a BLE logger file.
    /// </summary>
    public enum LelectronicStartTypeCode
    {
        StopFollowingWrap = 0xF000,
    }

    /// <summary>
    /// Ordinals of fixed channels.
    /// </summary>
    public enum ChannelOrder
    {
        LUX = 0xF001,
    }

    /// <summary>
    /// Sensor ids, model numbers and raw values that the BLE parser singles out.
    /// </summary>
    public static class LoggingConstants
    {
        public const short AbsPressureLoggerSid = Definitions.kSENSOR_ABS_PRESSURE_SID;
        public const int FieldCapacityDerivedSid = Definitions.kSENSOR_PERCENT_FIELD_CAPACITY_SID;
        public const string LightThirtyChannelName = nameof(LorraVex.Sensors.LightSensor30);
        public const int ElectronicStartWrapCode = 0xF002;
        public const short OobCurrentLoopSid = unchecked((short)0xF003);
        public const short TotalFlowSid = unchecked((short)0xF004);
        public const short HOBOU10_003Model = unchecked((short)0xF005);
        public const short HOBO_4_Ch_Logger = unchecked((short)0xF006);
        public const short HoboBareLoggerModelNumber = unchecked((short)0xF007);
        public const uint ZENO_ENCODED_ERROR = 0xF008;
    }
}
