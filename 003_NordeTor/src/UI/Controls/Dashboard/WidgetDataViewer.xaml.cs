/*
 * Shows one of three widget views inside a container, picking the view from the bound view model's
 * WidgetType. The three views are ContentViews kept in the control's resources and reused on every
 * switch. The control subscribes to the view model's PropertyChanged and ReCenterGraph events and
 * drops those subscriptions when the binding context moves to another view model or the control is
 * disposed.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Converters;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Enums;
using NordeTor.UI.ViewModels.Dashboard;
using Syncfusion.Maui.Gauges;
using System.ComponentModel;
using Microsoft.Maui.Controls.Xaml;

namespace NordeTor.UI.Controls.Dashboard;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class WidgetDataViewer : AnimatedBorder, IDisposable
{
    /// <summary>
    /// Holds the view model currently subscribed to, so its handlers can be removed when a new
    /// context arrives or on Dispose.
    /// </summary>
    private WidgetViewModel _viewModel;
    /// <summary>
    /// Starts at None, so a first view model whose type is None changes nothing in the container:
    /// the type check at the top of ChangeContentByWidgetType returns early.
    /// </summary>
    private WidgetType _currentWidgetType = WidgetType.None;
    
    public WidgetDataViewer()
    {
        InitializeComponent();
    }

    private WidgetViewModel ViewModel
    {
        get { return _viewModel; }
        set { _viewModel = value; }
    }

    #region Event Handling

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // A null binding context keeps the existing view model and its subscriptions.
        if (BindingContext != null)
        {
            // The view model is captured and subscribed whenever a different non-null binding
            // context arrives; the previous view model is unsubscribed first.
            if (!ReferenceEquals(ViewModel, BindingContext))
            {
                UnsubscribeViewModel();
                ViewModel = BindingContext as WidgetViewModel;
                ViewModel.PropertyChanged += WidgetViewModelPropertyChanged;
                ChangeContentByWidgetType(ViewModel.WidgetType);
            }

            // Runs even when the same view model is bound again.
            Init();
        }
    }

    private void Init()
    {
        // Removing the handler before adding it keeps at most one ReCenterGraph handler from this
        // control, however often Init runs.
        ViewModel.ReCenterGraph -= OnReCenterGraph;
        ViewModel.ReCenterGraph += OnReCenterGraph;
    }

    private void OnReCenterGraph()
    {
        // ResetHandler ignores its arguments, so null is passed for both.
        ResetHandler(null, null);
    }

    private void UnsubscribeViewModel()
    {
        if (ViewModel is null)
            return;

        ViewModel.PropertyChanged -= WidgetViewModelPropertyChanged;
        ViewModel.ReCenterGraph -= OnReCenterGraph;
    }

    private void ResetHandler(object sender, EventArgs e)
    {
        // The graph view is taken from resources, not from the container, so it is recentered
        // whether or not it is on screen at the moment.
        if (Resources["GraphWidget"] is ContentView widgetContainer)
        {
            if (widgetContainer.Content is GraphWidgetView widget && widget.ReCenterGraph != null)
                widget?.ReCenterGraph();
        }
    }

    private void WidgetViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Only WidgetType changes matter. The content swap touches UI elements, so it is posted to
        // the main thread whatever thread raised the event.
        if (e.PropertyName.Equals(nameof(ViewModel.WidgetType)))
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                ChangeContentByWidgetType(ViewModel.WidgetType);
            });
        }
    }

    #endregion

    /// <summary>
    /// Because the views come from resources, switching Graph to Odometer and back to Graph puts
    /// the same graph instance back and calls its OnAppearing again.
    /// </summary>
    private void ChangeContentByWidgetType(WidgetType widgetType)
    {
        try
        {
            if (_currentWidgetType == widgetType)
                return;

            if (widgetType == WidgetType.Graph)
            {
                var widgetContainer = Resources["GraphWidget"] as ContentView;
                WidgetContainer.Content = widgetContainer;
                ((GraphWidgetView)widgetContainer.Content).OnAppearing();
                // Registers the recenter handler again whenever the graph view is shown.
                Init();
                // The graph view fills the height, while the other views are aligned to the top.
                WidgetContainer.VerticalOptions = LayoutOptions.FillAndExpand;
            }
            else if (widgetType == WidgetType.Odometer)
            {
                var widgetContainer = Resources["OdometerWidget"] as ContentView;
                WidgetContainer.VerticalOptions = LayoutOptions.StartAndExpand;
                WidgetContainer.Content = widgetContainer;
            }
            else
            {
                // Every type other than Graph or Odometer, None included, shows the edit view.
                var widgetContainer = Resources["EditWidget"] as ContentView;
                WidgetContainer.VerticalOptions = LayoutOptions.StartAndExpand;
                WidgetContainer.Content = widgetContainer;
            }
        }
        catch (Exception e)
        {
            // Failures are logged and not rethrown.
            ApplicationLogger._LogError(e.ToString());
        }

        _currentWidgetType = widgetType;
    }

    #region Bindable Property

    public static BindableProperty DeleteWidgetCommandProperty = BindableProperty.Create(
        propertyName: "DeleteWidgetCommand",
        returnType: typeof(System.Windows.Input.ICommand),
        declaringType: typeof(WidgetDataViewer));

    public System.Windows.Input.ICommand DeleteWidgetCommand
    {
        get { return (System.Windows.Input.ICommand)GetValue(DeleteWidgetCommandProperty); }
        set { SetValue(DeleteWidgetCommandProperty, value); }
    }

    /// <summary>
    /// With no default given, AllowZoom starts as false.
    /// </summary>
    public static BindableProperty AllowZoomProperty = BindableProperty.Create(
        propertyName: "AllowZoom",
        returnType: typeof(bool),
        declaringType: typeof(WidgetDataViewer));

    public bool AllowZoom
    {
        get { return (bool)GetValue(AllowZoomProperty); }
        set { SetValue(AllowZoomProperty, value); }
    }

    #endregion

    /// <summary>
    /// Only the view currently placed in the container is disposed, and only if it is a graph or
    /// odometer view.
    /// </summary>
    public void Dispose()
    {
        UnsubscribeViewModel();
        ((WidgetContainer.Content as ContentView)?.Content as GraphWidgetView)?.Dispose();
        ((WidgetContainer.Content as ContentView)?.Content as OdometerWidget)?.Dispose();
        WidgetContainer.Content = null;
        this.Content = null;
    }
}
