using NordeTor.UI.ViewModels.ConfigViewModels;

namespace NordeTor.UI.Views.DeviceConfigurationViews;

/// <summary>
/// Picks the row template of the burst-mode sensor list: ValidTemplate for a sensor whose alarm
/// configuration is shown, InvalidTemplate (an empty row) for every other item.
/// </summary>
public class BurstDataTemplateSelector : DataTemplateSelector
{
    public DataTemplate ValidTemplate { get; set; }

    public DataTemplate InvalidTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        return item is AlarmConfiguration { IsAlarmConfigurationVisible: true }
            ? ValidTemplate
            : InvalidTemplate;
    }
}
