using CommunityToolkit.Mvvm.Input;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Enums;
using NordeTor.UI.ViewModels;
using System;
using System.Linq;

#if IOS || WINDOWS
using Microsoft.Maui.ApplicationModel;
#endif

namespace NordeTor.UI.Popups.PopupViews
{
    public partial class DialogPopupView : BasePopupView
    {
        private Action tapped;
        private Action<bool> resultBlock;
        private DialogType dialogType;

        public Guid DialogId
        {
            get; set;
        }

        Color DefaultTrackColor = Color.FromRgb(212, 229, 255);

        public Percentage Percentage
        {
            get; set;
        } = new Percentage()
        {
            Value = 0,
        };

        public DialogPopupView()
        {
            InitializeComponent();
        }

        private void SetupView(string title, string message, string description, string accept,
            string reject = "", DialogType dialogType = DialogType.Plain,
            TextAlignment textAlignment = TextAlignment.Center)
        {
            this.dialogType = dialogType;
            if (dialogType == DialogType.Plain)
            {
                linearIndicator.IsVisible = false;
                labelPercentage.IsVisible = false;
            }
            else if(dialogType == DialogType.Indeterminate)
            {
                linearIndicator.IsVisible = true;
                labelPercentage.IsVisible = false;
                linearIndicator.ProgressFill = DefaultTrackColor;
            }
            else
            {
                
                linearIndicator.IsIndeterminate = false;
                linearIndicator.ProgressFill = Colors.Transparent;
                linearIndicator1.IsVisible = true;
            }

            this.labelTitleView.Text = title;
            this.labelTitleView.IsVisible = !string.IsNullOrEmpty(title);

            this.labelMsg.Text = message;
            this.labelMsg.HorizontalTextAlignment = textAlignment;

            this.labelDecs.Text = description;
            this.labelDecs.IsVisible = description.ToArray().Any();
            if (!labelDecs.IsVisible)
            {
                labelMsg.VerticalTextAlignment = TextAlignment.Center;
            }

            if (dialogType != DialogType.Plain)
            {
                this.buttonOk.IsVisible = false;
                this.buttonCancel.IsVisible = false;
            }

            if (!string.IsNullOrEmpty(accept))
            {
                this.buttonOk.Text = accept;
            }
            if (!string.IsNullOrEmpty(reject))
            {
                this.buttonCancel.Text = reject;
            }
            else
            {
                this.buttonCancel.IsVisible = false;
            }
        }

        public void ConfigureDialog(string title, string message, string description, string accept,
            string reject = "", Action<bool> resultBlock = null,
            TextAlignment textAlignment = TextAlignment.Center)
        {
            SetupView(title, message, description, accept, reject, DialogType.Plain, textAlignment: textAlignment);
            this.resultBlock = resultBlock;
        }

        public void ConfigureDialog(string title, string message, string description,
            DialogType dialogType = DialogType.Plain, Action tapped = null,
            TextAlignment textAlignment = TextAlignment.Center)
        {
            SetupView(title, message, description, "", "", dialogType: dialogType, textAlignment: textAlignment);
            this.tapped = tapped;
        }

        private void DialogTapped(object sender, EventArgs e)
        {
            tapped?.Invoke();
        }

        private async void Ok_Tapped(object sender, EventArgs e)
        {
            await BaseViewModel.NavigationService.HideDialog();
            resultBlock?.Invoke(true);
            tapped?.Invoke();
        }

        private async void Cancel_Tapped(object sender, EventArgs e)
        {
            await BaseViewModel.NavigationService.HideDialog();
            resultBlock?.Invoke(false);
        }

        public void Init()
        {
            GalraLio.AppMessenger.Subscribe<DialogStateChangedMessage>(StateChangeHandler);
        }

        private void StateChangeHandler(DialogStateChangedMessage obj)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (obj.IsInderminate == true)
                {
                    linearIndicator.IsIndeterminate = true;
                    linearIndicator.ProgressFill = DefaultTrackColor;
                    linearIndicator1.IsVisible = false;
                    labelPercentage.IsVisible = false;
                }
                else if (obj.IsInderminate == false)
                {
                    linearIndicator.IsIndeterminate = false;
                    linearIndicator.ProgressFill = Colors.Transparent;
                    linearIndicator1.IsVisible = true;
                    labelPercentage.IsVisible = true;
                    linearIndicator.Progress = obj.Percentage;
                    labelPercentage.Text = string.Format("{0:##.00}%", obj.Percentage);
                }

                labelMsg.Text = obj.Message;
                labelDecs.Text = obj.Description;

                if (string.IsNullOrEmpty(obj.Description))
                {
                    labelDecs.IsVisible = false;
                }
                else
                {
                    labelDecs.IsVisible = true;
                }
            });
        }

        public void Takedown()
        {
            GalraLio.AppMessenger.Unsubscribe<DialogStateChangedMessage>(StateChangeHandler);
        }
    }
}
