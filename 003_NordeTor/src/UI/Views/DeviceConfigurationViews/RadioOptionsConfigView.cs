/*
 * Forwards radio option selections from this MAUI view to its RadioButtonsViewModel binding
 * context, but only for options whose check mark is visible.
 */
using NordeTor.UI.ViewModels.ConfigViewModels;

namespace NordeTor.UI.Views.DeviceConfigurationViews
{
    public partial class RadioOptionsConfigView : global::Microsoft.Maui.Controls.ContentView
    {
        public RadioOptionsConfigView(global::System.Collections.Generic.Dictionary<string, object> config)
        {
            InitializeComponent();
        }

        private void RadioButtonClickHandler(object sender, NordeTor.UI.EventArguments.OptionSelectEventArgs e)
        {
            var selectedOption = e.SelectedOption;

            // Options whose check mark is hidden are dropped here, so the view model never hears
            // of them.
            if (selectedOption.IsCheckVisible)
            {
                // This cast throws if BindingContext is set to any other type.
                var viewModel = (RadioButtonsViewModel)BindingContext;

                viewModel.OptionSelected(selectedOption);
            }
        }
    }
}
