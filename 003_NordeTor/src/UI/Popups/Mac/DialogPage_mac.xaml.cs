/*
 * Wraps the dialogPopup view in a Mac popup page, and each constructor gives the view this page's
 * Id. One constructor sets up a typed dialog with an optional tap callback. Another sets up an
 * accept and reject dialog that reports a bool. Both of those shrink the expected size to 200 by
 * 100, and the view's Init and Takedown follow the page appearing and disappearing.
 */
#nullable disable
using NordeTor.UI.Enums;
using NordeTor.UI.Popups.PopupViews;

namespace NordeTor.UI.Popups.Mac;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DialogPage_mac : BaseMacPopupPage
    {
        public DialogPage_mac(string title, string message, string description,
            DialogType dialogType = DialogType.Plain, Action tapped = null)
        {
            InitializeComponent();
            // This must come after InitializeComponent, because dialogPopup only exists once the
            // XAML is loaded.
            dialogPopup.DialogId = Id;
            dialogPopup.ConfigureDialog(title, message, description, dialogType, tapped, TextAlignment.Center);
            ExpectedHeight = 100;
            ExpectedWidth = 200;
        }

        public DialogPage_mac(string title, string message, string description, string accept,
            string reject = "", Action<bool> resultBlock = null)
        {
            InitializeComponent();
            dialogPopup.DialogId = Id;
            dialogPopup.ConfigureDialog(title, message, description, 
              accept, reject, resultBlock, TextAlignment.Center);
            ExpectedHeight = 100;
            ExpectedWidth = 200;
        }

        /// <summary>
        /// This leaves the dialog unconfigured and keeps the base 500 by 220 size.
        /// </summary>
        public DialogPage_mac() : base()
        {
            InitializeComponent();
            dialogPopup.DialogId = Id;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            dialogPopup.Init();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            dialogPopup.Takedown();
        }
    }
