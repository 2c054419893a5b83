/*
 * Keeps the multiple-interval logging section in step with its view model and holds the total
 * sample count under a limit. When the binding context is set, the view subscribes to the view
 * model's IntervalsUpdated event, and it unsubscribes when unloaded. On each update it scrolls the
 * enclosing ScrollView so the newest interval row can be seen. Time picker changes save straight
 * away. Stepper changes are checked against the view model's maximum before the per-interval
 * maximums are refreshed.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using LightInject;

using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels.MultipleLoggingIntervals;

namespace NordeTor.UI.Views.DeviceConfigurationViews;

/// <summary>
/// MultipleIntervalsConfigView
/// This view implements the log with multiple interval section view.
/// BindingContext is of type MultipleLoggingIntervalConfigViewCellViewModel.
/// </summary>
public partial class MultipleIntervalsConfigView : ContentView
{
  /// <summary>
  /// Resolved from the container in the constructor and used to find the ancestor ScrollView and to
  /// measure a row's Y position.
  /// </summary>
  readonly UIUtilities _uiUtilities;

  /// <summary>
  /// Initializes a new instance of the <see cref="MultipleIntervalsConfigView"/> class.
  /// </summary>
  /// <param name="config">The configuration section's dictionary property.</param>
  public MultipleIntervalsConfigView(Dictionary<string, object> config)
  {
    InitializeComponent();
    // Detaching in OnViewUnloaded stops the view model's event from calling into a view that has
    // been removed.
    Unloaded += OnViewUnloaded;
    _uiUtilities = Bootstrapper.Container.GetInstance<UIUtilities>();
  }

  void OnViewUnloaded(object? sender, EventArgs e)
  {
    var viewModel = GetViewModel();
    if (viewModel != null)
      viewModel.IntervalsUpdated -= OnAddIntervalRequested;
  }

  async void OnAddIntervalRequested()
  {
    // Scrolling needs an enclosing ScrollView, so without one the request is ignored.
    var scrollView = _uiUtilities.FindParent<ScrollView>(loggingIntervalLayout);

    if (scrollView == null)
      return;

    // The wait happens off the main thread, and the layout reads and scroll calls are then sent
    // back to the main thread.
    await Task.Run(async () =>
    {
      await Task.Delay(100); // Allow UI to update

      await MainThread.InvokeOnMainThreadAsync(async () =>
      {
        if (loggingIntervalLayout == null || scrollView == null)
          return;

        var childrenCount = loggingIntervalLayout.Children.Count;
        if (childrenCount == 0)
        {
          await scrollView.ScrollToAsync(0, 0, true);
          return;
        }

        var lastChild = loggingIntervalLayout.Children.LastOrDefault() as VisualElement;
        if (lastChild == null)
          return;

        // With zero or one row there is nothing below the top, so the view scrolls to the origin
        // instead of measuring.
        if (childrenCount == 1)
        {
          await scrollView.ScrollToAsync(0, 0, true);
          return;
        }

        var childYPosition = _uiUtilities.GetYPosition(lastChild);
        var scrollViewPosition = scrollView.ScrollY;
        var scrollViewHeight = scrollView.Height;

        // The last row is visible only if it fits completely in the viewport. For example, a row
        // at Y 550 with height 80, with ScrollY 200 and height 400, ends at 630, which is past
        // 600, so the view scrolls.
        var isVisible =
            childYPosition >= scrollViewPosition &&
            (childYPosition + lastChild.Height) <= (scrollViewPosition + scrollViewHeight);

        if (!isVisible)
        {
          await scrollView.ScrollToAsync(lastChild, ScrollToPosition.End, true);
        }
      });
    });
  }


  MultipleLoggingIntervalConfigViewCellViewModel GetViewModel()
  {
    // A null BindingContext casts to null, which the null checks in OnViewUnloaded and
    // OnBindingContextChanged depend on.
    return (MultipleLoggingIntervalConfigViewCellViewModel)BindingContext;
  }

  void TimePicker_TimeChanged(object? sender, TimeSpan span)
  {
    // Save on TimePicker change
    GetViewModel().SaveProperty();
  }

  protected override void OnBindingContextChanged()
  {
    base.OnBindingContextChanged();

    var viewModel = GetViewModel();
    if (viewModel != null)
      viewModel.IntervalsUpdated += OnAddIntervalRequested;
  }

  void OnStepperControlStepperValueChanged(object sender, Controls.Components.StepperControlEventArgs e)
  {
    var stepper = (Controls.Components.OnsetStepper)sender;
    var items = BindableLayout.GetItemsSource(loggingIntervalLayout);
    if (items != null)
    {
      if (items is ObservableCollection<LoggingIntervalData> loggingIntervals)
      {
        var viewModel = GetViewModel();
        var minimumNumberOfSamples = viewModel.MinimumStepperValue;
        // The sum includes the new stepper value. For example, visible samples of 95 plus a
        // minimum of 1 gives 96, which passes against a maximum of 100.
        if ((loggingIntervals.Where(c => c.IsNumberOfSamplesVisible).Sum(c => c.NumberOfSamples) + minimumNumberOfSamples) > viewModel.MaximumStepperValue)
        {
          var currentLoggingIntervalData = (LoggingIntervalData)stepper.BindingContext;
          BaseViewModel.DialogService.ShowMessage(AppResources.TitleMaximMumLoggingIntervalError, string.Format(AppResources.MessageMaximumLoggingIntervalError, viewModel.MaximumStepperValue), string.Empty, AppResources.ButtonNameOk, () =>
          {
            var totalNumberOfSample = loggingIntervals.Where(c => c != currentLoggingIntervalData && c.IsNumberOfSamplesVisible).Sum(c => c.NumberOfSamples);
            // The value is clamped to whatever the other visible intervals leave. For example, 100
            // - 60 - 1 = 39.
            currentLoggingIntervalData.NumberOfSamples = viewModel.MaximumStepperValue - totalNumberOfSample - minimumNumberOfSamples;
            viewModel.UpdateMaximumNumberOfSamples(true);
          }, TextAlignment.Center, false);
          return;
        }
        viewModel.UpdateMaximumNumberOfSamples(true);
      }
    }
  }
}
