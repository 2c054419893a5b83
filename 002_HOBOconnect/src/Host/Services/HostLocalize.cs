using System.Globalization;
using System.Threading;
using NordeTor.UI.Interfaces;
using NordeTor.BL.Helpers;

namespace HOBOconnect.Host.Services
{
    /// <summary>
    /// The culture service of this host: the same mapping as the Windows Localize, read from the
    /// process culture instead of the Windows language preferences.
    /// </summary>
    public class HostLocalize : ILocalize
    {
        /// <summary>
        /// Internally getting culture info
        /// </summary>
        /// <returns></returns>
        public CultureInfo GetCurrentCultureInfo()
        {
            var netLanguage = CultureInfo.CurrentUICulture.Name;

            ApplicationLogger._LogInfo(this, "Language Code got =>" + netLanguage, "GetCurrentCultureInfo");
            if (string.IsNullOrEmpty(netLanguage))
            {
                //Replacing blank to en-US for default display
                netLanguage = "en-US";
            }

            // Same codes as on Windows; the process culture names Chinese without the script
            // ("zh-CN", "zh-TW"), so those names are listed beside the Windows ones.
            switch (netLanguage)
            {
                case "zh-Hans-CN":
                case "zh-Hans-SG":
                case "zh-CN":
                case "zh-SG":
                    netLanguage = "zh-CN";
                    break;
                case "zh-Hant-HK":
                case "zh-Hant-MO":
                case "zh-Hant-TW":
                case "zh-HK":
                case "zh-MO":
                case "zh-TW":
                    netLanguage = "zh-Hant";
                    break;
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
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
    }
}
