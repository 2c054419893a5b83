/*
 * Maps logger events, each a main code plus a subcode, to a display row holding a localized
 * description, a plot percent and an icon kind. Four static tables are built once, when the type
 * is first used. The first is a general table. The other three are family tables, chosen by the
 * USeries, UX90 and UX120 flags, and their rows reuse numbers that mean other things in the
 * general table. FindEventInfo picks at most one family table from its flags and scans it for an
 * exact (code, subcode) match. If that fails it falls back to the general table, and it returns
 * null when neither holds the pair. Descriptions are fetched through GetEventString while the
 * tables initialize, so they stay fixed afterwards.
 */
using LorraVex.Common;
using LorraVex.Common.Enums;
using System.Collections.Generic;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Each instance is one row of a lookup table. Rows with content are built into the static
    /// lists below, and FindEventInfo hands callers those shared instances rather than copies.
    /// </summary>
    public class HOBOEventTable
    {
        /// <summary>
        /// This field is public and writable, unlike the other row fields. The private constructor
        /// sets it from an optional argument that defaults to false, and no row in the tables
        /// passes true, so it starts false everywhere. Because lookups return shared rows, setting
        /// it on a returned row changes it for every later lookup of that pair.
        /// </summary>
        public bool IsUserEvent = false;

        #region Constants
        /// <summary>
        /// 0xFF (255) lies outside the 0 to 15 span of the other main codes. The general table
        /// pairs it only with SUB_EVENT_DOWNLOAD, and that row uses the downloaded-by label as its
        /// description.
        /// </summary>
        public const uint EVENT_USER_EVENT = 0xFF;

        /// <summary>
        /// Main codes 0 to 15. In the general table every code except 14 appears only with subcode
        /// 0, so a lookup for, say, (8, 1) finds nothing there.
        /// </summary>
        public const uint EVENT_BUTTON_UP = 0;
        public const uint EVENT_BUTTON_DOWN = 1;
        public const uint EVENT_STARTED = 2;
        public const uint EVENT_STOPPED = 3;
        public const uint EVENT_BAD_BATTERY = 4;
        public const uint EVENT_GOOD_BATTERY = 5;
        public const uint EVENT_HOST_CONNECT = 6;
        public const uint EVENT_EXT_LINE_EVT = 7;
        public const uint EVENT_LINE_1_OPEN = 8;
        public const uint EVENT_LINE_1_CLOSE = 9;
        public const uint EVENT_LINE_2_OPEN = 10;
        public const uint EVENT_LINE_2_CLOSE = 11;
        public const uint EVENT_LINE_3_OPEN = 12;
        public const uint EVENT_LINE_3_CLOSE = 13;
        /// <summary>
        /// This is 14, the same value as the 0xe literal used throughout uX90EventsList. Changing
        /// it here would not move those rows.
        /// </summary>
        public const uint EVENT_EXTENDED_EVENT = 14;
        public const uint EVENT_END_OF_FILE = 15;

        /// <summary>
        /// This shares the value 1 with SUB_EVENT_STARTED and SUB_EVENT_UNKNOWN1. It stays distinct
        /// only because its row uses main code EVENT_USER_EVENT instead of 14.
        /// </summary>
        public const uint SUB_EVENT_DOWNLOAD = 1;

        /// <summary>
        /// Subcodes for rows under EVENT_EXTENDED_EVENT. They are not declared in numeric order: 79
        /// to 86 appear before 32 to 57, and 74 to 77 come after 81 and 82. Check the whole region
        /// before taking a number for a new subcode.
        /// </summary>
        public const uint SUB_EVENT_HOST_CONNECTED = 0;
        public const uint SUB_EVENT_STARTED = 1;
        public const uint SUB_EVENT_STOPPED = 2;
        public const uint SUB_EVENT_BUTTON_UP = 3;
        public const uint SUB_EVENT_BUTTON_DOWN = 4;
        public const uint SUB_EVENT_BAD_BATTERY = 5;
        public const uint SUB_EVENT_GOOD_BATTERY = 6;
        public const uint SUB_EVENT_SAFESHUTDOWN = 7;
        public const uint SUB_EVENT_BTN_2_UP = 8;
        public const uint SUB_EVENT_BTN_2_DOWN = 9;
        public const uint SUB_EVENT_RESERVED_A = 10;
        public const uint SUB_EVENT_RESERVED_B = 11;
        public const uint SUB_EVENT_RESERVED_C = 12;
        public const uint SUB_EVENT_RESERVED_D = 13;
        public const uint SUB_EVENT_RESERVED_E = 14;
        public const uint SUB_EVENT_CUSTOM = 15;
        public const uint SUB_EVENT_NEW_INTV = 16;
        public const uint SUB_EVENT_BLOCKCOUNT = 17;
        public const uint SUB_EVENT_ALARMCOUNT = 18;
        public const uint SUB_EVENT_BEH_END = 19;
        public const uint SUB_EVENT_RESERVED_14 = 20;
        public const uint SUB_EVENT_RESERVED_15 = 21;
        public const uint SUB_EVENT_RESERVED_16 = 22;
        public const uint SUB_EVENT_RESERVED_17 = 23;
        /// <summary>
        /// In the general table the per-channel alarm pairs get plot percents that rise with the
        /// channel number: 60, 65, 70 and 75.
        /// </summary>
        public const uint SUB_EVENT_CHAN1_ALARM_SET = 24;
        public const uint SUB_EVENT_CHAN1_ALARM_CLEAR = 25;
        public const uint SUB_EVENT_CHAN2_ALARM_SET = 26;
        public const uint SUB_EVENT_CHAN2_ALARM_CLEAR = 27;
        public const uint SUB_EVENT_CHAN3_ALARM_SET = 28;
        public const uint SUB_EVENT_CHAN3_ALARM_CLEAR = 29;
        public const uint SUB_EVENT_CHAN4_ALARM_SET = 30;
        public const uint SUB_EVENT_CHAN4_ALARM_CLEAR = 31;
        /// <summary>
        /// The general table gives 79 and 80 plot percent 60 and the Square and Diamond icons.
        /// These match the channel 1 pair 24 and 25, so the two forms differ only by description.
        /// </summary>
        public const uint SUB_EVENT_ALARM_SET = 79;
        public const uint SUB_EVENT_ALARM_CLEAR = 80;
        /// <summary>
        /// Both 83 and 84 take their description from MeasurementTypeDailyLightIntegral. Their rows
        /// therefore carry identical text and differ only by subcode.
        /// </summary>
        public const uint SUB_EVENT_DLI_LOGGED = 83;
        public const uint SUB_EVENT_DLI_SR_LOGGED = 84;

        /// <summary>
        /// The obstructed row has plot percent 10 and DiamondFill. The unobstructed row has 0 and
        /// SmallCircleFill.
        /// </summary>
        public const uint SUB_EVENT_WIPER_OBSTRUCTED = 85;
        public const uint SUB_EVENT_WIPER_UNOBSTRUCTED = 86;

        /// <summary>
        /// uX90EventsList writes 32 and 33 as the bare literals 0x20 and 0x21. Those rows would not
        /// follow these constants if they changed.
        /// </summary>
        public const uint SUB_EVENT_INTERNAL_CALIBRATION = 32;
        public const uint SUB_EVENT_HOST_CALIBRATION = 33;
        public const uint SUB_EVENT_CALIBRATION_FAILURE = 34;
        public const uint SUB_EVENT_DATA_EVENT = 35;
        public const uint SUB_EVENT_STARTED_OFFSET = 36;
        public const uint SUB_EVENT_NEXT_SAMPLE = 37;
        public const uint SUB_EVENT_LINE_LOSS = 38;
        public const uint SUB_EVENT_LINE_RESUME = 39;
        public const uint SUB_EVENT_REFERENCE_DEPTH = 40;
        public const uint SUB_EVENT_WATER_DENSITY = 41;
        public const uint SUB_EVENT_TIME_SET = 42;
        public const uint SUB_EVENT_PROBE_REMOVED = 43;
        public const uint SUB_EVENT_PROBE_ATTACHED = 44;
        public const uint SUB_EVENT_CHECK_MISSED = 45;
        public const uint SUB_EVENT_WATER_DETECT = 46;
        public const uint SUB_EVENT_LOWER_POWER_WARNING = 47;
        public const uint SUB_EVENT_START_PH_CAL = 48;
        public const uint SUB_EVENT_END_PH_CAL = 49;
        public const uint SUB_EVENT_CANCEL_PH_CAL = 50;
        public const uint SUB_EVENT_PH_CAL_VALUES = 51;
        /// <summary>
        /// The general row for 52 has plot percent 999, far above the 0 to 85 used by the other
        /// general rows. The value is stored as given, because nothing in this class checks its
        /// range.
        /// </summary>
        public const uint SUB_EVENT_BATTERY_DATA = 52;
        /// <summary>
        /// Subcodes 52 to 57 are all listed in hiddenEvents.
        /// </summary>
        public const uint SUB_EVENT_CHAN1_BURST_DATA = 53;
        public const uint SUB_EVENT_CHAN2_BURST_DATA = 54;
        public const uint SUB_EVENT_CHAN3_BURST_DATA = 55;
        public const uint SUB_EVENT_CHAN4_BURST_DATA = 56;
        public const uint SUB_EVENT_END_BURST_DATA = 57;
        public const uint SUB_EVENT_BURST_DATA = 81;
        public const uint SUB_EVENT_CAP_EXPIRY = 82;
        public const uint SUB_EVENT_PH_CAL_TIME = 74;
        public const uint SUB_EVENT_PH_CAL_BUFFERS = 75;
        public const uint SUB_EVENT_SENSOR_PLUGGED = 76;
        public const uint SUB_EVENT_SENSOR_UNPLUGGED = 77;

        /// <summary>
        /// 0xEE (238) is a subcode under EVENT_EXTENDED_EVENT and is separate from the main code
        /// EVENT_USER_EVENT. The two lead to different rows: (14, 238) and (255, 1).
        /// </summary>
        public const uint SUB_EVENT_USER_EVENT = 0xEE;

        /// <summary>
        /// Subcodes for usbEventsList rows. They reuse values from the extended set, so the same
        /// pair means something else depending on the table. With IsUSeriesLogger set, (14, 1)
        /// resolves to the Unknown1 row with a Cross icon; without it, (14, 1) resolves to the
        /// general Started row with LargeCircle. Value 6 is absent, so (14, 6) under that flag
        /// falls back to the general GoodBattery row.
        /// </summary>
        public const uint SUB_EVENT_UNKNOWN1 = 1;
        public const uint SUB_EVENT_USB_INTERVAL_CHANGE = 2;
        public const uint SUB_EVENT_USB_ALARM_EVENT = 3;
        public const uint SUB_EVENT_USB_BLOCK_COUNT = 4;
        public const uint SUB_EVENT_USB_ALARM_COUNT = 5;
        public const uint SUB_EVENT_USB_NEW_SENSOR_CAP = 7;
        public const uint SUB_EVENT_USB_EXPIRED_SENSOR_CAP = 8;
        public const uint SUB_EVENT_USB_MISSING_SENSOR_CAP = 9;
        public const uint SUB_EVENT_USB_SENSOR_DATA_TIMEOUT = 10;
        public const uint SUB_EVENT_USB_DATA_OUTSIDE_RANGE = 11;
        public const uint SUB_EVENT_USB_SENSOR_DATA_ERROR = 12;

        /// <summary>
        /// These aliases are defined from the SUB_EVENT constants, so they follow those values when
        /// this assembly is rebuilt. As C# constants, their values are copied into other assemblies
        /// at those assemblies' compile time, so any such assembly also needs a rebuild after a
        /// change.
        /// </summary>
        public const uint UX_SUB_EVENT_BATTERY_GOOD = SUB_EVENT_GOOD_BATTERY;
        public const uint UX_SUB_EVENT_BATTERY_BAD = SUB_EVENT_BAD_BATTERY;
        public const uint UX_SUB_EVENT_BUTTON_UP = SUB_EVENT_BUTTON_UP;
        public const uint UX_SUB_EVENT_BUTTON_DOWN = SUB_EVENT_BUTTON_DOWN;
        public const uint UX_SUB_EVENT_HOST_CONNECT = SUB_EVENT_HOST_CONNECTED;
        public const uint UX_SUB_EVENT_CALIBRATE_BUTTON_UP = SUB_EVENT_BTN_2_UP;
        public const uint UX_SUB_EVENT_CALIBRATE_BUTTON_DOWN = SUB_EVENT_BTN_2_DOWN;
        /// <summary>
        /// These are literals, not aliases. They equal SUB_EVENT_INTERNAL_CALIBRATION and
        /// SUB_EVENT_HOST_CALIBRATION only because the numbers happen to match.
        /// </summary>
        public const uint UX_SUB_EVENT_CALIBRATE_SOURCE_INTERNAL = 32;
        public const uint UX_SUB_EVENT_CALIBRATE_SOURCE_EXTERNAL = 33;
        public const uint UX_SUB_EVENT_CUSTOM = SUB_EVENT_CUSTOM;
        /// <summary>
        /// These main codes key the rows at the top of uX90EventsList. They equal
        /// EVENT_HOST_CONNECT, EVENT_EXT_LINE_EVT, EVENT_LINE_1_OPEN and EVENT_LINE_1_CLOSE. So (6,
        /// 0) resolves to a motor row when IsUX90Logger is set, and to the host-connect row
        /// otherwise.
        /// </summary>
        public const uint UX_LINE_1_OPEN_EVENT = 6;
        public const uint UX_LINE_1_CLOSE_EVENT = 7;
        public const uint UX_LINE_2_OPEN_EVENT = 8;
        public const uint UX_LINE_2_CLOSE_EVENT = 9;

        /// <summary>
        /// uX120EventsList keys its rows with these, so those rows keep the general subcodes 3, 4,
        /// 8 and 9.
        /// </summary>
        public const uint UX120_SUB_EVENT_BUTTON_UP = SUB_EVENT_BUTTON_UP;
        public const uint UX120_SUB_EVENT_BUTTON_DOWN = SUB_EVENT_BUTTON_DOWN;
        public const uint UX120_SUB_EVENT_CAL_BTN_UP = SUB_EVENT_BTN_2_UP;
        public const uint UX120_SUB_EVENT_CAL_BTN_DOWN = SUB_EVENT_BTN_2_DOWN;
        #endregion Constants

        #region Private Variables

        /// <summary>
        /// These are set only by the private constructor and have no setters, so a table row keeps
        /// these values for its lifetime.
        /// </summary>
        private uint EventCode, EventSubcode;
        private string EventDescription;
        private uint EventPlotPercent;
        /// <summary>
        /// The field has the same name as its enum type. Inside the class, EventIconType.X still
        /// resolves to the enum member.
        /// </summary>
        private EventIconType EventIconType;

        #endregion

        #region Constructor
        /// <summary>
        /// This leaves every row field at its default: codes 0 and 0, a null description, plot
        /// percent 0 and the default icon value. (0, 0) is also the pair of the general
        /// EVENT_BUTTON_UP row, so such an instance's codes match that row's.
        /// </summary>
        public HOBOEventTable() { }

        /// <summary>
        /// The constructor is private, so rows with content are created only by the static table
        /// initializers below. The description arrives here already resolved by GetEventString.
        /// </summary>
        private HOBOEventTable(uint eventCode, uint subEventCode, string description, uint plotPercent, EventIconType eventIconType, bool isUserEvent = false)
        {
            IsUserEvent = isUserEvent;
            EventCode = eventCode;
            EventSubcode = subEventCode;
            EventDescription = description;
            EventPlotPercent = plotPercent;
            EventIconType = eventIconType;
        }

        #endregion

        #region Getters for HOBOEvent Table
        public uint GetEventCode()
        {
            return EventCode;
        }

        public uint GetEventSubCode()
        {
            return EventSubcode;
        }

        /// <summary>
        /// This is null for an instance made by the public constructor. Table rows hold whatever
        /// the resource service returned at initialization.
        /// </summary>
        public string GetEventDescription()
        {
            return EventDescription;
        }

        public uint GetEventPlotPercent()
        {
            // The value is returned unchanged; the tables hold values from 0 up to 999.
            return EventPlotPercent;
        }

        /// <summary>
        /// Returns the stored EventIconType of the row.
        /// </summary>
        public EventIconType GetEventType()
        {
            return EventIconType;
        }

        /// <summary>
        /// Returns the shared general list itself, not a copy, and ignores this instance's own
        /// fields. Adding or removing rows through it changes what FindEventInfo finds for every
        /// caller. The three family lists cannot be reached this way.
        /// </summary>
        public List<HOBOEventTable> GetEventTableList()
        {
            return eventsList;
        }
        #endregion

        #region Searching
        /// <summary>
        /// Runs a linear search in which a family list, if chosen, is checked before the general
        /// list. The flags are tested in the order USeries, UX90, UX120, and only the first true
        /// one counts, so passing IsUSeriesLogger and IsUX120Logger together never searches
        /// uX120EventsList. For example, FindEventInfo(14, 3, IsUX90Logger: true) returns the UX90
        /// row with plot percent 0 and DownTriangleFill. FindEventInfo(14, 3) returns the general
        /// ButtonUp row with 25 and Triangle.
        /// </summary>
        public static HOBOEventTable FindEventInfo(uint eventCode, uint subEventCode, bool IsUSeriesLogger = false, bool IsUX90Logger = false, bool IsUX120Logger = false)
        {
            if (IsUSeriesLogger)
            {
                // A pair missing from this list does not end the search; control falls through to
                // the general list after the if chain.
                foreach (HOBOEventTable hOBOEvent in usbEventsList)
                {
                    // Both numbers must match, so a row with the right code but a different
                    // subcode is skipped. The first matching row in list order wins.
                    if (hOBOEvent.GetEventCode() == eventCode && hOBOEvent.GetEventSubCode() == subEventCode)
                    {
                        // This returns the shared row instance itself.
                        return hOBOEvent;
                    }
                }
            }
            else if (IsUX90Logger)
            {
                // When a pair repeats in a list, the earlier row wins. For (0xe, 0x21) this loop
                // returns the row described by HostCalibrationEventText.
                foreach (HOBOEventTable hOBOEvent in uX90EventsList)
                {
                    if (hOBOEvent.GetEventCode() == eventCode && hOBOEvent.GetEventSubCode() == subEventCode)
                    {
                        return hOBOEvent;
                    }
                }
            }
            else if (IsUX120Logger)
            {
                // uX120EventsList holds only subcodes 3, 4, 8 and 9. Any other pair for this flag
                // is answered from the general list; for example, (14, 5) gives the general
                // BadBattery row.
                foreach (HOBOEventTable hOBOEvent in uX120EventsList)
                {
                    if (hOBOEvent.GetEventCode() == eventCode && hOBOEvent.GetEventSubCode() == subEventCode)
                    {
                        return hOBOEvent;
                    }
                }
            }

            // Reached when no flag is set or the chosen family list had no match. The general list
            // holds codes 0 to 13 and 15 with subcode 0, code 14 with the extended subcodes, and
            // the pair (255, 1).
            foreach (HOBOEventTable hOBOEvent in eventsList)
            {
                if (hOBOEvent.GetEventCode() == eventCode && hOBOEvent.GetEventSubCode() == subEventCode)
                {
                    return hOBOEvent;
                }
            }

            // Null comes back for any pair that no searched list holds, such as (14, 58) or (3,
            // 1). Callers must check for null before calling getters on the result.
            return null;
        }
        #endregion Searching

        /// <summary>
        /// Gets the resource string named by the given resource key
        /// </summary>
        public static string GetEventString(ResourceKey hOBOEvent)
        {
            // Gets the resource service through NorsaFen.Current on every call and uses the key's
            // ToString() text as the lookup name. Every row in the four tables calls this during
            // static initialization. An exception thrown here therefore surfaces as a
            // TypeInitializationException on first use of the class, and the type stays unusable
            // for the rest of the process.
            return NorsaFen.Current.GetInstance<IResourceService>().GetResourceString(hOBOEvent.ToString());
        }

        #region Event Arrays

        /// <summary>
        /// This is a static field initializer, so every GetEventString call here runs once, when
        /// the type is first touched. NorsaFen.Current and its resource service must already be
        /// usable by then. The descriptions keep the strings fetched at that moment for the life of
        /// the process.
        /// </summary>
        private static List<HOBOEventTable> eventsList = new List<HOBOEventTable>(){

            new HOBOEventTable(EVENT_BUTTON_UP, 0, GetEventString(ResourceKey.EventNameEventButtonUp), 0, EventIconType.DownTriangleFill) ,
            new HOBOEventTable(EVENT_BUTTON_DOWN, 0, GetEventString(ResourceKey.EventNameEventButtonDown), 0, EventIconType.UpTriangleFill) ,
            new HOBOEventTable(EVENT_STARTED, 0, GetEventString(ResourceKey.EventNameStarted), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_STOPPED, 0, GetEventString(ResourceKey.EventNameStopped), 0, EventIconType.LargeCircle) ,
            new HOBOEventTable(EVENT_BAD_BATTERY, 0, GetEventString(ResourceKey.EventNameBadBattery), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_GOOD_BATTERY, 0, GetEventString(ResourceKey.EventNameGoodBattery), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_HOST_CONNECT, 0, GetEventString(ResourceKey.EventNameEventHostConnect), 5, EventIconType.DiamondFill) ,
            new HOBOEventTable(EVENT_EXT_LINE_EVT, 0, GetEventString(ResourceKey.EventNameEventExtLineEvt), 5, EventIconType.UpTriangle) ,
            new HOBOEventTable(EVENT_LINE_1_OPEN, 0, GetEventString(ResourceKey.EventNameEventLine1Open), 7, EventIconType.Triangle) ,
            new HOBOEventTable(EVENT_LINE_1_CLOSE, 0, GetEventString(ResourceKey.EventNameEventLine1Close), 7, EventIconType.UpTriangle) ,
            new HOBOEventTable(EVENT_LINE_2_OPEN, 0, GetEventString(ResourceKey.EventNameEventLine2Open), 9, EventIconType.Triangle) ,
            new HOBOEventTable(EVENT_LINE_2_CLOSE, 0, GetEventString(ResourceKey.EventNameEventLine2Close), 9, EventIconType.UpTriangle) ,
            new HOBOEventTable(EVENT_LINE_3_OPEN, 0, GetEventString(ResourceKey.EventNameEventLine3Open), 11, EventIconType.Triangle) ,
            new HOBOEventTable(EVENT_LINE_3_CLOSE, 0, GetEventString(ResourceKey.EventNameEventLine3Close), 11, EventIconType.UpTriangle) ,
            new HOBOEventTable(EVENT_END_OF_FILE, 0, GetEventString(ResourceKey.EventNameEndofFile), 50, EventIconType.Cross) ,

            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_HOST_CONNECTED, GetEventString(ResourceKey.EventNameHostConnected), 20, EventIconType.Diamond) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_STARTED, GetEventString(ResourceKey.EventNameStarted), 20, EventIconType.LargeCircle) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_STOPPED, GetEventString(ResourceKey.EventNameStopped), 20, EventIconType.LargeCircleFilled) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_BUTTON_UP, GetEventString(ResourceKey.EventNameButtonUp), 25, EventIconType.Triangle) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_BUTTON_DOWN, GetEventString(ResourceKey.EventNameButtonDown), 30, EventIconType.UpTriangle) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_BAD_BATTERY, GetEventString(ResourceKey.EventNameBadBattery), 15, EventIconType.UpTriangle) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_GOOD_BATTERY, GetEventString(ResourceKey.EventNameGoodBattery), 15, EventIconType.Triangle) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_SAFESHUTDOWN, GetEventString(ResourceKey.EventNameSafeShutdownLowBattery), 15, EventIconType.Cross) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_BTN_2_UP, GetEventString(ResourceKey.EventNameButton2Up), 30, EventIconType.Triangle) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_BTN_2_DOWN, GetEventString(ResourceKey.EventNameButton2Down), 30, EventIconType.UpTriangle) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_RESERVED_A, GetEventString(ResourceKey.EventNameReservedA), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_RESERVED_B, GetEventString(ResourceKey.EventNameReservedB), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_RESERVED_C, GetEventString(ResourceKey.EventNameReservedC), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_RESERVED_D, GetEventString(ResourceKey.EventNameReservedD), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_RESERVED_E, GetEventString(ResourceKey.EventNameReservedE), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CUSTOM, GetEventString(ResourceKey.EventNameCustomEvent), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_NEW_INTV, GetEventString(ResourceKey.EventNameNewInterval), 40, EventIconType.Plus) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_BLOCKCOUNT, GetEventString(ResourceKey.EventNameBlockCount), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_ALARMCOUNT, GetEventString(ResourceKey.EventNameAlarmCount), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_BEH_END, GetEventString(ResourceKey.EventNameBEHEnd), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_RESERVED_14, GetEventString(ResourceKey.EventNameReserved14), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_RESERVED_15, GetEventString(ResourceKey.EventNameReserved15), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_RESERVED_16, GetEventString(ResourceKey.EventNameReserved16), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_RESERVED_17, GetEventString(ResourceKey.EventNameReserved17), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN1_ALARM_SET, GetEventString(ResourceKey.EventNameChan1AlarmTripped), 60, EventIconType.Square) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN1_ALARM_CLEAR, GetEventString(ResourceKey.EventNameChan1AlarmCleared), 60, EventIconType.Diamond) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN2_ALARM_SET, GetEventString(ResourceKey.EventNameChan2AlarmTripped), 65, EventIconType.Square) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN2_ALARM_CLEAR, GetEventString(ResourceKey.EventNameChan2AlarmCleared), 65, EventIconType.Diamond) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN3_ALARM_SET, GetEventString(ResourceKey.EventNameChan3AlarmTripped), 70, EventIconType.Square) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN3_ALARM_CLEAR, GetEventString(ResourceKey.EventNameChan3AlarmCleared), 70, EventIconType.Diamond) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN4_ALARM_SET, GetEventString(ResourceKey.EventNameChan4AlarmTripped), 75, EventIconType.Square) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN4_ALARM_CLEAR, GetEventString(ResourceKey.EventNameChan4AlarmCleared), 75, EventIconType.Diamond) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_INTERNAL_CALIBRATION, GetEventString(ResourceKey.EventNameInternalCalibration), 80, EventIconType.Diamond) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_HOST_CALIBRATION, GetEventString(ResourceKey.EventNameHostCalibration), 80, EventIconType.Diamond) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CALIBRATION_FAILURE, GetEventString(ResourceKey.EventNameCalibrationFailure), 80, EventIconType.Cross) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_DATA_EVENT, GetEventString(ResourceKey.EventNameDataEvent), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_STARTED_OFFSET, GetEventString(ResourceKey.EventNameStartedOffset), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_NEXT_SAMPLE, GetEventString(ResourceKey.EventNameNextSample), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_LINE_LOSS, GetEventString(ResourceKey.EventNameLineLoss), 85, EventIconType.UpTriangle) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_LINE_RESUME, GetEventString(ResourceKey.EventNameLineResume), 85, EventIconType.Triangle) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_REFERENCE_DEPTH, GetEventString(ResourceKey.EventNameReferenceLevel), 85, EventIconType.Plus) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_WATER_DENSITY, GetEventString(ResourceKey.EventNameWaterDensity), 80, EventIconType.Square) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_TIME_SET, GetEventString(ResourceKey.EventNameReferenceTime), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_PROBE_REMOVED, GetEventString(ResourceKey.EventNameProbeRemoved), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_PROBE_ATTACHED, GetEventString(ResourceKey.EventNameProbeAttached), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHECK_MISSED, GetEventString(ResourceKey.EventNameCheckMissed), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_WATER_DETECT, GetEventString(ResourceKey.EventNameWaterDetect), 45, EventIconType.Square) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_LOWER_POWER_WARNING, GetEventString(ResourceKey.EventNameLowPowerWarning), 40, EventIconType.LargeCircle) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_START_PH_CAL, GetEventString(ResourceKey.EventNameStartpHCalibration), 35, EventIconType.RightTriangle) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_END_PH_CAL, GetEventString(ResourceKey.EventNameEndpHCalibration), 35, EventIconType.LeftTriangle) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CANCEL_PH_CAL, GetEventString(ResourceKey.EventNameCancelpHCalibration), 35, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_PH_CAL_VALUES, GetEventString(ResourceKey.EventNamepHCalibrationValues), 30, EventIconType.Plus) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_BATTERY_DATA, GetEventString(ResourceKey.EventNameBatteryData), 999, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN1_BURST_DATA, GetEventString(ResourceKey.EventNameChan1BurstData), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN2_BURST_DATA, GetEventString(ResourceKey.EventNameChan2BurstData), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN3_BURST_DATA, GetEventString(ResourceKey.EventNameChan3BurstData), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN4_BURST_DATA, GetEventString(ResourceKey.EventNameChan4BurstData), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_END_BURST_DATA, GetEventString(ResourceKey.EventNameEndBurstData), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_PH_CAL_TIME, GetEventString(ResourceKey.EventNamepHCalibrationTime), 55, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_PH_CAL_BUFFERS, GetEventString(ResourceKey.EventNamepHCalibrationBuffers), 45, EventIconType.Cross) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_SENSOR_PLUGGED, GetEventString(ResourceKey.EventNameSensorPlugged), 25, EventIconType.Cross) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_SENSOR_UNPLUGGED, GetEventString(ResourceKey.EventNameSensorUnplugged), 25, EventIconType.Cross) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_USER_EVENT, GetEventString(ResourceKey.EventNameUserEvent), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT,
                                SUB_EVENT_ALARM_SET,
                                GetEventString(ResourceKey.EventNameChanAlarmTripped),
                                60,
                                EventIconType.Square) ,
                                 new HOBOEventTable(EVENT_EXTENDED_EVENT,
                                SUB_EVENT_ALARM_CLEAR,
                                GetEventString(ResourceKey.EventNameChanAlarmCleared),
                                60,
                                EventIconType.Diamond) ,

            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_BURST_DATA,                             GetEventString(ResourceKey.EventNameChanBurstData),                     0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_CAP_EXPIRY,                             GetEventString(ResourceKey.EventNameCapExpired),                        0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_DLI_LOGGED,                              GetEventString(ResourceKey.MeasurementTypeDailyLightIntegral),          0, EventIconType.DiamondFill),
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_DLI_SR_LOGGED,                           GetEventString(ResourceKey.MeasurementTypeDailyLightIntegral),           0, EventIconType.DiamondFill),
            
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_WIPER_OBSTRUCTED,                        GetEventString(ResourceKey.EventNameWiperObstructed),                   10, EventIconType.DiamondFill),
            new HOBOEventTable(EVENT_EXTENDED_EVENT, SUB_EVENT_WIPER_UNOBSTRUCTED,                      GetEventString(ResourceKey.EventNameWiperUnobstructed),                  0, EventIconType.SmallCircleFill),
            
            new HOBOEventTable(EVENT_USER_EVENT, SUB_EVENT_DOWNLOAD,                                   GetEventString(ResourceKey.LabelDownloadedBy),                          50, EventIconType.Cross),
        };

        /// <summary>
        /// Rows for IsUSeriesLogger lookups, all under code 14. Static initializers run in textual
        /// order, so this list is built after eventsList on first use, and its descriptions are
        /// fixed at that moment.
        /// </summary>
        private static List<HOBOEventTable> usbEventsList = new List<HOBOEventTable>(){
            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_HOST_CONNECTED,           GetEventString(ResourceKey.EventNameHostConnected),        20, EventIconType.Diamond) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_UNKNOWN1,                 GetEventString(ResourceKey.EventNameUnknown1),             20, EventIconType.Cross) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_USB_INTERVAL_CHANGE,      GetEventString(ResourceKey.EventNameNewInterval),          40, EventIconType.Plus) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_USB_ALARM_EVENT,          GetEventString(ResourceKey.HighLowAlarmTypeLabel),         0,  EventIconType.SquareFill) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_USB_BLOCK_COUNT,          GetEventString(ResourceKey.EventNameBlockCount),           0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_USB_ALARM_COUNT,          GetEventString(ResourceKey.EventNameAlarmCount),           0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_USB_NEW_SENSOR_CAP,       GetEventString(ResourceKey.EventNameNewCap),              30, EventIconType.Triangle) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_USB_EXPIRED_SENSOR_CAP,   GetEventString(ResourceKey.EventNameExpiredCap),           30, EventIconType.LargeCircle) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_USB_MISSING_SENSOR_CAP,   GetEventString(ResourceKey.EventNameMissingCap),           30, EventIconType.Square) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_USB_SENSOR_DATA_TIMEOUT,  GetEventString(ResourceKey.EventNameDataTimeout),           30, EventIconType.Diamond) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_USB_DATA_OUTSIDE_RANGE,   GetEventString(ResourceKey.EventNameDataOutsideRange),       30, EventIconType.Star) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_USB_SENSOR_DATA_ERROR,    GetEventString(ResourceKey.EventNameDataError),           30, EventIconType.Plus) ,
        };

        /// <summary>
        /// Rows for IsUX90Logger lookups. The four motor rows share one description and the icon
        /// None, so they differ only in main codes 6 to 9. The remaining rows use code 14 and reuse
        /// general subcodes with different plot percents or icons. For example, (14, 34) has 999
        /// and DownTriangleFill here but 80 and Cross in the general list.
        /// </summary>
        private static List<HOBOEventTable> uX90EventsList = new List<HOBOEventTable>(){

            new HOBOEventTable (UX_LINE_1_OPEN_EVENT, 0,              GetEventString(ResourceKey.EventNameMotor), 0, EventIconType.None) ,   // Opening
            new HOBOEventTable (UX_LINE_1_CLOSE_EVENT, 0,             GetEventString(ResourceKey.EventNameMotor), 0, EventIconType.None) ,    // Opened
            new HOBOEventTable (UX_LINE_2_OPEN_EVENT, 0,              GetEventString(ResourceKey.EventNameMotor), 0, EventIconType.None) ,    // Closing
            new HOBOEventTable (UX_LINE_2_CLOSE_EVENT, 0,             GetEventString(ResourceKey.EventNameMotor), 0, EventIconType.None) ,    // Closed

            new HOBOEventTable (EVENT_EXTENDED_EVENT, SUB_EVENT_CALIBRATION_FAILURE, GetEventString(ResourceKey.EventNameCalibrationFailure), 999, EventIconType.DownTriangleFill) ,
            new HOBOEventTable (0xe, 0,                               GetEventString(ResourceKey.EventNameHostConnected), 20, EventIconType.Diamond) ,
            new HOBOEventTable (0xe, 0x21,                            GetEventString(ResourceKey.HostCalibrationEventText), 80, EventIconType.Diamond) ,
            new HOBOEventTable (0xe, 3,                               GetEventString(ResourceKey.EventNameButtonUp), 0, EventIconType.DownTriangleFill) ,
            new HOBOEventTable (0xe, 4,                               GetEventString(ResourceKey.EventNameButtonDown), 0, EventIconType.UpTriangleFill) ,
            new HOBOEventTable (0xe, 5,                               GetEventString(ResourceKey.EventNameBadBattery), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable (0xe, 6,                               GetEventString(ResourceKey.EventNameGoodBattery), 0, EventIconType.SmallCircleFill) ,
            new HOBOEventTable (0xe, 8,                               GetEventString(ResourceKey.EventNameButton2Up), 30, EventIconType.Triangle) ,
            new HOBOEventTable (0xe, 9,                               GetEventString(ResourceKey.EventNameButton2Down), 30, EventIconType.UpTriangle) ,
            new HOBOEventTable (0xe, 0x20,                            GetEventString(ResourceKey.EventInternalCalibrationText), 30, EventIconType.DownTriangle) ,
            new HOBOEventTable (0xe, 0x21,                            GetEventString(ResourceKey.EventNameHostCalibration), 80, EventIconType.Diamond) ,
       };

        /// <summary>
        /// Rows for IsUX120Logger lookups, using the same pairs as the general ButtonUp,
        /// ButtonDown, Button2Up and Button2Down rows but with other descriptions. For subcodes 3
        /// and 4 these rows give plot percent 0 and filled triangles, where the general rows have
        /// 25 and 30.
        /// </summary>
        private static List<HOBOEventTable> uX120EventsList = new List<HOBOEventTable>(){
            new HOBOEventTable (EVENT_EXTENDED_EVENT, UX120_SUB_EVENT_BUTTON_UP,      GetEventString(ResourceKey.EventNameStartStopButtonUp),     0, EventIconType.DownTriangleFill) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, UX120_SUB_EVENT_BUTTON_DOWN,    GetEventString(ResourceKey.EventNameStartStopButtonDown),   0, EventIconType.UpTriangleFill) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, UX120_SUB_EVENT_CAL_BTN_UP,     GetEventString(ResourceKey.EventNameNextClearButtonUp),    30, EventIconType.Triangle) ,
            new HOBOEventTable (EVENT_EXTENDED_EVENT, UX120_SUB_EVENT_CAL_BTN_DOWN,   GetEventString(ResourceKey.EventNameNextClearButtonDown),  30, EventIconType.UpTriangle) ,
        };
        #endregion


        /// <summary>
        /// Each pair is (main code, subcode), the same order FindEventInfo takes its arguments in,
        /// and every entry here uses code 14. The list is public, static and not readonly, so any
        /// code can add to it or replace it. It is built after the four tables during type
        /// initialization.
        /// </summary>
        public static List<(uint, uint)> hiddenEvents = new List<(uint, uint)>()
        {
            (EVENT_EXTENDED_EVENT, SUB_EVENT_DATA_EVENT),          // Occurs in the middle of other events, causing message 6953.
            (EVENT_EXTENDED_EVENT, SUB_EVENT_BATTERY_DATA),        // Showing the burst data is more important than the battery data, so we hide the battery data.
            (EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN1_BURST_DATA),    // Hide burst data events.
            (EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN2_BURST_DATA),
            (EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN3_BURST_DATA),
            (EVENT_EXTENDED_EVENT, SUB_EVENT_CHAN4_BURST_DATA),
            (EVENT_EXTENDED_EVENT, SUB_EVENT_END_BURST_DATA),
            (EVENT_EXTENDED_EVENT, SUB_EVENT_PH_CAL_TIME),         // Hidden events that are only in the middle of extended pH events (never extended events that stand alone).
            (EVENT_EXTENDED_EVENT, SUB_EVENT_CUSTOM)               // Not considered an event in the Interface; it draws a custom event (a small circle) in the Reporting view rather than the standard push-pin.
        };
    }
}
