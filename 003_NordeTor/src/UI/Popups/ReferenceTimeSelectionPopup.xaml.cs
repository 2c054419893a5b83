using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models.Options;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels;
using System.ComponentModel;

namespace NordeTor.UI.Popups;

/// <summary>
/// Popup page used to select a reference time.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ReferenceTimeSelectionPopup : BasePopupPage
{
	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="ReferenceTimeSelectionPopup"/> class.
	/// </summary>
	/// <param name="vm">Target <see cref="ConfigViewCellViewModel"/>.</param>
	public ReferenceTimeSelectionPopup(ConfigViewCellViewModel vm)
	{
		// The XAML elements must exist before the binding context is set, so that the context
		// flows down to them.
		InitializeComponent();

		// The XAML resolves ReferenceTimes and the Cancel and Save commands against this view
		// model.
		BindingContext = vm;
	}

	#endregion

	#region Methods

	/// <summary>
	/// Executed when a property on a radio changes.
	/// </summary>
	/// <param name="sender">Target Sender.</param>
	/// <param name="e">Property changed args.</param>
	private void OnRadioButtonPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		var rdo = sender as DrawnRadioButton;

		// IsChecked is bound OneWay from IsCheckVisible, so this also fires when the view model
		// checks a radio, not only on user input. Unchecking is ignored.
		if (e.PropertyName == "IsChecked" && rdo!.IsChecked)
		{
			if (rdo.BindingContext is IOptionItem option)
			{
			}
		}
	}

	/// <summary>
	/// Executed when an item in the list is tapped. Passes the tapped item to the reference time
	/// selected command.
	/// </summary>
	/// <param name="sender">Target Sender.</param>
	/// <param name="e">List item event arguements.</param>
	private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
	{
		(BindingContext as WaterParameterPopupViewModel).ReferenceTimeSelectedCommand.Execute(e.Item);
	}

	#endregion
}
