namespace NordeTor.UI.Popups;

using global::System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.ViewModels;
using LorraVex.Abstractions.Utilities;
using Syncfusion.Maui.Buttons;

[global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("NordeTor\\Popups\\ActivateDataPlanPopupWinUI.xaml")]
#if WINDOWS
[global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.NordeTorVtableClasses.NordeTor_UI_Popups_DataAssistants_PSCAssistantPopupWinRTTypeDetails))]
[global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.Data.INotifyPropertyChanged")]
#endif
public partial class ActivateDataPlanPopupWinUI : BasePopupPage
{
    /// <summary>
    /// Gets 'ShouldShowNewPlanPurchaseView' from the view model for a binding
    /// </summary>
    private static (bool Value, bool IsDefined) GetShouldShowNewPlanPurchaseView1(ActivateDataPlanViewModel a)
    {
        // The copy into c keeps the null check on a separate cast to object, so a missing binding
        // context short-circuits without touching members.
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        // A null view model yields default, which is (false, false): IsDefined false tells the
        // binding no value exists, rather than a real false.
        if ((object?)a is not null)
        {
            return (c.ShouldShowNewPlanPurchaseView, true);
        }

        // Reached only when there is no view model; the binding then treats the value as
        // undefined.
        return default;
    }

    /// <summary>
    /// Sets 'ShouldShowNewPlanPurchaseView' on the view model for a binding
    /// </summary>
    private static void SetShouldShowNewPlanPurchaseView1(ActivateDataPlanViewModel a, bool b)
    {
        // Writes back only when a view model is present, so a two-way binding with no context
        // changes nothing.
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            c.ShouldShowNewPlanPurchaseView = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'ShouldShowNewPlanPurchaseView'
    /// </summary>
    private static object GetShouldShowNewPlanPurchaseViewSource1(ActivateDataPlanViewModel a)
    {
        // The view model itself is the change source, so property-changed notifications it raises
        // drive updates to this binding.
        return a;
    }

    /// <summary>
    /// Gets 'ActivateDataPlanCommand' from the view model for a binding
    /// </summary>
    private static (global::System.Windows.Input.ICommand Command, bool CanExecute) GetActivateDataPlanCommand1(ActivateDataPlanViewModel a)
    {
        // Command accessors follow the same null rule as the value accessors.
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            // CanExecute here reports only that a view model exists, not whether the command may
            // run; the command's own CanExecute still governs the control.
            return (c.ActivateDataPlanCommand, true);
        }

        // With no view model both parts are default: a null command and false.
        return default;
    }

    /// <summary>
    /// Sets 'ActivateDataPlanCommand' on the view model for a binding
    /// </summary>
    private static void SetActivateDataPlanCommand1(ActivateDataPlanViewModel a, global::System.Windows.Input.ICommand b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            // Replacing the command through the binding swaps the instance the view model exposes
            // to every other binding of it.
            c.ActivateDataPlanCommand = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'ActivateDataPlanCommand'
    /// </summary>
    private static object GetActivateDataPlanCommandSource1(ActivateDataPlanViewModel a)
    {
        // Each numbered accessor set serves its own binding in the XAML, so the duplicates must
        // stay distinct even though their bodies match.
        return a;
    }

    /// <summary>
    /// Gets 'CouponCode' from the view model for a binding
    /// </summary>
    private static (string Value, bool IsDefined) GetCouponCode1(ActivateDataPlanViewModel a)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            // A null CouponCode on a live view model still comes back with IsDefined true, unlike
            // the no-context case.
            return (c.CouponCode, true);
        }

        // Default here is (null, false): no view model, so no coupon value.
        return default;
    }

    /// <summary>
    /// Sets 'CouponCode' on the view model for a binding
    /// </summary>
    private static void SetCouponCode1(ActivateDataPlanViewModel a, string? b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            // The setter accepts null, so clearing the field can push null into the view model.
            c.CouponCode = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'CouponCode'
    /// </summary>
    private static object GetCouponCodeSource1(ActivateDataPlanViewModel a)
    {
        return a;
    }

    /// <summary>
    /// Gets 'PurchaseHoboLinkDataPlan' from the view model for a binding
    /// </summary>
    private static (global::System.Windows.Input.ICommand Command, bool CanExecute) GetPurchaseHoboLinkDataPlan1(ActivateDataPlanViewModel a)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            // Same pairing as the other commands: true only means the view model was found.
            return (c.PurchaseHoboLinkDataPlan, true);
        }

        return default;
    }

    /// <summary>
    /// Sets 'PurchaseHoboLinkDataPlan' on the view model for a binding
    /// </summary>
    private static void SetPurchaseHoboLinkDataPlan1(ActivateDataPlanViewModel a, global::System.Windows.Input.ICommand b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            c.PurchaseHoboLinkDataPlan = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'PurchaseHoboLinkDataPlan'
    /// </summary>
    private static object GetPurchaseHoboLinkDataPlanSource1(ActivateDataPlanViewModel a)
    {
        return a;
    }

    /// <summary>
    /// Gets 'ShouldShowNewPlanPurchaseView' from the view model for a binding
    /// </summary>
    private static (bool Value, bool IsDefined) GetShouldShowNewPlanPurchaseView2(ActivateDataPlanViewModel a)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            // A second binding reads the same flag; both must see the same view model to stay in
            // step.
            return (c.ShouldShowNewPlanPurchaseView, true);
        }

        return default;
    }

    /// <summary>
    /// Sets 'ShouldShowNewPlanPurchaseView' on the view model for a binding
    /// </summary>
    private static void SetShouldShowNewPlanPurchaseView2(ActivateDataPlanViewModel a, bool b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            c.ShouldShowNewPlanPurchaseView = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'ShouldShowNewPlanPurchaseView'
    /// </summary>
    private static object GetShouldShowNewPlanPurchaseViewSource2(ActivateDataPlanViewModel a)
    {
        return a;
    }

    /// <summary>
    /// Gets 'SelectedOption' from the view model for a binding
    /// </summary>
    private static (string Value, bool IsDefined) GetSelectedOption1(ActivateDataPlanViewModel a)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            // SelectedOption is read by several bindings; each copy returns the same current
            // value.
            return (c.SelectedOption, true);
        }

        // Without a view model the option is undefined rather than empty.
        return default;
    }

    /// <summary>
    /// Sets 'SelectedOption' on the view model for a binding
    /// </summary>
    private static void SetSelectedOption1(ActivateDataPlanViewModel a, string? b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            // Any of the option bindings can write the choice, and the last write wins.
            c.SelectedOption = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'SelectedOption'
    /// </summary>
    private static object GetSelectedOptionSource1(ActivateDataPlanViewModel a)
    {
        return a;
    }

    /// <summary>
    /// Gets 'SelectedOption' from the view model for a binding
    /// </summary>
    private static (string Value, bool IsDefined) GetSelectedOption2(ActivateDataPlanViewModel a)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            return (c.SelectedOption, true);
        }

        return default;
    }

    /// <summary>
    /// Sets 'SelectedOption' on the view model for a binding
    /// </summary>
    private static void SetSelectedOption2(ActivateDataPlanViewModel a, string? b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            c.SelectedOption = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'SelectedOption'
    /// </summary>
    private static object GetSelectedOptionSource2(ActivateDataPlanViewModel a)
    {
        return a;
    }

    /// <summary>
    /// Gets 'ActivateDataPlanCommand' from the view model for a binding
    /// </summary>
    private static (global::System.Windows.Input.ICommand Command, bool CanExecute) GetActivateDataPlanCommand2(ActivateDataPlanViewModel a)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            return (c.ActivateDataPlanCommand, true);
        }

        return default;
    }

    /// <summary>
    /// Sets 'ActivateDataPlanCommand' on the view model for a binding
    /// </summary>
    private static void SetActivateDataPlanCommand2(ActivateDataPlanViewModel a, global::System.Windows.Input.ICommand b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            c.ActivateDataPlanCommand = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'ActivateDataPlanCommand'
    /// </summary>
    private static object GetActivateDataPlanCommandSource2(ActivateDataPlanViewModel a)
    {
        return a;
    }

    /// <summary>
    /// Gets 'CouponCode' from the view model for a binding
    /// </summary>
    private static (string Value, bool IsDefined) GetCouponCode2(ActivateDataPlanViewModel a)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            return (c.CouponCode, true);
        }

        return default;
    }

    /// <summary>
    /// Sets 'CouponCode' on the view model for a binding
    /// </summary>
    private static void SetCouponCode2(ActivateDataPlanViewModel a, string? b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            c.CouponCode = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'CouponCode'
    /// </summary>
    private static object GetCouponCodeSource2(ActivateDataPlanViewModel a)
    {
        return a;
    }

    /// <summary>
    /// Gets 'SelectedOption' from the view model for a binding
    /// </summary>
    private static (string Value, bool IsDefined) GetSelectedOption3(ActivateDataPlanViewModel a)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            return (c.SelectedOption, true);
        }

        return default;
    }

    /// <summary>
    /// Sets 'SelectedOption' on the view model for a binding
    /// </summary>
    private static void SetSelectedOption3(ActivateDataPlanViewModel a, string? b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            c.SelectedOption = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'SelectedOption'
    /// </summary>
    private static object GetSelectedOptionSource3(ActivateDataPlanViewModel a)
    {
        return a;
    }

    /// <summary>
    /// Gets 'SelectedOption' from the view model for a binding
    /// </summary>
    private static (string Value, bool IsDefined) GetSelectedOption4(ActivateDataPlanViewModel a)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            return (c.SelectedOption, true);
        }

        return default;
    }

    /// <summary>
    /// Sets 'SelectedOption' on the view model for a binding
    /// </summary>
    private static void SetSelectedOption4(ActivateDataPlanViewModel a, string? b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            c.SelectedOption = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'SelectedOption'
    /// </summary>
    private static object GetSelectedOptionSource4(ActivateDataPlanViewModel a)
    {
        return a;
    }

    /// <summary>
    /// Gets 'PurchaseHoboLinkDataPlan' from the view model for a binding
    /// </summary>
    private static (global::System.Windows.Input.ICommand Command, bool CanExecute) GetPurchaseHoboLinkDataPlan2(ActivateDataPlanViewModel a)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            return (c.PurchaseHoboLinkDataPlan, true);
        }

        return default;
    }

    /// <summary>
    /// Sets 'PurchaseHoboLinkDataPlan' on the view model for a binding
    /// </summary>
    private static void SetPurchaseHoboLinkDataPlan2(ActivateDataPlanViewModel a, global::System.Windows.Input.ICommand b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            c.PurchaseHoboLinkDataPlan = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'PurchaseHoboLinkDataPlan'
    /// </summary>
    private static object GetPurchaseHoboLinkDataPlanSource2(ActivateDataPlanViewModel a)
    {
        return a;
    }

    /// <summary>
    /// Gets 'CancelCommand' from the view model for a binding
    /// </summary>
    private static (global::System.Windows.Input.ICommand Command, bool CanExecute) GetCancelCommand(ActivateDataPlanViewModel a)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            // Cancel follows the same null rule: no view model gives a null command.
            return (c.CancelCommand, true);
        }

        return default;
    }

    /// <summary>
    /// Sets 'CancelCommand' on the view model for a binding
    /// </summary>
    private static void SetCancelCommand(ActivateDataPlanViewModel a, global::System.Windows.Input.ICommand b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            c.CancelCommand = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'CancelCommand'
    /// </summary>
    private static object GetCancelCommandSource(ActivateDataPlanViewModel a)
    {
        return a;
    }

    /// <summary>
    /// Gets 'ActivateDataPlanCommand' from the view model for a binding
    /// </summary>
    private static (global::System.Windows.Input.ICommand Command, bool CanExecute) GetActivateDataPlanCommand3(ActivateDataPlanViewModel a)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            return (c.ActivateDataPlanCommand, true);
        }

        return default;
    }

    /// <summary>
    /// Sets 'ActivateDataPlanCommand' on the view model for a binding
    /// </summary>
    private static void SetActivateDataPlanCommand3(ActivateDataPlanViewModel a, global::System.Windows.Input.ICommand b)
    {
        global::NordeTor.UI.ViewModels.ActivateDataPlanViewModel c = a;
        if ((object?)a is not null)
        {
            c.ActivateDataPlanCommand = b;
        }
    }

    /// <summary>
    /// Returns the source to watch for changes of 'ActivateDataPlanCommand'
    /// </summary>
    private static object GetActivateDataPlanCommandSource3(ActivateDataPlanViewModel a)
    {
        return a;
    }
}
