/*
 * Exposes entries in the app's secure store as synchronous static string properties. Sign-in
 * fields are keyed by the current NorsaFen environment name in lower case plus a suffix. Username
 * and Password use fixed keys, and per-device logger passwords are keyed by serial number through
 * LoggerPassword's indexer. Each access blocks on an async ISecureStorageService call. That
 * service is resolved once from Bootstrapper.Container when the class initializes. Getters turn a
 * null or empty result into string.Empty.
 */
using LightInject;

using NordeTor.UI.Services.SecureStorageService;

using LorraVex;


namespace NordeTor.UI.Utilities;

/// <summary>
/// This is a facade class for accessing application secure storage data
/// </summary>
public static class SecureStorageUtility
{
    #region Properties

    /// <summary>
    /// Gets the service used to save secure storage for storing User's name and password
    /// </summary>
    /// <value>The service.</value>

    private static ISecureStorageService secureStorage = Bootstrapper.Container.GetInstance<ISecureStorageService>();

    public static string NghlAccessToken
    {
        get {
            // The key follows the current environment: an environment named Dev reads
            // "dev_access_token", so the same property returns a different entry after the
            // environment changes. Because this blocks with .Result, a failed read surfaces as an
            // AggregateException. The setters use GetAwaiter().GetResult(), which rethrows the
            // original exception.
            var res = secureStorage.GetAsync(NorsaFen.Current.Environment.ToString().ToLower() + "_access_token").Result;
            if (string.IsNullOrEmpty(res))
            {
                return string.Empty;
            }
            else
            {
                return res;
            }
        }
        set {
            // The value is written as given, and the call blocks until the store finishes.
            secureStorage.SetAsync(NorsaFen.Current.Environment.ToString().ToLower() + "_access_token", value).GetAwaiter().GetResult();
        }
    }

    public static string NghlFirstName
    {
        get {
            var res = secureStorage.GetAsync(NorsaFen.Current.Environment.ToString().ToLower() + "_firstName").Result;
            if (string.IsNullOrEmpty(res))
            {
                return string.Empty;
            }
            else
            {
                return res;
            }
        }
        set {
            secureStorage.SetAsync(NorsaFen.Current.Environment.ToString().ToLower() + "_firstName", value).GetAwaiter().GetResult();
        }
    }

    public static string NghlLastName
    {
        get {
            var res = secureStorage.GetAsync(NorsaFen.Current.Environment.ToString().ToLower() + "_lastName").Result;
            if (string.IsNullOrEmpty(res))
            {
                return string.Empty;
            }
            else
            {
                return res;
            }
        }
        set {
            secureStorage.SetAsync(NorsaFen.Current.Environment.ToString().ToLower() + "_lastName", value).GetAwaiter().GetResult();
        }
    }

    public static string NghlCurrentOrg
    {
        get {
            var res = secureStorage.GetAsync(NorsaFen.Current.Environment.ToString().ToLower() + "_org").Result;
            if (string.IsNullOrEmpty(res))
            {
                return string.Empty;
            }
            else
            {
                return res;
            }
        }
        set {
            secureStorage.SetAsync(NorsaFen.Current.Environment.ToString().ToLower() + "_org", value).GetAwaiter().GetResult();
        }
    }

    public static string NghlUuid
    {
        get {
            var res = secureStorage.GetAsync(NorsaFen.Current.Environment.ToString().ToLower() + "_uuid").Result;
            if (string.IsNullOrEmpty(res))
            {
                return string.Empty;
            }
            else
            {
                return res;
            }
        }
        set {
            secureStorage.SetAsync(NorsaFen.Current.Environment.ToString().ToLower() + "_uuid", value).GetAwaiter().GetResult();
        }
    }

    public static string NghlCurrentOrgUuid
    {
        get {
            var res = secureStorage.GetAsync(NorsaFen.Current.Environment.ToString().ToLower() + "_org_uuid").Result;
            if (string.IsNullOrEmpty(res))
            {
                return string.Empty;
            }
            else
            {
                return res;
            }
        }
        set {
            secureStorage.SetAsync(NorsaFen.Current.Environment.ToString().ToLower() + "_org_uuid", value).GetAwaiter().GetResult();
        }
    }

    public static string Username
    {
        get {
            // This is a fixed key with no environment prefix, so one Username is shared across all
            // environments. The same holds for Password.
            var res = secureStorage.GetAsync("Username").Result;
            if (string.IsNullOrEmpty(res))
            {
                return string.Empty;
            }
            else
            {
                return res;
            }
        }
        set {
            secureStorage.SetAsync("Username", value).GetAwaiter().GetResult();
        }
    }

    public static string Password
    {
        get {
            var res = secureStorage.GetAsync("Password").Result;
            if (string.IsNullOrEmpty(res))
            {
                return string.Empty;
            }
            else
            {
                return res;
            }
        }
        set {
            secureStorage.SetAsync("Password", value).GetAwaiter().GetResult();
        }
    }

    /// <summary>
    /// A single LoggerPasswords instance is created with the class, and only this class can replace
    /// it.
    /// </summary>
    public static LoggerPasswords LoggerPassword { get; private set; } = new LoggerPasswords();

    #endregion Properties
    #region Classes

    public class LoggerPasswords
    {
        public void RemoveAll()
        {
            // The store has no logger-only area and lists no keys, so the sign-in keys above (for
            // every environment) are read before RemoveAll and written back after it.
            var signInKeys = Enum.GetNames(typeof(LorraVex.Cloud.CloudEnvironment))
                .SelectMany(environment => new[] { "_access_token", "_firstName", "_lastName", "_org", "_uuid", "_org_uuid" }
                    .Select(key => environment.ToLower() + key))
                .Concat(new[] { "Username", "Password" });
            // Reads every sign-in key for every CloudEnvironment name in lower case, plus Username
            // and Password, and keeps only those that returned non-null. An empty string is kept
            // and written back.
            var signIn = signInKeys.Select(key => (key, value: secureStorage.GetAsync(key).Result)).Where(x => x.value != null).ToList();
            // Clears the entire store, including device passwords and the sign-in entries that
            // were just read.
            secureStorage.RemoveAll();
            foreach (var (key, value) in signIn)
            {
                // Each saved pair is written back one at a time, blocking on each write.
                secureStorage.SetAsync(key, value).GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// The device serial number is the entire key, with no prefix, in the same store as the
        /// sign-in entries.
        /// </summary>
        public string this[string DeviceSN]
        {
            get {
                var pass = secureStorage.GetAsync(DeviceSN).Result;
                // Only null is mapped to string.Empty, so a stored empty string is returned as an
                // empty string.
                if (pass != null)
                {
                    return pass;
                }
                else
                {
                    return string.Empty;
                }
            }
            set { secureStorage.SetAsync(DeviceSN, value).GetAwaiter().GetResult(); }
        }
    }

    #endregion Classes
}
