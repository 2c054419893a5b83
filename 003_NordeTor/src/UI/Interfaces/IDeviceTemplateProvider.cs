/*
 * Supplies the dark-theme and light-theme data templates for devices.
 */
namespace NordeTor.UI.Interfaces
{
    using Microsoft.Maui.Controls;

    public interface IDeviceTemplateProvider
    {
        DataTemplate DarkTemplate { get; }
        DataTemplate LightTemplate { get; }

    }
}
