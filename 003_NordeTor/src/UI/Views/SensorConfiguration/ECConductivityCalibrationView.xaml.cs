/*
 * Code-behind for a conductivity calibration view. It resolves a UI helper from the container,
 * then listens to the bound view model's update event to re-lay-out the conductivityInfo expander
 * on the main thread. When that expander opens, the helper closes the other expanders and scrolls
 * to this one.
 */
using Microsoft.Maui.ApplicationModel;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels.ConfigViewModels;
using CommunityToolkit.Maui.Views;
using LightInject;

namespace NordeTor.UI.Views.SensorConfiguration;

public partial class ECConductivityCalibrationView : ContentView
{
	private readonly UIUtilities _uiUtilities;

	/// <summary>
	/// Exposes strongly typed view model
	/// </summary>
	public ECConductivityCalibration ViewModel => BindingContext as ECConductivityCalibration;

	public ECConductivityCalibrationView()
	{
		InitializeComponent();
		_uiUtilities = Bootstrapper.Container.GetInstance<UIUtilities>();
	}

	protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();
		// The "as" cast yields null for any other context type, so no subscription is made then.
		if (ViewModel != null)
		{
			ViewModel.HandleUpdateUI += ViewModel_HandleUpdateUI;
		}
	}

	private void ViewModel_HandleUpdateUI(object sender, EventArgs e)
	{
		// ForceLayout is queued on the main thread without waiting, whichever thread raised the
		// event.
		MainThread.BeginInvokeOnMainThread(conductivityInfo.ForceLayout);
	}

	/// <summary>
	/// When one expander is expanded, close the others and scroll to the chosen
	/// expander
	/// </summary>
	private void conductivityInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		// PropertyChanged fires for every property, so only IsExpanded turning true proceeds;
		// collapsing does nothing.
		if (e.PropertyName == Expander.IsExpandedProperty.PropertyName && conductivityInfo.IsExpanded)
		{
			_uiUtilities.CloseExpanderControls(conductivityInfo);
			_uiUtilities.ScrollToExpander(conductivityInfo);
		}
	}
}
