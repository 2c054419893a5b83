using LorraVex.Devices.States;
using LorraVex.Logs;
using LorraVex.Sensors;

namespace LorraVex.Devices.Properties
{
    /// <summary>
    /// Sensor snapshot whose properties can be written only inside this assembly, so outside
    /// callers see it as read-only.
    /// </summary>
    public class Sensor : ISensor
    {
        /// <summary>
        /// Configured sensor id of the accumulating channel from which the energy and pulse
        /// scaling channels of a UX90 logger are derived.
        /// </summary>
        public const short DERIVED_DATA_MT50_MT50 = 168;

        /// <summary>
        /// Configured sensor id of a UX90 Logout XY channel, whose unit the user gives. No file
        /// gives its value: a free one is assigned.
        /// </summary>
        public const short LOGOUT_XY_CONFIG = 243;

        public short SensorID
        {
            get;
            internal set;
        }

        public AnalogSensorType SensorType
        {
            get;
            internal set;
        }

        public uint SerialNumber
        {
            get;
            internal set;
        }

        public short ModelNumber
        {
            get;
            internal set;
        }

        public bool IsFWUpdatable
        {
            get;
            internal set;
        }

        public bool IsFWUpdateAvailable
        {
            get;
            internal set;
        }

        public short HWRevision
        {
            get;
            internal set;
        }

        public short FWVersion
        {
            get;
            internal set;
        }

        /// <summary>
        /// Null until the assembly assigns a status.
        /// </summary>
        public ISensorOperationStatus? OperationStatus
        {
            get;
            
            internal set;
        }

        public bool IsUpdatingFirmware
        {
            get;
            internal set;
        }

        public short SensorPID
        {
            get;
            internal set;
        }
    }
}
