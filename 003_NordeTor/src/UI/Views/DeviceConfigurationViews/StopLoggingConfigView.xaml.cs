using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Views.DeviceConfigurationViews;

public partial class StopLoggingConfigView : ContentView
{
	#region Constructors

	/// <summary>
	/// The BindingContext must be a StopLoggingPopupViewModel before the duration picker changes,
	/// or the handler's cast throws.
	/// </summary>
	public StopLoggingConfigView(Dictionary<string, object> config)
	{
		InitializeComponent();
	}

	#endregion

	#region -- Event Handlers --

	// Event handler for changing the selected after time in the time picker
	void TimePicker_TimeChanged(object sender, TimeSpan span)
	{
		((StopLoggingPopupViewModel)BindingContext).TimePicked();
	}

	#endregion
}
