/*
 * Observable menu entry for a connected device: an icon, text and a command parameter string, plus
 * IsClickAllowed and IsEnabled flags that both start true. Every setter uses SetProperty, so bound
 * views update only when a value really changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace NordeTor.UI.Models
{
    public class ConnectedDeviceMenu : ObservableObject
    {
        private string _icon;


        public string Icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value); }
        }

        private string _text;
        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }

        private string _commandParam;
        public string CommandParam
        {
            get { return _commandParam; }
            set { SetProperty(ref _commandParam, value); }
        }

        /// <summary>
        /// Kept separate from IsEnabled so the two flags can be set independently.
        /// </summary>
        private bool _isClickAllowed = true;

        public bool IsClickAllowed
        {
            get { return _isClickAllowed; }
            set { SetProperty(ref _isClickAllowed, value); }
        }


        private bool _isEnabled = true;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value); }
        }
    }
}
