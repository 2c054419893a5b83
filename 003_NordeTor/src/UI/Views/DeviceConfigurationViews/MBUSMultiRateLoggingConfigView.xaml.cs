/*
 * Code-behind for a view that edits the intervals of a multi-rate logging configuration.
 * OnBindingContextChanged stores the view model, and each event handler forwards control changes
 * to it. Most handlers read the interval's MultiRateIntervalData from the sending control's
 * CommandParameter. Every handler does nothing until a binding context of the expected type has
 * been captured.
 */
using NordeTor.UI.Controls.Components;
using NordeTor.UI.ViewModels.ConfigViewModels;
using System.Collections.Generic;

namespace NordeTor.UI.Views.DeviceConfigurationViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MBUSMultiRateLoggingConfigView : ContentView
    {
        MBUSMultiRateLoggingConfigViewCellViewModel _bindContext;
        public MBUSMultiRateLoggingConfigView(Dictionary<string, object> config)
        {
            // InitializeComponent is queued on the main thread rather than run here, so the
            // controls may not exist yet when the constructor returns.
            MainThread.BeginInvokeOnMainThread(() => InitializeComponent());
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A null context leaves the field null, so the handlers keep returning early; a
            // context of another type throws here.
            _bindContext = (MBUSMultiRateLoggingConfigViewCellViewModel)BindingContext;
        }

        private void SetDuration_Toggled(object sender, ToggledEventArgs e)
        {
            if (_bindContext == null)
                return;

            var logIndifinatelyToogle = (OnsetSwitch)sender;
            var commandParameter = (MultiRateIntervalData)logIndifinatelyToogle.CommandParameter;
            // A missing CommandParameter yields index 0, and the check below returns on index 0
            // before ShouldAddDuration is read.
            var intervalIndex = commandParameter?.Index ?? 0;

            // Continues only for intervals after the first, and only when ShouldAddDuration
            // already equals the new switch value.
            if (intervalIndex == 0 || commandParameter.ShouldAddDuration != e.Value)
                return;

            // The view model reports the final state through the callback, and the switch is set
            // to that result.
            _bindContext.ShouldLogDataIndifinatelyWarning(e.Value, intervalIndex, result =>
            {
                if (DeviceInfo.Platform == DevicePlatform.WinUI)
                {
                    // On WinUI the switch update goes through the view's dispatcher instead of
                    // being set directly.
                    Dispatcher.Dispatch(() => logIndifinatelyToogle.IsToggled = result);
                }
                else
                {
                    logIndifinatelyToogle.IsToggled = result;
                }
            });
        }

        private void FixedInterval_DurationTimeChanged(object sender, TimeSpan e)
        {
            if (_bindContext == null)
                return;
            var timePicker = (TimeSpanPicker)sender;
            var intervalData = (MultiRateIntervalData)timePicker.CommandParameter;
            _bindContext.FixedIntervalDurationTimeChanged(intervalData, e);
        }

        private void FixedInterval_LoggingTimeChanged(object sender, TimeSpan e)
        {
            if (_bindContext == null)
                return;
            var timePicker = (TimeSpanPicker)sender;
            var intervalData = (MultiRateIntervalData)timePicker.CommandParameter;
            _bindContext.FixedIntervalLoggingTimeChanged(intervalData, e);
        }

        private void PauseInterval_DurationTimeChanged(object sender, TimeSpan e)
        {
            if (_bindContext == null)
                return;
            var timePicker = (TimeSpanPicker)sender;
            var intervalData = (MultiRateIntervalData)timePicker.CommandParameter;
            _bindContext.PauseIntervalLoggingTimeChanged(intervalData, e);
        }

        private void SfRadioGroup_CheckedChanged(object sender, Syncfusion.Maui.Buttons.CheckedChangedEventArgs e)
        {
            if (_bindContext == null || e.CurrentItem == null)
                return;

            var radioGroup = (Syncfusion.Maui.Buttons.SfRadioGroup)sender;

            // The group's ClassId holds the interval number; a group without a numeric ClassId is
            // ignored.
            if (!int.TryParse(radioGroup.ClassId, out var intervalNumber))
                return;

            // The selected item's ClassId must be numeric or int.Parse throws; for example "2"
            // becomes logging type value 2.
            var loggingType = (LorraVex.Devices.Properties.MBUSMultiRateLoggingType)(byte)int.Parse(e.CurrentItem.ClassId);
            _bindContext.LoggingTypeChanged(intervalNumber, loggingType);
        }

        private void RepeatSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            if (_bindContext == null)
                return;

            // No interval is passed here, only the switch's new value.
            _bindContext.RepeatIntervalValueChanged(e.Value);
        }
    }
}
