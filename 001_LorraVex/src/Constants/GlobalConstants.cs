namespace LorraVex.Constants
{
    public static class GlobalConstants
    {
        /// <summary>
        /// Path where hex info files are stored.
        /// </summary>
        public const string PackagePath = "Packages";

        /// <summary>
        /// Path where preferences are stored.
        /// </summary>
        public const string UserNamePath = @"User Name\";

        /// <summary>
        /// The app's package name; AppPacakageNamePath is this name plus the package suffix.
        /// </summary>
        public const string PreferencePath = "com.veltetec.HOBOconnect";

        public const string AppPacakageNamePath = "com.veltetec.HOBOconnect_9zz4h110yvjzm";

        public const string LocalStatePath = "LocalState";

        /// <summary>
        /// The date time format
        /// </summary>
        public const string DateTimeFormat = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// The date format.
        /// </summary>
        public const string DateFormat = "MM/dd/yyyy";

        /// <summary>
        /// The date time format used when plotting with the HOBOLink options.
        /// </summary>
        public const string HOBOLinkDateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Serial-number prefixes that the PAR, SR and UWPAR Velravik calibration-constant lookups
        /// compare against.
        /// </summary>
        public static string PARVelravikCalibConstantSerialNumberPredecessor = "Q";

        public static string SRVelravikCalibConstantSerialNumberPredecessor = "PY";

        public static string UWPARVelravikCalibConstantSerialNumberPredecessor = "UQH-";

        public const string YearFirstDateFormat = "yyyy/MM/dd";

        /// <summary>
        /// Company ID 0xC5 (197 in decimal), the same value as ONSET_COMPANY_ID in the scanner.
        /// </summary>
        public const byte VelteTecanyID = 0xC5;
    }
}
