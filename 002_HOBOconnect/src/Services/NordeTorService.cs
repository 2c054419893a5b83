using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Common;
using Microsoft.Maui.Devices;

namespace HOBOconnect.Services;

/// <summary>
/// Supplies the app-wide constants the shared layer needs: app name, folders, SDK mode, version,
/// mock device count and database name.
/// </summary>
public class NordeTorService : INordeTorService
{
    public string ApplicationName { get; private set; }
    public SDKMode RequiredSdkMode { get; private set; }
    public string LogFolderName { get; private set; }
    public string RootFolderName { get; private set; }
    public string AppVersion { get; private set; }
    public int NumberOfMockDevices { get; private set; }
    public string LocalDatabaseName { get; private set; }

    /// <summary>
    /// WinUI and MacCatalyst store data under the app's own folder name; every other platform uses
    /// the shared "Onset" root.
    /// </summary>
    private string GetRootFolderName()
    {
        if (Microsoft.Maui.Devices.DeviceInfo.Current.Platform == DevicePlatform.WinUI || Microsoft.Maui.Devices.DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
        {
            return "HOBOconnect";
        }

        return "Onset";
    }

    public NordeTorService()
    {
        // Resolved from the container at construction, so IAppVersion must be registered before
        // this service is first resolved.
        var currentAppVersion = Bootstrapper.Container.GetInstance<IAppVersion>();

        ApplicationName = "HOBOconnect";
        RootFolderName = GetRootFolderName();
        LogFolderName = ".Logs";
        RequiredSdkMode = SDKMode.All;
        AppVersion = currentAppVersion.GetVersion();
        // Read once at construction, so a later change to the preference takes effect only after a
        // new instance is created.
        NumberOfMockDevices = NordeTor.UI.Utilities.Preferences.NumberOfMockDevices;
        LocalDatabaseName = "hoboconnect.db";
    }

    /// <summary>
    /// Returns the supported USB device model numbers as decimal strings. Casting to short first
    /// keeps the text signed, so any value above 32767 would come out negative.
    /// </summary>
    public IEnumerable<string> GetSupportedDevices()
    {
        var supportedUsbDevices = new List<string>()
        {
            ((short)9476).ToString(),
            ((short)20481).ToString(),
            ((short)9218).ToString(),
            ((short)9219).ToString(),
            ((short)9222).ToString(),
            ((short)9223).ToString(),
            ((short)9224).ToString(),
            ((short)9225).ToString(),
            ((short)8705).ToString(),
            ((short)8706).ToString(),
            ((short)8707).ToString(),
            ((short)8708).ToString(),
            ((short)8709).ToString(),
            ((short)9472).ToString(),
            ((short)8961).ToString(),
            ((short)8962).ToString(),
            ((short)8963).ToString(),
            ((short)8964).ToString(),
            ((short)8965).ToString(),
            ((short)8966).ToString(),
            ((short)8967).ToString(),
            ((short)4356).ToString(),
            ((short)4357).ToString(),
            ((short)8968).ToString(),
            ((short)8969).ToString(),
            ((short)10241).ToString(),
            ((short)10240).ToString(),
            ((short)9241).ToString(),
            ((short)8970).ToString(),
            ((short)8971).ToString(),
            ((short)2502).ToString(),
            ((short)9242).ToString(),
            ((short)8974).ToString(),
            ((short)8972).ToString(),
            ((short)8973).ToString()
        };

        // On WinUI the list is extended with additional models that are only supported on that
        // platform.
        if (Microsoft.Maui.Devices.DeviceInfo.Current.Platform == DevicePlatform.WinUI)
        {
            supportedUsbDevices.Add(((short)772).ToString());
            supportedUsbDevices.Add(((short)770).ToString());
            supportedUsbDevices.Add(((short)2564).ToString());
            supportedUsbDevices.Add(((short)2314).ToString());
            supportedUsbDevices.Add(((short)2346).ToString());
            supportedUsbDevices.Add(((short)2317).ToString());
            supportedUsbDevices.Add(((short)2341).ToString());
            supportedUsbDevices.Add(((short)2345).ToString());
            supportedUsbDevices.Add(((short)2342).ToString());
            supportedUsbDevices.Add(((short)4359).ToString());
            supportedUsbDevices.Add(((short)4360).ToString());
            supportedUsbDevices.Add(((short)4361).ToString());
            supportedUsbDevices.Add(((short)4099).ToString());
            supportedUsbDevices.Add(((short)4102).ToString());
            supportedUsbDevices.Add(((short)336).ToString());
        }

        return supportedUsbDevices;
    }

    /// <summary>
    /// Maps each http link shown on the About page to the https link to open instead.
    /// </summary>
    public Dictionary<string, string> GetAboutPageUrls()
    {
        var aboutDictionary = new Dictionary<string, string>
        {
            { "http://www.datalogger-vendor.example/hoboconnect/", "https://www.datalogger-vendor.example/hoboconnect/" },
            {
                "http://www.datalogger-vendor.example/corporate/legal/software-license-agreement",
                "https://www.datalogger-vendor.example/corporate/legal/software-license-agreement"
            },
            {
                "http://www.datalogger-vendor.example/corporate/legal/privacy-policy",
                "https://www.datalogger-vendor.example/corporate/legal/privacy-policy"
            }
        };

        return aboutDictionary;
    }
}
