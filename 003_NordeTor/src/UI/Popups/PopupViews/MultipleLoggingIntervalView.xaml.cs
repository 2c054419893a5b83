/*
 * Code-behind for a view that edits a list of logging intervals bound to a
 * MultipleLoggingIntervalConfigViewCellViewModel. When a stepper changes, it checks that the
 * sample counts of visible intervals, plus a two-sample reserve, stay within the view model's
 * MaximumStepperValue. If not, it shows a dialog and, on OK, clamps the edited interval. In every
 * case the view model's maximum sample count is recomputed. Adding an interval scrolls to the new
 * last child, and a time change updates the last interval's duration.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Devices;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Resources;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels.MultipleLoggingIntervals;


namespace NordeTor.UI.Popups.PopupViews;

public partial class MultipleLoggingIntervalView : ContentView
{
    /// <summary>
    /// Yields null when BindingContext is not this view model type.
    /// </summary>
    public MultipleLoggingIntervalConfigViewCellViewModel ViewModel => BindingContext as MultipleLoggingIntervalConfigViewCellViewModel;

    public TimeSpan MaximumTime { get; private set; }
    public MultipleLoggingIntervalView()
    {

        InitializeComponent();

        // Set only here, so it stays at 18 hours.
        MaximumTime = new TimeSpan(18, 0, 0);

    }

    void OnStepperControlStepperValueChanged(object sender, StepperControlEventArgs e)
    {
        OnsetStepper stepper = (OnsetStepper)sender;

        if (BindableLayout.GetItemsSource(loggingIntervalLayout) is ObservableCollection<LoggingIntervalData> loggingIntervals)
        {
            int minimumNumberOfSamples = 2;

            // Hidden intervals are not counted. Example: visible counts 10 and 5 with a maximum of
            // 16 give 15 + 2 = 17 > 16, so the change is rejected.
            if (loggingIntervals.Where(c => c.IsNumberOfSamplesVisible).Sum(c => c.NumberOfSamples) + minimumNumberOfSamples > ViewModel.MaximumStepperValue)
            {
                var currentLoggingIntervalData = stepper.BindingContext as LoggingIntervalData;

                BaseViewModel.DialogService.ShowMessage(AppResources.TitleMaximMumLoggingIntervalError, string.Format(AppResources.MessageMaximumLoggingIntervalError, ViewModel.MaximumStepperValue), string.Empty, AppResources.ButtonNameOk, () =>
                {
                    var sum = loggingIntervals.Where(c => c != currentLoggingIntervalData && c.IsNumberOfSamplesVisible).Sum(c => c.NumberOfSamples);
                    // Continuing the example, if the other visible interval holds 5, the edited
                    // one becomes 16 - 5 - 2 = 9.
                    currentLoggingIntervalData.NumberOfSamples = ViewModel.MaximumStepperValue - sum - minimumNumberOfSamples;
                    ViewModel.UpdateMaximumNumberOfSamples(false);
                });

                // The OK callback recomputes the maximum after clamping, so the update below is
                // skipped here.
                return;
            }

            ViewModel.UpdateMaximumNumberOfSamples(false);
        }
    }

    async void OnAddLoggingIntervalClicked(object sender, EventArgs e)
    {
        ViewModel.AddLoggingIntervalCommand.Execute(null);

        if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
        {
            await Task.Delay(200);
        }

        // Null if the layout has no children.
        var lastChild = (View)loggingIntervalLayout.Children.LastOrDefault();
        await scrollView.ScrollToAsync(lastChild, ScrollToPosition.End, true);
    }

    private void TimePicker_TimeChanged(object sender, TimeSpan e)
    {
        // Only the last interval is updated; Last() throws if TimeIntervals is empty.
        ViewModel.TimeIntervals.Last().UpdateLoggingDuration(ViewModel.MaximumNumberOfSamples);
    }


}
