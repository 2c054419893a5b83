/*
 * Picks a data template based on the current theme preference. Both templates come from the
 * IDeviceTemplateProvider resolved from Bootstrapper.Container when the selector is created, so
 * the container must be ready by then.
 */
using LightInject;
using Microsoft.Maui.Controls;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Themes
{
    public class ThemeBaseDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DarkThemeTemplate { get; set; }
        public DataTemplate LightThemeTemplate { get; set; }

        public ThemeBaseDataTemplateSelector()
        {
            IDeviceTemplateProvider templateProvider = Bootstrapper.Container.GetInstance<IDeviceTemplateProvider>();
            DarkThemeTemplate = templateProvider.DarkTemplate;
            LightThemeTemplate = templateProvider.LightTemplate;
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Every theme other than Dark gets the light template, and item and container play no
            // part in the choice.
            return Preferences.CurrentTheme != BL.Messages.Theme.Dark ? LightThemeTemplate : DarkThemeTemplate;
        }
    }
}
