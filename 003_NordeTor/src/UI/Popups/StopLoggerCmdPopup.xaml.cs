/*
 * Shows a popup asking whether to stop logging and passes the caller's choice handler to its view
 * model. Both constructors swap the title and message text when the connected device's model
 * number is 8193. Once a StopLoggerCmdViewModel becomes the binding context, the stored callback
 * is handed to it.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.Enums;
using NordeTor.UI.Resources;
using LorraVex;

namespace NordeTor.UI.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StopLoggerCmdPopup : BasePopupPage
{
    /// <summary>
    /// Stays null with the parameterless constructor, so the view model then receives a null
    /// UserAction.
    /// </summary>
    private readonly Func<StopLoggerUserChoice, Task> _action;
    public StopLoggerCmdPopup()
    {
        InitializeComponent();
        // Runs after InitializeComponent so the replacement texts overwrite the ones loaded from
        // XAML.
        if (GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value == 8193)
        {
            title.Text = AppResources.LabelStopWiperQuestion;
            message.Text = AppResources.LabelWiperNotConfiguredForButtonRestart;
        }
    }
    public StopLoggerCmdPopup(Func<StopLoggerUserChoice, Task> action) 
    {
        InitializeComponent();
        _action = action;
        if (GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value == 8193)
        {
            title.Text = AppResources.LabelStopWiperQuestion;
            message.Text = AppResources.LabelWiperNotConfiguredForButtonRestart;
        }
    }
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Any other binding context type is ignored and gets no callback.
        if (this.BindingContext is not StopLoggerCmdViewModel vm)
            return;

        vm.UserAction = _action;
    }
}
