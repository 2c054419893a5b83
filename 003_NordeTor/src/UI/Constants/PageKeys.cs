/*
 * Defines page and popup identifiers as string constants, so code refers to a screen through a
 * compile-time name instead of repeating its literal. Most values equal their constant's name; the
 * exceptions are commented below and must be matched by value, not by name. These are const
 * fields, so their values are copied into each assembly that uses them at compile time, and
 * changing a value needs those assemblies rebuilt.
 */
namespace NordeTor.UI.Constants
{
    /// <summary>
    /// Has only const members, which are read through the type name, so no instance is needed.
    /// </summary>
    public class PageKeys
    {
        /// <summary>
        /// Values are compared as ordinary case-sensitive strings under C#'s default equality, so a
        /// key must match exactly.
        /// </summary>
        public const string Home = "Home";
        public const string HOBOFileViewer = "HOBOFileViewer";
        public const string Devices = "Devices";
        public const string Settings = "Settings";
        /// <summary>
        /// The value adds a "Page" suffix that the constant's name lacks.
        /// </summary>
        public const string FullScreenWidget = "FullScreenWidgetPage";
        public const string HelpAbout = "HelpAbout";
        public const string DevicesDetails = "DevicesDetails";
        public const string UserGuide = "UserGuide";
        public const string OnlineSupport = "OnlineSupport";
        public const string ContactInformation = "ContactInformation";
        public const string SupportedDevices = "SupportedDevices";
        /// <summary>
        /// Most keys from here down end in Popup. A few, such as DashboardSensorSelectorPage,
        /// DataFilePickerPage and ReleaseNotesPageMac, end in Page or carry a platform suffix.
        /// </summary>
        public const string SensorAlarmPopup = "SensorAlarmPopup";
        public const string SensorConfigurationPopup = "SensorConfigurationPopup";
        public const string OptionSelectPopup = "OptionSelectPopup";
        public const string TimerPopup = "TimerPopup";
        public const string StartLoggingPopup = "StartLoggingPopup";
        public const string StopLoggingPopup = "StopLoggingPopup";
        public const string WaterParametersPopup = "WaterParametersPopup";
        public const string CO2AltitudeSettingsPopup = "CO2AltitudeSettingsPopup";
        public const string PasswordPopup = "PasswordPopup";
        public const string LoggingModePopup = "LoggingModePopup";
        public const string StopLoggerCmdBtnRestartPopup = "StopLoggerCmdBtnRestartPopup";
        public const string StopLoggerCmdPopup = "StopLoggerCmdPopup";
        /// <summary>
        /// The value is "DialogPage", not "DialogPopup".
        /// </summary>
        public const string DialogPopup = "DialogPage";
        public const string EventsAndAxesPopup = "EventsAndAxesPopup";
        public const string ExportTypePopup = "ExportTypePopup";
        public const string DevicesFilterPopup = "DevicesFilterPopup";
        public const string NetworkSettingsPopup = "NetworkSettingsPopup";
        public const string OrderByPopup = "OrderByPopup";
        public const string TimeZonePopup = "TimeZonePopup";
        public const string HobolinkAccountPopup = "HobolinkAccountPopup";
        public const string HoboAccountPopupWinUI = "HoboAccountPopupWinUI";
        public const string DynamicSensorsPopup = "DynamicSensorsPopup";
        public const string SensorRangesPopup = "SensorRangesPopup";
        public const string MultipleOptionsPopup = "MultipleOptionsPopup";
        public const string UploadReadoutFileQueuePopup = "UploadReadoutFileQueuePopup";
        public const string HOBOFileDeviceDetailsPopup = "HOBOFileDeviceDetailsPopup";
        public const string FilePickerViewPopup = "FilePickerViewPopup";
        /// <summary>
        /// The value writes "Wifi" with a lower-case f, unlike the constant's name, and default
        /// string equality tells the two apart.
        /// </summary>
        public const string WiFiConfigPopup = "WifiConfigPopup";
        public const string EthernetConfigPopup = "EthernetConfigPopup";
        public const string DevicePasswordPopup = "DevicePasswordPopup";
        public const string DashboardSensorSelectorPopup = "DashboardSensorSelectorPopup";
        /// <summary>
        /// Differs from DashboardSensorSelectorPopup only in its suffix, so the two are separate
        /// keys.
        /// </summary>
        public const string DashboardSensorSelectorPage = "DashboardSensorSelectorPage";
        public const string MultipleLoggingIntervalPopup = "MultipleLoggingIntervalPopup";
        public const string WaterParameterInfoPopup = "WaterParameterInfoPopup";
        public const string ReferenceTimeSelectionPopup = "ReferenceTimeSelectionPopup";
        public const string BulkConfigurationSelectLoggerPopup = "BulkConfigurationSelectLoggerPopup";
        public const string GroupSummaryPopup = "GroupSummaryPopup";
        public const string RootFolderSelectorPopup = "RootFolderSelectorPopup";
        public const string DataFilePickerPage = "DataFilePickerPage";
        public const string ExportAndSharePopup = "ExportAndSharePopup";
        public const string DeveloperReadoutOptionsPopup = "DeveloperReadoutOptionsPopup";
        public const string ConfigPasswordPopup = "ConfigPasswordPopup";
        public const string ActivateDataPlanPopup = "ActivateDataPlanPopup";
        /// <summary>
        /// Distinct from ActivateDataPlanPopup, so the two keys never collide.
        /// </summary>
        public const string ActivateDataPlanPopupWinUI = "ActivateDataPlanPopupWinUI";
        /// <summary>
        /// The value repeats the word, reading "OAuthPopupPopup".
        /// </summary>
        public const string OAuthPopup = "OAuthPopupPopup";
        public const string ConductivityCalibrationPopup = "ConductivityCalibrationPopup";
        public const string MBUSWaterDepthCalibrationPopup = "MBUSWaterDepthCalibrationPopup";
        public const string DOPercentSaturationCalibrationPopup = "DOPercentSaturationCalibrationPopup";
        public const string DOConcentrationCalibrationPopup = "DOConcentrationCalibrationPopup";
        public const string WaterLevelAssistantPopup = "WaterLevelAssistantPopup";
        public const string ConductivityAssistantPopup = "ConductivityAssistantPopup";
        public const string PSCAssistantPopup = "PSCAssistantPopup";
        public const string SwitchOrganizationPopup = "SwitchOrganizationPopup";
        public const string BulkConfigurationNGHLPopup = "BulkConfigurationNGHLPopup";
        /// <summary>
        /// The value drops the letter e from the constant's name: "BulkConfigurLoggersPopup".
        /// </summary>
        public const string BulkConfigureLoggersPopup = "BulkConfigurLoggersPopup";
        public const string UsbDOAssistantPopup = "UsbDOAssistantPopup";
        public const string U26DOCalibrationPopup = "U26DOCalibrationPopup";
        public const string BulkDownloadLoggersPopup = "BulkDownloadLoggersPopup";
        /// <summary>
        /// Separate from BulkDownloadLoggersPopup, because the Mac suffix is part of the value.
        /// </summary>
        public const string BulkDownloadLoggersMacPopup = "BulkDownloadLoggersMacPopup";
        public const string ReleaseNotesPageMac = "ReleaseNotesPageMac";
        /// <summary>
        /// Distinct from WaterParameterInfoPopup by its Winui infix.
        /// </summary>
        public const string WaterParameterInfoWinuiPopup = "WaterParameterInfoWinuiPopup";
        public const string PARUserCalibrationFactorPopup = "PARUserCalibrationFactorPopup";
        public const string VelravikCalibrationConstantPopup = "VelravikCalibrationConstantPopup";
        /// <summary>
        /// Distinct from PARUserCalibrationFactorPopup above, despite the similar name.
        /// </summary>
        public const string UserCalibrationFactorInfoPopup = "UserCalibrationFactorInfoPopup";
        /// <summary>
        /// Holds the same string as VelravikCalibrationConstantPopup, so both constants look up one
        /// and the same entry.
        /// </summary>
        public const string PARVelravikCalibrationConstantPopup = "VelravikCalibrationConstantPopup";
        /// <summary>
        /// This key and the next end in "PopUp" with a capital U, unlike the others, and their
        /// values keep that spelling exactly.
        /// </summary>
        public const string KwhScalingAssistantPopUp = "KwhScalingAssistantPopUp";
        public const string PulseScalingAssistantPopUp = "PulseScalingAssistantPopUp";
        /// <summary>
        /// Distinct from DevicePasswordPopup, ConfigPasswordPopup and PasswordPopup, each of which
        /// is a key of its own.
        /// </summary>
        public const string DeveloperToolPasswordPopup = "DeveloperToolPasswordPopup";
        /// <summary>
        /// Every value in this class is unique except the pair noted above, which share one string.
        /// </summary>
        public const string WelcomePopup = "WelcomePopup";

    }
}
