using LorraVex.Devices;

namespace NordeTor.UI.Models.Options
{
    /// <summary>
    /// Base option row for popups and lists. Icon, OptionKey, Group, AllowsContextActions and the
    /// warning fields raise no change notifications. The other settable fields do.
    /// </summary>
    public class OptionItem : ObservableObject, IOptionItem
    {

        bool isCheckSelected;
        public bool IsCheckVisible
        {
            get
            {
                return isCheckSelected;
            }
            set
            {
                SetProperty(ref isCheckSelected, value);
            }
        }
        public string? Icon
        {
            get; set;
        }


        string option;
        public string? Option
        {
            get
            {
                return option;
            }
            set
            {
                SetProperty(ref option, value);
            }
        }

        /// <summary>
        /// A key kept separately from the displayed Option text.
        /// </summary>
        public string? OptionKey
        {
            get; set;
        }

        string optionDescription;
        public string? OptionDescription
        {
            get
            {
                return optionDescription;
            }
            set
            {
                SetProperty(ref optionDescription, value);
            }
        }


        object val;
        public object? Value
        {
            get
            {
                return val;
            }
            set
            {
                SetProperty(ref val, value);
            }
        }



        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool AllowsContextActions
        {
            get; set;
        }


        /// <summary>
        /// Used to goup related options in popups.
        /// </summary>
        public string? Group
        {
            // Starts as an empty string rather than null.
            get; set;
        } = "";

        /// <summary>
        /// Recomputed from OptionDescription on every read. It has no change notification of its
        /// own.
        /// </summary>
        public bool IsDescriptionVisible
        {
            get
            {
                return !string.IsNullOrEmpty(OptionDescription);
            }
        }

        bool isContextMenuOpen;

        /// <summary>
        /// Helps to follow the MVVM (used in option selection list)
        /// </summary>
        public bool IsContextMenuOpen
        {
            get
            {
                return isContextMenuOpen;
            }
            set
            {
                SetProperty(ref isContextMenuOpen, value);
            }
        }

        /// <summary>
        /// Used to determine if the warning message should be displayed before
        /// allowing the user to Process/complete the option selection
        /// </summary>
        public bool HasWarningBeforSelection
        {
            get; set;
        }

        /// <summary>
        /// Used to indicate the warning message for this option.
        /// Like when user selects this option, show the warning.
        /// </summary>
        public string? WarningMessage
        {
            get; set;

        }

        /// <summary>
        /// Used to get warning description in some cases
        /// </summary>
        public string? WarningDescription
        {
            get; set;
        }


        public string? WarningTitle
        {
            get; set;

        }

        bool isSelected;


        /// <summary>
        /// Options start enabled.
        /// </summary>
        bool _optionEnabled = true;

        /// <summary>
        /// Gets or sets if the option is currently enabeld or disabled.
        /// </summary>
        public bool OptionEnabled
        {
            get
            {
                return _optionEnabled; 
            }
            set
            {
                SetProperty(ref _optionEnabled, value);
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                SetProperty(ref isSelected, value);
            }
        }

        /// <summary>
        /// Used for equality checks when searching.
        /// </summary>
        public override bool Equals(object? obj)
        {
            // Any IOptionItem whose Option text matches counts as equal, whatever its Value or
            // Group. The comparison is case-sensitive, so "Wifi" and "WiFi" differ. Two null texts
            // also match.
            if (obj == null || obj is not IOptionItem)
            {
                return false;
            }

            return Option == ((IOptionItem)obj).Option;
        }

        /// <summary>
        /// Defaults to true, unlike SelectableData where IsExclusive defaults to false.
        /// </summary>
        public bool IsExclusive { get; set; } = true;
    }
}
