/*
 * Shows a view model's options in a popup. Configure casts the given cell view model and binds to
 * it, a binding change scrolls to the first checked option, and Focus moves focus to the name
 * entry.
 */
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Popups.PopupViews;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OptionSelectView : ContentView
{
    public OptionsSelectViewModel OptionsSelectViewModel { private set; get; }

    public void Configure(ConfigViewCellViewModel Vm)
    {
        // Assigned before BindingContext so OnBindingContextChanged already sees the new view
        // model; a view model of another type leaves both null.
        OptionsSelectViewModel = Vm as OptionsSelectViewModel;
        BindingContext = OptionsSelectViewModel!;
    }

    public OptionSelectView()
    {
        InitializeComponent();
    }

    public OptionSelectView(ConfigViewCellViewModel Vm)
    {
        InitializeComponent();
        Configure(Vm);
    }
    

    private void CalculateStackHeight()
    {
        // Example: 3 options give 150 + 30 + 35 = 215, or 275 when new entries are allowed; null
        // options count as one row.
        var optionCount = OptionsSelectViewModel.Options != null ? OptionsSelectViewModel.Options.Count * 50 : 50;

        var height = optionCount + 30 + 35; //35 stack buffer
        if (OptionsSelectViewModel.IsNewEntryAllowed)
        {
            height += 60; // add if also adding a new entry as well
        }

        stackContainer.HeightRequest = height;

    }

    public void NewOptionAdded(object sender, EventArgs e)
    {
        optionSelectControl.ScrollToBottom(); 
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (OptionsSelectViewModel != null && OptionsSelectViewModel.Options != null)
        {
            if (OptionsSelectViewModel.Options!.Any(s => s.IsCheckVisible))
                optionSelectControl.ScrollTo(OptionsSelectViewModel.Options!.First(s => s.IsCheckVisible),
                    animated: true);
        }
    }

    /// <summary>
    /// Hides the base Focus, so calls through a base-typed reference skip the name entry.
    /// </summary>
    public new void Focus()
    {
        nameEntry.Focus();
    }

}
