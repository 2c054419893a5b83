/*
 * Wraps a value with selection flags; only IsSelected goes through SetProperty, while Data and
 * IsExclusive are plain auto-properties.
 */
using NordeTor.UI.Models;

namespace NordeTor.BL.Models
{
    public class SelectableData<T> : ObservableObject
    {
        public T Data { get; set; }
        public bool IsExclusive { get; set; }

        bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
