/*
 * Settings that describe an options popup: the items to list, the title and description, a
 * callback command, which buttons show, a rendering delay, an empty-list message, and whether a
 * CollectionView or a search bar is used.
 */
using NordeTor.UI.Models.Options;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace NordeTor.UI.Models
{
    public class OptionPopupInfo
    {
        /// <summary>
        /// Defaults to 250. Every bool starts false, the delay starts at 0, and Options stays null
        /// until assigned, so callers set only what they need.
        /// </summary>
        public double HeightRequest {  get; set; } = 250;
        public ObservableCollection<IOptionItem> Options
        {
            get;
            set;
        }

        public string PopupTitle
        {
            get;
            set;
        }

        public string PopupDescription
        {
            get;
            set;
        }

        public ICommand CallBackCommand
        {
            get;
            set;
        }

        public bool HidePopupOnSave
        {
            get;
            set;
        }

        public bool IsSaveButtonVisible
        {
            get;
            set;
        }

        public bool IsCancelButtonVisible
        {
            get;
            set;
        }

        public int DelayInRenderingTheOptionsInMs { get; set;}

        public string EmptyMessage {  get; set;}

        public bool UseCollectionView
        {
            get;
            set;
        }

        public bool IsSearchBarVisible
        {
            get;set;
        }
    }
}
