/*
 * A config view cell shows static info inside an expander that cooperates with other expanders.
 * When it opens, it asks the shared UIUtilities to close other expander controls and scroll to it,
 * and CloseExpander lets other code collapse it.
 */
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using LightInject;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using LorraVex.Devices.Properties;
using System.ComponentModel;

namespace NordeTor.UI.ViewCells.Config;

public partial class StaticInfoConfigViewCell : BaseConfigViewCell, IExpanderAware
{
    private readonly UIUtilities _uiUtilities;
    public StaticInfoConfigViewCell(Dictionary<string, object> config, List<IDeviceProperty> property)
                        : base(config, property)
    {
        InitializeComponent();
        _uiUtilities = Bootstrapper.Container.GetInstance<UIUtilities>();
    }

    public bool IsExpanded => mainContent.IsExpanded;
    public void CloseExpander(object except)
    {
        // Stays open only when except is this same expanded Expander; a null, non-Expander or
        // different object collapses it.
        if (except is null || (mainContent.IsExpanded && except.GetType() == typeof(Expander) ? mainContent != (Expander)except : true))
            mainContent.IsExpanded = false;
    }

    private void mainContent_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Acts only on opening, so collapsing never closes or scrolls other expanders.
        if (e.PropertyName == Expander.IsExpandedProperty.PropertyName && mainContent.IsExpanded)
        {
            _uiUtilities.CloseExpanderControls(mainContent);
            _uiUtilities.ScrollToExpander(mainContent);
        }
    }
}
