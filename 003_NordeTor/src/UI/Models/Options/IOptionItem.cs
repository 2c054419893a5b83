namespace NordeTor.UI.Models.Options
{
    /// <summary>
    /// One selectable entry of an option list or picker.
    /// </summary>
    public interface IOptionItem
    {
        string? Option { get; set; }

        /// <summary>
        /// A key kept separately from the displayed Option text.
        /// </summary>
        string? OptionKey { get; set; }

        string? OptionDescription { get; set; }

        object? Value { get; set; }

        bool OptionEnabled { get; set; }

        bool IsSelected { get; set; }

        bool IsCheckVisible { get; set; }

        bool IsContextMenuOpen { get; set; }

        bool AllowsContextActions { get; set; }

        /// <summary>
        /// Whether a warning is shown before the selection is completed.
        /// </summary>
        bool HasWarningBeforSelection { get; set; }

        string? WarningTitle { get; set; }

        string? WarningMessage { get; set; }

        string? WarningDescription { get; set; }
    }
}
