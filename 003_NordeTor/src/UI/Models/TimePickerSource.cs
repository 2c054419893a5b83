/*
 * Supplies bindable lists of seconds, minutes, hours and days for a time picker. The constructor
 * gives each list an empty ObservableCollection for callers to fill. Adding items raises
 * CollectionChanged on that collection, while replacing a whole collection raises PropertyChanged.
 */
using System.Collections.ObjectModel;

namespace NordeTor.UI.Models
{
    public class TimePickerSource: ObservableObject
    {
        /// <summary>
        /// These backing fields are public, so assigning them directly skips SetProperty and raises
        /// no change event. Assigning the same instance through a property does nothing, because
        /// collections compare by reference.
        /// </summary>
        public ObservableCollection<int> _secsSource;
        public ObservableCollection<int> _minsSource;
        public ObservableCollection<int> _hoursSource;
        public ObservableCollection<int> _daysSource;

		public TimePickerSource()
		{
			MinsSource = new ObservableCollection<int>();
			HoursSource = new ObservableCollection<int>();
			DaysSource = new ObservableCollection<int>();
			SecsSource = new ObservableCollection<int>();
		}

        public ObservableCollection<int> SecsSource
        {
            get
            {
                return _secsSource;
            }
            set
            {
                SetProperty(ref _secsSource, value);
            }
        }

        public ObservableCollection<int> MinsSource
        {
            get
            {
                return _minsSource;
            }
            set
            {
                SetProperty(ref _minsSource, value);
            }
        }

        public ObservableCollection<int> HoursSource
        {
            get
            {
                return _hoursSource;
            }
            set
            {
                SetProperty(ref _hoursSource, value);
            }
        }

        public ObservableCollection<int> DaysSource
        {
            get
            {
                return _daysSource;
            }
            set
            {
                SetProperty(ref _daysSource, value);
            }
        }
    }
}
