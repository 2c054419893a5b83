/*
 * Code-behind for a MAUI view whose binding context is expected to be an SCTempCompensationConfig
 * view model. When that view model raises HandleUpdateUI, the view queues a relayout of the
 * tempCompensation expander on the main thread. Opening the expander hands it to UIUtilities to
 * close expander controls and scroll to it, and text edits call the view model's SaveTapped.
 */
using System;
using System.ComponentModel;
using LightInject;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels.ConfigViewModels;

namespace NordeTor.UI.Views.SensorConfiguration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SCTempCompensationConfigView : ContentView
    {
        private readonly UIUtilities _uiUtilities;

        /// <summary>
        /// Null whenever the binding context is unset or of another type, so every use checks for
        /// null.
        /// </summary>
        public SCTempCompensationConfig ViewModel => BindingContext as SCTempCompensationConfig;

        public SCTempCompensationConfigView()
        {
            InitializeComponent();
            // Resolved from the static container rather than passed in.
            _uiUtilities = Bootstrapper.Container.GetInstance<UIUtilities>();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (ViewModel != null)
            {
                ViewModel.HandleUpdateUI += ViewModel_HandleUpdateUI;
            }
        }

        private void ViewModel_HandleUpdateUI(object sender, EventArgs e)
        {
            // Queues the layout on the main thread whatever thread raised the event.
            MainThread.BeginInvokeOnMainThread(tempCompensation.ForceLayout);
        }

        private void tempCompensation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only opening triggers this; collapsing the expander does nothing.
            if (e.PropertyName == CommunityToolkit.Maui.Views.Expander.IsExpandedProperty.PropertyName && tempCompensation.IsExpanded)
            {
                _uiUtilities.CloseExpanderControls(tempCompensation);
                _uiUtilities.ScrollToExpander(tempCompensation);
            }
        }

        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Saves on every keystroke, including invalid text, so the view model's error state
            // updates as the user types. A cleared binding context also resets the text, with no view
            // model to save to.
            ViewModel?.SaveTapped();
        }
    }
}
