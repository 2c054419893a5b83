/*
 * Shows a popup with a title, a description and a list of option labels, and passes the index of
 * the tapped option to the shared DevicesViewModel.
 */
namespace NordeTor.UI.Popups;

#region using

using System;
using System.Collections.ObjectModel;
using LightInject;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.Utilities;
#endregion

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class WelcomePopupIos
{
	#region Fields

	private ObservableCollection<string> _multipleOptions;

	private string _title;

	private string _description;

	#endregion

	#region Public Properties

	/// <summary>
	/// The setter raises a change notification only when the whole collection is replaced.
	/// </summary>
	public ObservableCollection<string> MultipleOptions
	{
		set
		{
			_multipleOptions = value;
			OnPropertyChanged();
		}
		get
		{
			return _multipleOptions;
		}
	}

	public string Title
	{
		set
		{
			_title = value;
			OnPropertyChanged();
		}
		get
		{
			return _title;
		}
	}

	public string Description
	{
		set
		{
			_description = value;
			OnPropertyChanged();
		}
		get
		{
			return _description;
		}
	}

	#endregion

	#region Constructors

	public WelcomePopupIos(Tuple<string, string, string[]> value)
	{
		InitializeComponent ();

		Title = value.Item1;
		Description = value.Item2;
		// Item3 is copied into an ObservableCollection so the XAML can bind to it.
		MultipleOptions = new ObservableCollection<string>(value.Item3);
	}

	#endregion

	private async void OnMultipleButtonClicked(object sender, EventArgs e)
	{
		var selectedContent = (sender as Button)?.Text;
		// The index comes from matching the button text, so duplicate labels resolve to the first
		// match and unmatched text gives -1.
		var selection = MultipleOptions.IndexOf(selectedContent);

		// The view model is looked up at click time.
		Bootstrapper.Container.GetInstance<DevicesViewModel>()?.HandleWelcomePopupClick(selection);
	}

}
