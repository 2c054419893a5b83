/*
 * Handles the device details page's lifecycle. On appearing, it builds the property-change
 * triggers, primes the view-swap set with three views from the app resources, and listens for
 * lifecycle changes. On disappearing, it undoes that work, releases subscriptions, resets the view
 * and tells the page view model. Size changes pick a portrait or landscape layout, except while
 * returning from the background. Back navigation and the placement assistant both end in the
 * device view model's start action, and the shared dialog field blocks both while the assistant
 * popup is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using NordeTor.UI.Popups;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels;
using NordeTor.UI.Views.DeviceDetails;
using CommunityToolkit.Maui.Core.Extensions;

namespace NordeTor.UI.Pages.DeviceDetails;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DeviceDetailsPage : IBackButtonNavigationAwarePage
{
    private sealed class ViewModelSelection
    {
        private static (DeviceDetailsViewModel, bool) SelectViewModel(DeviceDetailsViewModel viewModel) => (viewModel, true);
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        triggers = new(DoPropertyChanged);
        // The graph view resource is required, and a missing one throws before any lifecycle
        // handler is attached; the two grid containers only gate priming.
        if (!App.Current.Resources.TryGetValue("DeviceDetailsGraphView", out var deviceDetailsGraphView))
            throw new System.ApplicationException();

        if (App.Current.Resources.TryGetValue("CurrentSensorValueLabelsGridContainer", out var currentSensorValueLabelsGridContainer) &&
            App.Current.Resources.TryGetValue("PlotViewGridContainer", out var plotViewGridContainer))
            await viewSwapClutchset.PrimeViews((View)deviceDetailsGraphView, (View)currentSensorValueLabelsGridContainer, (View)plotViewGridContainer);

        // The manager is kept across appearances, and OnDisappearing removes the handler, so each
        // appearance leaves exactly one handler attached.
        if (lifecycleManager == null)
        {
            lifecycleManager = new LifeCycleManager(this);
            lifecycleManager.LifecyclePropertyChanged += LifecyclePropertyChanged;
        }
        else
            lifecycleManager.LifecyclePropertyChanged += LifecyclePropertyChanged;
    }

    protected override async void OnDisappearing()
    {
        base.OnDisappearing();

        MessageBus.MessageBus.Unsubscribe(this);

        void unsubscribe() => subscriptions.ForEach(subscription => subscription.Unsubscribe());
        subscriptions.AsParallel().ForAll(onSubscriptionUnsubscribe =>
        {
            onSubscriptionUnsubscribe.Unsubscribe();
            unsubscribe();
        });
        // Emptying the list lets a later appearance start with no leftover subscriptions.
        subscriptions.Clear();
        
        if (App.Current.Resources.TryGetValue("DeviceDetailsGraphView", out var deviceDetailsGraphView))
            viewSwapClutchset.UnprimeView((View)deviceDetailsGraphView);

        if (App.Current.Resources.TryGetValue("CurrentSensorValueLabelsGridContainer", out var currentSensorValueLabelsGridContainer))
            viewSwapClutchset.UnprimeView((View)currentSensorValueLabelsGridContainer);

        if (App.Current.Resources.TryGetValue("PlotViewGridContainer", out var plotViewGridContainer))
            viewSwapClutchset.UnprimeView((View)plotViewGridContainer);

        // The view reset is awaited before the view model is told, so the view model is told only
        // after the reset has finished.
        await viewSwapClutchset.ResetView();

        ((DeviceDetailsPageViewModel)BindingContext).ViewDisappearing();

        // The manager is null only if the page never appeared, leaving no handler to remove.
        if (lifecycleManager == null)
            return;

        lifecycleManager.LifecyclePropertyChanged -= LifecyclePropertyChanged;

    }

    // When the BackButton is pressed perform the same actions as when Start/New Session button is pressed
    public async Task DoBackButtonNavigation()
    {
        // While the assistant popup is open, a back press does nothing.
        if (dialog != null)
            return;

        // Pending control edits are committed before the start action reads the view model.
        await DoHandleViewChanges();

        await ((DeviceDetailsPageViewModel)BindingContext).DeviceViewModel.DoStartPressed();
    }

    private readonly List<Task> controlTasks = [];

    private async Task DoHandleViewChanges()
    {
        // Tasks left from an earlier call are cancelled where possible, so that only this round's
        // six tasks are awaited.
        if (controlTasks.Count > 0)
            controlTasks.ForEach(controlTask => controlTask?.CancelIfCancellable());
        controlTasks.Clear();

        // text view controls
        controlTasks.Add(IntendedDeviceTripToggleSwitch.DoHandleSelectedChanged());
        controlTasks.Add(IntendedDelayStackLayout.DoHandleSelectedChanged());

        // Data plot controls
        controlTasks.Add(LowerLimitStackLayout.DoHandleSelectedChanged());
        controlTasks.Add(UpperLimitStackLayout.DoHandleSelectedChanged());
        controlTasks.Add(YAxisTickIntervalStackLayout.DoHandleSelectedChanged());
        controlTasks.Add(XAxisTickIntervalStackLayout.DoHandleSelectedChanged());

        await Task.WhenAll(controlTasks);
        // Clearing after the wait leaves nothing to cancel on the next call.
        controlTasks.Clear();
    }

    void LifecyclePropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            // On return to the foreground (flag false), the swap state is reset before updating;
            // while the flag is true, only the update runs.
            case nameof(LifeCycleManager.FromBackground):
                if (!lifecycleManager.FromBackground)
                    viewSwapClutchset.Reset();
                viewSwapClutchset.DoUpdate();
                break;
            case nameof(LifeCycleManager.ToBackground):
                break;
        }
    }

    // The last size handled below; Width and Height already hold the new size when
    // OnSizeAllocated runs.
    private double allocatedWidth, allocatedHeight;

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        // Layout is left alone while the page comes back from the background.
        if (lifecycleManager != null && lifecycleManager.FromBackground)
            return;

        // The negated comparisons also reject NaN, and a repeat of the last handled size is
        // ignored.
        if (!(width > 0) || !(height > 0) || (allocatedWidth == width && allocatedHeight == height))
            return;

        allocatedWidth = width;
        allocatedHeight = height;

        viewSwapClutchset.DoWidthHeightRequest(width, height);

        // Example: 400 by 800 forces the swapped portrait layout; a later 800 by 400 resets it.
        if (height > width)
            viewSwapClutchset.DoForcedSwap();
        else
            viewSwapClutchset.Reset();


    }

    #region Placement Assistant
    private async void ButtonBasePlacementAssistantHelpButton_ControlTapped(object sender, TappedEventArgs e)
    {
        if (dialog != null)
            return;

        // The assistant message carries this device and index 1 while the popup shows; the empty
        // message sent after it closes ends that state.
        await Task.Run(() => { MessageBus.MessageBus.SendMessage(new PSCAssistantMessage { Id = deviceUid, Index = 1 }); });

        // Setting the field before awaiting the popup is what blocks reentry; clearing it
        // afterwards allows reopening.
        dialog = new PSCAssistantDialog { Title = PSCAssistantDialogViewModel.DialogTitle };
        await Shell.Current.ShowPopupAsync(dialog);
        dialog = null;

        await Task.Run(() => { MessageBus.MessageBus.SendMessage(new PSCAssistantMessage()); });

        await FindStartEnableTrip(TripType.Normal);
    }

    async Task FindStartEnableTrip(TripType restoreTripType)
    {
        // If the trip type already matches, the change handler is re-attached without pressing
        // start; unregistering first keeps it from being attached twice.
        await Task.Delay(256);

        var deviceDetailsViewModel = ((DeviceDetailsPageViewModel)BindingContext).DeviceViewModel;
        if (deviceDetailsViewModel.IntendedDeviceTrip.TripType == restoreTripType)
        {
            UnregisterIntendedTripChanges();
            DoRegisterIntendedTripTypeChanges();
            return;
        }

        // Otherwise, the restored type is set and, after a short pause, start is pressed.
        deviceDetailsViewModel.IntendedDeviceTrip.TripType = restoreTripType;

        await Task.Delay(256);
        await deviceDetailsViewModel.DoStartPressed();
    }

    void DoRegisterIntendedTripTypeChanges() => deviceDetailsViewModel.IntendedDeviceTrip.PropertyChanged += DeviceDetailsViewModel_IntendedDeviceTrip_PropertyChanged;
    void UnregisterIntendedTripChanges() => deviceDetailsViewModel.IntendedDeviceTrip.PropertyChanged -= DeviceDetailsViewModel_IntendedDeviceTrip_PropertyChanged;
    /// <summary>
    /// The handler detaches itself on the main thread 256 ms after a change, so it reacts to only
    /// one change per registration.
    /// </summary>
    async void DeviceDetailsViewModel_IntendedDeviceTrip_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        await Task.Delay(256);
        MainThread.BeginInvokeOnMainThread(UnregisterIntendedTripChanges);
    }
    #endregion
}
