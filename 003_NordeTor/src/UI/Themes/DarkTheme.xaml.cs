/*
 * Declares a XAML-compiled resource dictionary for the dark theme, plus a provider that hands out
 * data templates built from the dark or light device view cell types.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

using NordeTor.UI.Interfaces;
using NordeTor.UI.ViewCells.Devices;

namespace NordeTor.UI.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkTheme : ResourceDictionary
    {
        public DarkTheme()
        {
            InitializeComponent();
        }
    }


    public class DeviceTemplateProvider : IDeviceTemplateProvider
    {
        /// <summary>
        /// Each read of either property creates a new DataTemplate instead of reusing a cached one.
        /// </summary>
        public DataTemplate DarkTemplate => new DataTemplate(typeof(DarkTemplateViewCell));
        public DataTemplate LightTemplate => new DataTemplate(typeof(LightTemplateViewCell));
    }
}
