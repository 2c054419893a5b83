/*
 * Popup code-behind showing a bindable option list: it scrolls to the first checked option when
 * its binding context changes, to the end when an option is added, and can focus a name entry.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.ViewModels;
using System.Linq;

namespace NordeTor.UI.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OptionSelectPopup : BasePopupPage
{
    public OptionSelectPopup()
    {
        InitializeComponent();
    }

    public OptionSelectPopup(ConfigViewCellViewModel Vm)
    {
        InitializeComponent();
        BindingContext = Vm;
        optionSelectControl.IsScrollDisabled = true;
    }

    private void CalculateStackHeight()
    {
        OptionsSelectViewModel Vm = BindingContext as OptionsSelectViewModel;

        // Each option row takes 50, plus 65 of fixed space; null options count as one row, so
        // three options give 215.
        int stackheight = Vm.Options != null ? Vm.Options.Count * 50 + 30 + 35 : 50 + 30 + 35;

        if (Vm.IsNewEntryAllowed)
        {
            // Adds room for the new-entry row, so three options become 275.
            stackheight += 60;
        }

        stackContainer.HeightRequest = stackheight;
    }

    public void NewOptionAdded(object sender, EventArgs e)
    {
        optionSelectControl.ScrollToBottom();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        OptionsSelectViewModel Vm = BindingContext as OptionsSelectViewModel;

        if (Vm != null && Vm.Options != null)
        {
            // Checked first because First would throw when no option matches.
            if (Vm.Options.Any(s => s.IsCheckVisible))
            {
                optionSelectControl.ScrollTo(Vm.Options.First(s => s.IsCheckVisible), true);
            }
        }
    }

    public void Focus()
    {
        nameEntry.Focus();
    }
}
