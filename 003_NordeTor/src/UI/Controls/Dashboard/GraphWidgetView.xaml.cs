/*
 * Shows a dashboard graph widget whose chart is driven by SensorDataViewer. The constructor
 * subscribes to application-settings messages; when the units setting changes, the view publishes
 * a units-changed message and clears the chart. OnAppearing resets the zoom and wires
 * ReCenterGraph to reload the chart data. Dispose undoes the subscription and the callbacks and
 * disposes the viewer.
 */
using CommunityToolkit.Mvvm.Input;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Controls.Chart;
using NordeTor.UI.Converters;
using NordeTor.UI.Helpers;
using NordeTor.UI.ViewModels.Dashboard;
using System.Windows.Input;

namespace NordeTor.UI.Controls.Dashboard;

public partial class GraphWidgetView : IDisposable
{
	public GraphWidgetView()
	{
		InitializeComponent();

		// This subscription stays active until Dispose removes it.
		GalraLio.AppMessenger.Subscribe<ApplicationSettingsChangedMessage>(OnUnitsChanged);
	}

	public void OnAppearing()
	{
		SensorDataViewer.ResetZoom();
		// After this, invoking ReCenterGraph reloads the chart data through ResetHandler.
		ReCenterGraph += () =>
		{
			ResetHandler(null, null);
		};
	}

	void ResetHandler(System.Object sender, System.EventArgs e)
	{
		SensorDataViewer.UpdateData();
	}

	public Action ReCenterGraph { get; set; }

	/// <summary>
	/// This is null when the binding context is not a WidgetViewModel.
	/// </summary>
	private WidgetViewModel ViewModel => BindingContext as WidgetViewModel;

	public bool AllowZoom
	{
		get => (bool)GetValue(AllowZoomProperty);
		set => SetValue(AllowZoomProperty, value);
	}

	public static BindableProperty AllowZoomProperty = BindableProperty.Create(nameof(AllowZoom), typeof(bool), typeof(GraphWidgetView), false, BindingMode.TwoWay);
	public static BindableProperty DeleteDashboardCommandProperty = BindableProperty.Create("DeleteDashboardCommand", typeof(ICommand), typeof(GraphWidgetView), null, BindingMode.TwoWay);
	#region Event Handlers
	void DeleteButtonTapped(object sender, EventArgs e)
	{
		ViewModel.DeleteWidgetCommand.Execute(ViewModel);
	}

	private void OnUnitsChanged(ApplicationSettingsChangedMessage  message)
	{
		// Only the "Units" setting matters here; changes to any other setting are ignored.
		if(message.ChangedProperty.Equals("Units"))
		{
			// The message is published with a null payload, and the stale chart is then cleared.
			GalraLio.AppMessenger.Publish<NordeTor.BL.Messages.UnitsChangedMessage>(null);
			SensorDataViewer.ClearChart();
		}
	}
	#endregion
	#region Overrides
	protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();

		var vm = ViewModel;
	}
	#endregion

	#region IDisposable

	public void Dispose()
	{
		GalraLio.AppMessenger.Unsubscribe<ApplicationSettingsChangedMessage>(OnUnitsChanged);
		ReCenterGraph = null;
		SensorDataViewer.Dispose();
		// This also drops the view model's callback.
		ViewModel.ReCenterGraph = null;
	}
	#endregion
}
