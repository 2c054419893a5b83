using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using NordeTor.UI.Resources;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Reads localized strings by key and text files embedded in an assembly.
    /// </summary>
    public static class ResourceLoader
    {
        #region Methods

        /// <summary>
        /// Returns the string stored under the key, in the given culture or, without one, in the
        /// culture AppResources uses. A missing key gives null.
        /// </summary>
        public static string GetResource(string key, CultureInfo languageCode = null)
        {
            if (string.IsNullOrEmpty(key))
                return null;

            return AppResources.ResourceManager.GetString(key, languageCode ?? AppResources.Culture);
        }

        /// <summary>
        /// Returns the text of the embedded file with that name, whatever folder it was embedded
        /// from. A file that is not embedded gives null.
        /// </summary>
        public static string GetEmbeddedResourceString(Assembly assembly, string name)
        {
            var resourceName = assembly.GetManifestResourceNames()
                .FirstOrDefault(r => r == name || r.EndsWith("." + name));

            if (resourceName == null)
                return null;

            using var stream = assembly.GetManifestResourceStream(resourceName);
            using var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }

        #endregion
    }
}
