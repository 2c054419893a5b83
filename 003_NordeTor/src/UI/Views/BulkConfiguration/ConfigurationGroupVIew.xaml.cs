/*
 * Shows one configuration group and switches between an add-configuration placeholder and the
 * configurations list, depending on whether the bound group has any configurations. On each
 * binding-context change it detaches from the previous group's collection, attaches to the new one
 * and sets visibility once. After that, each change to that collection sets visibility again.
 */
using System.Windows.Input;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models.BulkConfiguration;

namespace NordeTor.UI.Views.BulkConfiguration;

public partial class ConfigurationGroupVIew : AnimatedBorder
{
    #region Bindable Properties
    // Define the ShowDevicesCommand property
    public static readonly BindableProperty ShowDevicesCommandProperty = BindableProperty.Create(
        nameof(ShowDevicesCommand), typeof(ICommand), typeof(ConfigurationGroupVIew), null, BindingMode.OneWay);

    public ICommand ShowDevicesCommand
    {
        get => (ICommand)GetValue(ShowDevicesCommandProperty);
        set => SetValue(ShowDevicesCommandProperty, value);
    }

    // Define the DeleteConfigurationGroupCommand property
    public static readonly BindableProperty DeleteConfigurationGroupCommandProperty = BindableProperty.Create(
        nameof(DeleteConfigurationGroupCommand), typeof(ICommand), typeof(ConfigurationGroupVIew), null, BindingMode.OneWay);

    public ICommand DeleteConfigurationGroupCommand
    {
        get => (ICommand)GetValue(DeleteConfigurationGroupCommandProperty);
        set => SetValue(DeleteConfigurationGroupCommandProperty, value);
    }
    #endregion
    #region Fields
    ConfigurationGroup ViewModel => BindingContext as ConfigurationGroup;

    /// <summary>
    /// Keeps the exact collection instance that was subscribed, so the handler can be detached
    /// later even after BindingContext already points at a different group.
    /// </summary>
    System.Collections.Specialized.INotifyCollectionChanged _subscribedConfigurations;
    #endregion

    public ConfigurationGroupVIew()
    {
        InitializeComponent();
    }

    #region Overriden Methods
    /// <summary>
    /// The handler is moved to the current group's collection on every binding-context change, so
    /// only that collection calls ManageVisibility on this view.
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (_subscribedConfigurations != null)
        {
            _subscribedConfigurations.CollectionChanged -= ConfigurationsCollectionChanged;
            _subscribedConfigurations = null;
        }

        // A null or non-ConfigurationGroup context leaves no subscription, and visibility stays as
        // it was.
        if (ViewModel == null) { return; };
        _subscribedConfigurations = ViewModel.Configurations;
        ViewModel.Configurations.CollectionChanged += ConfigurationsCollectionChanged;

        // Needed for the first sync, because items already in the collection raise no
        // CollectionChanged.
        ManageVisibility();
    }
    #endregion

    #region Events
    private void ConfigurationsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        ManageVisibility();
    }
    #endregion

    #region Private Methods
    private void ManageVisibility()
    {
        // ViewModel must be non-null here, which holds because this runs only after the null check
        // or from the subscribed collection. With a count of 0 only the placeholder is shown; with
        // a count of 3 only the list is shown.
        if (ViewModel.Configurations.Count > 0) // has configurations
        {
            AddConfigurationContainer.IsVisible = false;
            ConfigurationsList.IsVisible = true;
        }
        else // has no configurations
        {
            AddConfigurationContainer.IsVisible = true;
            ConfigurationsList.IsVisible = false;
        }
    }
    #endregion
}
