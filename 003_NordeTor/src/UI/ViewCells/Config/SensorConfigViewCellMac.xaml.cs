/*
 * Tracks the cell's collapsible sections so that opening one closes the others, and adds extra
 * sections built from the bound view model's custom configuration names. When the binding context
 * is set, it subscribes to the view model's update event, creates one view per entry in
 * "CustomConfigurations", binds each view to its own view model, and registers any expanders
 * directly inside it. The update event reassigns the two fixed expanders' content on the main
 * thread to force a re-layout. TakeDown removes the subscription, clears the tracked expanders and
 * tears down each custom section's view model.
 */
using LightInject;
namespace NordeTor.UI.ViewCells.Config;

public partial class SensorConfigViewCellMac : BaseConfigViewCell, Utilities.DynamicUI.IExpanderAware
{
    /// <summary>
    /// Holds the two fixed expanders added in the constructor plus any expanders found in custom
    /// views; IsExpanded and CloseExpander both read this list.
    /// </summary>
    private readonly List<Syncfusion.Maui.Expander.SfExpander> _expanders = new List<Syncfusion.Maui.Expander.SfExpander>();
    public SensorConfigViewCellMac(Dictionary<string, object> config, List<LorraVex.Devices.Properties.IDeviceProperty> deviceProperties) : base(config, deviceProperties)
    {
        InitializeComponent();

        _expanders.Add(channelName);
        _expanders.Add(alarmConfiguration);
    }
    /// <summary>
    /// IExpanderAware returns true if any expanders are open
    /// </summary>
    public bool IsExpanded
    {
        get
        {
            return _expanders.Any(x => x.IsExpanded);
        }
    }
    /// <summary>
    /// Close expanders other than the given open one
    /// </summary>
    public void CloseExpander(object except)
    {
        foreach (var item in _expanders)
        {
            // An item is skipped only when it is open and is the same instance as except. A null
            // except, or one that is not an SfExpander, closes every tracked expander.
            if (except != null && (item.IsExpanded && except.GetType() == typeof(Syncfusion.Maui.Expander.SfExpander) ? item == (Syncfusion.Maui.Expander.SfExpander)except : false))
            {
                continue;
            }
            else
            {
                item.IsExpanded = false;
            }

        }
    }
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        try
        {
            var viewModel = this.BindingContext as ViewModels.ConfigViewModels.SensorConfiguration.SensorConfigViewCellViewModel;
            // A null binding context, or one of another type, throws here and ends in the catch
            // below, so no custom sections are added.
            viewModel.HandleUpdateUI += Viewmodel_HandleUpdateUI;
            if (viewModel.Config.ContainsKey("CustomConfigurations"))
            {
                foreach (var customConfig in viewModel.Config["CustomConfigurations"] as List<object>)
                {
                    var ui = Utilities.DynamicUI.UIFactory.GetView(customConfig.ToString());
                    ui.BindingContext = viewModel.GetCustomConfigVM(customConfig.ToString());
                    // Only direct children of the view's root layout are checked, by exact type.
                    // Expanders nested deeper, or subclasses, are not registered, so CloseExpander
                    // never collapses them.
                    if (((Microsoft.Maui.Controls.Layout)ui.Content).Children.Any(x => x.GetType() == typeof(Syncfusion.Maui.Expander.SfExpander)))
                    {
                        foreach (var grd in ((Microsoft.Maui.Controls.Layout)ui.Content).Children)
                        {
                            if (grd.GetType() == typeof(Syncfusion.Maui.Expander.SfExpander))
                            {
                                _expanders.Add((Syncfusion.Maui.Expander.SfExpander)grd);
                            }
                        }
                    }
                    customConfigurationContainer.Children.Add(ui);
                    customConfigurationContainer.IsVisible = true;
                }
            }
        }
        catch(Exception ex)
        {
            // Only the stack trace is logged, not the exception message.
            BL.Helpers.ApplicationLogger._LogError(this, $"Failed the SensorConfigViewCell. {ex.StackTrace}", "", "OnBindingContextChanged");
        }
    }
    /// <summary>
    /// some things in this cell don't update unless the viewmodel updates the ui forcing a re-layout
    /// </summary>
    private void Viewmodel_HandleUpdateUI(object sender, EventArgs e)
    {
        Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
        {
            channelName.Content?.InvalidateMeasure();
            // Putting back the same content after invalidating its measure makes the expander lay
            // it out again.
            channelName.Content = channelNameStack;
            alarmConfiguration.Content?.InvalidateMeasure();
            alarmConfiguration.Content = alarmConfigurationContent;
        });
    }
    public override void TakeDown()
    {
        base.TakeDown();
        _expanders.Clear();
        ((ViewModels.ConfigViewModels.SensorConfiguration.SensorConfigViewCellViewModel)this.BindingContext).HandleUpdateUI -= Viewmodel_HandleUpdateUI;
        if (customConfigurationContainer.IsVisible)
        {
            // On iOS the custom views are read from the first child of the container, which must
            // be a VerticalStackLayout. Elsewhere the container's own children are used.
            var children = DeviceInfo.Current.Platform == DevicePlatform.iOS ? ((VerticalStackLayout)customConfigurationContainer.Children[0]).Children : customConfigurationContainer.Children;
            foreach (var child in children)
            {
                var vm = ((View)child).BindingContext as ViewModels.ConfigViewModels.ISensorConfiguration;
                // Each custom view's binding context must implement ISensorConfiguration, or this
                // call throws.
                vm.Takedown();
            }
            children.Clear();
        }
    }
    private void channelName_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == Syncfusion.Maui.Expander.SfExpander.IsExpandedProperty.PropertyName)
        {
            if (channelName.IsExpanded == true)
            {
                // Only opening triggers this: the shared UIUtilities closes the other expanders,
                // then the cell re-lays itself out. Collapsing does nothing here.
                Utilities.Bootstrapper.Container.GetInstance<Utilities.DynamicUI.UIUtilities>().CloseExpanderControls(channelName);
                this.ForceLayout();
            }
        }
    }

    private void alarmConfiguration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == Syncfusion.Maui.Expander.SfExpander.IsExpandedProperty.PropertyName)
        {
            if (alarmConfiguration.IsExpanded == true)
            {
                Utilities.Bootstrapper.Container.GetInstance<Utilities.DynamicUI.UIUtilities>().CloseExpanderControls(alarmConfiguration);
                this.ForceLayout();
            }
        }
    }

    private void sensorNameEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // The pattern matches any of * | : " < > ? / or \. For example, typing "/" after "Tank"
        // matches, so the text goes back to "Tank" and the view model is not told.
        if(!System.Text.RegularExpressions.Regex.IsMatch(e.NewTextValue,$@"[*|:{'"'}<>?/\\]"))
            ((ViewModels.ConfigViewModels.SensorConfiguration.SensorConfigViewCellViewModel)this.BindingContext).SensorNameChanged(e.NewTextValue);
        else
            sensorNameEntry.Text = e.OldTextValue;
    }
}
