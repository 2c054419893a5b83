/*
 * Wraps the MAUI default key-value preference store as static typed properties. Each property is
 * keyed by its own name through nameof and returns a fixed default when nothing is stored. Every
 * get and set goes straight to the store, with no caching. UploadData and Units also publish an
 * ApplicationSettingsChangedMessage through GalraLio.AppMessenger, and Units also passes the new
 * value to NorsaFen.Current. Enum-valued settings are stored as ints and cast on read.
 * TimeZoneIdForConfiguration is derived from the device time zone unless SetTimeZoneAutomatically
 * is false.
 */
using Microsoft.Maui.Storage;

using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;

using LorraVex;
using LorraVex.Enums;
using LorraVex.Utilities;

namespace NordeTor.UI.Utilities;

/// <summary>
/// This is a facade class for accessing application setting data
/// </summary>
public class Preferences
{
    /// <summary>
    /// This is the default chunk size used when uploading data
    /// </summary>
    public const int DefaultUploadDataChunkSize = 100000;

    /// <summary>
    /// Because this is expression-bodied, it reads Preferences.Default on each access. The fully
    /// qualified name is needed because this class's own name, Preferences, hides the MAUI type.
    /// </summary>
    protected static IPreferences AppSettings => Microsoft.Maui.Storage.Preferences.Default;

    /// <summary>
    /// Keys come from nameof, so renaming any of these properties changes its stored key, and
    /// values saved under the old name are no longer read.
    /// </summary>
    public static bool UploadData
    {
        // Defaults to true when the key has never been written.
        get { return AppSettings.Get<bool>(nameof(UploadData), true); }
        set {
            AppSettings.Set<bool>(nameof(UploadData), value);
            // The message is published after the value is stored, so subscribers that read
            // UploadData in their handler see the new value.
            GalraLio.AppMessenger.Publish(new ApplicationSettingsChangedMessage(nameof(UploadData)));
        }
    }

    public static bool CompressUploadData
    {
        get { return AppSettings.Get<bool>(nameof(CompressUploadData), true); }
        // Defaults to true. Unlike UploadData, changing this sends no message, so listeners learn
        // of it only by reading again.
        set { AppSettings.Set<bool>(nameof(CompressUploadData), value); }
    }

    public static bool UWPBypassLoggingIntervals
    {
        get { return AppSettings.Get<bool>(nameof(UWPBypassLoggingIntervals), false); }
        set { AppSettings.Set<bool>(nameof(UWPBypassLoggingIntervals), value); }
    }

    public static bool UWPLogBatteryData
    {
        get { return AppSettings.Get<bool>(nameof(UWPLogBatteryData), false); }
        set { AppSettings.Set<bool>(nameof(UWPLogBatteryData), value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the filter out timing duplicates.
    /// </summary>
    /// <value><c>true</c> if filter out timing duplicates; otherwise, <c>false</c>.</value>
    public static bool FilterOutDuplicateData
    {
        // Defaults to true until explicitly turned off.
        get { return AppSettings.Get<bool>(nameof(FilterOutDuplicateData), true); }
        set { AppSettings.Set<bool>(nameof(FilterOutDuplicateData), value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the upload in chunks of 100k records
    /// </summary>
    /// <value><c>true</c> if upload in chunks; otherwise, <c>false</c>.</value>
    public static bool UploadInChunks
    {
        // Defaults to true. The size of each chunk comes from UploadDataChunkSize.
        get { return AppSettings.Get<bool>(nameof(UploadInChunks), true); }
        set { AppSettings.Set<bool>(nameof(UploadInChunks), value); }
    }

    /// <summary>
    /// Setting to determine what chunk size for data to upload. The default will be 100k
    /// </summary>
    /// <value>Max number of records in a chunk</value>
    public static int UploadDataChunkSize
    {
        // Defaults to DefaultUploadDataChunkSize (100000). The setter has no range check, so zero
        // or a negative number is stored and returned as given.
        get { return AppSettings.Get<int>(nameof(UploadDataChunkSize), DefaultUploadDataChunkSize); }
        set { AppSettings.Set<int>(nameof(UploadDataChunkSize), value); }
    }

    public static int UploadType
    {
        // Stored as a plain int that defaults to 0. No value is checked on set.
        get { return AppSettings.Get<int>(nameof(UploadType), 0); }
        set { AppSettings.Set<int>(nameof(UploadType), value); }
    }

    public static bool WifiOnly
    {
        get { return AppSettings.Get<bool>(nameof(WifiOnly), false); }
        set { AppSettings.Set<bool>(nameof(WifiOnly), value); }
    }

    public static int Units
    {
        // Defaults to 1. The setter casts the stored int to SDKUnits.
        get { return AppSettings.Get<int>(nameof(Units), 1); }
        set {
            // This compares against the currently stored value through the getter, so assigning
            // the same value writes nothing, publishes nothing and does not call UpdateAppUnits.
            // For example, setting 1 when nothing is stored is a no-op, because the default is
            // already 1.
            if (Units != value)
            {
                AppSettings.Set<int>(nameof(Units), value);
                // Publishing comes after the write, so handlers that read Units get the new value.
                GalraLio.AppMessenger.Publish(new ApplicationSettingsChangedMessage(nameof(Units)));
                // The int is cast to SDKUnits with no check that it names a defined member, so any
                // int reaches UpdateAppUnits.
                NorsaFen.Current.UpdateAppUnits((SDKUnits)value);
            }
        }
    }

    public static bool SetTimeZoneAutomatically
    {
        // Defaults to true. While this is true, TimeZoneIdForConfiguration ignores its stored
        // value.
        get { return AppSettings.Get<bool>(nameof(SetTimeZoneAutomatically), true); }
        set { AppSettings.Set<bool>(nameof(SetTimeZoneAutomatically), value); }
    }

    public static bool EnableLogging
    {
        get { return AppSettings.Get<bool>(nameof(EnableLogging), false); }
        set { AppSettings.Set<bool>(nameof(EnableLogging), value); }
    }

    public static bool EnableAnalytics
    {
        get { return AppSettings.Get<bool>(nameof(EnableAnalytics), false); }
        set { AppSettings.Set<bool>(nameof(EnableAnalytics), value); }
    }

    public static bool AppTiltDisplay
    {
        get { return AppSettings.Get<bool>(nameof(AppTiltDisplay), false); }
        set { AppSettings.Set<bool>(nameof(AppTiltDisplay), value); }
    }

    public static bool DisableVisualWarnings
    {
        get { return AppSettings.Get<bool>(nameof(DisableVisualWarnings), false); }
        set { AppSettings.Set<bool>(nameof(DisableVisualWarnings), value); }
    }

    public static bool SoundWarnings
    {
        get { return AppSettings.Get<bool>(nameof(SoundWarnings), false); }
        set { AppSettings.Set<bool>(nameof(SoundWarnings), value); }
    }

    public static bool ShareLogsWith
    {
        get { return AppSettings.Get<bool>(nameof(ShareLogsWith), false); }
        set { AppSettings.Set<bool>(nameof(ShareLogsWith), value); }
    }

    public static bool ShareLogsWithModem
    {
        get { return AppSettings.Get<bool>(nameof(ShareLogsWithModem), false); }
        set { AppSettings.Set<bool>(nameof(ShareLogsWithModem), value); }
    }

    public static bool ShareLogsWithReferrer
    {
        get { return AppSettings.Get<bool>(nameof(ShareLogsWithReferrer), false); }
        set { AppSettings.Set<bool>(nameof(ShareLogsWithReferrer), value); }
    }

    public static bool AllowEmailLogs
    {
        get { return AppSettings.Get<bool>(nameof(AllowEmailLogs), false); }
        set { AppSettings.Set<bool>(nameof(AllowEmailLogs), value); }
    }

    public static bool AutoDeleteOldLogs
    {
        get { return AppSettings.Get<bool>(nameof(AutoDeleteOldLogs), false); }
        set { AppSettings.Set<bool>(nameof(AutoDeleteOldLogs), value); }
    }

    /// <summary>
    /// The orientations the app follows, stored as the int value of OrientationMode (All when
    /// unset).
    /// </summary>
    public static int OrientationMode
    {
        // Stored as an int, and the value is not validated on set.
        get { return AppSettings.Get<int>(nameof(OrientationMode), 0); }
        set { AppSettings.Set<int>(nameof(OrientationMode), value); }
    }

    /// <summary>
    /// The orientation a locked page is shown in, stored as the int value of PageOrientationType
    /// (Portrait when unset).
    /// </summary>
    public static int PageOrientation
    {
        get { return AppSettings.Get<int>(nameof(PageOrientation), 0); }
        set { AppSettings.Set<int>(nameof(PageOrientation), value); }
    }

    public static int UploadMixpanelDataBatchSize
    {
        // Defaults to 50 when the key has not been stored.
        get { return AppSettings.Get<int>(nameof(UploadMixpanelDataBatchSize), 50); }
        set { AppSettings.Set<int>(nameof(UploadMixpanelDataBatchSize), value); }
    }

    public static int AnalyticsSyncInterval
    {
        // Defaults to 1. The setter accepts any int, including 0 or negatives.
        get { return AppSettings.Get<int>(nameof(AnalyticsSyncInterval), 1); }
        set { AppSettings.Set<int>(nameof(AnalyticsSyncInterval), value); }
    }

    public static bool IsDeveloperModeOn
    {
        get => AppSettings.Get<bool>(nameof(IsDeveloperModeOn), false);
        set => AppSettings.Set<bool>(nameof(IsDeveloperModeOn), value);
    }

    public static string TimeZoneIdForConfiguration
    {
        get {
            // The system id is resolved on every read, even when automatic mode is off, because it
            // also serves as the default for the stored lookup. It asks the ITimeZoneService
            // instance from NorsaFen.Current for the local zone's Id and takes the Id of the info
            // it returns.
            var systemId = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(TimeZoneInfo.Local.Id).Id;
            // With automatic mode on, the stored id is ignored. With it off, the stored id is
            // returned, or the system id if none was saved. For example, with "X" stored, the
            // getter returns the system id when automatic mode is on and "X" when it is off.
            return SetTimeZoneAutomatically ? systemId : AppSettings.Get<string>(nameof(TimeZoneIdForConfiguration), systemId);
        }
        // Setting an id does not switch SetTimeZoneAutomatically off, so the stored id only takes
        // effect once that flag is false.
        set => AppSettings.Set<string>(nameof(TimeZoneIdForConfiguration), value);
    }

    public static bool IsFirstLaunch
    {
        // Defaults to true, so the value reads true until something sets it to false.
        get => AppSettings.Get<bool>(nameof(IsFirstLaunch), true);
        set => AppSettings.Set<bool>(nameof(IsFirstLaunch), value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the target database is intended or not.
    /// </summary>
    /// <value><c>true</c> if is development environment; otherwise, <c>false</c>.</value>
    public static bool IsDevelopmentEnvironment
    {
        get => AppSettings.Get<bool>(nameof(IsDevelopmentEnvironment), false);
        set => AppSettings.Set<bool>(nameof(IsDevelopmentEnvironment), value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the logging mode is verbose or not.
    /// </summary>
    /// <value><c>true</c> if is verbose logging mode; otherwise, <c>false</c>.</value>
    public static bool IsVerboseLoggingMode
    {
        get => AppSettings.Get<bool>(nameof(IsVerboseLoggingMode), false);
        set => AppSettings.Set<bool>(nameof(IsVerboseLoggingMode), value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the development devices should be shown for scanning app
    /// </summary>
    /// <value><c>true</c> if development devices are shown; otherwise, <c>false</c>.</value>
    public static bool IsShowDevelopmentDevices
    {
        get => AppSettings.Get<bool>(nameof(IsShowDevelopmentDevices), false);
        set => AppSettings.Set<bool>(nameof(IsShowDevelopmentDevices), value);
    }

    /// <summary>
    /// Current database environment
    /// </summary>
    public static Int32 CurrentEnvironment
    {
        // Defaults to 2 when no environment has been stored.
        get => AppSettings.Get<Int32>(nameof(CurrentEnvironment), 2);
        set => AppSettings.Set<Int32>(nameof(CurrentEnvironment), value);
    }

    public static String WebserviceEndpointURL
    {
        // The built-in endpoint is returned when nothing is stored. The setter stores any string
        // without checking its format.
        get => AppSettings.Get<String>(nameof(WebserviceEndpointURL), "https://webservice.example/");
        set => AppSettings.Set<String>(nameof(WebserviceEndpointURL), value);
    }

    public static Theme CurrentTheme
    {
        // The stored int is cast to Theme with no range check, so an int that matches no Theme
        // member yields an undefined Theme value rather than an error.
        get => (Theme)AppSettings.Get<int>(nameof(CurrentTheme), 0);
        set => AppSettings.Set<int>(nameof(CurrentTheme), (int)value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the use mock implementation is on or not.
    /// </summary>
    /// <value><c>true</c> if mock implementation is used; otherwise, <c>false</c>.</value>
    public static bool UseMockImplementation
    {
        get => AppSettings.Get<bool>(nameof(UseMockImplementation), false);
        set => AppSettings.Set<bool>(nameof(UseMockImplementation), value);
    }

    public static int NumberOfMockDevices
    {
        // Defaults to 100 mock devices.
        get => AppSettings.Get<int>(nameof(NumberOfMockDevices), 100);
        set => AppSettings.Set<int>(nameof(NumberOfMockDevices), value);
    }

    public static bool ShowInternalStorageWarningPopup
    {
        // Defaults to true, so the popup setting reads as enabled until turned off.
        get => AppSettings.Get<bool>(nameof(ShowInternalStorageWarningPopup), true);
        set => AppSettings.Set<bool>(nameof(ShowInternalStorageWarningPopup), value);
    }

    public static bool IsAppUpdated
    {
        get => AppSettings.Get<bool>(nameof(IsAppUpdated), false);
        set => AppSettings.Set<bool>(nameof(IsAppUpdated), value);
    }

    public static bool IsFirstLaunchAfterAndroid10Target
    {
        // Defaults to true until set false.
        get => AppSettings.Get<bool>(nameof(IsFirstLaunchAfterAndroid10Target), true);
        set => AppSettings.Set<bool>(nameof(IsFirstLaunchAfterAndroid10Target), value);
    }

    public static bool UseRemoteBleService
    {
        get => AppSettings.Get<bool>(nameof(UseRemoteBleService), false);
        set => AppSettings.Set<bool>(nameof(UseRemoteBleService), value);
    }

    public static bool UseAsAContollerDevice
    {
        get => AppSettings.Get<bool>(nameof(UseAsAContollerDevice), false);
        set => AppSettings.Set<bool>(nameof(UseAsAContollerDevice), value);
    }

    public static bool UseAsAProviderDevice
    {
        get => AppSettings.Get<bool>(nameof(UseAsAProviderDevice), false);
        set => AppSettings.Set<bool>(nameof(UseAsAProviderDevice), value);
    }

    public static string RemoteBLEServiceUrl
    {
        // The built-in service address is the default, and the setter stores any string as given.
        get => AppSettings.Get<string>(nameof(RemoteBLEServiceUrl), "https://bleremote.example/blehub");
        set => AppSettings.Set<string>(nameof(RemoteBLEServiceUrl), value);
    }

    public static string RemoteBleServiceGroupName
    {
        // Defaults to "Group1" when no group name is saved.
        get => AppSettings.Get<string>(nameof(RemoteBleServiceGroupName), "Group1");
        set => AppSettings.Set<string>(nameof(RemoteBleServiceGroupName), value);
    }

    public static bool ShowWelcomeMessage
    {
        get => AppSettings.Get<bool>(nameof(ShowWelcomeMessage), true);
        set => AppSettings.Set<bool>(nameof(ShowWelcomeMessage), value);
    }

    public static ReportType DefaultExportFormat
    {
        // Stored as the int of ReportType and cast back on read, with no check that it is a
        // defined member.
        get => (ReportType)AppSettings.Get<int>(nameof(DefaultExportFormat), 0);
        set => AppSettings.Set<int>(nameof(DefaultExportFormat), (int)value);
    }

    public static bool IsNewReleaseAvailable
    {
        // Defaults to true when never written.
        get => AppSettings.Get<bool>(nameof(IsNewReleaseAvailable), true);
        set => AppSettings.Set<bool>(nameof(IsNewReleaseAvailable), value);
    }

    public static bool IsConfigLock
    {
        get => AppSettings.Get<bool>(nameof(IsConfigLock), false);
        set => AppSettings.Set<bool>(nameof(IsConfigLock), value);
    }

    public static bool AllowUserToConnectNghlDevices
    {
        get => AppSettings.Get<bool>(nameof(AllowUserToConnectNghlDevices), false);
        set => AppSettings.Set<bool>(nameof(AllowUserToConnectNghlDevices), value);
    }

    public static bool AllowNghlLogin
    {
        get => AppSettings.Get<bool>(nameof(AllowNghlLogin), false);
        set => AppSettings.Set<bool>(nameof(AllowNghlLogin), value);
    }

    public static bool IsNGHLLaunched
    {
        // The production flags IsNGHLLaunched and IsNGHLMigrationComplete default to true. Their
        // DevSetting counterparts below default to false.
        get => AppSettings.Get<bool>(nameof(IsNGHLLaunched), true);
        set => AppSettings.Set<bool>(nameof(IsNGHLLaunched), value);
    }

    public static bool IsNGHLMigrationComplete
    {
        get => AppSettings.Get<bool>(nameof(IsNGHLMigrationComplete), true);
        set => AppSettings.Set<bool>(nameof(IsNGHLMigrationComplete), value);
    }

    public static string LastOnlineNGHLOrgUUID
    {
        // Defaults to an empty string, not null.
        get => AppSettings.Get<string>(nameof(LastOnlineNGHLOrgUUID), string.Empty);
        set => AppSettings.Set<string>(nameof(LastOnlineNGHLOrgUUID), value);
    }

    public static bool IsNGHLLaunchedDevSetting
    {
        get => AppSettings.Get<bool>(nameof(IsNGHLLaunchedDevSetting), false);
        set => AppSettings.Set<bool>(nameof(IsNGHLLaunchedDevSetting), value);
    }

    public static bool IsHLMigrationCompleteDevSetting
    {
        get => AppSettings.Get<bool>(nameof(IsHLMigrationCompleteDevSetting), false);
        set => AppSettings.Set<bool>(nameof(IsHLMigrationCompleteDevSetting), value);
    }

    public static bool IsTechSupportUser
    {
        get => AppSettings.Get<bool>(nameof(IsTechSupportUser), false);
        set => AppSettings.Set<bool>(nameof(IsTechSupportUser), value);
    }

    public static bool ShouldDisableShortInactivityTimer
    {
        get => AppSettings.Get<bool>(nameof(ShouldDisableShortInactivityTimer), false);
        set => AppSettings.Set<bool>(nameof(ShouldDisableShortInactivityTimer), value);
    }

    public static bool ExportBatteryDataEvent
    {
        get => AppSettings.Get<bool>(nameof(ExportBatteryDataEvent), false);
        set => AppSettings.Set<bool>(nameof(ExportBatteryDataEvent), value);
    }

    public static bool ShowDevelopmentConfigurationOptions
    {
        get => AppSettings.Get<bool>(nameof(ShowDevelopmentConfigurationOptions), false);
        set => AppSettings.Set<bool>(nameof(ShowDevelopmentConfigurationOptions), value);
    }

    public static string AnonymousUserId
    {
        // Defaults to an empty string. Nothing here generates an id, so it stays empty until a
        // caller sets one.
        get => AppSettings.Get<string>(nameof(AnonymousUserId), string.Empty);
        set => AppSettings.Set<string>(nameof(AnonymousUserId), value);
    }

    public static bool ShowAnalyticsMessage
    {
        get => AppSettings.Get<bool>(nameof(ShowAnalyticsMessage), true);
        set => AppSettings.Set<bool>(nameof(ShowAnalyticsMessage), value);
    }

    public static DateTime AdvancedDeveloperToolsExpirationTime
    {
        // The default is DateTime.UtcNow at the moment of the read, so while nothing is stored
        // each read returns a different, current time.
        get => AppSettings.Get<DateTime>(nameof(AdvancedDeveloperToolsExpirationTime), DateTime.UtcNow);
        set => AppSettings.Set<DateTime>(nameof(AdvancedDeveloperToolsExpirationTime), value);
    }

    public static int DevToolsAccessScope
    {
        // Defaults to 0 and accepts any int.
        get => AppSettings.Get<int>(nameof(DevToolsAccessScope), 0);
        set => AppSettings.Set<int>(nameof(DevToolsAccessScope), value);
    }
}
