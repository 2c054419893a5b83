/*
 * Builds one sensor reading's visual tree in code as a two-column grid: bound SensorData and
 * SensorType labels stacked in column 0, and a vertical separator in column 1. Font size and
 * styles are read once through FindStaticResource, while colors and label styles are set as
 * dynamic resources so they follow later resource changes.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using NordeTor.UI.Models;

namespace NordeTor.UI.Views.Devices;

public partial class DeviceInfoView : Controls.Components.AnimatedBorder
{
	/// <summary>
	/// Each call returns a new grid, and the bindings expect a SensorDataModel as its binding
	/// context.
	/// </summary>
	private object CreateSensorValueTemplate()
	{
		Grid grid = new Grid
		{
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Auto),
				new ColumnDefinition(GridLength.Auto)
			},
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto)
			},
			VerticalOptions = LayoutOptions.CenterAndExpand
		};
		// A name scope per grid keeps each "sensorValues" registration local to that grid.
		INameScope nameScope = new NameScope();
		NameScope.SetNameScope(grid, nameScope);

		StackLayout sensorValues = new StackLayout
		{
			StyleId = "sensorValues",
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			Style = (Style)FindStaticResource("EndToEndStackLayoutStyle"),
			VerticalOptions = LayoutOptions.Center
		};
		nameScope.RegisterName("sensorValues", sensorValues);

		Label sensorDataLabel = new Label
		{
			FontSize = (double)FindStaticResource("FontSizeLarge"),
			HorizontalTextAlignment = TextAlignment.Center
		};
		sensorDataLabel.SetDynamicResource(VisualElement.StyleProperty, "SensorDataLabel");
		sensorDataLabel.SetBinding(Label.TextProperty, new Binding(nameof(SensorDataModel.SensorData)));
		sensorDataLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
		sensorValues.Children.Add(sensorDataLabel);

		Label sensorTypeLabel = new Label
		{
			HorizontalTextAlignment = TextAlignment.Center
		};
		sensorTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "SensorDataLabel");
		sensorTypeLabel.SetBinding(Label.TextProperty, new Binding(nameof(SensorDataModel.SensorType)));
		sensorTypeLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");
		sensorValues.Children.Add(sensorTypeLabel);

		grid.Children.Add(sensorValues);

		BoxView separator = new BoxView
		{
			Margin = new Thickness(5.0, 0.0, 0.0, 0.0),
			HorizontalOptions = LayoutOptions.End
		};
		Grid.SetColumn(separator, 1);
		separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryTextColor");
		// Path "." hands the whole binding context to the converter; its parameter is the
		// "listview" element found when the template is built.
		separator.SetBinding(VisualElement.IsVisibleProperty, new Binding(".", converter: (IValueConverter)FindStaticResource("SeparatorVisibility"), converterParameter: FindByName("listview")));
		separator.Style = (Style)FindStaticResource("VerticalSeperatorStyle");
		separator.VerticalOptions = LayoutOptions.FillAndExpand;
		grid.Children.Add(separator);

		return grid;
	}

	private object FindStaticResource(string key)
	{
		// The nearest element holding the key wins over its ancestors and the application.
		for (Element element = this; element != null; element = element.Parent)
		{
			if (element is VisualElement visualElement && visualElement.Resources.TryGetValue(key, out object value))
			{
				return value;
			}
		}
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appValue))
		{
			return appValue;
		}
		// Null when no element in the chain and no application resource holds the key.
		return null;
	}
}
