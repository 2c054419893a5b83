/*
 * Lets the user edit chart channels, forwarding its bound chart data and widget view model into an
 * EditChannelsViewModel from the LightInject container. That view model is the binding context,
 * and the container is queried on each ViewModel access. Focusing the last channel scrolls the
 * list to its bottom, and the back button runs a command supplied by the parent.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using LightInject;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Dashboard;

namespace NordeTor.UI.Pages.Dashboard.SensorSelector;

public partial class EditChannels : ContentView
{
    public static BindableProperty ChartDataSourceProperty = BindableProperty.Create(
        nameof(ChartDataSource),
        typeof(ObservableCollection<ChartData>),
        typeof(EditChannels),
        defaultValue: default(ObservableCollection<ChartData>),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnChartDataSourceChanged);

    public EditChannels()
    {
        // ChannelFocused raises no change notification, so it is assigned before
        // InitializeComponent builds the markup.
        ChannelFocused = new Command(EntryFocused);
        InitializeComponent();
        BindingContext = ViewModel;
    }

    public EditChannelsViewModel ViewModel => Bootstrapper.Container.GetInstance<EditChannelsViewModel>();

    public ObservableCollection<ChartData> ChartDataSource
    {
        get => (ObservableCollection<ChartData>)GetValue(ChartDataSourceProperty);
        set => SetValue(ChartDataSourceProperty, value);
    }

    /// <summary>
    /// Copies each new bound collection into the view model; a null or non-matching value arrives
    /// there as null through the as cast.
    /// </summary>
    private static void OnChartDataSourceChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var control = bindable as EditChannels;
        var newValueCast = newValue as ObservableCollection<ChartData>;

        control.ViewModel.ChartDataSource = newValueCast;
    }

    public static BindableProperty WidgetViewModelProperty = BindableProperty.Create(
        nameof(WidgetViewModel),
        typeof(IWidgetViewModel),
        typeof(EditChannels),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnWidgetViewModelPropertyChanged);

    public IWidgetViewModel WidgetViewModel
    {
        get => (IWidgetViewModel)GetValue(WidgetViewModelProperty);
        set => SetValue(WidgetViewModelProperty, value);
    }

    /// <summary>
    /// Same forwarding pattern as the chart data handler, here for the widget view model.
    /// </summary>
    private static void OnWidgetViewModelPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var control = bindable as EditChannels;
        var newValueCast = newValue as IWidgetViewModel;

        control.ViewModel.WidgetViewModel = newValueCast;
    }

    public ICommand ChannelFocused { get; set; }

    public static BindableProperty BackCommandProperty = BindableProperty.Create(
        nameof(BackCommand),
        typeof(ICommand),
        typeof(EditChannels),
        defaultValue: default(ICommand),
        defaultBindingMode: BindingMode.TwoWay);

    public ICommand BackCommand
    {
        get => (ICommand)GetValue(BackCommandProperty);
        set => SetValue(BackCommandProperty, value);
    }

    private void EntryFocused(object obj)
    {
        // Compares by reference against the last grouped item, so only the final entry triggers a
        // scroll; an empty list yields null here.
        if (ViewModel.GroupedChartDataList.LastOrDefault() == obj)
        {
            // Scrolls animated to y equal to the stack's full height, reaching the bottom; the
            // task is not awaited.
            containerScrollview.ScrollToAsync(0, containerStack.Height, true);
        }
    }

    private void BackClicked(object sender, EventArgs e)
    {
        // Does nothing when no BackCommand is bound.
        BackCommand?.Execute(null);
    }
}
