/*
 * Gives the device details page a private handle on the view model that backs it.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using Microsoft.Extensions.Logging;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using NordeTor.UI.Models;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels;
using PubSub;
using Syncfusion.Maui.Inputs;
using System.Diagnostics.CodeAnalysis;

namespace NordeTor.UI.Pages.DeviceDetails;

public partial class DeviceDetailsPage : ContentPage, IBackButtonNavigationAwarePage
{
	/// <summary>
	/// With no setter, this can be assigned only in a constructor or initializer, so the page keeps
	/// one view model instance throughout.
	/// </summary>
	private DeviceDetailsViewModel DeviceDetailsViewModel { get; }
}
