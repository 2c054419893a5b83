/*
 * Supplies fixed application settings to the shared library through INordeTorService: names,
 * folder names, SDK mode and version are set once in the constructor. It also returns the list of
 * supported USB device models, which is longer on Windows, and a table of about-page addresses.
 */
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Common;
using Microsoft.Maui.Devices;

namespace HOBOconnect.Services;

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
    /// WinUI and MacCatalyst, the desktop targets, get one folder name; every other platform, such
    /// as Android or iOS, gets the other.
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
        // IAppVersion is resolved from the LightInject container, so that service must be
        // registered before this class is constructed.
        var currentAppVersion = Bootstrapper.Container.GetInstance<IAppVersion>();

        ApplicationName = "HOBOconnect";
        RootFolderName = GetRootFolderName();
        LogFolderName = ".Logs";
        RequiredSdkMode = SDKMode.All;
        AppVersion = currentAppVersion.GetVersion();
        // Read once here, so a preference change made later is not seen by an existing instance.
        NumberOfMockDevices = NordeTor.UI.Utilities.Preferences.NumberOfMockDevices;
        LocalDatabaseName = "hoboconnect.db";
    }

    /// <summary>
    /// Returns the supported USB device model numbers as decimal strings.
    /// </summary>
    public IEnumerable<string> GetSupportedDevices()
    {
        // Builds a new list on each call: 35 models on every platform, to which WinUI adds 15
        // more, giving 50 entries on Windows.
        var supportedUsbDevices = new List<string>()
        {
            Definitions.MX100.ToString(),
            Definitions.MXGateway.ToString(),
            Definitions.MX1101.ToString(),
            Definitions.MX1102.ToString(),
            Definitions.MX2001_01.ToString(),
            Definitions.MX2001_02.ToString(),
            Definitions.MX2001_03.ToString(),
            Definitions.MX2001_04.ToString(),
            Definitions.MX2201.ToString(),
            Definitions.MX2202.ToString(),
            Definitions.MX2203.ToString(),
            Definitions.MX2204.ToString(),
            Definitions.MX2205.ToString(),
            Definitions.MX2501.ToString(),
            Definitions.MX2301.ToString(),
            Definitions.MX2302.ToString(),
            Definitions.MX2303.ToString(),
            Definitions.MX2304.ToString(),
            Definitions.MX2305.ToString(),
            Definitions.MX2301A.ToString(),
            Definitions.MX2302A.ToString(),
            Definitions.MX1104.ToString(),
            Definitions.MX1105.ToString(),
            Definitions.MX2306.ToString(),
            Definitions.MX2307.ToString(),
            Definitions.MX801.ToString(),
            Definitions.MX802.ToString(),
            Definitions.MX20L.ToString(),
            Definitions.MX2308.ToString(),
            Definitions.MX2309.ToString(),
            Definitions.MX2502.ToString(),
            Definitions.MX20.ToString(),
            Definitions.MX2307A.ToString(),
            Definitions.MX2310.ToString(),
            Definitions.MX2311.ToString()
        };

        // These additional entries are added only on WinUI; MacCatalyst and the mobile platforms
        // get just the base list.
        if (Microsoft.Maui.Devices.DeviceInfo.Current.Platform == DevicePlatform.WinUI)
        {
            supportedUsbDevices.Add(Definitions.RX2100.ToString());
            supportedUsbDevices.Add(Definitions.RX3000.ToString());
            supportedUsbDevices.Add(Definitions.U_DTW_1.ToString());
            supportedUsbDevices.Add(Definitions.U20_001_01.ToString());
            supportedUsbDevices.Add(Definitions.U20L_01.ToString());
            supportedUsbDevices.Add(Definitions.U22_001.ToString());
            supportedUsbDevices.Add(Definitions.UTBI_001.ToString());
            supportedUsbDevices.Add(Definitions.U26_001.ToString());
            supportedUsbDevices.Add(Definitions.U24_001.ToString());
            supportedUsbDevices.Add(Definitions.UX90_001.ToString());
            supportedUsbDevices.Add(Definitions.UX90_002.ToString());
            supportedUsbDevices.Add(Definitions.UX90_004.ToString());
            supportedUsbDevices.Add(Definitions.UX90_006.ToString());
            supportedUsbDevices.Add(Definitions.UX120_018.ToString());
            supportedUsbDevices.Add(Definitions.U12_015.ToString());
        }

        return supportedUsbDevices;
    }

    public Dictionary<string, string> GetAboutPageUrls()
    {
        // A new dictionary with three entries on each call; each key is the plain-http form of an
        // address and its value is the https form of the same path.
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
