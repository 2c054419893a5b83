/*
 * Passes time and date picks from this view's pickers to its StartLoggingPopupViewModel, calling
 * TimePicked after each change.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using CommunityToolkit.Maui.Core.Extensions;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Views.DeviceConfigurationViews;

/// <summary>
/// View for the "Start Logging" option config, including an inline date picker for delayed starts.
/// </summary>
public partial class StartLoggingConfigView
{
    public StartLoggingConfigView(Dictionary<string, object> config)
    {
        InitializeComponent();
    }

    /// <summary>
    /// Each handler casts BindingContext, so it must hold a StartLoggingPopupViewModel before any
    /// picker fires.
    /// </summary>
    private void TimePicker_TimeChanged(object sender, TimeSpan span)
    {
        ((StartLoggingPopupViewModel)BindingContext).TimePicked();
    }

    private void LabelDatePicker_Tapped(object sender, TappedEventArgs e)
    {
        datePicker.IsOpen = true;
    }

    /// <summary>
    /// The date is stored before TimePicked runs, so that call sees the new date.
    /// </summary>
    private void DatePicker_DateSelected(object sender, EventArgs e)
    {
        ((StartLoggingPopupViewModel)BindingContext).SelectedDate = datePicker.SelectedDate.Value;
        ((StartLoggingPopupViewModel)BindingContext).TimePicked();
    }
}
