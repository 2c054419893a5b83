/*
 * Hosts an option-select view that is bound to and configured from a ConfigViewCellViewModel, at
 * 500 by 300. The parameterless constructor binds nothing and keeps the base size.
 */
#nullable disable
using NordeTor.UI.Popups.PopupViews;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Popups.Mac;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OptionSelectPopup_mac : BaseMacPopupPage
{
    public OptionSelectPopup_mac()
    {
        InitializeComponent();
    }

    public OptionSelectPopup_mac(ConfigViewCellViewModel Vm)
    {
        ExpectedWidth = 500;
        ExpectedHeight = 300;
        InitializeComponent();
        BindingContext = Vm;
        optionSelectView.Configure(Vm);
    }
}
