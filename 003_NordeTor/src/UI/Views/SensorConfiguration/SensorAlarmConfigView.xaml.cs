/*
 * Hosts alarm settings; each time-picker change or onset option tap asks the bound
 * AlarmConfiguration to refresh its sensor information.
 */
using NordeTor.UI.Converters;
using NordeTor.UI.EventArguments;
using NordeTor.UI.ViewModels.ConfigViewModels;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace NordeTor.UI.Views.SensorConfiguration;



public partial class SensorAlarmConfigView : ContentView
{
    public SensorAlarmConfigView()
    {
        InitializeComponent();
    }

	/// <summary>
	/// BindingContext must be an AlarmConfiguration, or the cast throws; the new time is not passed
	/// on.
	/// </summary>
	private void TimeSpanPicker_TimeChanged(object sender, TimeSpan e)
	{
		((AlarmConfiguration)BindingContext).UpdatedSensorInformation();
	}

	private void OnsetOptionSelect_ItemTapped(object sender, OptionSelectEventArgs e)
	{
		((AlarmConfiguration)BindingContext).UpdatedSensorInformation();
	}
}
