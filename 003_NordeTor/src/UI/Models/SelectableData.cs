/*
 * Wraps any value T with selection state. Only IsSelected raises change events; Data and
 * IsExclusive are plain properties.
 */
namespace NordeTor.UI.Models
{
    public class SelectableData<T> : ObservableObject
    {
        bool _isSelected;
        public T Data
        {
            get; set;
        }

        public bool IsExclusive
        {
            get; set;
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                SetProperty(ref _isSelected, value);
            }
        }
    }
}
