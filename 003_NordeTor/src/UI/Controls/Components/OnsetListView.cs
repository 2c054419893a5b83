/*
 * ListView that adds two bindable settings, IsScrollDisabled (two-way, default false) and
 * MinLength (default 3). Its parameterless constructor picks the cell caching strategy by
 * platform.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Layouts;

namespace NordeTor.UI.Controls.Components;

public class OnsetListView : ListView
{
    public static readonly BindableProperty IsScrollDisabledProperty = BindableProperty.Create(
    nameof(IsScrollDisabled),
    typeof(bool),
    typeof(OnsetListView),
    defaultValue: false,
    defaultBindingMode: BindingMode.TwoWay);

    public bool IsScrollDisabled
    {
		get => (bool)GetValue(IsScrollDisabledProperty);
		set => SetValue(IsScrollDisabledProperty, value);
	}

    public static readonly BindableProperty MinLengthProperty = BindableProperty.Create(nameof(MinLength), typeof(int), typeof(OnsetListView), 3);
    public int MinLength
    {
        get => (int)GetValue(MinLengthProperty);
        set => SetValue(MinLengthProperty, value);
    }

    public OnsetListView() : base(GetCachingStrategy())
	{ }

    /// <summary>
    /// Lets callers choose the caching strategy and bypass the platform default.
    /// </summary>
    public OnsetListView(ListViewCachingStrategy strategy) : base(strategy)
    { }

    /// <summary>
    /// Static because it runs as a base-constructor argument, before the instance exists. Android
    /// recycles cells per data template; other platforms keep one cell per item.
    /// </summary>
    static ListViewCachingStrategy GetCachingStrategy()
    {
        return DeviceInfo.Current.Platform == DevicePlatform.Android
            ? ListViewCachingStrategy.RecycleElementAndDataTemplate
            : ListViewCachingStrategy.RetainElement;
    }
}
