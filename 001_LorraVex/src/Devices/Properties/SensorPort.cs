/*
 * Holds the state of one sensor port: its type, its connected and configured sensors, whether a
 * sensor is plugged in and interchangeable, and two text labels. Sensor and status setters are
 * internal to the assembly, while the type and labels can be set publicly.
 */
using LorraVex.Sensors;

namespace LorraVex.Devices.Properties
{
    public class SensorPort : ISensorPort
    {
        public SensorPortType PortType
        {
            get;
            set;
        }

        public ISensor? ConnectedSensor
        {
            get;
            internal set;
        }

        public ISensor? ConfiguredSensor
        {
            get;
            internal set;
        }

        public bool IsPluggedIn
        {
            get;
            internal set;
        }

        public bool IsInterchangeable
        {
            get;
            internal set;
        }

        public string? Source
        {
            get;
            set;
        }

        public string? SecondaryName
        {
            get;
            set;
        }
    }
}
