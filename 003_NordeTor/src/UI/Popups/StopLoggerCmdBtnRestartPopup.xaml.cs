/*
 * Popup page that keeps a caller-supplied async callback for the user's restart choice and hands
 * it to its StopLoggerCmdBtnRestartViewModel when that becomes the binding context.
 */
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Enums;
using NordeTor.UI.ViewModels.DeviceDetails;

namespace NordeTor.UI.Popups;

public partial class StopLoggerCmdBtnRestartPopup : BasePopupPage
{
	#region Fields
	private readonly Func<StopLoggerBtnRestartUserChoice, Task> _action;
	#endregion

	#region  Constructors
	public StopLoggerCmdBtnRestartPopup()
	{
		InitializeComponent();
	}

	public StopLoggerCmdBtnRestartPopup(Func<StopLoggerBtnRestartUserChoice,Task> action) 
	{
		InitializeComponent();
		_action = action;
	}
	#endregion

	#region Methods
	protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();

		// The callback is copied only when a matching context arrives; with the parameterless
		// constructor, or a context set during InitializeComponent, the view model gets a null
		// callback.
		if (BindingContext is StopLoggerCmdBtnRestartViewModel vm)
			vm.UserAction = _action;
	}

	#endregion
}
