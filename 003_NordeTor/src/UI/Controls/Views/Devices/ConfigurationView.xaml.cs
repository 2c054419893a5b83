using CommunityToolkit.Maui.Core.Extensions;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Models;
using NordeTor.UI.Popups;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.Views.Devices;
using LorraVex;
using LorraVex.Abstractions.Utilities;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System.Collections.ObjectModel;
using System.Diagnostics;
using static NordeTor.BL.Helpers.GalraLio;

namespace NordeTor.UI.Controls.Views.Devices;

public partial class ConfigurationView : ContentView
{
	#region Fields

	ObservableCollection<IDeviceConfigurationSection> _deviceConfigurations = [];

	bool _isSetMainContentExecuted, _isMacCatalyst, _isTabletViewDisplayed;

	Device _connectedDevice;

	ScrollView _mainContentScrollView;

	StackLayout _mainContentStack;

	//Dictionary to contain constructed specific views for tablet.
	Dictionary<string, View> _tabletViews;
	Dictionary<string, Label> _mobileSectionLabels;

	ListView _tabletFlyoutView;
	Grid _macFlyoutView, _mainView, _fullPhoneView;

	View _floatingButton;

	//Dictionary to contain all views for phone. not applicable to tablet.
	Dictionary<string, Tuple<View, Dictionary<string, object>>> _views;

	bool _hasRenderScreenCompleted = false;

	/// <summary>
	/// Per-slice time budget for the configuration render (Android only).
	/// Between slices we yield back to the UI thread so the platform's
	/// 5-second ANR watchdog can't blame us for a long run of synchronous
	/// binding/parsing work — see <see cref="YieldIfSliceElapsedAsync"/>.
	/// </summary>
	private const int RenderSliceMs = 50;

	readonly Stopwatch _renderSlice = new();

	#endregion

	#region properties

	public BindableProperty IsConfigurationPageProperty = BindableProperty.Create(nameof(IsConfigurationPage), typeof(bool),
		typeof(ConfigurationView), null, BindingMode.OneWay);

	public bool IsConfigurationPage
	{
		get => (bool)GetValue(IsConfigurationPageProperty);
		set => SetValue(IsConfigurationPageProperty, value);
	}

	private ConfigurationViewModel ConfigurationViewModel => BindingContext as ConfigurationViewModel;

	#endregion

	#region constructor

	public ConfigurationView()
	{
		_isMacCatalyst = DeviceInfo.Platform == DevicePlatform.MacCatalyst;

		InitializeComponent();

		// Desktop platforms are inherently tablet-like and get the full list+content
		// layout instead of the phone "start" overview screen: Windows (WinUI) is
		// treated as a tablet here (showing _tabletFlyoutView), as is Mac Catalyst
		// (MacCatalyst). Android still shows the phone overview screen.
		_isTabletViewDisplayed = (DeviceInfo.Idiom == DeviceIdiom.Tablet
								  && DeviceInfo.Current.Platform != DevicePlatform.Android)
								 || DeviceInfo.Current.Platform == DevicePlatform.WinUI
								 || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst;

		_tabletViews = [];
		_mobileSectionLabels = [];
		_views = [];
	}

	public void ClearResources()
	{
		AppMessenger.Unsubscribe<DeviceConfigurationValuesUpdatedMessage>(UpdateSoilMoistureDeviceChannelsView);
		NorsaFen.Current.Unsubscribe<SensorStatusUpdateMessage>(SensorStatusUpdated);
		// IsLoading is cleared here so the next PrepareConfigurationScreen call is not rejected as
		// still loading.
		ConfigurationViewModel.IsLoading = false;

		if (IsConfigurationPage)
		{
			if (_isTabletViewDisplayed)
			{
				ActualContent.Children.Remove(_mainView);

				// The same platform choice must be made here as in SetMainContentToPage, so the
				// flyout that was actually added is the one removed.
				_mainView.Children.Remove(_isMacCatalyst ? _macFlyoutView : _tabletFlyoutView);
				_mainView.Children.Remove(_mainContentScrollView);

				_deviceConfigurations.Clear();
				_tabletViews.Clear();
			}
			else
			{
				ActualContent.Children.Remove(_fullPhoneView);
				_fullPhoneView.Children.Remove(_mainContentScrollView);
				_fullPhoneView.Children.Remove(_floatingButton);
			}
		}
		else
		{	//Handles all platforms
			ActualContent.Children.Remove(_mainContentStack);
			ActualContent.Children.Remove(_fullPhoneView);
			_fullPhoneView.Children.Remove(_mainContentScrollView);
			_fullPhoneView.Children.Remove(_floatingButton);
		}

		_views.Clear();
		_mobileSectionLabels.Clear();
		// The factory caches are cleared together with the local dictionaries, so a reload builds
		// fresh views instead of reusing ones tied to the old sensor setup.
		UIFactory.InvalidateCache();
		UIFactory.ClearViewCache();
		_hasRenderScreenCompleted = false;
		_isSetMainContentExecuted = false;
	}

	/// <summary>
	/// Populates the configuration main screen.
	/// </summary>
	private void PrepareConfigurationScreen()
	{
		try
		{
			//primary two variables that determine, launch of the configuration screen.
			//if screen is already completed OR already in loading state, then return back
			if (_hasRenderScreenCompleted || ConfigurationViewModel.IsLoading) return;

			ConfigurationViewModel.IsLoading = true;

			// A non-configuration host always uses the single stacked layout, even on a tablet or
			// desktop.
			if (!IsConfigurationPage)
				_isTabletViewDisplayed = false;

			_connectedDevice = (Device)ConfigurationViewModel.Device;

			NorsaFen.Current.Subscribe<SensorStatusUpdateMessage>(SensorStatusUpdated);

			AppMessenger.Subscribe<DeviceConfigurationValuesUpdatedMessage>(UpdateSoilMoistureDeviceChannelsView);

			//clear out the main panel in the page.
			_mainContentStack.Children.Clear();

			//if render sequence is expected on UI thread like android then run directly
			if (RendersOnUIThread)
			{
				// The task is discarded on purpose. RenderAndCompleteAsync catches its own
				// exceptions and clears IsLoading, so nothing is lost by not awaiting it.
				_ = RenderAndCompleteAsync();
				return;
			}

			//for all other platforms run in background.
			_ = Task.Run(async () => { await RenderAndCompleteAsync(); });
		}
		catch (Exception)
		{
			ConfigurationViewModel.IsLoading = false;
		}
	}

	/// <summary>
	/// Android expects render sequence on UI thread, otherwise throws exception.
	/// </summary>
	private static bool RendersOnUIThread => DeviceInfo.Current.Platform == DevicePlatform.Android;

	/// <summary>
	/// On Android, yields back to the UI thread once the elapsed slice exceeds
	/// <see cref="RenderSliceMs"/>, so the ANR watchdog is reset. No-op off-Android.
	/// </summary>
	private async Task YieldIfSliceElapsedAsync()
	{
		// Only Android renders on the UI thread, so only there can a long synchronous run trip the
		// watchdog; other platforms return at once without yielding.
		if (!RendersOnUIThread || _renderSlice.ElapsedMilliseconds < RenderSliceMs) return;

		// Task.Yield lets queued UI work run before the render continues; the stopwatch restarts
		// only after yielding, so each slice gets a fresh 50 ms budget.
		await Task.Yield();
		_renderSlice.Restart();
	}

	/// <summary>
	/// Renders the configuration view and marks the screen as ready. Shared
	/// by the UI-thread (Android) and background-thread (all other platforms)
	/// launch paths.
	/// </summary>
	private async Task RenderAndCompleteAsync()
	{
		try
		{
			await RenderConfigurationScreenAsync();

			// The completed flag is set before the UI work is posted, so OnSizeAllocated may
			// adjust _mainContentStack before it is placed on the page.
			_hasRenderScreenCompleted = true;

			AppMessenger.Publish(new ConfigurationViewModeChangedMessage(ConfigurationViewModel.IsViewMode));

			// The render may have run on a background thread, so all view and IsLoading changes go
			// through the main thread.
			MainThread.BeginInvokeOnMainThread(() =>
			{
				_floatingButton.IsVisible = !ConfigurationViewModel.IsHoboFileViewMode;
				ConfigurationViewModel.IsLoading = false;
				AppMessenger.Publish(new ConfigurationScreenLoaded());

				SetMainContentToPage();
			});
		}
		catch (Exception ex)
		{
			NorsaFen.Current.Logger.Error($"Configuration screen render failed. {ex}");

			// Without this reset IsLoading stays true after a failure, and
			// PrepareConfigurationScreen would never start another render.
			MainThread.BeginInvokeOnMainThread(() => ConfigurationViewModel.IsLoading = false);
		}
	}

	/// <summary>
	/// Builds the configuration screen from the connected model's metadata. Every category becomes
	/// a section, and every entry of a sensor category a section of its own, so each channel can be
	/// shown and hidden by itself. On phones the sections are stacked in the main panel; on tablets
	/// and desktops each one is an entry of the section list and the first one is shown.
	/// </summary>
	private async Task RenderConfigurationScreenAsync()
	{
		_renderSlice.Restart();

		var categories = GetMetadataCategories();

		foreach (var key in categories.Keys)
		{
			// A category without entries gets no section.
			if (categories[key] is not List<object> configurableItems || !configurableItems.Any())
				continue;

			if (key.Contains("Sensor"))
			{
				// The channel's ordinal names its section; an entry without one is numbered by its
				// place in the category.
				for (var index = 0; index < configurableItems.Count; index++)
				{
					var sensorItem = (Dictionary<string, object>)configurableItems[index];
					var sectionKey = key + (sensorItem.TryGetValue("Ordinal", out var ordinal) ? ordinal : index);

					await RenderSectionAsync(key, sectionKey, [sensorItem], sensorItem);
				}
			}
			else
			{
				await RenderSectionAsync(key, key, configurableItems, configurableItems.First() as Dictionary<string, object>);
			}
		}

		// The sections start in the state that the current network type and soil type ask for.
		if (_connectedDevice.Properties.SelectedNetworkType != null)
			DisableNetworkType();

		if (_connectedDevice.Properties.SoilType != null
			&& (UtilityMethods.IsSoilMoisture(_connectedDevice.Properties.ModelNumber.Value)
				|| UtilityMethods.IsNewSoilMoistureLogger(_connectedDevice.Properties.ModelNumber.Value)))
			DisableChannelBasedOnSoilType();

		if (_isTabletViewDisplayed)
		{
			// The first visible section is selected and shown; the others wait for a tap in the list.
			var firstSection = _deviceConfigurations.FirstOrDefault(x => x.IsVisible);
			if (firstSection != null)
			{
				firstSection.IsSelected = true;
				_mainContentStack.Children.Add(_tabletViews[firstSection.CommandParam]);
			}

			ApplyItemSourceToList();
		}
	}

	/// <summary>
	/// Builds one section: a header and a tile holding a view per configurable item. On phones the
	/// section is added to the main panel; on tablets it is kept for the section list.
	/// </summary>
	private async Task RenderSectionAsync(string categoryKey, string sectionKey, List<object> configurableItems, Dictionary<string, object> headerItem)
	{
		var sectionTile = GetSectionTile();
		var tileHeaderLabel = GetSectionTileHeader(categoryKey, headerItem);

		var lastView = await BuildConfigurableViewForSectionAsync(configurableItems, sectionKey, sectionTile);

		// A category whose items were all skipped leaves an empty tile, which is not shown.
		if (lastView == null)
			return;

		var sectionView = new StackLayout
		{
			Style = (Style)MauiUtilities.GetResource("EndToEndStackLayoutStyle"),
			Children = { tileHeaderLabel, sectionTile }
		};

		var tileContent = (StackLayout)sectionTile.Content;

		if (_isTabletViewDisplayed)
		{
			// A sensor's own view model is its section, so the list shows the name the user gives
			// the channel. Any other section gets a plain section model.
			var section = tileContent.Children.OfType<View>()
				.Select(view => view.BindingContext)
				.OfType<IDeviceConfigurationSection>()
				.FirstOrDefault() ?? new DeviceConfigurationSection
				{
					SectionHeader = tileHeaderLabel.Text,
					IsVisible = true,
					// A channel's section carries the channel's ordinal, which the soil-type check
					// reads; any other section its place in the list.
					Ordinal = headerItem != null && headerItem.TryGetValue("Ordinal", out var ordinal)
						? Convert.ToInt32(ordinal)
						: _deviceConfigurations.Count
				};

			section.CommandParam = sectionKey;

			// The items report their errors to the section, so the list marks it.
			foreach (var view in tileContent.Children.OfType<View>())
			{
				if (view.BindingContext is ConfigViewCellViewModel configViewCellViewModel)
					configViewCellViewModel.ParentSection = section;
			}

			AddInTabletViews(sectionKey, sectionView);
			AddDeviceSectionList(section);
		}
		else
		{
			_mainContentStack.Children.Add(sectionView);

			AddInMobileSections(sectionKey, tileHeaderLabel);
			_views[sectionKey] = Tuple.Create((View)sectionView, headerItem);
		}
	}

	/// <summary>
	/// Whether a channel is shown for the selected soil type. The sensors that only one soil type
	/// measures are hidden for the others; every other channel is always shown.
	/// </summary>
	bool IsChannelVisible(SoilType soilType, int ordinal)
	{
		var channel = _connectedDevice.Properties.Channels.FirstOrDefault(c => c.Value.Ordinal == ordinal)?.Value;
		if (channel == null)
			return true;

		return channel.ConfiguredSensorId switch
		{
			85 => soilType != SoilType.Moisture,
			86 => soilType == SoilType.Moisture,
			278 => soilType == SoilType.Conductivity,
			279 => soilType == SoilType.Salinity,
			_ => true
		};
	}

	//status updates
	private void SensorStatusUpdated(SensorStatusUpdateMessage obj)
	{
		//The order of logic is very important. Those messages with boolean = false
		//needs to be checked first, since we are trying not to act on those.
		if (obj.IsSensorStatusChanged && !BaseViewModel.DialogService.IsPopupDisplayed)
		{
			var alertMessage = AppResources.SensorConfigChangedMessage;

			BaseViewModel.DialogService.ShowMessage(AppResources.TitleSelectedSensorChanged, alertMessage,
				string.Empty, AppResources.ButtonOK, () =>
				{
					//on any sensor status change, the screen gets reloaded.
					ClearResources();
					// ClearResources must run first. It resets the completion and loading flags;
					// without that, PrepareConfigurationScreen would return at once.
					LoadConfigurationScreenContent();
				});
		}
	}

	public void LoadConfigurationScreenContent()
	{
		// These are shared XAML resources, not new instances. Each reload moves the same objects
		// back into the layout, so ClearResources must have detached them first.
		_mainContentScrollView = (ScrollView)Resources["PhoneContent"];

		_mainContentStack = new StackLayout()
		{
			Style = (Style)MauiUtilities.GetResource("EndToEndStackLayoutStyle"),
			BackgroundColor = (Color)Application.Current.Resources["ListBackgroundColor"],
			Spacing = 10,
		};

		//Initialize view objects with Xaml defined
		_tabletFlyoutView = (ListView)Resources["tabletListView"];

		var startButton = (StackLayout)Resources["StartButtonStack"];

		if (_isMacCatalyst)
		{
			_macFlyoutView = (Grid)Resources["MacFlyoutGrid"];

			// On Mac Catalyst the start button and list are stacked in a grid (row 0 and row 1).
			// On the other platforms the button becomes the ListView header.
			_macFlyoutView.Remove(startButton);
			_macFlyoutView.Remove(_tabletFlyoutView);
			_macFlyoutView.Add(startButton, 0, 0);
			_macFlyoutView.Add(_tabletFlyoutView, 0, 1);
		}
		else
			_tabletFlyoutView.Header = startButton;

		_mainView = (Grid)Resources["TabletContent"];
		_fullPhoneView = (Grid)Resources["FullLayoutPhone"];
		_floatingButton = (View)Resources["FABStart"];

		PrepareConfigurationScreen();
	}
	#endregion

	#region event methods
	private void UpdateSoilMoistureDeviceChannelsView(DeviceConfigurationValuesUpdatedMessage message)
	{
		if (message is null)
			return;

		// A message can carry either key, and each one is checked on its own.
		if (message.KeyChanged == "SoilType")
		{
			//we should disabled the channel when 1-channel soil type is selected
			if (UtilityMethods.IsSoilMoisture(_connectedDevice.Properties.ModelNumber.Value)
				|| UtilityMethods.IsNewSoilMoistureLogger(_connectedDevice.Properties.ModelNumber.Value))
			{
				DisableChannelBasedOnSoilType();
			}
		}

		if(message.KeyChanged == "SelectedNetworkType")
		{
			DisableNetworkType();
		}
	}

	protected override void OnSizeAllocated(double width, double height)
	{
		base.OnSizeAllocated(width, height);

		//a check to handle the inversion of view, if the device is put into landscape.
		//width > height check can only be assumed to indicate a landscape orientation (not graphics, real width & height)
		if (!_isTabletViewDisplayed && _hasRenderScreenCompleted)
		{
			// On phones both orientations fill the width. Portrait also clears any WidthRequest by
			// setting it to -1, which means unset.
			if (width > height)
			{
				//landscape
				_mainContentStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			}
			else
			{
				//portrait
				_mainContentStack.WidthRequest = -1;
				_mainContentStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			}
		}
	}
	#endregion

	#region private methods
	private void SetMainContentToPage()
	{
		_mainContentScrollView.Content = _mainContentStack;
	
		if (_isTabletViewDisplayed)
		{
			_mainView.Add(_isMacCatalyst ? _macFlyoutView : _tabletFlyoutView, 0, 0);
			_mainView.Add(_mainContentScrollView, 2, 0);

			// The content is cleared before the single root grid is added, so only one layout is
			// ever shown.
			ActualContent.Children.Clear();
			ActualContent.Children.Add(_mainView);
		}
		else
		{
			_fullPhoneView.Add(_mainContentScrollView, 0, 0);
			_fullPhoneView.Add(_floatingButton, 1, 1);

			// The scroll view spans the 3×3 grid, and the floating button at column 1, row 1 sits
			// on top of it.
			Grid.SetColumnSpan(_mainContentScrollView, 3);
			Grid.SetRowSpan(_mainContentScrollView, 3);

			ActualContent.Children.Clear();
			ActualContent.Children.Add(_fullPhoneView);
		}

		_isSetMainContentExecuted = true;
	}
	#endregion

	private void AddInMobileSections(string key, Label tileHeaderLabel)
	{
		// Repeated keys replace the earlier entry instead of throwing, so sections can be rebuilt
		// under the same key.
		if (_mobileSectionLabels.ContainsKey(key))
			_mobileSectionLabels[key] = tileHeaderLabel;
		else
			_mobileSectionLabels.Add(key, tileHeaderLabel);
	}

	private void AddInTabletViews(string key, View sectionView)
	{
		if (_tabletViews.ContainsKey(key))
			_tabletViews[key] = sectionView;
		else
			_tabletViews.Add(key, sectionView);
	}

	private void AddDeviceSectionList(IDeviceConfigurationSection configSection)
	{
		// Sections are unique by CommandParam, and the first one added wins. Later duplicates are
		// dropped silently.
		if (_deviceConfigurations.Any(x => x.CommandParam == configSection.CommandParam))
			return;

		_deviceConfigurations.Add(configSection);
	}
	
	private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
	{
		if (e?.Item is IDeviceConfigurationSection section)
		{
			var sectionToShow = section?.CommandParam;
			if (sectionToShow == null)
				return;

			// The selection is cleared so that tapping the same row again still raises ItemTapped.
			_tabletFlyoutView.SelectedItem = null;

			foreach (var sectionConfig in _deviceConfigurations)
				sectionConfig.IsSelected = sectionConfig.CommandParam == sectionToShow;

			//close the expanded helptexts on tablets...
			UIUtilities utilities = Bootstrapper.Container.GetInstance<UIUtilities>();
			utilities.CloseExpanderControls(null);

			MainThread.BeginInvokeOnMainThread(() =>
			{
				_mainContentStack.Children.Clear();
				// This throws KeyNotFoundException if no tablet view was registered under this
				// CommandParam.
				_mainContentStack.Children.Add(_tabletViews[sectionToShow]);
				ForceLayout();
			});
		}
	}

	/// <summary>
	/// Shows only the gateway sections that match the selected network type.
	/// </summary>
	void DisableNetworkType()
	{
		var newState = _connectedDevice.Properties.SelectedNetworkType.Value;

		if (_isTabletViewDisplayed)
		{
			foreach (var item in _deviceConfigurations)
			{
				// On tablets visibility is held on the section models and shown through the
				// rebuilt ItemsSource. On phones the section views themselves are hidden.
				item.IsVisible = IsGatewaySectionVisible(newState, item.CommandParam);
			}

			ApplyItemSourceToList();
		}
		else
		{
			MainThread.BeginInvokeOnMainThread(() =>
			{
				foreach (var item in _views)
					item.Value.Item1.IsVisible = IsGatewaySectionVisible(newState, item.Key);
			});
		}
	}

	/// <summary>
	/// Switches between options on main content between options of a 1-channel and 2-channels soil type.
	/// </summary>
	void DisableChannelBasedOnSoilType()
	{
		var newState = _connectedDevice.Properties.SoilType.Value;

		if (_isTabletViewDisplayed)
		{
			// Only sections whose CommandParam contains "Sensor" are channel sections. Their
			// Ordinal is passed to IsChannelVisible along with the soil type.
			var result = _deviceConfigurations.Where(x => x.CommandParam.Contains("Sensor"));

			foreach (var item in result)
				item.IsVisible = IsChannelVisible(newState, item.Ordinal);

			ApplyItemSourceToList();
		}
		else
		{
			var result = _views
				.Where(x => x.Key.Contains("Sensor"))
				.Select(item => item.Value);

			foreach (var item in result)
			{
				MainThread.BeginInvokeOnMainThread(() =>
				{
					// On phones the ordinal comes from the view metadata under "Ordinal".
					// Convert.ToInt32 gives 0 for null and throws if the key is missing.
					item.Item1.IsVisible = IsChannelVisible(newState,
						Convert.ToInt32(item.Item2["Ordinal"]));
				});
			}
		}
	}

	void ApplyItemSourceToList()
	{
		MainThread.BeginInvokeOnMainThread(() =>
		{
			// Setting the source to null first forces the ListView to rebind. The filtered query
			// is lazy and is read again at that point, so it picks up the new IsVisible values.
			_tabletFlyoutView.ItemsSource = null;
			_tabletFlyoutView.ItemsSource = _deviceConfigurations.Where(x => x.IsVisible);
		});
	}

	private Dictionary<string, object> GetMetadataCategories()
	{
		// The null-conditional chain means a missing device, properties or model number passes
		// null to GetCategories.
		return MetadataExtractor.GetCategories(_connectedDevice?.Properties?.ModelNumber?.ToString());
	}
}
