/*
 * Builds the logging-mode configuration view in code. InitializeComponent registers the named
 * controls in a name scope and fills a resource dictionary with converters, picker styles and the
 * burst row templates. It then assembles a stack layout whose sections bind to the binding
 * context. The IsFixedMode binding switches between the fixed-mode and burst-mode sections, and
 * burst sensor rows load their content through the em loader.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Microsoft.Maui.Devices;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.MarkupExtensions;
using Syncfusion.Maui.Inputs.DropDownControls;

namespace NordeTor.UI.Views.DeviceConfigurationViews;

public partial class LoggingModeConfigView : ContentView
{
	/// <summary>
	/// These six fields are assigned only after their names are registered in the root name scope,
	/// and each one refers to the same control registered under its name.
	/// </summary>
	private LoggingModeConfigView Self;
	private OptionSelectList customOptionSelectControl;
	private OnsetSwitch statsModeSwitch;
	private OptionSelectList customStatisticsOptions;
	private Syncfusion.Maui.Inputs.SfComboBox StatsSampling;
	private CollectionView SensorListView;

	/// <summary>
	/// Loader of the burst-mode sensor row: it carries the name scopes and parent values handed
	/// over by the builder, and each row is built by the view's LoadAlarmConfigurationTemplate.
	/// </summary>
	private sealed class em
	{
		/// <summary>
		/// InitializeComponent sets indices 13 to 15 to a second fresh scope and 19 to 22 to a
		/// third fresh scope; every other index holds the view's root scope.
		/// </summary>
		internal NameScope _scope0, _scope1, _scope2, _scope3, _scope4, _scope5, _scope6, _scope7,
			_scope8, _scope9, _scope10, _scope11, _scope12, _scope13, _scope14, _scope15, _scope16,
			_scope17, _scope18, _scope19, _scope20, _scope21, _scope22, _scope23, _scope24, _scope25,
			_scope26, _scope27, _scope28, _scope29, _scope30, _scope31, _scope32, _scope33, _scope34,
			_scope35, _scope36, _scope37, _scope38, _scope39, _scope40, _scope41, _scope42, _scope43,
			_scope44, _scope45, _scope46, _scope47, _scope48, _scope49, _scope50, _scope51, _scope52,
			_scope53, _scope54, _scope55, _scope56, _scope57, _scope58, _scope59, _scope60, _scope61,
			_scope62, _scope63, _scope64, _scope65, _scope66, _scope67, _scope68, _scope69, _scope70,
			_scope71, _scope72, _scope73, _scope74, _scope75, _scope76, _scope77, _scope78, _scope79,
			_scope80, _scope81, _scope82, _scope83, _scope84, _scope85, _scope86, _scope87, _scope88,
			_scope89, _scope90, _scope91, _scope92, _scope93, _scope94, _scope95, _scope96, _scope97,
			_scope98, _scope99, _scope100, _scope101, _scope102, _scope103, _scope104, _scope105, _scope106,
			_scope107, _scope108, _scope109, _scope110, _scope111, _scope112, _scope113, _scope114,
			_scope115, _scope116, _scope117, _scope118, _scope119, _scope120, _scope121, _scope122,
			_scope123, _scope124, _scope125, _scope126, _scope127, _scope128, _scope129, _scope130,
			_scope131, _scope132, _scope133, _scope134, _scope135, _scope136, _scope137, _scope138,
			_scope139, _scope140, _scope141, _scope142, _scope143, _scope144, _scope145, _scope146,
			_scope147, _scope148, _scope149, _scope150, _scope151, _scope152, _scope153, _scope154,
			_scope155, _scope156, _scope157, _scope158, _scope159, _scope160, _scope161, _scope162,
			_scope163, _scope164, _scope165, _scope166, _scope167, _scope168, _scope169, _scope170,
			_scope171, _scope172, _scope173, _scope174, _scope175, _scope176, _scope177, _scope178,
			_scope179, _scope180, _scope181, _scope182, _scope183, _scope184, _scope185, _scope186,
			_scope187, _scope188, _scope189, _scope190, _scope191, _scope192, _scope193, _scope194,
			_scope195, _scope196, _scope197, _scope198, _scope199, _scope200, _scope201, _scope202,
			_scope203, _scope204, _scope205, _scope206, _scope207;
		/// <summary>
		/// These are the burst template, the view's resource dictionary and the view itself, in
		/// that order.
		/// </summary>
		internal object[] parentValues;
		internal LoggingModeConfigView root;

		/// <summary>
		/// This is assigned to the burst DataTemplate's LoadTemplate, so it runs each time that
		/// template is loaded, and it only forwards the call to the view.
		/// </summary>
		internal object LoadDataTemplate() => root.LoadAlarmConfigurationTemplate();
	}

	/// <summary>
	/// Resources is replaced before any FindResource call. Keys not added locally, such as
	/// EndToEndStackLayoutStyle and ComboBoxStyle, fall through to Application.Current resources,
	/// and FindResource throws KeyNotFoundException if they are missing there too.
	/// </summary>
	[MemberNotNull("Self")]
	[MemberNotNull("customOptionSelectControl")]
	[MemberNotNull("statsModeSwitch")]
	[MemberNotNull("customStatisticsOptions")]
	[MemberNotNull("StatsSampling")]
	[MemberNotNull("SensorListView")]
	private void InitializeComponent()
	{
		var inverter = new NegateBooleanConverter();
		var stringVisibilityConverter = new StringToVisibilityConverter();
		var boolPlatform = new BoolAndPlatformConverter();

		var modeSelect = new OptionSelectList();
		var statsSwitch = new OnsetSwitch();
		var statisticsOptions = new OptionSelectList();
		var samplingComboBox = new Syncfusion.Maui.Inputs.SfComboBox();
		var sensorList = new CollectionView();

		var rootScope = NameScope.GetNameScope(this) as NameScope ?? new NameScope();
		NameScope.SetNameScope(this, rootScope);
		var secondaryScope = new NameScope();
		var tertiaryScope = new NameScope();

		void RegisterName(string name, Element element)
		{
			((INameScope)rootScope).RegisterName(name, element);
			if (element.StyleId == null)
			{
				element.StyleId = name;
			}
		}

		RegisterName("Self", this);
		RegisterName("customOptionSelectControl", modeSelect);
		RegisterName("statsModeSwitch", statsSwitch);
		RegisterName("customStatisticsOptions", statisticsOptions);
		RegisterName("StatsSampling", samplingComboBox);
		RegisterName("SensorListView", sensorList);

		Self = this;
		customOptionSelectControl = modeSelect;
		statsModeSwitch = statsSwitch;
		customStatisticsOptions = statisticsOptions;
		StatsSampling = samplingComboBox;
		SensorListView = sensorList;

		static object Translate(string key, object target, object property)
		{
			var serviceProvider = new XamlServiceProvider();
			serviceProvider.Add(typeof(IProvideValueTarget), new ValueTargetProvider(target, property));
			return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(serviceProvider);
		}

		object FindResource(string key)
		{
			if (Resources.TryGetValue(key, out var value))
			{
				return value;
			}

			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value;
			}

			throw new KeyNotFoundException($"Static resource '{key}' was not found.");
		}

		// Resources
		var resources = new ResourceDictionary();
		Resources = resources;
		resources.Add("Inverter", inverter);
		resources.Add("StringVisibilityConverter", stringVisibilityConverter);
		resources.Add("BoolPlatform", boolPlatform);

		var macPickerStyle = new Style(typeof(Picker));
		macPickerStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 100.0 });
		resources.Add("MacPickerStyle", macPickerStyle);

		var defaultPickerStyle = new Style(typeof(Picker));
		var titleSetter = new Setter { Property = Picker.TitleProperty };
		titleSetter.Value = Translate("LabelStatisticsSamplingInterval", titleSetter,
			typeof(Setter).GetProperty(nameof(Setter.Value)));
		defaultPickerStyle.Setters.Add(titleSetter);
		resources.Add("DefaultPickerStyle", defaultPickerStyle);

		var emptyTemplate = new DataTemplate();
		resources.Add("EmptyTemplate", emptyTemplate);

		var burstTemplate = new DataTemplate();
		var burstTemplateLoader = new em
		{
			_scope0 = rootScope, _scope1 = rootScope, _scope2 = rootScope, _scope3 = rootScope, _scope4 = rootScope, _scope5 = rootScope, _scope6 = rootScope, _scope7 = rootScope,
			_scope8 = rootScope, _scope9 = rootScope, _scope10 = rootScope, _scope11 = rootScope, _scope12 = rootScope, _scope13 = secondaryScope, _scope14 = secondaryScope, _scope15 = secondaryScope,
			_scope16 = rootScope, _scope17 = rootScope, _scope18 = rootScope, _scope19 = tertiaryScope, _scope20 = tertiaryScope, _scope21 = tertiaryScope, _scope22 = tertiaryScope, _scope23 = rootScope,
			_scope24 = rootScope, _scope25 = rootScope, _scope26 = rootScope, _scope27 = rootScope, _scope28 = rootScope, _scope29 = rootScope, _scope30 = rootScope, _scope31 = rootScope,
			_scope32 = rootScope, _scope33 = rootScope, _scope34 = rootScope, _scope35 = rootScope, _scope36 = rootScope, _scope37 = rootScope, _scope38 = rootScope, _scope39 = rootScope,
			_scope40 = rootScope, _scope41 = rootScope, _scope42 = rootScope, _scope43 = rootScope, _scope44 = rootScope, _scope45 = rootScope, _scope46 = rootScope, _scope47 = rootScope,
			_scope48 = rootScope, _scope49 = rootScope, _scope50 = rootScope, _scope51 = rootScope, _scope52 = rootScope, _scope53 = rootScope, _scope54 = rootScope, _scope55 = rootScope,
			_scope56 = rootScope, _scope57 = rootScope, _scope58 = rootScope, _scope59 = rootScope, _scope60 = rootScope, _scope61 = rootScope, _scope62 = rootScope, _scope63 = rootScope,
			_scope64 = rootScope, _scope65 = rootScope, _scope66 = rootScope, _scope67 = rootScope, _scope68 = rootScope, _scope69 = rootScope, _scope70 = rootScope, _scope71 = rootScope,
			_scope72 = rootScope, _scope73 = rootScope, _scope74 = rootScope, _scope75 = rootScope, _scope76 = rootScope, _scope77 = rootScope, _scope78 = rootScope, _scope79 = rootScope,
			_scope80 = rootScope, _scope81 = rootScope, _scope82 = rootScope, _scope83 = rootScope, _scope84 = rootScope, _scope85 = rootScope, _scope86 = rootScope, _scope87 = rootScope,
			_scope88 = rootScope, _scope89 = rootScope, _scope90 = rootScope, _scope91 = rootScope, _scope92 = rootScope, _scope93 = rootScope, _scope94 = rootScope, _scope95 = rootScope,
			_scope96 = rootScope, _scope97 = rootScope, _scope98 = rootScope, _scope99 = rootScope, _scope100 = rootScope, _scope101 = rootScope, _scope102 = rootScope, _scope103 = rootScope,
			_scope104 = rootScope, _scope105 = rootScope, _scope106 = rootScope, _scope107 = rootScope, _scope108 = rootScope, _scope109 = rootScope, _scope110 = rootScope, _scope111 = rootScope,
			_scope112 = rootScope, _scope113 = rootScope, _scope114 = rootScope, _scope115 = rootScope, _scope116 = rootScope, _scope117 = rootScope, _scope118 = rootScope, _scope119 = rootScope,
			_scope120 = rootScope, _scope121 = rootScope, _scope122 = rootScope, _scope123 = rootScope, _scope124 = rootScope, _scope125 = rootScope, _scope126 = rootScope, _scope127 = rootScope,
			_scope128 = rootScope, _scope129 = rootScope, _scope130 = rootScope, _scope131 = rootScope, _scope132 = rootScope, _scope133 = rootScope, _scope134 = rootScope, _scope135 = rootScope,
			_scope136 = rootScope, _scope137 = rootScope, _scope138 = rootScope, _scope139 = rootScope, _scope140 = rootScope, _scope141 = rootScope, _scope142 = rootScope, _scope143 = rootScope,
			_scope144 = rootScope, _scope145 = rootScope, _scope146 = rootScope, _scope147 = rootScope, _scope148 = rootScope, _scope149 = rootScope, _scope150 = rootScope, _scope151 = rootScope,
			_scope152 = rootScope, _scope153 = rootScope, _scope154 = rootScope, _scope155 = rootScope, _scope156 = rootScope, _scope157 = rootScope, _scope158 = rootScope, _scope159 = rootScope,
			_scope160 = rootScope, _scope161 = rootScope, _scope162 = rootScope, _scope163 = rootScope, _scope164 = rootScope, _scope165 = rootScope, _scope166 = rootScope, _scope167 = rootScope,
			_scope168 = rootScope, _scope169 = rootScope, _scope170 = rootScope, _scope171 = rootScope, _scope172 = rootScope, _scope173 = rootScope, _scope174 = rootScope, _scope175 = rootScope,
			_scope176 = rootScope, _scope177 = rootScope, _scope178 = rootScope, _scope179 = rootScope, _scope180 = rootScope, _scope181 = rootScope, _scope182 = rootScope, _scope183 = rootScope,
			_scope184 = rootScope, _scope185 = rootScope, _scope186 = rootScope, _scope187 = rootScope, _scope188 = rootScope, _scope189 = rootScope, _scope190 = rootScope, _scope191 = rootScope,
			_scope192 = rootScope, _scope193 = rootScope, _scope194 = rootScope, _scope195 = rootScope, _scope196 = rootScope, _scope197 = rootScope, _scope198 = rootScope, _scope199 = rootScope,
			_scope200 = rootScope, _scope201 = rootScope, _scope202 = rootScope, _scope203 = rootScope, _scope204 = rootScope, _scope205 = rootScope, _scope206 = rootScope, _scope207 = rootScope,
		};
		burstTemplateLoader.parentValues = new object[] { burstTemplate, resources, this };
		burstTemplateLoader.root = this;
		burstTemplate.LoadTemplate = burstTemplateLoader.LoadDataTemplate;
		resources.Add("BurstTemplate", burstTemplate);

		var burstDataTemplateSelector = new BurstDataTemplateSelector
		{
			ValidTemplate = burstTemplate,
			InvalidTemplate = emptyTemplate
		};
		resources.Add("BurstDataTemplateSelector", burstDataTemplateSelector);

		// Root layout
		var rootLayout = new StackLayout
		{
			Padding = new Thickness(5.0),
			Spacing = 5.0
		};
		rootLayout.Style = (Style)FindResource("EndToEndStackLayoutStyle");
		var platform = DeviceInfo.Platform;
		if (platform == DevicePlatform.WinUI || platform == DevicePlatform.iOS)
		{
			rootLayout.Margin = new Thickness(8, 10);
		}
		else if (platform == DevicePlatform.Android)
		{
			rootLayout.Margin = new Thickness(8);
		}

		// Logging mode selection
		var modeLabel = new Label { Margin = new Thickness(8.0, 0.0) };
		modeLabel.SetValue(Label.TextProperty, Translate("LabelSelectLoggingMode", modeLabel, Label.TextProperty));
		modeLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
		rootLayout.Children.Add(modeLabel);

		modeSelect.HorizontalOptions = LayoutOptions.FillAndExpand;
		modeSelect.SetBinding(OptionSelectList.ItemSelectedProperty, new Binding("LoggingModeOptionCommand"));
		modeSelect.SetBinding(OptionSelectList.OptionsProperty, new Binding("LoggingModeOptions"));
		modeSelect.VerticalOptions = LayoutOptions.Start;
		rootLayout.Children.Add(modeSelect);

		// Fixed mode section
		var fixedModeLayout = new StackLayout
		{
			Spacing = 5.0,
			VerticalOptions = LayoutOptions.Start
		};
		fixedModeLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsFixedMode"));
		fixedModeLayout.Style = (Style)FindResource("EndToEndStackLayoutStyle");

		var statisticsLayout = new StackLayout { VerticalOptions = LayoutOptions.Start };

		var statisticsHeader = new Grid
		{
			ColumnDefinitions = new ColumnDefinitionCollection(
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(GridLength.Auto)),
			Margin = new Thickness(0.0, 0.0, 10.0, 0.0)
		};

		var statisticsLabel = new Label
		{
			Margin = new Thickness(8.0, 0.0),
			HorizontalOptions = LayoutOptions.Start
		};
		Grid.SetColumn(statisticsLabel, 0);
		statisticsLabel.SetValue(Label.TextProperty, Translate("LabelStatistics", statisticsLabel, Label.TextProperty));
		statisticsLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
		statisticsLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
		statisticsLabel.VerticalTextAlignment = TextAlignment.Center;
		statisticsHeader.Children.Add(statisticsLabel);

		Grid.SetColumn(statsSwitch, 1);
		statsSwitch.AutomationId = "statsModeSwitch";
		statsSwitch.HorizontalOptions = LayoutOptions.End;
		statsSwitch.SetBinding(OnsetSwitch.IsToggledProperty, new Binding("IsStatsEnabled"));
		statisticsHeader.Children.Add(statsSwitch);
		statisticsLayout.Children.Add(statisticsHeader);

		statisticsOptions.HorizontalOptions = LayoutOptions.FillAndExpand;
		statisticsOptions.SetValue(OptionSelectList.IsMandatoryProperty, false);
		statisticsOptions.SetValue(OptionSelectList.IsMultipleSelectProperty, true);
		statisticsOptions.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsToggled", source: statsSwitch));
		statisticsOptions.SetBinding(OptionSelectList.ItemSelectedProperty, new Binding("StatisticsOptionsCommand"));
		statisticsOptions.SetBinding(OptionSelectList.OptionsProperty, new Binding("StatisticsOptions"));
		statisticsOptions.VerticalOptions = LayoutOptions.FillAndExpand;
		statisticsLayout.Children.Add(statisticsOptions);
		fixedModeLayout.Children.Add(statisticsLayout);

		// Statistics sampling interval
		var samplingLayout = new StackLayout();
		samplingLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowStatsSampling"));
		samplingLayout.Margin = new Thickness(8.0, 0.0);
		samplingLayout.VerticalOptions = LayoutOptions.Start;

		var samplingLabel = new Label();
		samplingLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowStatsSampling"));
		samplingLabel.SetValue(Label.TextProperty, Translate("LabelStatisticsSamplingInterval", samplingLabel, Label.TextProperty));
		samplingLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
		samplingLayout.Children.Add(samplingLabel);

		var samplingSelectors = new StackLayout { HorizontalOptions = LayoutOptions.End };

		samplingComboBox.VerticalOptions = LayoutOptions.Center;
		samplingComboBox.AutomationId = "Btn_StatisticsSamplingInterval";
		samplingComboBox.HorizontalOptions = LayoutOptions.End;
		samplingComboBox.SetValue(DropDownListBase.DisplayMemberPathProperty, "Option");
		if (DeviceInfo.Platform == DevicePlatform.WinUI)
		{
			samplingComboBox.WidthRequest = 250.0;
		}
		samplingComboBox.SetBinding(VisualElement.IsVisibleProperty,
			new Binding("ShowStatsSampling", converter: boolPlatform, converterParameter: "NotIos"));
		samplingComboBox.Style = (Style)FindResource("ComboBoxStyle");
		samplingComboBox.DropdownOpened += StatsSampling_OnDropdownOpened;
		samplingComboBox.SetBinding(DropDownListBase.SelectedItemProperty, new Binding("SelectedSamplingInterval"));
		samplingComboBox.SetValue(Syncfusion.Maui.Core.SfDropdownEntry.PlaceholderProperty,
			Translate("LabelStatisticsSamplingInterval", samplingComboBox, Syncfusion.Maui.Core.SfDropdownEntry.PlaceholderProperty));
		samplingComboBox.SetBinding(DropDownListBase.ItemsSourceProperty, new Binding("SamplingIntervalOptions"));

		var selectedItemTextStyle = new Syncfusion.Maui.Inputs.DropDownTextStyle();
		((IDynamicResourceHandler)selectedItemTextStyle).SetDynamicResource(
			Syncfusion.Maui.Inputs.DropDownTextStyle.TextColorProperty, "PrimaryColor");
		selectedItemTextStyle.SetValue(Syncfusion.Maui.Inputs.DropDownTextStyle.FontAttributesProperty, FontAttributes.Bold);
		samplingComboBox.SetValue(DropDownListBase.SelectedDropDownItemTextStyleProperty, selectedItemTextStyle);
		samplingSelectors.Children.Add(samplingComboBox);

		var samplingPicker = new FlyoutPicker();
		samplingPicker.SetBinding(VisualElement.IsVisibleProperty,
			new Binding("ShowStatsSampling", converter: boolPlatform, converterParameter: "iOS"));
		samplingPicker.HorizontalOptions = LayoutOptions.End;
		samplingPicker.VerticalOptions = LayoutOptions.Center;
		samplingPicker.WidthRequest = 140.0;
		samplingPicker.SetBinding(FlyoutPicker.ItemsSourceProperty, new Binding("SamplingIntervalOptions"));
		samplingPicker.SetBinding(FlyoutPicker.SelectedItemProperty,
			new Binding("SelectedSamplingInterval", BindingMode.TwoWay));
		samplingPicker.SetValue(FlyoutPicker.DisplayMemberPathProperty, "Option");
		samplingPicker.AutomationId = "Btn_StatisticsSamplingIntervalPicker";
		samplingSelectors.Children.Add(samplingPicker);

		samplingLayout.Children.Add(samplingSelectors);
		fixedModeLayout.Children.Add(samplingLayout);
		rootLayout.Children.Add(fixedModeLayout);

		// Burst mode section
		var burstGrid = new Grid
		{
			RowDefinitions = new RowDefinitionCollection(
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto))
		};
		burstGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsFixedMode", converter: inverter));
		burstGrid.VerticalOptions = LayoutOptions.Start;

		var burstIntervalLabel = new Label { Margin = new Thickness(8.0, 5.0) };
		Grid.SetRow(burstIntervalLabel, 0);
		burstIntervalLabel.SetValue(Label.TextProperty, Translate("LabelBurstLoggingInterval", burstIntervalLabel, Label.TextProperty));
		burstIntervalLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
		burstGrid.Children.Add(burstIntervalLabel);

		var burstTimePicker = new TimeSpanPicker { Margin = new Thickness(8.0, 0.0) };
		Grid.SetRow(burstTimePicker, 1);
		burstTimePicker.SetValue(TimeSpanPicker.IsDaysVisibleProperty, false);
		burstTimePicker.SetValue(TimeSpanPicker.IsSecondsVisibleProperty, true);
		burstTimePicker.SetBinding(TimeSpanPicker.MaximumTimeProperty, new Binding("MaxBurstLoggingSpan"));
		burstTimePicker.SetBinding(TimeSpanPicker.TimeProperty, new Binding("BurstLoggingSpan"));
		burstGrid.Children.Add(burstTimePicker);

		Grid.SetRow(sensorList, 2);
		sensorList.VerticalOptions = LayoutOptions.Start;
		sensorList.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Sensors", BindingMode.TwoWay));
		sensorList.ItemTemplate = burstDataTemplateSelector;
		burstGrid.Children.Add(sensorList);
		rootLayout.Children.Add(burstGrid);

		// Error message
		var errorLabel = new Label
		{
			VerticalOptions = LayoutOptions.EndAndExpand,
			Margin = new Thickness(8.0, 0.0)
		};
		errorLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeMedium");
		errorLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
		errorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Error", converter: stringVisibilityConverter));
		errorLabel.SetBinding(Label.TextProperty, new Binding("Error"));
		errorLabel.SetDynamicResource(Label.TextColorProperty, "RedColor");
		rootLayout.Children.Add(errorLabel);

		Content = rootLayout;
	}
}
