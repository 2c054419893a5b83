/*
 * Binds the view to a PasswordViewModel taken from the container, and when the view model invokes
 * its keyboard delegate, focuses the password entry after a short delay.
 */
using LightInject;
using NordeTor.UI.ViewModels;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Popups.PopupViews;

public partial class PasswordUpdateView : ContentView
{
    /// <summary>
    /// Each access asks the container again.
    /// </summary>
    PasswordViewModel PasswordViewModel => Bootstrapper.Container.GetInstance<PasswordViewModel>();

    public PasswordUpdateView()
    {
        InitializeComponent();

        BindingContext = PasswordViewModel;
        PasswordViewModel.EntryKeyboardDelegate += () =>
        {
            Task.Run(async () =>
            {
                //Delay here is required to function correctly
                await Task.Delay(TimeSpan.FromSeconds(0.5));
                // The delay runs on a worker thread, so the focus call is sent back to the main
                // thread.
                MainThread.BeginInvokeOnMainThread(() => passwordEntry.Focus());
            });
        };
    }
}
