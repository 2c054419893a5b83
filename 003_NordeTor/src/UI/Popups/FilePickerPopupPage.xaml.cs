/*
 * Popup page that passes a stored type filter to its FilePickerPopupViewModel whenever the binding
 * context changes, and sends both closing and item taps through the view model's
 * FileSelectedHandler.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilePickerPopupPage : BasePopupPage
    {
        /// <summary>
        /// Filter handed to SetTypes; stays null when the parameterless constructor is used.
        /// </summary>
        private string _type;

        public FilePickerPopupPage(string type)
        {
            InitializeComponent();
            this._type = type;
        }

        public FilePickerPopupPage()
        {
            InitializeComponent();
            this._type = null;
        }

        /// <summary>
        /// Calls SetTypes after the base handler runs, so the newly assigned view model receives
        /// the filter.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            (this.BindingContext as FilePickerPopupViewModel).SetTypes(this._type);
        }

        /// <summary>
        /// Closing passes null to FileSelectedHandler, meaning no file was chosen; the returned
        /// task is not awaited.
        /// </summary>
        private void CloseClicked(object sender, EventArgs e)
        {
            (this.BindingContext as FilePickerPopupViewModel).FileSelectedHandler(null).SafeFireAndForget(null, true);
        }

        /// <summary>
        /// The tapped list item itself is passed as the selection.
        /// </summary>
        private void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            (this.BindingContext as FilePickerPopupViewModel).FileSelectedHandler(e.Item).SafeFireAndForget(null, true);
        }
    }
}
