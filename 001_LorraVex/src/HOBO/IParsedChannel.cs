using LorraVex.Common.Enums;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Parsed Channel object contains a list of data readings, and information about the sensor/channel.
    /// </summary>
    public interface IParsedChannel
    {
        /// <summary>
        /// Channel object that this readings are collected from.
        /// </summary>
        IChannel? AssociatedChannel { get; }

        /// <summary>
        /// Channel number of the channel.
        /// </summary>
        int Ordinal { get; }

        /// <summary>
        /// Separate from Ordinal. A channel's data position may differ from its channel number.
        /// </summary>
        int DataOrdinal { get; }

        /// <summary>
        /// if the channel is a user defined channel that is defined in a plan
        /// </summary>
        bool IsDerived { get; }

        /// <summary>
        /// Whether the probe for this channel is reported as connected.
        /// </summary>
        bool IsProbeConnected { get; }

        /// <summary>
        /// Category of the channel eg Analog,Hardware or State.            
        /// </summary>
        ChannelDataCategory DataCatagory { get; }

        /// <summary>
        /// Bit Size of the channel eg. 8 16 32..etc 
        /// </summary>
        int BitSize { get; }

        /// <summary>
        /// Long name of the sensor
        /// </summary>
        string SensorName { get; }

        /// <summary>
        /// channel name. Similar to the long name of the sensor but in some cases, they may differ because sensors can generate multiple channels
        /// </summary>
        string ChannelName { get; }

        /// <summary>
        /// Type of the reading
        /// </summary>
        string ReadingType { get; }

        /// <summary>
        /// Is the channel OBUS sensor or an external sensor. Use SensorType to properly determine what kind of sensor the device has.
        /// </summary>
        bool IsExternal { get; }

        /// <summary>
        /// Sensor connection type. See device.SensorType
        /// </summary>
        string SensorConnectionType { get; }

        /// <summary>
        /// type of the sensor.
        /// </summary>
        SensorType SensorType { get; }

        /// <summary>
        /// Sensor ID of the connected sensor. This is important to display the proper splash in the charting service software
        /// </summary>
        short SID { get; }

        /// <summary>
        /// event code if an alarm or event that is associated with this channel. 
        /// </summary>
        uint EventCode { get; }

        /// <summary>
        /// If it doesn't exist, try the sub event code
        /// </summary>
        uint SubEventCode { get; }
        /// <summary>
        /// Type of the even icon that should be displayed on the graph
        /// </summary>
        EventIconType EventIconType { get; }

        /// <summary>
        /// Kind of derived plot channel. This is relevant when IsDerived is true.
        /// </summary>
        DerivedPlotChannelType DerivedPlotChannelType { get; }

        /// <summary>
        /// position of the event icon along with the height of the chart
        /// </summary>
        int EventIconPosition { get; }

        /// <summary>
        /// List of readings associated with a channel. 
        /// </summary>
        ObservableRangeCollection<IReading> Readings { get; }

        /// <summary>
        /// Sensor model number with the sensor serial
        /// </summary>
        string SensorModelAndSerial { get; }  
       
    }
}
