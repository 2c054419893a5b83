#if DEBUG
#pragma warning disable
#endif
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PasswordPopup : ContentPage
{
    public PasswordPopup(PasswordViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is PasswordViewModel viewModel)
        {
            viewModel.EntryKeyboardDelegate += () =>
            {
                Task.Run(async () =>
                {
                    await Task.Delay(TimeSpan.FromSeconds(0.5));
                    MainThread.BeginInvokeOnMainThread(() => passwordEntry.Focus());
                });
            };
        }
    }

    protected override bool OnBackButtonPressed()
    {
        // disable back button to stop popup from closing
        return true;
    }
}
