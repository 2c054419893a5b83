/*
 * Hosts the water level assistant by pairing a view model from the LightInject container with the
 * sensor selection passed to the constructor. Setting the binding context on appearing triggers
 * OnBindingContextChanged, which hands that selection to the view model's Init before the view
 * model's own OnAppearing runs. Text edits revalidate through the view model, and disappearing
 * clears the reference-time list and notifies it.
 */
namespace NordeTor.UI.Popups.DataAssistants
{
    using NordeTor.UI.Models;
    using NordeTor.UI.Utilities;
    using NordeTor.UI.ViewModels.DataAssistants;
    using LightInject;
    using Microsoft.Maui.Controls.Xaml;

    /// <summary>
    /// Displays the water level data assistant.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaterLevelAssistantPopup
    {
        private readonly SensorSelectionInfo baseFileInfo;
        /// <summary>
        /// Resolved by the field initializer, before the constructor body, so one resolved instance
        /// serves every appearance of this popup.
        /// </summary>
        private readonly WaterLevelAssistantViewModel vm = Bootstrapper.Container.GetInstance<WaterLevelAssistantViewModel>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WaterLevelAssistantPopup"/> class.
        /// </summary>
        public WaterLevelAssistantPopup(SensorSelectionInfo parsedFileInfo)
        {
            this.InitializeComponent();
            this.baseFileInfo = parsedFileInfo;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A changed context fires OnBindingContextChanged, so Init runs before vm.OnAppearing
            // below.
            this.BindingContext = this.vm;
            this.vm.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            this.refTimeWtrLvl.ItemsSource = null;
            this.vm.OnDisAppearing();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            WaterLevelAssistantViewModel BindedData = (WaterLevelAssistantViewModel)this.BindingContext;
            // A cleared context arrives as null and is skipped.
            if (BindedData == null)
            {
                return;
            }

            BindedData.Init(this.baseFileInfo);
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            WaterLevelAssistantViewModel VM = (WaterLevelAssistantViewModel)this.BindingContext;
            // Taps only switch to manual density; they never switch back.
            if (VM.IsManualWaterDensity == false)
            {
                VM.IsManualWaterDensity = !VM.IsManualWaterDensity;
            }
        }

        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            WaterLevelAssistantViewModel BindedData = (WaterLevelAssistantViewModel)this.BindingContext;
            if (BindedData == null)
            {
                return;
            }

            BindedData.Validate(false);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so it never dismisses the popup.
            return true;
        }

        private async void OnComboboxOpened(object sender, EventArgs e)
        {
            if (sender is Syncfusion.Maui.Inputs.SfComboBox comboBox && comboBox.SelectedItem != null)
            {
                var selected = comboBox.SelectedItem;

                // After a 50 ms wait the same item is cleared and assigned again.
                await Task.Delay(50);
                comboBox.SelectedItem = null;
                comboBox.SelectedItem = selected;
            }
        }
    }
}
