using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.ViewModels.Devices;

namespace NordeTor.UI.Views.Devices;

/// <summary>
/// DeviceInfoView.xaml.
/// </summary>
[SuppressMessage("Reliability", "SA1122:Use string.Empty for empty strings", Justification = "Intentionally used.")]
public partial class DeviceInfoView : AnimatedBorder
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DeviceInfoView"/> class.
	/// </summary>
	public DeviceInfoView()
	{
		// InitializeComponent must run first, because AdvertisementTile is created by the XAML and
		// is null before it.
		this.InitializeComponent();

		// if not on a desktop device (which have a built in LongPress already
		if (DeviceInfo.Current.Platform != DevicePlatform.WinUI && DeviceInfo.Current.Platform != DevicePlatform.MacCatalyst)
		{
			// Touch platforms get a tap recognizer that runs the item action; WinUI and
			// MacCatalyst get none.
			TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
			// The binding path resolves against the tile's BindingContext, so the tap does nothing
			// unless that context exposes ItemTappedCommand.
			tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ItemTappedCommand");
			this.AdvertisementTile.GestureRecognizers.Add(tapGestureRecognizer);
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether the SensorListView is in  BulkConfiguration Mode.
	/// </summary>
	public bool IsInBulkConfigurationMode
	{
		get { return (bool)this.GetValue(IsInBulkConfigurationModeProperty); }
		set { this.SetValue(IsInBulkConfigurationModeProperty, value); }
	}

	/// <summary>
	/// Bulk configuration mode property.
	/// </summary>
	public static readonly BindableProperty IsInBulkConfigurationModeProperty =
		BindableProperty.Create(nameof(IsInBulkConfigurationMode), typeof(bool), typeof(DeviceInfoView), false, propertyChanged: OnIsInBulkConfigurationModeChanged);

	/// <summary>
	/// Gets or sets the long-press command.
	/// </summary>
	public ICommand OnLongPressCommand
	{
		// Defaults to null when nothing is bound.
		get { return (ICommand)this.GetValue(OnLongPressCommandProperty); }
		set { this.SetValue(OnLongPressCommandProperty, value); }
	}

	/// <summary>
	/// Long press command property.
	/// </summary>
	public static readonly BindableProperty OnLongPressCommandProperty =
		BindableProperty.Create(nameof(OnLongPressCommand), typeof(ICommand), typeof(DeviceInfoView), null);

	/// <summary>
	/// When IsInBulkConfigurationMode changes, set values in DeviceInfoViewModel.
	/// </summary>
	/// <param name="bindable">View that changes.</param>
	/// <param name="oldValue">Old value.</param>
	/// <param name="newValue">New value.</param>
	private static void OnIsInBulkConfigurationModeChanged(BindableObject bindable, object oldValue, object newValue)
	{
		// Returns without effect when the BindingContext is not a DeviceInfoViewModel, such as
		// while it is still null.
		if ((bindable as DeviceInfoView).BindingContext is not DeviceInfoViewModel viewModel)
		{
			return;
		}

		// Only the view model bound at the moment of the change is updated; a BindingContext
		// assigned later does not receive the current value.
		viewModel.IsInBulkConfigurationMode = (bool)newValue;
	}
}
