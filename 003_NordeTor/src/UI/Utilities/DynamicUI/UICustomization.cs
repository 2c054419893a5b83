using NordeTor.UI.ViewCells.Config;
using NordeTor.UI.ViewModels;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.Utilities.DynamicUI
{
    /// <summary>
    /// Holds the methods that UIFactory.CustomizeView calls by name, using the
    /// "CustomizationMethod" value of a view config.
    /// </summary>
    public class UICustomization
    {
        /// <summary>
        /// Empty body, so naming this method in a config leaves the view unchanged.
        /// </summary>
        public void UploadConfigurationCustomization(View view, List<IDeviceProperty> deviceProperties)
        {
            
        }

        /// <summary>
        /// Change the Visibility of controls in the 'Logging Configuration' Expander based on the properties.
        /// </summary>
        /// <param name="view">View to be Customized</param>
        /// <param name="deviceProperties">List of Device Properties</param>
        public void UpdateVisibilityOfControls(View view, List<IDeviceProperty> deviceProperties)
        {
            // Get the main content of the ContentView
            var content = (view as ContentView).Content;

            // if deviceProperties is null or Count is 0 return
            if (deviceProperties == null || !deviceProperties.Any())
            {
                // The view must be a ContentView, because the cast above is dereferenced before
                // this empty check.
                return;
            }

            // if the deviceProperties contain LoggingInterval
            bool showIntervalForOneProfile = deviceProperties[0].PropertyName == "LoggingInterval";

            //Controls to be updated
            var singleLoggingIntervalContainer = content.FindByName("singleLoggingIntervalContainer") as VisualElement;
            // The visibility lookups depend on these x:Name values in the view's content. If a
            // name is missing, the cast yields null and the assignment below throws.
            var multipleLoggingIntervalValue = content.FindByName("multipleLoggingIntervalConfigurationValue") as VisualElement;
            var editButtonContainer = content.FindByName("editButtonContainer") as VisualElement;


            // Update control visibility
            singleLoggingIntervalContainer.IsVisible = showIntervalForOneProfile;
            // Only the first property decides. If it is "LoggingInterval", the single-interval
            // container shows, and the multiple-interval value and edit button hide. Any other
            // first property gives the opposite.
            multipleLoggingIntervalValue.IsVisible = !showIntervalForOneProfile;
            editButtonContainer.IsVisible = !showIntervalForOneProfile;

        }
    }
}
