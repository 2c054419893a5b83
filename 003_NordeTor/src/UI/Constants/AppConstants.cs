using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace NordeTor.UI.Constants
{
    /// <summary>
    /// Shared strings, limits and chart colours. Most members are const. The window members and a
    /// few static strings are settable at runtime and are shared by the whole process.
    /// </summary>
    public static class AppConstants
    {
        public const string USER_GUIDE_URL = "http://www.vendor.example/hoboconnect/";
        public const string LICENSE_LEGAL_URL = "http://www.vendor.example/corporate/legal/software-license-agreement";
        public const string PRIVACY_POLICY_URL = "http://www.vendor.example/corporate/legal/privacy-policy";
        public const string HOBOLINK_CREATE_ACCOUNT = "https://www.hosted-service.example/new";
        public const string NG_DEV_HOBOLINK_CREATE_ACCOUNT = "https://dev.cloud-platform.example/users/register";
        public const string NG_STG_HOBOLINK_CREATE_ACCOUNT = "https://stg.cloud-platform.example/users/register";
        public const string NG_PROD_HOBOLINK_CREATE_ACCOUNT = "https://cloud-platform.example/users/register";

        public const string PURCHASE_DATA_PLAN_URL = "https://www.vendor.example/products/software/mx-data-plans";

        /// <summary>
        /// Produces a leading space, then the date with literal hyphens and the time with
        /// underscores. Colons are avoided because Windows does not allow them in file names.
        /// Appended to a name, the result keeps a space before the timestamp.
        /// </summary>
        public const string FILE_NAME_FORMAT = " yyyy-MM-dd HH_mm_ss";
        /// <summary>
        /// Also begins with a space. In .NET custom formats, "/" and ":" are the culture's date and
        /// time separators, so they come out as slash and colon only under cultures such as
        /// InvariantCulture that use those characters.
        /// </summary>
        public const string DATE_TIME_FORMAT = " yyyy/MM/dd HH:mm:ss";
        public const string FILE_EXTENSION = ".hobo";
        /// <summary>
        /// ".rxhobo" does not end with ".hobo", so a check against FILE_EXTENSION alone does not
        /// pick up these files.
        /// </summary>
        public const string RX_FILE_EXTENSION = ".rxhobo";
        public const string EMAIL_BODY = "Hello,\n I am attaching the log files. \n Thanks.";
        public const string EMAIL_SUBJECT = "Telnotro log files";
        public const string HOBO_LOGS_FILE_PREFIX = "HOBOconnectLogs";
        public const string TELNOTRO_TECHNICAL_SUPPORT_EMAIL_ADDRESS = "support@vendor.example";
        public const string CustomiztionMethod = "Customize";

        // I/O Folders, Files, Keys
        public const string LOGFILENAME = "HOBOconnect.log";
#if WINDOWS
        public static MauiWinUIWindow window { get; set; }
#endif
        /// <summary>
        /// Starts false and is shared by every caller in the process.
        /// </summary>
        public static bool is_window_active { get; set; } = false;
        public const string TEMPLOG_FOLDER = "TempLogs";
        public const string CONFIG_TIMEZONE = "TimeZone_";
        public const string READING_INCORRECT = "--";
        public const string ABBREVIAION_SHORT = "Abbvr";
        public const string TYPE_MEASUREMENT = "TYPE_";
        public const string ACVOLTAGE_MEASUREMENT = "ACVoltage";
        public const string DEVICE_CONFIG_SECTION_DEPLOYMENT_INFO = "DeploymentInfo";
        public const string DEVICE_CONFIG_SECTION_WIPER_DEPLOYMENT_INFO = "WiperDeploymentInfo";

        public const string DEVICE_CONFIG_SECTION_LOGGING_SETUP = "LoggingSetup";
        public const string DEVICE_CONFIG_SECTION_WIPER_SETUP = "WiperSetup"; 
        public const string DEVICE_CONFIG_SECTION_SENSOR = "Sensor";

        //Additional sections to Config logging
        public const string DEVICE_CONFIG_SECTION_ALARM_SETTINGS = "AlarmSettings";
        public const string DEVICE_CONFIG_SECTION_GATEWAY_INFO = "GatewayInfo";
        public const string DEVICE_CONFIG_SECTION_ETHERNET_SETTING = "EthernetSetting";
        public const string DEVICE_CONFIG_SECTION_WIFI_SETTING = "WifiSetting";
        public const string XLSX_FOLDER_NAME = "XLSXs";
        public const string CSV_FOLDER_NAME = "CSVs";
        public const string EXPORT_ZIP_FOLDERNAME = "ExportedFiles";
        public const string EXPORT_FILENAME = "ExportedFiles.zip";
        public const int ImportFileRequestCode = 10004;
        /// <summary>
        /// 15 × 1024 × 1024 = 15728640 bytes.
        /// </summary>
        public const int TOTAL_FILES_LIMIT = 15728640; //15MB
        /// <summary>
        /// 20 × 1024 × 1024 = 20971520 bytes. Both values fit in int.
        /// </summary>
        public const int ZIP_FILE_LIMIT = 20971520; //20MB
        public const string DEVICE_CONFIG_SECTION_CONFIGURATION_LOCK = "ConfigurationLock";
        public const string DEVICE_CONFIG_SECTION_HOBOLINK_INTEGRATION = "HoboLinkIntegration";

        public const string EmptyLoggerPassword = "~";

        //MAUI Popup Page commands
        public const string READOUT_LOGGER = "Readout";
        public const string CONFIGURE_LOGGER = "Configure";
        public const string CLEAR_AU_ALARMS = "ClearAudibleAlarm";
        public const string START_STOP_LOGGER = "StartStopLogger";
        public const string LIVE_DATA = "LiveData";
        public const string ADD_FAVORITE = "AddToFav";
        public const string CALIBRATE_LOGGER = "CalibrateLogger";
        public const string FIRMWARE_UPDATE = "FirmwareUpdate";
        public const string LOCK_UNLOCK_LOGGER = "LockUnlockLogger";
        public const string ILLUMINATE_LOGGER = "IlluminateLogger";
        public const string BEEP_LOGGER = "BeepLogger";
        public const string CLEAR_LOGGER_ALARMS = "ClearLoggerAlarms";
        public const string RECOVER_LOGGER = "RecoverLogger";
        public const string CONFIGURE_WIFI = "ConfigureWifi";
        public const string CONFIGURE_ETHERNET = "ConfigureEthernet";
        public const string CONFIGURE_CELL = "ConfigureCell";
        public const string CHANGE_HOBOLINK_HOST = "ChangeHobolinkHost";

        /// <summary>
        /// Series colours, picked by index through GetColor. The array is not readonly, and with 17
        /// entries index 17 wraps back to Black.
        /// </summary>
        private static Color[] LINE_COLORS = new Color[]
        {
            Colors.Black,
            Color.FromHex("#FF0000"),
            Color.FromHex("#00FF00"),
            Color.FromHex("#0000FF"),
            Color.FromHex("#A52A2A"),
            Color.FromHex("#FF8C00"),
            Color.FromHex("#FF0066"),
            Color.FromHex("#663300"),
            Color.FromHex("#FF4500"),
            Color.FromHex("#660066"),
            Color.FromHex("#FFCC1B"),
            Color.FromHex("#009999"),
            Color.FromHex("#DC143C"),
            Color.FromHex("#009999"),
            Color.FromHex("#ADFF2F"),
            Color.FromHex("#FF00FF"),
            Color.FromHex("#8B008B")
        };

        /// <summary>
        /// i must be zero or more. C# % keeps the sign of i, so -1 % 17 is -1 and the array access
        /// throws. For i = 18 the colour is entry 1.
        /// </summary>
        public static Color GetColor(int i)
        {   
            Color color = LINE_COLORS[i % LINE_COLORS.Length];
            // Black is replaced by the PrimaryTextColor resource. This needs Application.Current
            // to be set and that key present; without either, the lookup throws.
            if (color == Colors.Black)
            {
                return (Color)Application.Current.Resources["PrimaryTextColor"];

            }
            return color;
        }

        /// <summary>
        /// Field capacity is bounded from 0.01 to 1.0. These are decimal, so comparisons against
        /// the bounds involve no binary rounding.
        /// </summary>
        public const decimal FieldCapacityMinimum = 0.01m;
        public const decimal FieldCapacityMaximum = 1.0m;
        public const int WeakMobileBatteryThreashold = 25;
        public const int WeakLoggerBatteryThreashold = 25;
        public const int WeakBLESignalStrengthThreashold = 25;
        public const int WeakWiFiSignaleStrengthThreashold = 25;
        /// <summary>
        /// 300 s is 5 minutes.
        /// </summary>
        public const int ConnectedTimoutTimeInSeconds = 300;
        /// <summary>
        /// 21600 s is 6 hours, that is 72 times the shorter timeout.
        /// </summary>
        public const int ConnectedTimoutLongTimeInSeconds = 21600;
        public const double MaximumNumberOfSamplesFor2001 = 35592;
        public const double LocationNotAvailableValue = 1002;
        public const double LocationPermissionDeniedValue = 1001;
        public const string PDFMasterPassword = "<PDF_MASTER_PASSWORD>";
        public const string LocalDBPassword = "<LOCAL_DB_PASSWORD>";
        public const string QuickStartGuideUrl = "https://vendor.example/resources/mx-data-logger-guide/";
        public const string DatabaseName = "hoboconnect.db";
        public const string DEVELOPMENT_READOUT_LOGGER = "DevelopmentReadout";
        public const string COMMAND_UTILITY_START = "StartCommandUtility";
        public const string FORCED_FW = "ForcedFirmware";
        public const string WRITE_LOGGER = "WriteLogger";
        public const string WRITE_CURRUPT_HEADER = "WriteCurruptHeader";
        public const string WRITE_MANF_HEADER = "WriteManfHeader";
        public const string DUMP_RAW_HEADER = "DumpRawHeader";
        public const string ENUMERATE_DEVICE = "EnumerateDevice";
        public const string RESET_ATTACHED_DEVICE = "ResetAttachedDevice";
        public const string RESET = "Reset";
        public const string RESET_PASSWORD_PROTECT_CONFIG = "ResetPasswordProtectConfig";
        public const string DEVELOPMENT_ERASE_SHUTTLE_HEADER = "DevelopmentEraseShuttleHeader";
        public const string DEVELOPMENT_SHUTTLE_DATETIME_HELPER = "DevelopmentShuttleDatetimeHelper";
        public const string DEVELOPMENT_SHUTTLE_DELAY_FIX = "DevelopmentShuttleDelayFix";
        public const string MBUS_CONDUCTIVITY_CALIBRATION = "MBUSConductivityCalibration";
        public const string MBUS_WATERLEVEL_CALIBRATION = "MBUSWaterLevelCalibration";
        public const string MBUS_RESET_USER_CALIBRATION = "MBUSResetUserCalibration";
        /// <summary>
        /// This is a static field, not const, so it can be reassigned at runtime. The leading dot
        /// hides the folder from default listings on Unix-like file systems.
        /// </summary>
        public static string ReadoutUploadQueueFolderName = ".ReadoutUploadQueue";
        public static string DataGapHoboFilesFolderName = "DataGapHoboFiles";
        public const string STARTLOGGERWITHDEFAULTLOGGER = "StartLoggerWithDefaultProfile";
        /// <summary>
        /// Also static rather than const. Assigning a new value changes it for every later reader.
        /// </summary>
        public static string DEGREE = "°";
        public const string DO_PERCENT_SATURATION_CALIBRATION = "DOPercentSaturationCalibration";
        public const string DO_CONCENTRATION_CALIBRATION = "DOConcentrationCalibration";
        public const string ShuttleDownloadFile = "shuttleDownloadFile";
        public const string ShuttleStart = "shuttleStart";
        public const string ShuttleSyncClock = "shuttleSyncClock";
        public const string ShuttleReadoutFolder = "ShuttleReadout";
        public const string ConnectedDevicesString = "ConnectedDevices";
        public const string PAR_USER_FACTOR_CALIBRATION = "PARUserFactorCalibration";
        public static string PARVelravikCalibConstantUnits = "(microamps per 1000 umol s⁻¹ m⁻²)";
        public static string SRVelravikCalibConstantUnits = "(watts m⁻²)";
        public const string Velravik_Calibration_Constant = "VelravikCalibrationConstant";
        public const string RXDownload = "RXDownload";

        //Api request keys
        public const string NGHLUserAccessToken = "access_token";
        public const string NGHLUserFirstName = "firstName";
        public const string NGHLUserLastName = "lastName";
        public const string NGHLCurrentOrg = "org";
        public const string NGHLUserUuid = "uuid";
        public const string NGHLCurrentOrgUuid = "org_uuid";
        public const double NGHLAuthenticationTimeOut = 600000;

        //Data Plan
        public const string DataPlanPurchasePermission = "hl-dataplans.subscriptions.PURCHASE_MX";
        /// <summary>
        /// A day count, not a TimeSpan. Callers convert it themselves.
        /// </summary>
        public const int DataPlanExpireDays = 60;
        public const string PrivacyPolicyUrl = "https://www.vendor-group.example/corp/privacy-policy";
        public const string RxSTMProcessorDeviceHwVersion = "A.2";
    }
}
