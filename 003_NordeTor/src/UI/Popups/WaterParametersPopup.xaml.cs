/*
 * Code-behind for a water-parameters page shown as a popup, which turns taps and text edits into
 * view-model state and commands. Tapping an option in one of three lists ticks only that option
 * and then runs the matching selection command. Using the manual density entry switches the view
 * model to manual density and hides every preset density tick. The hardware back button is
 * swallowed, and validation commands run only while their entry has focus.
 */
using CommunityToolkit.Mvvm.Input;
using LightInject;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels;

namespace NordeTor.UI.Popups;

public partial class WaterParametersPopup : ContentPage
{
    /// <summary>
    /// InitializeComponent runs first, so the bindings it creates resolve against the given view
    /// model.
    /// </summary>
    public WaterParametersPopup(ConfigViewCellViewModel Vm)
    {
        InitializeComponent();
        BindingContext = Vm;
    }

    /// <summary>
    /// This form leaves BindingContext unset, so it must be assigned elsewhere before the handlers
    /// below run.
    /// </summary>
    public WaterParametersPopup()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Returning true marks the back press as handled, so the hardware back button cannot close the
    /// popup.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        return true;
    }

    /// <summary>
    /// The service is resolved from the container on each tap, and WinUI gets its own info popup
    /// route.
    /// </summary>
    private void OnWaterParameterInfoapped(object sender, EventArgs e)
    {
        INavigationService navigationService = Bootstrapper.Container.GetInstance<INavigationService>();
        if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
            navigationService.NavigateToAsync("WaterParameterInfoWinuiPopup", DisplayType.Popup);
        else
            navigationService.NavigateToAsync("WaterParameterInfoPopup", DisplayType.Popup);
    }

    /// <summary>
    /// Receiving focus counts as choosing manual density, so no preset density stays ticked.
    /// </summary>
    private void Entry_Focused(object sender, FocusEventArgs e)
    {
        WaterParameterPopupViewModel vm = BindingContext as WaterParameterPopupViewModel;
        vm.IsManualWaterDensity = true;

        foreach (IOptionItem waterDensity in vm.WaterDensities)
        {
            waterDensity.IsCheckVisible = false;
        }
    }

    /// <summary>
    /// Focuses the entry and then applies the same manual switch directly.
    /// </summary>
    void OnManualWaterDensityRadioButtonTapped(object sender, EventArgs e)
    {
        manualEntry.Focus();
        UpdateManualWaterDensity();
    }

    /// <summary>
    /// Skips the work when manual mode is already on, or when the binding context is not this view
    /// model, because the null-conditional result is then null, not false.
    /// </summary>
    private void UpdateManualWaterDensity()
    {
        WaterParameterPopupViewModel vm = BindingContext as WaterParameterPopupViewModel;

        if (vm?.IsManualWaterDensity == false)
        {
            vm.IsManualWaterDensity = true;
            foreach (IOptionItem waterDensity in vm.WaterDensities)
            {
                waterDensity.IsCheckVisible = false;
            }
        }
    }

    /// <summary>
    /// The sender's binding context is the tapped option, and the handler returns early, without
    /// running the command, if the list's items source is not an IOptionItem sequence.
    /// </summary>
    void OnReferenceLevelUnitsTapped(object sender, EventArgs e)
    {
        StackLayout sl = (StackLayout)sender;
        OptionItem selectedLevelUnit = sl.BindingContext as OptionItem;

        if (!(BindableLayout.GetItemsSource(optionsSelectUnits) is IEnumerable<IOptionItem> optionsEnumerable))
        {
            return;
        }

        foreach (var item in optionsEnumerable)
        {
            // Ticks by Value, so tapping the option with Value 2 among options 1, 2 and 3 ticks
            // only the second.
            item.IsCheckVisible = item.Value == selectedLevelUnit!.Value;
        }

        (BindingContext as WaterParameterPopupViewModel)!.ReferenceWaterLevelUnitSelectedCommand.Execute(null);
    }

    /// <summary>
    /// Follows the same tick-then-command steps as the level-unit handler, over the density list.
    /// </summary>
    private void OnWaterDensitiesTapped(object sender, EventArgs e)
    {
        StackLayout sl = (StackLayout)sender;
        OptionItem selectedDensity = sl.BindingContext as OptionItem;

        if (!(BindableLayout.GetItemsSource(optionSelectDensity) is IEnumerable<IOptionItem> optionsEnumerable))
        {
            return;
        }

        foreach (var item in optionsEnumerable)
        {
            item.IsCheckVisible = item.Value == selectedDensity!.Value;
        }

        (BindingContext as WaterParameterPopupViewModel)!.WaterDensitySelectedCommand.Execute(null);
    }

    /// <summary>
    /// Follows the same pattern again, over the density unit list.
    /// </summary>
    private void OnWaterDensityUnitsTapped(object sender, EventArgs e)
    {
        StackLayout sl = (StackLayout)sender;
        OptionItem selectedDensityUnit = sl.BindingContext as OptionItem;

        if (!(BindableLayout.GetItemsSource(optionsSelectWaterDensityUnits) is IEnumerable<IOptionItem> optionsEnumerable))
        {
            return;
        }

        foreach (var item in optionsEnumerable)
        {
            item.IsCheckVisible = item.Value == selectedDensityUnit!.Value;
        }

        (BindingContext as WaterParameterPopupViewModel)!.WaterDensityUnitSelectedCommand.Execute(null);
    }



    /// <summary>
    /// The button and the tap gesture both switch to manual density through the same helper.
    /// </summary>
    void ManualInputButton_Clicked(object sender, EventArgs e)
    {
        UpdateManualWaterDensity();
    }

    void ManualInput_TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        UpdateManualWaterDensity();
    }

    private void WateLevel_Entry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Checking focus means text set by a binding while the entry is unfocused does not trigger
        // validation.
        if (waterLevel.IsFocused)
            ((BindingContext as WaterParameterPopupViewModel)!)?.WaterLevelValidationCommand.Execute(null);
    }

    private void manualEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // The same focus check applies here, so only typed density values are validated.
        if (manualEntry.IsFocused)
            ((BindingContext as WaterParameterPopupViewModel)!)?.WaterDensityValidationCommand.Execute(null);
    }
}
