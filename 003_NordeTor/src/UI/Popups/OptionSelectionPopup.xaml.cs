/*
 * Shows a list of selectable options in a popup, configured by an OptionPopupInfo passed as the
 * constructor parameter. The constructor copies that info into readonly fields and adjusts the
 * layout per platform. Those values reach the view model only later, when OnBindingContextChanged
 * receives an OptionSelectionPopupViewModel. IsLoading stays true while binding of the options
 * control is held back by the configured delay, and turns false once the control is bound.
 */
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Options;
using NordeTor.UI.ViewModels;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace NordeTor.UI.Popups;

public partial class OptionSelectionPopup : BasePopupPage
{
    /// <summary>
    /// Bindable so the XAML can reflect the loading state; it starts as false and binds OneWay by
    /// default.
    /// </summary>
    public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(
        nameof(IsLoading),
        typeof(bool),
        typeof(OptionSelectionPopup),
        default(bool),
        defaultBindingMode: BindingMode.OneWay);

    private readonly ObservableCollection<IOptionItem> _options;
    private readonly string _fieldName;
    private readonly string _fieldDescription;
    private readonly ICommand _itemSelectedCommand;
    private readonly bool _hidePopup;
    private readonly bool _isSaveButtonVisible;
    private readonly int _delayInRenderingInMs = 0;
    private readonly string _emptyMessage;
    private readonly bool _useCollectionView;
    private readonly bool _isCancelButtonVisible;
    private readonly bool _isSearchBarVisible;
    public OptionSelectionPopup(object parameter)
    {
        InitializeComponent();
        HasSystemPadding = true;
        // This is a direct cast, so a parameter of any other type throws InvalidCastException
        // here.
        var optionsinfo = (OptionPopupInfo)parameter;
        _options = optionsinfo.Options;
        _fieldName = optionsinfo.PopupTitle;
        _itemSelectedCommand = optionsinfo.CallBackCommand;
        _fieldDescription = optionsinfo.PopupDescription;
        _hidePopup = optionsinfo.HidePopupOnSave;
        _delayInRenderingInMs = optionsinfo.DelayInRenderingTheOptionsInMs;
        _emptyMessage = optionsinfo.EmptyMessage;
        _useCollectionView = optionsinfo.UseCollectionView;
        // A value of -1 selects fill mode; any other value becomes an explicit height, except on
        // iOS where no height is set at all.
        if (optionsinfo.HeightRequest == -1) // set height request to fill either popup main screen
        {
            rootContainer.VerticalOptions = LayoutOptions.FillAndExpand;
            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
            {
                // WinUI windows title bar fix
                rootContainer.Margin = new Thickness(0, 30, 0, 0);
            }
        }
        else
        {
            // there seems to be an issue with height request and ios
            if (DeviceInfo.Current.Platform != DevicePlatform.iOS)
                rootContainer.HeightRequest = optionsinfo.HeightRequest;
        }

        // On Android and WinUI the option list is anchored to the top of its container.
        if (DeviceInfo.Current.Platform == DevicePlatform.Android || DeviceInfo.Current.Platform == DevicePlatform.WinUI)
        {
            optionSelectControl.VerticalOptions = LayoutOptions.StartAndExpand;
        }
        _isSaveButtonVisible = optionsinfo.IsSaveButtonVisible;
        _isCancelButtonVisible = optionsinfo.IsCancelButtonVisible;
        _isSearchBarVisible = optionsinfo.IsSearchBarVisible;
    }
    /// <summary>
    /// Runs on every binding context change, and any context that is not the expected view model is
    /// ignored.
    /// </summary>
    protected override async void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        if (BindingContext is not OptionSelectionPopupViewModel viewModel)
        {
            return;
        }
        this.IsLoading = true;
        // Options and AllOptions receive the same collection from the info, and the search text is
        // reset to empty before the rest of the settings are copied across.
        viewModel.Options = _options;
        viewModel.AllOptions = _options;
        viewModel.SearchText = string.Empty;
        viewModel.Title = _fieldName;
        viewModel.Description = _fieldDescription;
        viewModel.NotifySelectedItemCommand = _itemSelectedCommand;
        viewModel.HidePopup = _hidePopup;
        viewModel.IsSaveButtonVisible = _isSaveButtonVisible;
        viewModel.EmptyMessage = _emptyMessage;
        viewModel.UseCollectionView = _useCollectionView;
        viewModel.IsCancelButtonVisible = _isCancelButtonVisible;
        viewModel.IsSearchBarVisible = _isSearchBarVisible;
        // show a loading state until we render the options
        // this may take several MS because of the controls generation

        await Task.Delay(_delayInRenderingInMs);
        // The options control is bound in code only after the delay, so its items are generated
        // after the loading state has been set.
        optionSelectControl.SetBinding(OnsetOptionSelect.OptionsProperty, new Binding { Source = viewModel, Path = "Options" });
        this.IsLoading = false;
    }

    public bool IsLoading
    {
        get
        {
            return (bool)GetValue(IsLoadingProperty);
        }
        set
        {
            SetValue(IsLoadingProperty, value);
        }
    }
}
