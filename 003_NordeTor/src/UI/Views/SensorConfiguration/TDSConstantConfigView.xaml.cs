/*
 * Hosts one expander, tdsConstant, for a TDSConstantConfig view model taken from the binding
 * context. Tapping the header toggles the expander, and opening it passes the expander to
 * UIUtilities to close other expanders and scroll to it. Text edits save through the view model,
 * and its HandleUpdateUI event forces a relayout on the main thread.
 */
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Views;
using LightInject;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels.ConfigViewModels;
using NordeTor.UI.Views.Devices;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace NordeTor.UI.Views.SensorConfiguration
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TDSConstantConfigView : ContentView
    {
        private readonly UIUtilities _uiUtilities;

        /// <summary>
        /// Null when there is no binding context or it is of another type, because of the `as`
        /// cast.
        /// </summary>
        public TDSConstantConfig ViewModel => BindingContext as TDSConstantConfig;

		public TDSConstantConfigView()
		{
			InitializeComponent();
            // Resolved from the shared container because the constructor takes no arguments.
            _uiUtilities = Bootstrapper.Container.GetInstance<UIUtilities>();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Subscribes on every binding-context change to a TDSConstantConfig and never
            // unsubscribes, so each assignment adds another handler.
            var viewModel = ViewModel;
            if (viewModel != null)
                viewModel.HandleUpdateUI += ViewModel_HandleUpdateUI;
        }

        private void ViewModel_HandleUpdateUI(object sender, EventArgs e)
        {
            // ForceLayout touches UI, so it is queued to the main thread in case the event is
            // raised elsewhere.
            MainThread.BeginInvokeOnMainThread(tdsConstant.ForceLayout);
        }

        private void TDSConstant_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to IsExpanded matter, and only the change to open acts.
            if (e.PropertyName == Expander.IsExpandedProperty.PropertyName)
            {
                if (tdsConstant.IsExpanded)
                {
                    _uiUtilities.CloseExpanderControls(tdsConstant);
                    _uiUtilities.ScrollToExpander(tdsConstant);
                }
            }
        }

        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Saves on every keystroke. A cleared binding context also resets the text, with no view
            // model to save to.
            ViewModel?.SaveTapped();
        }


        private void TdsConstant_Clicked(object sender, EventArgs e)
        {
            // The toggle raises PropertyChanged for IsExpanded, which runs
            // TDSConstant_PropertyChanged.
            tdsConstant.IsExpanded = !tdsConstant.IsExpanded;
        }
    }
}
