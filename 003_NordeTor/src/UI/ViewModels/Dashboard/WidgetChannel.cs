/*
 * Describes one device sensor channel for a widget, rebuilding its display name whenever
 * SerialNumber, Type or MeasurementType is set; SensorType and LoggerName setters do not rebuild
 * it. Tag joins serial and channel number, so serial "X" and channel 3 give "X_3".
 */
using Newtonsoft.Json;
using LorraVex.Common;
using LorraVex.Sensors;

namespace NordeTor.UI.ViewModels.Dashboard
{
	public class WidgetChannel : ObservableObject
	{
		private SensorType _sensorType;
		private string _serialNumber;
		private string _displayName;
		private string _measurementType;
		private string _type;
		public SensorType SensorType
		{
			get { return _sensorType; }
			set
			{
				_sensorType = value;
			}
		}
		public string MeasurementType
		{
			get
			{
				return _measurementType;
			}
			set
			{
				SetProperty(ref _measurementType, value);
				UpdateDisplayName();
			}
		}
		public string SerialNumber
		{
			get { return _serialNumber; }
			set
			{
				_serialNumber = value;
				UpdateDisplayName();
			}
		}

        public string Type
        {
			get { return _type; }
            set
            {
				_type = value;
				UpdateDisplayName();
			}
        }
        public string DeviceName { get; set; }
		public string LoggerName { get; set; }
		public string Unit { get; set; }
		public string SiUnit { get; set; }
		public string UsUnit { get; set; }
		public int ChannelNumber { get; set; }
		public string Tag => $"{SerialNumber}_{ChannelNumber}";
		[JsonIgnore]
		public string DisplayName
		{
			get { return _displayName; }
			set { SetProperty(ref _displayName, value); }
		}

		/// <summary>
		/// Uses the serial when LoggerName is empty: serial "X", Type "T", measurement "Temp" gives
		/// "X-T Temp", and "X-Temp" without Type.
		/// </summary>
		private void UpdateDisplayName()
		{
			var logger = string.IsNullOrEmpty(LoggerName) ? SerialNumber : LoggerName;
			if (!string.IsNullOrEmpty(Type))
			{
				DisplayName = $"{logger}-{Type} {MeasurementType}";
			}
			else
			{
				DisplayName = $"{logger}-{MeasurementType}";
			}
		}

		/// <summary>
		/// Equal only when both serials are non-empty and serial and SensorType match;
		/// ChannelNumber is not compared.
		/// </summary>
		public override bool Equals(object? obj)
		{
			var channel = obj as WidgetChannel;
			if (channel == null || string.IsNullOrEmpty(SerialNumber) || string.IsNullOrEmpty(channel.SerialNumber))
			{
				return false;
			}
			return obj is WidgetChannel other && SerialNumber.Equals(other.SerialNumber) && SensorType.Equals(other.SensorType);
		}
	}
}
