/*
 * Popup page whose layout comes from its XAML; its cancel handler closes it through the dialog
 * service reached via BaseViewModel.
 */
using System;
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.ViewModels;
using NordeTor.UI.Views.BulkConfiguration;

namespace NordeTor.UI.Popups.BulkConfiguration
{
    public partial class SelectConfigurationGroupPopup : BasePopupPage
    {
        private readonly ConfigurationGroup _configurationGroup;

        public SelectConfigurationGroupPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cancel hides the dialog without reading any selection.
        /// </summary>
        private void CancelClicked(object sender, EventArgs e)
        {
            BaseViewModel.DialogService.Hide();
        }
    }
}
