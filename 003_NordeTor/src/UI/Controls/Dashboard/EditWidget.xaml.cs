/*
 * Lets the user edit a dashboard widget by choosing its type from a list of options and renaming
 * it, and checks each name change before it reaches the WidgetViewModel. Type choices from a
 * tapped grid or a toggled check box both go to the view model's EditWidgetViewModel. The name
 * held when the binding context is set is kept so that an emptied name can be put back when the
 * entry loses focus.
 */
using Microsoft.Maui.Controls.Shapes;
using NordeTor.UI.Models;
using NordeTor.UI.ViewModels.Dashboard;
using Syncfusion.Maui.Buttons;
using System.Text.RegularExpressions;


namespace NordeTor.UI.Controls.Dashboard
{
    public partial class EditWidget : ContentView
    {
        #region Private Fields

        /// <summary>
        /// Name captured at binding time; WidgetTextUnfocused restores it when the entry is left
        /// empty.
        /// </summary>
        private string _oldWidgetName;

        #endregion Private Fields

        #region Public Constructors

        public EditWidget()
        {
            InitializeComponent();
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override void OnBindingContextChanged()
        {
            // A cleared context returns early, so the last recorded name is kept.
            if (BindingContext is null)
                return;
            base.OnBindingContextChanged();
            _oldWidgetName = ViewModel.WidgetName;
        }

        #endregion Protected Methods

        #region Private Properties

        private WidgetViewModel ViewModel => BindingContext as WidgetViewModel;

        #endregion Private Properties

        #region Private Methods

        private void WidgetTapped(object sender, EventArgs e)
        {
            // Each option grid is bound to the WidgetOption it shows.
            WidgetOption option = (sender as Grid).BindingContext as WidgetOption;
            ViewModel.EditWidgetViewModel.OnWidgetTypeSelected(option);
        }

        private void WidgetTypeStateChanged(object sender, StateChangedEventArgs e)
        {
            (sender as SfCheckBox).IsChecked = e.IsChecked;
            WidgetOption option = (sender as SfCheckBox).BindingContext as WidgetOption;
            // Only a state that differs from the option's current IsChecked goes on to the view
            // model, so an option already in that state is not selected again.
            if (e.IsChecked.Equals(option.IsChecked))
                return;
            ViewModel.EditWidgetViewModel.OnWidgetTypeSelected(option);
        }

        private void WidgetDisplayTextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue is null)
                return;
            // Text longer than 30 characters reverts to the previous value, which keeps the name
            // at 30 characters or fewer.
            if ((sender as Entry).Text.Length > 30)
            {
                ViewModel.WidgetName = e.OldTextValue;
            }
            else if (!Regex.IsMatch(e.NewTextValue, "[*|:\"<>?/\\\\]"))
            {
                // Text is accepted only if it contains none of * | : " < > ? / \; for example,
                // typing "a/b" after "a" fails the check and the name stays "a".
                ViewModel.WidgetName = e.NewTextValue;
            }
            else
            {
                ViewModel.WidgetName = e.OldTextValue;
            }
        }

        private void WidgetTextUnfocused(object sender, FocusEventArgs e)
        {
            var entry = sender as Entry;
            if (ViewModel is null)
                return;
            // Leaving the entry empty brings back the name recorded when the binding context was
            // set.
            if (string.IsNullOrEmpty(entry.Text))
            {
                ViewModel.WidgetName = _oldWidgetName;
            }
        }

        #endregion Private Methods
    }
}
