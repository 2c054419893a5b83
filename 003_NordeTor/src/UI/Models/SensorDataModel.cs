/*
 * One sensor reading row for display, ordered by Ordinal. Only IsAlarmed raises change events, so
 * changes to SensorData or SensorType after binding do not refresh the view.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace NordeTor.UI.Models
{
    public class SensorDataModel : ObservableObject
    {
        bool _isAlarmed;
        public int Ordinal { get; set; }

        public string SensorData { get; set; }

        public string SensorType { get; set; }

        public bool IsAlarmed
        {
            get
            {
                return _isAlarmed;
            }

            set
            {
                SetProperty(ref _isAlarmed, value);
            }
        }
    }
}
