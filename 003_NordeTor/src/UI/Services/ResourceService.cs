using LightInject;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex.Common;
using Syncfusion.Maui.Core;

namespace NordeTor.UI.Services
{

    /// <summary>
    /// Define the resource service class
    /// </summary>
    public class ResourceService:IResourceService
    {
        #region Public Methods
        /// <summary>
        /// Returns the resource string.
        /// </summary>
        /// <param name="resourceKey">The resource key.</param>
        /// <returns></returns>
        public string GetResourceString(string resourceKey, System.Globalization.CultureInfo? cultureInfo = null)
        {
            // A null culture falls back to the culture reported by the container-registered
            // ILocalize.
            if (cultureInfo == null)
            {
                cultureInfo = Bootstrapper.Container.GetInstance<ILocalize>().GetCurrentCultureInfo();
            }
            // The ResourceManager falls back to parent and neutral resources. It returns null when
            // the key is missing in every culture.
            return AppResources.ResourceManager.GetString(resourceKey, cultureInfo);       
        }

        #endregion
    }
}
