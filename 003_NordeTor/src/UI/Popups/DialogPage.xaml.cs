/*
 * Shows a popup with a title, a message and an optional description in one of three layouts: two
 * accept/reject buttons, a list of option buttons, or a progress indicator. Each constructor calls
 * InitializeComponent and then a ConfigureDialog overload. That overload passes the texts to
 * SetupView, which sets the visibility of the parts, and then stores one callback. Button handlers
 * hide the dialog before invoking the stored callback. Progress and texts change through
 * DialogStateChangedMessage, which is subscribed in Init and unsubscribed in Takedown when the
 * page disappears.
 */
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Microsoft.Maui.Controls.Shapes;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Enums;
using PubSub;

namespace NordeTor.UI.Popups
{
    public partial class DialogPage : BasePopupPage
    {
        /// <summary>
        /// Runs when a non-plain dialog is tapped (DialogTapped) and also after OK is pressed.
        /// </summary>
        private Action _tapped;

        /// <summary>
        /// Receives true from the OK button and false from the Cancel button.
        /// </summary>
        private Action<bool> _resultBlock;

        /// <summary>
        /// Receives the position of the tapped option within MultipleOptions.
        /// </summary>
        private Action<int> _multiResultBlock;

        private ObservableCollection<string> _multipleOptions;

        /// <summary>
        /// Set by SetupView so that DialogTapped can ignore taps on plain dialogs.
        /// </summary>
        private DialogType _dialogType;

        /// <summary>
        /// Raises a property change so the bound option list refreshes; SetupView assigns a new
        /// collection rather than changing the old one.
        /// </summary>
        public ObservableCollection<string> MultipleOptions
        {
            get => _multipleOptions;
            set
            {
                _multipleOptions = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Track colour for indeterminate mode; percentage mode switches the track to transparent.
        /// </summary>
        private Color _defaultTrackColor = Color.FromRgb(212, 229, 255);

        public Percentage Percentage { get; set; } = new Percentage { Value = 0f };

        /// <summary>
        /// On WinUI the message subscription starts here, while other platforms wait for
        /// OnAppearing.
        /// </summary>
        public DialogPage()
        {
            this.InitializeComponent();
            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
            {
                this.Init();
            }
        }

        #region Dialog with buttons
        public DialogPage(string title, string message, string description, DialogType dialogType = DialogType.Plain, Action tapped = null, TextAlignment textAlignment = TextAlignment.Center, bool isHyperlink = false)
        {
            this.InitializeComponent();
            this.ConfigureDialog(title, message, description, dialogType, tapped, textAlignment, isHyperlink);
        }

        public DialogPage(string title, string message, string description, string accept, string reject = "", Action<bool> resultBlock = null, TextAlignment textAlignment = TextAlignment.Center)

        {
            this.InitializeComponent();
            this.ConfigureDialog(title, message, description, accept, reject, resultBlock, textAlignment);
        }

        public DialogPage(string title, string message, string description, string[] buttons, Action<int> resultBlock = null, TextAlignment textAlignment = TextAlignment.Center)

        {
            this.InitializeComponent();
            this.ConfigureDialog(title, message, description, resultBlock, textAlignment, buttons);
        }

        /// <summary>
        /// Subscribes on every platform except WinUI, where Init already ran during construction or
        /// in SetupView.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (DeviceInfo.Current.Platform != DevicePlatform.WinUI)
            {
                Init();
            }
        }

        /// <summary>
        /// Unsubscribes on every platform, so state messages no longer reach a page that is not
        /// shown.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            this.Takedown();
        }

        /// <summary>
        /// Sets every view part from the arguments; buttons non-empty selects the option-list
        /// layout instead of the OK/Cancel pair.
        /// </summary>
        private void SetupView(string title, string message, string description, string accept, string reject = "", DialogType dialogType = DialogType.Plain, TextAlignment textAlignment = TextAlignment.Center, bool isHyperlink = false, params string[] buttons)
        {
            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
            {
                this.Init();
            }
            this._dialogType = dialogType;
            if (dialogType == DialogType.Plain)
            {
                // Plain dialogs show neither progress widget.
                this.linearIndicator.IsVisible = false;
                this.labelPercentage.IsVisible = false;
            }
            else if (dialogType == DialogType.Indeterminate)
            {
                this.linearIndicator.IsVisible = true;
                this.labelPercentage.IsVisible = false;
                this.linearIndicator.TrackFill = this._defaultTrackColor;
            }
            else
            {
                // Any type other than Plain or Indeterminate shows a determinate bar; the
                // percentage label stays hidden until a state message arrives.
                this.linearIndicator.IsIndeterminate = false;
                this.linearIndicator.TrackFill = Colors.Transparent;
                this.linearIndicator1.IsVisible = true;
            }
            this.labelTitleView.Text = title;
            this.labelTitleView.IsVisible = !string.IsNullOrEmpty(title);
            if (isHyperlink)
            {
                // For "Read <a href="u">terms</a> now" this yields "Read", the anchor and "now".
                // These become the spans "Read", " terms " and "now", and the padding brings back
                // the spaces that trimming removed.
                var parts = SplitByAnchorTags(message);

                var formattedString = new FormattedString();

                foreach (var part in parts)
                {
                    // Pieces that start with "<a" came from an anchor match; SplitAnchorTag throws
                    // if the tag has no double-quoted href right after "<a".
                    if (part.StartsWith("<a"))
                    {
                        var linkString = SplitAnchorTag(part);
                        var span = new Span
                        {
                            Text = $" {linkString.Item2} ",
                            TextColor = (Color)Application.Current.Resources["SecondaryTextColor"]
                        };
                        var tapGesture = new TapGestureRecognizer
                        {
                            Command = new Command(async () => await Browser.Default.OpenAsync(linkString.Item1))
                        };

                        span.GestureRecognizers.Add(tapGesture);

                        formattedString.Spans.Add(span);
                    }
                    else
                    {
                        formattedString.Spans.Add(new Span { Text = part });
                    }
                }
                this.labelMsg.FormattedText = formattedString;
            }
            else
            {
                this.labelMsg.Text = message;
            }
            this.labelMsg.HorizontalTextAlignment = textAlignment;
            this.labelDecs.Text = description;
            // True only for a non-empty description; a null description makes ToArray throw.
            this.labelDecs.IsVisible = description.ToArray().Any();
            // A tap on the background never closes this dialog, so it closes only through a button
            // or the caller.
            this.CloseWhenBackgroundIsClicked = false;
            if (!this.labelDecs.IsVisible)
            {
                this.labelMsg.VerticalTextAlignment = TextAlignment.Center;
            }
            // Progress dialogs hide both buttons, whatever the accept and reject texts are.
            if (dialogType != DialogType.Plain)
            {
                this.buttonOk.IsVisible = false;
                this.buttonCancel.IsVisible = false;
            }
            if (!string.IsNullOrEmpty(accept))
            {
                this.buttonOk.Text = accept;
            }
            // An empty reject text hides Cancel, which leaves a single-button dialog.
            if (!string.IsNullOrEmpty(reject))
            {
                this.buttonCancel.Text = reject;
            }
            else
            {
                this.buttonCancel.IsVisible = false;
            }
            // Any supplied option text replaces the two-button stack with the option list.
            if (buttons != null && buttons.Count() > 0)
            {
                this.duelOptionStack.IsVisible = false;
                this.multiOptionStack.IsVisible = true;
                this.MultipleOptions = new ObservableCollection<string>(buttons.AsEnumerable<string>());
            }
            else
            {
                this.duelOptionStack.IsVisible = true;
                this.multiOptionStack.IsVisible = false;
            }
        }

        public void ConfigureDialog(string title, string message, string description, string accept, string reject = "", Action<bool> resultBlock = null, TextAlignment textAlignment = TextAlignment.Center)
        {
            // The callback is stored after SetupView, replacing any earlier result callback.
            this.SetupView(title, message, description, accept, reject, DialogType.Plain, textAlignment, false);
            this._resultBlock = resultBlock;
        }

        private void ConfigureDialog(string title, string message, string description, Action<int> resultBlock, TextAlignment textAlignment, string[] buttons)
        {
            // Empty accept and reject texts keep the default OK text and hide Cancel, although
            // that stack is hidden anyway by the option list.
            this.SetupView(title, message, description, string.Empty, string.Empty, DialogType.Plain, textAlignment, false, buttons);
            this._multiResultBlock = resultBlock;
        }

        #endregion

        #region Dialog with Indicator
        /// <summary>
        /// Used both for plain messages and for progress dialogs; tapped becomes the tap and OK
        /// callback.
        /// </summary>
        public void ConfigureDialog(string title, string message, string description, DialogType dialogType = DialogType.Plain, Action tapped = null, TextAlignment textAlignment = TextAlignment.Center, bool isHyperlink = false)
        {
            this.SetupView(title, message, description, "", "", dialogType, textAlignment, isHyperlink);
            this._tapped = tapped;
        }

        private void DialogTapped(object sender, EventArgs e)
        {
            // Plain dialogs ignore taps even when a callback is set.
            if (this._dialogType != DialogType.Plain && this._tapped != null)
            {
                this._tapped();
            }
        }
        #endregion

        #region Button Tapped
        private async void OnOkButtonClicked(object sender, EventArgs e)
        {
            // The dialog is hidden before the callbacks run; if both callbacks are set, both run,
            // result first.
            await this.HideCurrentDialog();
            if (this._resultBlock != null)
            {
                this._resultBlock(true);
            }
            if (this._tapped != null)
            {
                this._tapped();
            }
        }

        private async void OnMultipleButtonClicked(object sender, EventArgs e)
        {
            await this.HideCurrentDialog();
            if (this._multiResultBlock != null)
            {
                // Finds the option by its button text, so duplicate labels all report the first
                // index, and text that is not found reports -1.
                var index = MultipleOptions.IndexOf((sender as Button).Text);
                this._multiResultBlock(index);
            }
        }

        private async void OnCancelButtonClicked(object sender, EventArgs e)
        {
            // Cancel reports false only; _tapped is not invoked.
            await this.HideCurrentDialog();
            if (this._resultBlock != null)
            {
                this._resultBlock(false);
            }
        }
        #endregion

        #region Dialog State Subscription
        public void Init()
        {
            // Must be paired with Takedown, which removes the same handler.
            GalraLio.AppMessenger.Subscribe<DialogStateChangedMessage>(StateChangeHandler);
        }

        private void StateChangeHandler(DialogStateChangedMessage obj)
        {

            // Messages can arrive off the UI thread, so all view changes are marshalled to the
            // main thread; messages for other dialogs are dropped by comparing the page Id.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (!this.Id.Equals(obj.ID))
                {
                    return;
                }
                if (obj.IsInderminate)
                {
                    // Indeterminate mode hides the second bar and the percentage text.
                    this.linearIndicator.IsIndeterminate = true;
                    this.linearIndicator.TrackFill = _defaultTrackColor;
                    this.linearIndicator1.IsVisible = false;
                    this.labelPercentage.IsVisible = false;
                }
                else if (!obj.IsInderminate)
                {
                    this.linearIndicator.IsIndeterminate = false;
                    this.linearIndicator.TrackFill = Colors.Transparent;
                    this.linearIndicator1.IsVisible = true;
                    this.labelPercentage.IsVisible = true;
                    this.linearIndicator.Progress = obj.Percentage;
                    // The "##.00" format gives 42.5 as "42.50%" and 0.5 as ".50%", because ##
                    // drops the leading zero.
                    this.labelPercentage.Text = $"{obj.Percentage:##.00}%";
                }

                this.labelMsg.Text = obj.Message;
                this.labelDecs.Text = obj.Description;
                // An empty description hides its label and ends the update early.
                if (string.IsNullOrEmpty(obj.Description))
                {
                    this.labelDecs.IsVisible = false;
                    return;
                }
                this.labelDecs.IsVisible = true;
            });
        }

        public void Takedown()
        {
            GalraLio.AppMessenger.Unsubscribe<DialogStateChangedMessage>(this.StateChangeHandler);
        }

        #endregion

        #region Hyperlink Message
        /// <summary>
        /// Splits text into alternating plain and anchor pieces. The lazy ".*?" ends each anchor at
        /// its first "&lt;/a&gt;". Plain text between anchors is trimmed and dropped when empty.
        /// Input without anchors returns the trimmed whole text, and empty input returns an empty
        /// list.
        /// </summary>
        private List<string> SplitByAnchorTags(string input)
        {
            string pattern = @"<a\b[^>]*>.*?<\/a>";

            List<string> result = new List<string>();

            MatchCollection matches = Regex.Matches(input, pattern, RegexOptions.IgnoreCase);


            // Tracks where the previous anchor ended, so the text between two anchors can be cut
            // out.
            int lastMatchEnd = 0;

            foreach (Match match in matches)
            {
                if (match.Index > lastMatchEnd)
                {
                    string before = input.Substring(lastMatchEnd, match.Index - lastMatchEnd).Trim();
                    if (!string.IsNullOrEmpty(before))
                    {
                        result.Add(before);
                    }
                }
                result.Add(match.Value);
                lastMatchEnd = match.Index + match.Length;
            }

            // Keeps any trailing text after the last anchor.
            if (lastMatchEnd < input.Length)
            {
                string after = input.Substring(lastMatchEnd).Trim();
                if (!string.IsNullOrEmpty(after))
                {
                    result.Add(after);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the href value as Item1 and the link text as Item2; the href must be
        /// double-quoted and be the tag's first attribute.
        /// </summary>
        private (string, string) SplitAnchorTag(string input)
        {
            string pattern = @"<a\s+href\s*=\s*""([^""]+)""[^>]*>(.*?)<\/a>";

            Match match = Regex.Match(input, pattern, RegexOptions.IgnoreCase);

            if (!match.Success)
            {
                // A piece can start with "<a" yet use single quotes or put another attribute
                // first; such pieces end up here.
                throw new Exception("Input is not a valid <a> tag");
            }

            string href = match.Groups[1].Value;
            string text = match.Groups[2].Value;

            return (href,text);
        }
        #endregion
    }
}
