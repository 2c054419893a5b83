/*
 * Binds the restart popup to a StopLoggerCmdBtnRestartViewModel taken from the Bootstrapper
 * container, with the expected height fixed at 300. The constructor that takes a callback stores
 * it as the view model's UserAction, which takes a StopLoggerBtnRestartUserChoice.
 */
#nullable disable
using LightInject;
using NordeTor.UI.Enums;
using NordeTor.UI.Popups.PopupViews;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.DeviceDetails;
using System;
using System.Threading.Tasks;

namespace NordeTor.UI.Popups.Mac;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StopLoggerCmdBtnRestartPopup_mac : BaseMacPopupPage
{
    /// <summary>
    /// Each read calls GetInstance again, so the binding and the UserAction assignment each go
    /// through the container.
    /// </summary>
    private StopLoggerCmdBtnRestartViewModel StopLoggerCmdBtnRestartViewModel => Bootstrapper.Container.GetInstance<StopLoggerCmdBtnRestartViewModel>();

    public StopLoggerCmdBtnRestartPopup_mac()
    {
        InitializeComponent();
        this.BindingContext = StopLoggerCmdBtnRestartViewModel;
        ExpectedHeight = 300;
    }

    public StopLoggerCmdBtnRestartPopup_mac(Func<StopLoggerBtnRestartUserChoice, Task> action)
    {
        ExpectedHeight = 300;
        InitializeComponent();
        this.BindingContext = StopLoggerCmdBtnRestartViewModel;
        StopLoggerCmdBtnRestartViewModel.UserAction = action;
    }
}
