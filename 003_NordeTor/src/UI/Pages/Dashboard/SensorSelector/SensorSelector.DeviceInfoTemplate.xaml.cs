/*
 * Holds one static DataTemplate for the sensor selector; each item it builds is a dashboard device
 * info view wrapped in a Grid.
 */
using Microsoft.Maui.Controls.Xaml;

namespace NordeTor.UI.Pages.Dashboard.SensorSelector
{
    /// <summary>
    /// Main Sensor Selector code-behind
    /// </summary>
    public partial class SensorSelectorView : ContentView
    {
        /// <summary>
        /// The factory lambda runs on every instantiation, so each item gets a fresh Grid and view,
        /// while all selector instances share this single template.
        /// </summary>
        private static readonly DataTemplate DeviceInfoTemplate = new DataTemplate(() =>
        {
            var container = new Grid()
            {
                Margin = new Thickness(5),
                Children =
                {
                    new NordeTor.UI.Views.Dashboard.DashboardDeviceInfoView
                    {
                        // This adds to the Grid's own margin, so the view's edge sits 5 + 5 = 10
                        // units in from the item's outer bounds.
                        Margin = new Thickness(5),
                        Padding = new Thickness(5)
                    }
                },
            };
            return container;
        });
    }
}
