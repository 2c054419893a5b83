/*
 * Code-behind for a popup that edits a list of logging intervals, each with a sample-count stepper
 * and a time picker. Stepper changes add up the visible sample counts in the bound collection and
 * check them against the view model's stepper maximum. When that limit is passed, a dialog's OK
 * callback lowers the changed interval. Adding an interval runs a view model command, then scrolls
 * to the newest row. Every handler reaches the view model through GetViewModel, so the popup
 * expects a MultipleLoggingIntervalConfigViewCellViewModel as its BindingContext.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Layouts;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels.MultipleLoggingIntervals;
using NordeTor.UI.Resources;

namespace NordeTor.UI.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MultipleLoggingIntervalPopup : BasePopupPage
{
    public MultipleLoggingIntervalPopup()
    {
        // Assigned before InitializeComponent, so the property already holds 18 hours when the
        // XAML is loaded.
        MaximumTime = new TimeSpan(18, 0, 0);
        InitializeComponent();
    }

    public MultipleLoggingIntervalPopup(
        ConfigViewCellViewModel Vm)
    {
        MaximumTime = new TimeSpan(18, 0, 0);
        InitializeComponent();
        // The handlers below read this context back through GetViewModel's cast.
        this.BindingContext = Vm;
    }

    public TimeSpan MaximumTime { get; private set; }

    void OnStepperControlStepperValueChanged(System.Object sender, StepperControlEventArgs e)
    {
        var stepper = (OnsetStepper)sender;
        var collection = BindableLayout.GetItemsSource(loggingIntervalLayout);
        // This reserve of two samples is kept free under the maximum in both the check and the
        // clamp below.
        int minimumNumberOfSamples = 2;

        if (collection != null)
        {
            if (collection is ObservableCollection<LoggingIntervalData> loggingIntervals)
            {
                var viewModel = GetViewModel();
                var numberOfSample = loggingIntervals
                    .Where(c => c.IsNumberOfSamplesVisible)
                    .Sum(c => c.NumberOfSamples);

                // Example: with a maximum of 100 and visible counts summing to 99, 99 + 2 = 101
                // passes the limit and the dialog is shown.
                if (numberOfSample + minimumNumberOfSamples > viewModel.MaximumStepperValue)
                {
                    var loggingIntervalData = stepper.BindingContext as LoggingIntervalData;

                    BaseViewModel.DialogService.ShowMessage(AppResources.TitleMaximMumLoggingIntervalError,
                                                            string.Format(AppResources.MessageMaximumLoggingIntervalError, viewModel.MaximumStepperValue),
                                                            string.Empty,
                                                            AppResources.ButtonNameOk,
                                                            () =>
                                                            {
                                                                // Summed again when OK is pressed, leaving out the
                                                                // changed interval. Example: others total 60, so
                                                                // with a maximum of 100 it is set to 100 - 60 - 2 =
                                                                // 38.
                                                                var numberOfSamples = loggingIntervals
                                                                                            .Where(c => c != loggingIntervalData && c.IsNumberOfSamplesVisible)
                                                                                            .Sum(c => c.NumberOfSamples);
                                                                loggingIntervalData.NumberOfSamples = (viewModel.MaximumStepperValue - numberOfSamples) - minimumNumberOfSamples;
                                                                // The maximum is refreshed on both branches, but
                                                                // here only after the clamp.
                                                                viewModel.UpdateMaximumNumberOfSamples(false);
                                                            },
                                                            TextAlignment.Center,
                                                            false);
                }
                else
                    viewModel.UpdateMaximumNumberOfSamples(false);
            }
        }
    }

    async void OnAddLoggingIntervalClicked(object sender, EventArgs e)
    {
        GetViewModel().AddLoggingIntervalCommand.Execute(default);

        if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
        {
            // On iOS, the last child is looked up only after a 200 ms pause following the add
            // command.
            await Task.Delay(200);
        }
        
        var lastRecord = loggingIntervalLayout.Children.LastOrDefault() as View;
        await scrollView.ScrollToAsync(lastRecord, ScrollToPosition.End, true);
    }

    private void TimePicker_TimeChanged(object sender, TimeSpan e)
    {
        var viewModel = GetViewModel();
        // Only the last interval's duration is recalculated, using the current
        // MaximumNumberOfSamples.
        viewModel.TimeIntervals.Last().UpdateLoggingDuration(viewModel.MaximumNumberOfSamples);
    }

    private MultipleLoggingIntervalConfigViewCellViewModel GetViewModel()
          => BindingContext as MultipleLoggingIntervalConfigViewCellViewModel;
}
