using LorraVex.HoboTalk;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Models.RxOffloader
{
    /// <summary>
    /// RxSensorInfoModel - special RX specific properties for SENSOR INFO response.
    /// </summary>
    public class RxSensorInfoModel
    {
        /// <summary>
        /// Unlike the nullable SensorType, MeasurementType and analog members, this has no null
        /// state. An instance that was never filled holds 0 here, so 0 cannot be told apart from an
        /// unset value.
        /// </summary>
        public uint UId { get; set; }

        /// <summary>
        /// Enabled
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// SensorType
        /// </summary>
        public SensorType? SensorType { get; set; }

        /// <summary>
        /// Model number
        /// </summary>
        public string ModelNumber { get; set; }

        /// <summary>
        /// Serial number
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// USB Product Code
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// Component status
        /// </summary>
        public ComponentStatus Status { get; set; }

        /// <summary>
        /// Sensor name i.e Temperature, Pressure, Test ...
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Custom label if exists.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Measurement type.
        /// </summary>
        public SensorDtoMeasurementType? MeasurementType { get; set; }

        /// <summary>
        /// Analog measurement units type.
        /// </summary>
        public SensorDtoAnalogMeasurementUnits? AnalogMeasurementUnits { get; set; }

        /// <summary>
        /// Analog measurement mode type
        /// </summary>
        public SensorDtoAnalogSensorMode? AnalogSensorMode { get; set; }

        /// <summary>
        /// Analog sensor mode maximum possible value
        /// </summary>
        public float? AnalogSensorMaxValue { get; set; }

        /// <summary>
        /// Measurement string
        /// </summary>
        public string DataUnits { get; set; }

        /// <summary>
        /// Measurement type as string
        /// </summary>
        public string MeasurementTypeString { get; set; }

        /// <summary>
        /// IXfer instance used by reader.
        /// </summary>
        public IXfer Xfer { get; set; }
    }
}
