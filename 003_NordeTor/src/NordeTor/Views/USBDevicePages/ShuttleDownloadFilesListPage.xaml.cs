/*
 * Part of a content page class that reaches its download-list view model through the shared
 * dependency container.
 */
using NordeTor.UI.ViewModels.USBDeviceViewModels;
using NordeTor.UI.Utilities;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Buttons;
using System.ComponentModel;
using LightInject;

namespace NordeTor.UI.Views.USBDevicePages;

public partial class ShuttleDownloadFilesListPage : ContentPage
{
    /// <summary>
    /// This is looked up in the container on every read, so whether callers share one instance
    /// depends on how the type is registered.
    /// </summary>
    private ShuttleDownloadFilesListViewModel ShuttleDownloadFilesViewModel => Bootstrapper.Container.GetInstance<ShuttleDownloadFilesListViewModel>();
}
