using System.ComponentModel;

using LightInject;

using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;

using LorraVex.Devices.Properties;


namespace NordeTor.UI.ViewCells.Config;

/// <summary>
/// A Mac specific staticInfo configuration view cell.
/// </summary>
public partial class StaticInfoConfigViewCellMac : BaseConfigViewCell, IExpanderAware
{             
    /// <summary>
    /// Initializes a new instance of the <see cref="StaticInfoConfigViewCellMac"/> class.
    /// </summary>
    /// <param name="config">The corresponding configuration.</param>
    /// <param name="property">The corresponding property.</param>
    public StaticInfoConfigViewCellMac(Dictionary<string, object?> config, List<IDeviceProperty?> property) : base(config, property)
    {
        InitializeComponent();
    }


    /// <inheritdoc/>
    /// <remarks>
    /// Implements the <see cref="IExpanderAware.IsExpanded"/> getter.
    /// </remarks>
    public bool IsExpanded => this.mainContent.IsExpanded;
         

    /// <inheritdoc/>
    /// <remarks>
    /// Implements the <see cref="IExpanderAware.CloseExpander(object)"/> method.
    /// </remarks>
    public void CloseExpander(object except)
    {
        // Keeps this panel open only when it is expanded and except is this very SfExpander
        // instance. A null except, any other object or a collapsed panel always ends in a
        // collapse.
        if (except == null || !(this.mainContent.IsExpanded && except.GetType() == typeof(Syncfusion.Maui.Expander.SfExpander)) || !ReferenceEquals(this.mainContent, except))
        {
            this.mainContent.IsExpanded = false;
        }
    }


    private void mainContent_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Reacts only to the panel opening. Collapsing, including the collapse forced by
        // CloseExpander or the view-mode trigger, does not start another round of closing.
        if (e.PropertyName == Syncfusion.Maui.Expander.SfExpander.IsExpandedProperty.PropertyName && this.mainContent.IsExpanded)
        {
            // Passes this expander as the exception so the panel just opened stays open while the
            // others close.
            Bootstrapper.Container.GetInstance<NordeTor.UI.Utilities.DynamicUI.UIUtilities>().CloseExpanderControls(this.mainContent);
        }
    } 
}
