/*
 * Builds the view, turns off scrolling on two option controls, and re-applies a combo box's
 * current selection shortly after its dropdown opens.
 */
using LorraVex;

namespace NordeTor.UI.Views.DeviceConfigurationViews;

public partial class LoggingModeConfigView : ContentView
{
    public LoggingModeConfigView(Dictionary<string, object> config)
    {
        InitializeComponent();

        customOptionSelectControl.IsScrollDisabled = customStatisticsOptions.IsScrollDisabled = true;
    }
    
    private async void StatsSampling_OnDropdownOpened(object sender, EventArgs e)
    {
        try
        {
            if (sender is not Syncfusion.Maui.Inputs.SfComboBox comboBox) return;
            // With nothing selected there is nothing to re-apply, so the handler stops here.
            if (comboBox.SelectedItem == null) return;
            
            var selected = comboBox.SelectedItem;
            await Task.Delay(50); // prevents double dropdown open action, so don't remove it
            // Clearing to null first makes the next assignment a real change back to the original
            // item.
            comboBox.SelectedItem = null;
            comboBox.SelectedItem = selected;

        }
        catch (Exception exception)
        {
            NorsaFen.Current.Logger.Error($"Failed to open combobox: {exception}");   
        }
    }
}
