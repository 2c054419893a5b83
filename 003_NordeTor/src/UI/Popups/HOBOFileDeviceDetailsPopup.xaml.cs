/*
 * Popup showing one device's details: on appearing it hands the device to its view model, binds
 * and loads the embedded configuration view and announces configuration mode; on disappearing it
 * clears that view's resources.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex.Devices;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace NordeTor.UI.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HOBOFileDeviceDetailsPopup : BasePopupPage
{
    #region Fields

    private readonly IDevice _device;

    #endregion

    #region Constructor

    public HOBOFileDeviceDetailsPopup(IDevice device)
    {
        this._device = device;
        InitializeComponent();
    }

    #endregion

    #region Methods

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        configurationView?.ClearResources();
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        // Landscape phones get the shorter 215 height; portrait phones and other idioms get 500.
        if (DeviceInfo.Idiom == DeviceIdiom.Phone && width > height)
            scroll.HeightRequest = 215;
        else
            scroll.HeightRequest = 500;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // With any other binding context the popup sets up nothing and publishes no message.
        if (BindingContext is not HOBOFileDeviceDetailsViewModel vm)
            return;

        // SetupDevice runs before ConfigurationViewModel is read below.
        vm.SetupDevice(this._device);

        configurationView.BindingContext = vm.ConfigurationViewModel;
        configurationView.LoadConfigurationScreenContent();

        base.OnBindingContextChanged();

        GalraLio.AppMessenger.Publish(new ConfigurationViewModeChangedMessage(true));
    }

    #endregion
}
