/*
 * Checkable widget choice with a display name and a WidgetType. Only IsChecked raises change
 * events; the other two are plain properties.
 */
using NordeTor.UI.Enums;

namespace NordeTor.UI.Models
{
    public class WidgetOption: ObservableObject
    {
        bool _isChecked;
        public string WidgetDisplayName { get; set; }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                SetProperty(ref _isChecked, value);
            }
        }

        public WidgetType WidgetType { get; set; }
    }
}
