/*
 * Registers a bindable command property on the sensor selector view so it can be set through data
 * binding.
 */
using Microsoft.Maui.Controls;
using System.Windows.Input;

namespace NordeTor.UI.Pages.Dashboard.SensorSelector
{
    public partial class SensorSelectorView : ContentView
    {
        /// <summary>
        /// The default is null, so there is no command until one is bound; TwoWay also writes
        /// changes back to the source.
        /// </summary>
        public static BindableProperty NextCommandProperty = BindableProperty.Create(
            nameof(NextCommand),
            typeof(ICommand),
            typeof(SensorSelectorView),
            null,
            BindingMode.TwoWay);
    }
}
