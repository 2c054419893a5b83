#nullable disable
using LightInject;
using NordeTor.UI.Enums;
using NordeTor.UI.Popups.PopupViews;
using System;
using System.Threading.Tasks;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.DeviceDetails;

namespace NordeTor.UI.Popups.Mac;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StopLoggerCmdPopup_mac : BaseMacPopupPage
{
    /// <summary>
    /// Binds the stop-logger popup to a StopLoggerCmdViewModel from the Bootstrapper container,
    /// with the expected height fixed at 300. The constructor that takes a callback sets it as the
    /// view model's UserAction for a StopLoggerUserChoice.
    /// </summary>
    private StopLoggerCmdViewModel StopLoggerCmdViewModel => Bootstrapper.Container.GetInstance<StopLoggerCmdViewModel>();

    public StopLoggerCmdPopup_mac()
    {
        InitializeComponent();
        this.BindingContext = StopLoggerCmdViewModel;
        ExpectedHeight = 300;
    }

    public StopLoggerCmdPopup_mac(Func<StopLoggerUserChoice, Task> action)
    {
        InitializeComponent();
        this.BindingContext = StopLoggerCmdViewModel;
        // This is a second container lookup, separate from the one that set BindingContext.
        StopLoggerCmdViewModel.UserAction = action;
        ExpectedHeight = 300;
    }
}
