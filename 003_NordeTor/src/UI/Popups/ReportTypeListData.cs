using LorraVex.Enums;
using NordeTor.UI.Models;

namespace NordeTor.UI.Popups
{
    /// <summary>
    /// One export format offered by the export popup: its type, icon glyph and text, and whether
    /// it is the chosen one.
    /// </summary>
    public class ReportTypeListData : ObservableObject
    {
        public ReportType ExportType { get; set; }

        public string Icon { get; set; }

        public string Text { get; set; }

        private bool _isSelected;
        /// <summary>
        /// Raises change notification, so the row's check box follows a selection made in code.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
