using NordeTor.UI.Models.Options;

namespace NordeTor.UI.EventArguments
{
    /// <summary>
    /// Carries the option the user chose; the setter lets handlers replace it.
    /// </summary>
    public class OptionSelectEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public OptionSelectEventArgs(IOptionItem option)
        {
            SelectedOption = option;
        }

        /// <summary>
        /// Gets or sets a selectd option.
        /// </summary>
        public IOptionItem SelectedOption { get; set; }
    }
}
