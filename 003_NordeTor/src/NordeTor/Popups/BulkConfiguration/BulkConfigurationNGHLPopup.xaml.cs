using System.Diagnostics.CodeAnalysis;
using LightInject;
using NordeTor.UI.ViewModels.BulkConfiguration;
using NordeTor.UI.Popups;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Popups.BulkConfiguration;

/// <summary>
/// NGHL Bulk configuration popup.
/// </summary>
public partial class BulkConfigurationNGHLPopup : BasePopupPage
{
    /// <summary>
    ///  Constructor of the NGHL BulkConfigurationNGHLPopup.
    /// </summary>
    public BulkConfigurationNGHLPopup()
    {
        InitializeComponent();
        // Get the BulkConfigureLoggersViewModel instance from container
        BulkConfigureLoggersViewModel bulkConfigViewModel = Bootstrapper.Container.GetInstance<BulkConfigureLoggersViewModel>();
        // Assigned after InitializeComponent, so the XAML bindings (including the Self-referenced
        // BindingContext paths in item templates) resolve against the container-provided view
        // model instead of a null context.
        BindingContext = bulkConfigViewModel;
    }
}
