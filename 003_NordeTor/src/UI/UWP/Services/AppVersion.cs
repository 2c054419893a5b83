using Microsoft.Maui.ApplicationModel;
using NordeTor.BL.Interfaces;

namespace NordeTor.UI.UWP.Services
{
    /// <summary>
    /// Provides implementation to app version metedata (MAUI)
    /// </summary>
    /// <seealso cref="IAppVersion" />
    public class AppVersion : IAppVersion
    {
        #region Public Methods

        /// <summary>
        /// Gets build version from the Application Resources.
        /// </summary>
        /// <returns>Returns build version</returns>
        public string GetBuild()
        {
            // MAUI supplies the platform build number, which is separate from the version string.
            return AppInfo.BuildString;
        }

        /// <summary>
        /// Gets version from the Application Resources.
        /// </summary>
        /// <returns>Returns version</returns>
        public string GetVersion()
        {
            return AppInfo.VersionString;
        }
        /// <summary>
        /// Returns the version (e.g. 1.2.3.4).
        /// </summary>
        /// <returns>Returns the version (e.g. 1.2.3.4).</returns>
        public override string ToString()
        {
            // ToString gives only the version, without the build, so log or display text built
            // from it lacks the build number.
            return GetVersion();
        }

        #endregion
    }
}
