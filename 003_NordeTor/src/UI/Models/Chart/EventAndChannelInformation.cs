using Color = Microsoft.Maui.Graphics.Color;

namespace NordeTor.UI.Models.Chart
{
    /// <summary>
    /// Legend item for an event type or a channel, whose title, visibility and colour can be
    /// toggled.
    /// </summary>
    public class EventAndChannelInformation : ObservableObject
    {
        private string _title;
        private bool _visible;
        private Color _color;

        /// <summary>
        /// Not observable; set it before binding.
        /// </summary>
        public string Tag { get; set; }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public bool Visible
        {
            get => _visible;
            set => SetProperty(ref _visible, value);
        }

        public Color Color
        {
            get => _color;
            set => SetProperty(ref _color, value);
        }
        
        /// <summary>
        /// EventCode property is only used for the manual event list to store the event code for the event,
        /// and create unique key for the event list.
        /// </summary>
        public short EventCode { get; set; } = -1;
    }
}
