using System.Globalization;
using System.Threading;
#if WINDOWS
using Windows.Globalization;
using Windows.System.UserProfile;
#endif
using NordeTor.UI.Interfaces;
using NordeTor.BL.Helpers;

namespace NordeTor.UI.UWP.Services
{
    public class Localize : ILocalize
    {
        /// <summary>
        /// Internally getting culture info
        /// </summary>
        /// <returns></returns>
        public CultureInfo GetCurrentCultureInfo()
        {           
            // Only the first preferred language is used; later preferences are never consulted as
            // fallbacks.
#if WINDOWS
            var netLanguage = GlobalizationPreferences.Languages[0];
#else
            // Other hosts have no Windows language preferences: the process culture is read.
            var netLanguage = CultureInfo.CurrentUICulture.Name;
#endif

            ApplicationLogger._LogInfo(this, "Language Code got =>" + netLanguage, "GetCurrentCultureInfo");
            if (string.IsNullOrEmpty(netLanguage))
            {
                //Replacing blank to en-US for default display
                netLanguage = "en-US";
            }

            // Only the codes listed below survive; any other language, including "es-MX" or
            // "fr-CA", falls back to "en-US".
            switch (netLanguage)
            {
                // Simplified Chinese regions collapse to "zh-CN", e.g. "zh-Hans-SG" becomes
                // "zh-CN".
                case "zh-Hans-CN":
                case "zh-Hans-SG":
#if !WINDOWS
                // The process culture names Chinese without the script.
                case "zh-CN":
                case "zh-SG":
#endif
                    netLanguage = "zh-CN";
                    break;
                case "zh-Hant-HK":
                case "zh-Hant-MO":
                case "zh-Hant-TW":
#if !WINDOWS
                case "zh-HK":
                case "zh-MO":
                case "zh-TW":
#endif
                    netLanguage = "zh-Hant";
                    break;
                // Bare language codes get a region so the culture matches "ko-KR" or "ja-JP" the
                // same as the full code.
                case "ko": // Korean
                    netLanguage = "ko-KR";
                    break;
                case "ja": // Japanese
                    netLanguage = "ja-JP";
                    break;
                case "es-ES": // Spain
                    break;
                case "fr-FR": // France
                    break;
                case "ja-JP":
                    break;
                case "ko-KR":
                    break;
                default:
                    netLanguage = "en-US";
                    break;
            }
            return new CultureInfo(netLanguage);
        }

        /// <summary>
        /// Setting Overall Localize Info
        /// </summary>
        /// <param name="ci"></param>
        public void SetLocale(CultureInfo ci)
        {
            // Only the calling thread is changed; threads already running keep their culture.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
    }
}
