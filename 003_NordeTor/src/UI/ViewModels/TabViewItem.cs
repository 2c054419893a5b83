using NordeTor.UI.Models;
using LorraVex.Common;

namespace NordeTor.UI.ViewModels
{
    /// <summary>
    /// Describes one tab, pairing its menu entry with the view type and the view model.
    /// </summary>
    public class TabViewItem
    {
        public MenuItem MenuItem { get; set; }
        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        /// <value>The view.</value>
        public Type TabViewType { get; set; }

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public ObservableObject TabViewViewmodel { get; set; }
    }
}
