/*
 * Marker for one event on a chart. Position, Time, icon type and visibility raise change
 * notification, so bound markers update when they change. The tag, title, colour string and code
 * are plain properties, so change them before binding. The three strings start empty, not null.
 */
using LorraVex.Common.Enums;

namespace NordeTor.UI.Models.Chart
{
    public class Event : ObservableObject
    {
        #region Private Fields

        private double _position;
        private DateTime _time;
        private EventIconType _eventIconType;
        private bool _visible;

        #endregion

        public string EventTag { get; set; } = "";

        public string EventTitle { get; set; } = "";

        public string EventColor { get; set; } = "";

        /// <summary>
        /// Left at zero unless a caller sets it.
        /// </summary>
        public short EventCode { get; set; }

        #region Public Properties

        public double Position
        {
            get => _position;
            set => SetProperty(ref _position, value);
        }

        public DateTime Time
        {
            get => _time;
            set => SetProperty(ref _time, value);
        }

        public EventIconType EventIconType
        {
            get => _eventIconType;
            set => SetProperty(ref _eventIconType, value);
        }

        public bool IsVisible
        {
            get => _visible;
            set => SetProperty(ref _visible, value);
        }

        #endregion
    }
}
