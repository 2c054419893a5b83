/*
 * Maps a device identifier (SID), together with either a channel index or a sensor spec name, to
 * the sensor spec, channel spec and transfer object (IXfer) that serve that channel. The
 * constructor fills two lookup tables once, and nothing writes to them afterwards. Each of the
 * four indexers reads one table and looks up the ISensorSpec in SensorSpec.SensorSpecs on every
 * call, by name or by SID. The two combined indexers take the channel spec from the index table
 * and get the spec and transfer object from GetDynamicSensor, which builds a new transfer object
 * on each call for an external sensor SID. Instance creates a single shared table on first use,
 * and callers reuse it.
 */
using LorraVex.Common.Sensors.Xfer;
using LorraVex.Common.Sensors.Xfer.USBXfer;
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfer.USBXfer;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace LorraVex.Sensors;

/// <summary>
/// The only state is the two private readonly tables, and only the constructor writes to them.
/// Every result therefore depends only on the key passed in and on what SensorSpec.SensorSpecs
/// holds at the moment of the call.
/// </summary>
public class SensorTable
{
    /// <summary>
    /// Backing field for Instance. It stays null until Instance is first read.
    /// </summary>
    private static SensorTable _instance;
    /// <summary>
    /// Index table. The key is a SID plus a channel index, and every entry uses indices from 1
    /// upward, so there are no index 0 entries. The value stores the spec as a name string, not as
    /// an object, so the indexers look the spec up by SensorName on each call. The "Not Connected"
    /// entries under 0x1104 and 0x1105 hold a null transfer object.
    /// </summary>
    private readonly Dictionary<(short SID, int Index), (string SensorSpecID, IChannelSpec ChannelSpec, IXfer xfer)> _sensorInfo;
    /// <summary>
    /// Name table. The key is a SID plus a spec name, with no channel index, and matching uses
    /// default string equality, so it is exact and case-sensitive. An entry with an empty name acts
    /// as a catch-all for its SID, but only some SIDs have one.
    /// </summary>
    private readonly Dictionary<(short SID, string SensorSpecID), (IChannelSpec ChannelSpec, IXfer xfer)> _dynamicSensorInfo;

    /// <summary>
    /// Both tables are built with collection initializers, which call Dictionary.Add for each
    /// entry. A key that appears twice in either table throws ArgumentException here, and because
    /// Instance builds the table on first access, that first access is what would throw. In the
    /// name table every battery entry uses ChannelSpec30 and every other entry uses ChannelSpec3.
    /// </summary>
    public SensorTable()
    {
        // Dynamic sensor mapping (no index key)
        _dynamicSensorInfo = new Dictionary<(short, string), (IChannelSpec, IXfer)>
        {
            { (0x2001, "BatterySensorSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer3.Shared) },
            { (0x2001, "BatteryVoltageSensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x2001, "BatterySensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },

            { (0x230E, "BatterySensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x230E, "BatteryVoltageSensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x230E, "TempSensor23_16"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230E, "RHSensor42"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230E, "ConductivitySensor51"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230E, "SoilTemperatureSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230E, "VaporPressureDeficitSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230E, "DewPointSensor60"), (ChannelSpec.ChannelSpec3, DewPointXfer1.Shared) },
            { (0x230E, "VWCMineralSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230E, "VWCSoilLessSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230E, "ApperentDielectricPermittivitySensor56"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230E, "PercentFieldCapacitySensor57"), (ChannelSpec.ChannelSpec3, PercentOfFieldCapacityXfer1.Shared) },

            { (0x230C, "BatterySensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x230C, "BatteryVoltageSensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x230C, "TempSensor23_16"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "RHSensor42"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "ConductivitySensor51"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "SoilTemperatureSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "VaporPressureDeficitSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "DewPointSensor60"), (ChannelSpec.ChannelSpec3, DewPointXfer1.Shared) },
            { (0x230C, "VWCMineralSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "VWCSoilLessSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "ApperentDielectricPermittivitySensor56"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "PercentFieldCapacitySensor57"), (ChannelSpec.ChannelSpec3, PercentOfFieldCapacityXfer1.Shared) },
            { (0x230C, "PARSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "DLISensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "AccumulatedPARSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "SpecificConductivitySensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "WaterDepthSensor2E"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "DissolvedOxygenSensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "PercentSaturationSensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230C, "DOFreshwaterSensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },

            { (0x230D, "BatterySensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x230D, "BatteryVoltageSensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x230D, "TempSensor23_16"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230D, "RHSensor42"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230D, "ConductivitySensor51"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230D, "SoilTemperatureSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230D, "VaporPressureDeficitSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230D, "DewPointSensor60"), (ChannelSpec.ChannelSpec3, DewPointXfer1.Shared) },
            { (0x230D, "VWCMineralSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230D, "VWCSoilLessSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230D, "ApperentDielectricPermittivitySensor56"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230D, "PercentFieldCapacitySensor57"), (ChannelSpec.ChannelSpec3, PercentOfFieldCapacityXfer1.Shared) },
            { (0x230D, "SolarRadiationSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230D, "DailySolarIntegralSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230D, "AccumulatedSRSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },

            { (0x09C6, "BatterySensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x09C6, "BatteryVoltageSensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x09C6, "TempSensor23_16"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x09C6, "UnderwaterPARSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x09C6, "UnderwaterDLISensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x09C6, "UnderwaterAccumulatedPARSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x09C6, "UnderwaterTiltSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x09C6, "UnderwaterTiltDirectionSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x09C6, "InAirPARSensorSpec"), (ChannelSpec.ChannelSpec3, InAirPARXfer.Shared) },

            { (0x09C6, ""), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },

            { (0x230A, "BatterySensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x230A, "BatteryVoltageSensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x230A, "TempSensor23_16"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230A, "RHSensor42"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230A, "PARSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230A, "DLISensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230A, "AccumulatedPARSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230A, "VaporPressureDeficitSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230A, "DewPointSensor60"), (ChannelSpec.ChannelSpec3, DewPointXfer1.Shared) },

            { (0x230A, ""), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },

            { (0x230B, "BatterySensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x230B, "BatteryVoltageSensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x230B, "TempSensor23_16"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230B, "RHSensor42"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230B, "SolarRadiationSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230B, "AccumulatedSRSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230B, "DailySolarIntegralSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230B, "VaporPressureDeficitSensorSpec"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x230B, "DewPointSensor60"), (ChannelSpec.ChannelSpec3, DewPointXfer1.Shared) },

            { (0x230B, ""), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },

            { (0x2419, "BatterySensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x2419, "BatteryVoltageSensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x2419, "TempSensor22_32bit"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2419, "AbsolutePressureSensor2B_32bit"), (ChannelSpec.ChannelSpec3, PressureGenericIEE754FloatingXfer.Shared) },

            { (0x2419, ""), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },

            { (0x2801, "BatterySensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x2801, "BatteryVoltageSensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x2801, "TempSensor22_32bit"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2801, "AbsolutePressureSensor2B_32bit"), (ChannelSpec.ChannelSpec3, PressureGenericIEE754FloatingXfer.Shared) },
            { (0x2801, "ConductivitySensor51"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2801, "ElectricalConductivitySensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2801, "SpecificConductivitySensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2801, "PracticalSalinitySensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2801, "TotalDissolvableSolidsSensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2801, "DifferentialPressureSensor2A"), (ChannelSpec.ChannelSpec3, PressureGenericIEE754FloatingXfer.Shared) },
            { (0x2801, "WaterDepthSensor2E"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2801, "DissolvedOxygenSensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2801, "PercentSaturationSensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2801, "DOFreshwaterSensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },

            { (0x2801, ""), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },

            { (0x2800, "BarometricPressureSensor2C_32bit"), (ChannelSpec.ChannelSpec3, PressureGenericIEE754FloatingXfer.Shared) },
            { (0x2800, "BatterySensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x2800, "BatteryVoltageSensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x2800, "TempSensor22_32bit"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2800, "AbsolutePressureSensor2B_32bit"), (ChannelSpec.ChannelSpec3, PressureGenericIEE754FloatingXfer.Shared) },
            { (0x2800, "ConductivitySensor51"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2800, "ElectricalConductivitySensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2800, "SpecificConductivitySensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2800, "PracticalSalinitySensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2800, "TotalDissolvableSolidsSensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2800, "DifferentialPressureSensor2A"), (ChannelSpec.ChannelSpec3, PressureGenericIEE754FloatingXfer.Shared) },
            { (0x2800, "WaterDepthSensor2E"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2800, "DissolvedOxygenSensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2800, "PercentSaturationSensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x2800, "DOFreshwaterSensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },

            { (0x2800, ""), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },

            { (0x0926, "SpecificConductivitySensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x0926, "ConductivitySalinitySensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },

            { (0x0928, "SpecificConductivitySensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x0928, "ConductivitySalinitySensor"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },

            { (0x241A, "BatterySensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x241A, "BatteryVoltageSensorCTDSpec"), (ChannelSpec.ChannelSpec30, BatteryXfer1.Shared) },
            { (0x241A, "TempSensor22_32bit"), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
            { (0x241A, "AbsolutePressureSensor2B_32bit"), (ChannelSpec.ChannelSpec3, PressureGenericIEE754FloatingXfer.Shared) },

            { (0x241A, ""), (ChannelSpec.ChannelSpec3, GenericIEE754FloatingXfer.Shared) },
        };

        // Entries for one SID may be listed in any order; 0x090A, for example, lists index 2
        // before index 1. Order does not change lookups. Example: key (0x2406, 5) gives the name
        // "WaterDepthSensor2E", ChannelSpec23 and WaterDepthXfer1.Shared. Most transfer objects
        // are .Shared instances, so one object serves many SIDs. The entry at (0x1104, 2) gets its
        // own AnalogSensorXFer, and its null third argument is cast to string to select the
        // constructor overload that takes a string. SIDs 0x0926 and 0x0928 appear in both tables.
        _sensorInfo = new Dictionary<(short SID, int Index), (string SensorSpecID, IChannelSpec ChannelSpec, IXfer xfer)>
        {
            { (0x1104, 1), ("Not Connected", ChannelSpec.ChannelSpec18, null) },
            { (0x1104, 2), ("TempSensor95", ChannelSpec.ChannelSpec16, new AnalogSensorXFer(0x95, 0, (string)null)) },
            { (0x1104, 3), ("RHSensor42", ChannelSpec.ChannelSpec18, RHXfer1.Shared) },
            { (0x1104, 4), ("LightSensor30_Analog", ChannelSpec.ChannelSpec18, LightXfer1.Shared) },
            { (0x1104, 5), ("BatterySensorSpec", ChannelSpec.ChannelSpec29, BatteryXfer2.Shared) },
            { (0x1104, 6), ("DewPointSensor60", ChannelSpec.ChannelSpec22, DewPointXfer1.Shared) },

            { (0x1105, 1), ("Not Connected", ChannelSpec.ChannelSpec18, null) },
            { (0x1105, 2), ("Not Connected", ChannelSpec.ChannelSpec18, null) },
            { (0x1105, 3), ("Not Connected", ChannelSpec.ChannelSpec18, null) },
            { (0x1105, 4), ("Not Connected", ChannelSpec.ChannelSpec18, null) },
            { (0x1105, 5), ("BatterySensorSpec", ChannelSpec.ChannelSpec29, BatteryXfer2.Shared) },

            { (0x2201, 1), ("TempSensor32", ChannelSpec.ChannelSpec4, TempXfer2.Shared) },
            { (0x2201, 2), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer3.Shared) },

            { (0x2202, 1), ("TempSensor32", ChannelSpec.ChannelSpec4, TempXfer2.Shared) },
            { (0x2202, 2), ("LightSensor30", ChannelSpec.ChannelSpec25, LightXfer2.Shared) },
            { (0x2202, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer3.Shared) },

            { (0x2203, 1), ("TempSensor2F", ChannelSpec.ChannelSpec15, TempXfer3.Shared) },
            { (0x2203, 2), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer3.Shared) },

            { (0x2204, 1), ("TempSensor2F", ChannelSpec.ChannelSpec15, TempXfer3.Shared) },
            { (0x2204, 2), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer3.Shared) },

            { (0x2205, 1), ("TempSensor2F", ChannelSpec.ChannelSpec15, TempXfer3.Shared) },
            { (0x2205, 2), ("TempSensor2F", ChannelSpec.ChannelSpec15, TempXfer3.Shared) },
            { (0x2205, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer3.Shared) },

            { (0x2301, 1), ("TempSensor23", ChannelSpec.ChannelSpec4, TempXfer4.Shared) },
            { (0x2301, 2), ("RHSensor2D", ChannelSpec.ChannelSpec20, RHXfer2.Shared) },
            { (0x2301, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer4.Shared) },
            { (0x2301, 4), ("DewPointSensor60", ChannelSpec.ChannelSpec22, DewPointXfer1.Shared) },

            { (0x2302, 1), ("TempSensor23", ChannelSpec.ChannelSpec4, TempXfer4.Shared) },
            { (0x2302, 2), ("RHSensor2D", ChannelSpec.ChannelSpec20, RHXfer2.Shared) },
            { (0x2302, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer4.Shared) },
            { (0x2302, 4), ("DewPointSensor60", ChannelSpec.ChannelSpec22, DewPointXfer1.Shared) },

            { (0x2303, 1), ("TempSensor29", ChannelSpec.ChannelSpec14, TempXfer2.Shared) },
            { (0x2303, 2), ("TempSensor29", ChannelSpec.ChannelSpec14, TempXfer2.Shared) },
            { (0x2303, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer4.Shared) },

            { (0x2304, 1), ("TempSensor29", ChannelSpec.ChannelSpec14, TempXfer2.Shared) },
            { (0x2304, 2), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer4.Shared) },

            { (0x2305, 1), ("TempSensor23", ChannelSpec.ChannelSpec4, TempXfer4.Shared) },
            { (0x2305, 2), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer4.Shared) },

            { (0x2306, 1), ("TempSensor23_16", ChannelSpec.ChannelSpec11, TempXfer5.Shared) },
            { (0x2306, 2), ("RHSensor42", ChannelSpec.ChannelSpec18, RHXfer1.Shared) },
            { (0x2306, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer4.Shared) },
            { (0x2306, 4), ("DewPointSensor60", ChannelSpec.ChannelSpec22, DewPointXfer1.Shared) },

            { (0x2307, 1), ("TempSensor23_16", ChannelSpec.ChannelSpec11, TempXfer5.Shared) },
            { (0x2307, 2), ("RHSensor42", ChannelSpec.ChannelSpec18, RHXfer1.Shared) },
            { (0x2307, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer4.Shared) },
            { (0x2307, 4), ("DewPointSensor60", ChannelSpec.ChannelSpec22, DewPointXfer1.Shared) },

            { (0x2308, 1), ("VolumetricWaterContentSensor55", ChannelSpec.ChannelSpec34, SoilMoistureXfer1.Shared) },
            { (0x2308, 2), ("ApperentDielectricPermittivitySensor56", ChannelSpec.ChannelSpec34, SoilMoistureXfer1.Shared) },
            { (0x2308, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer10.Shared) },
            { (0x2308, 4), ("PercentFieldCapacitySensor57", ChannelSpec.ChannelSpec34, PercentOfFieldCapacityXfer1.Shared) },

            { (0x2309, 1), ("VolumetricWaterContentSensor55", ChannelSpec.ChannelSpec34, SoilMoistureXfer1.Shared) },
            { (0x2309, 2), ("ApperentDielectricPermittivitySensor56", ChannelSpec.ChannelSpec34, SoilMoistureXfer1.Shared) },
            { (0x2309, 3), ("TempSensor95_32bit", ChannelSpec.ChannelSpec34, TempXfer10.Shared) },
            { (0x2309, 4), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer10.Shared) },
            { (0x2309, 5), ("PercentFieldCapacitySensor57", ChannelSpec.ChannelSpec34, PercentOfFieldCapacityXfer1.Shared) },

            { (0x2402, 1), ("TempSensor21", ChannelSpec.ChannelSpec1, TempXfer1.Shared) },
            { (0x2402, 2), ("RHSensor24", ChannelSpec.ChannelSpec17, RHXfer3.Shared) },
            { (0x2402, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer5.Shared) },
            { (0x2402, 4), ("DewPointSensor60", ChannelSpec.ChannelSpec22, DewPointXfer1.Shared) },

            { (0x2403, 1), ("TempSensor21", ChannelSpec.ChannelSpec1, TempXfer1.Shared) },
            { (0x2403, 2), ("RHSensor24", ChannelSpec.ChannelSpec17, RHXfer3.Shared) },
            { (0x2403, 3), ("CO2Sensor28", ChannelSpec.ChannelSpec33, CO2Xfer1.Shared) },
            { (0x2403, 4), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer6.Shared) },
            { (0x2403, 5), ("DewPointSensor60", ChannelSpec.ChannelSpec22, DewPointXfer1.Shared) },

            { (0x2406, 1), ("DifferentialPressureSensor2A", ChannelSpec.ChannelSpec21, DifferentialPressureXfer1.Shared) },
            { (0x2406, 2), ("AbsolutePressureSensor2B", ChannelSpec.ChannelSpec22, AbsolutePressureXfer1.Shared) },
            { (0x2406, 3), ("TempSensor22", ChannelSpec.ChannelSpec2, TempXfer6.Shared) },
            { (0x2406, 4), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer5.Shared) },
            { (0x2406, 5), ("WaterDepthSensor2E", ChannelSpec.ChannelSpec23, WaterDepthXfer1.Shared) },
            { (0x2406, 6), ("BarometricPressureSensor2C", ChannelSpec.ChannelSpec24, BarometricPressureXfer1.Shared) },

            { (0x090A, 2), ("TempSensor26", ChannelSpec.ChannelSpec2, TempXfer11.Shared) },
            { (0x090A, 1), ("AbsolutePressureSensor2B", ChannelSpec.ChannelSpec38, AbsolutePressureXfer1.Shared) },
            { (0x090A, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer12.Shared) },

            { (0x090B, 2), ("TempSensor26", ChannelSpec.ChannelSpec2, TempXfer11.Shared) },
            { (0x090B, 1), ("AbsolutePressureSensor2B", ChannelSpec.ChannelSpec38, AbsolutePressureXfer1.Shared) },
            { (0x090B, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer12.Shared) },

            { (0x090E, 2), ("TempSensor26", ChannelSpec.ChannelSpec2, TempXfer11.Shared) },
            { (0x090E, 1), ("AbsolutePressureSensor2B", ChannelSpec.ChannelSpec38, AbsolutePressureXfer1.Shared) },
            { (0x090E, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer12.Shared) },

            { (0x092A, 2), ("TempSensor26", ChannelSpec.ChannelSpec2, TempXfer11.Shared) },
            { (0x092A, 1), ("AbsolutePressureSensor2B", ChannelSpec.ChannelSpec38, AbsolutePressureXfer1.Shared) },
            { (0x092A, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer12.Shared) },

            { (0x092B, 2), ("TempSensor26", ChannelSpec.ChannelSpec2, TempXfer11.Shared) },
            { (0x092B, 1), ("AbsolutePressureSensor2B", ChannelSpec.ChannelSpec38, AbsolutePressureXfer1.Shared) },
            { (0x092B, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer12.Shared) },

            { (0x092C, 2), ("TempSensor26", ChannelSpec.ChannelSpec2, TempXfer11.Shared) },
            { (0x092C, 1), ("AbsolutePressureSensor2B", ChannelSpec.ChannelSpec38, AbsolutePressureXfer1.Shared) },
            { (0x092C, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer12.Shared) },

            { (0x090D, 1), ("TempSensor95", ChannelSpec.ChannelSpec40, TempXfer1.Shared) },
            { (0x090D, 2), ("BatterySensorSpec", ChannelSpec.ChannelSpec39, BatteryXfer12.Shared) },

            { (0x0925, 1), ("TempSensor95", ChannelSpec.ChannelSpec40, TempXfer1.Shared) },
            { (0x0925, 2), ("BatterySensorSpec", ChannelSpec.ChannelSpec39, BatteryXfer13.Shared) },

            { (0x2500, 1), ("TempSensor3E", ChannelSpec.ChannelSpec12, TempXfer1.Shared) },
            { (0x2500, 2), ("MVSensor3F", ChannelSpec.ChannelSpec31, MVXfer1.Shared) },
            { (0x2500, 3), ("pHSensor40", ChannelSpec.ChannelSpec32, pHXfer1.Shared) },
            { (0x2500, 4), ("BatterySensorSpec", ChannelSpec.ChannelSpec28, BatteryXfer7.Shared) },

            { (0x2504, 1), ("TempSensor36", ChannelSpec.ChannelSpec9, TempXfer2.Shared) },
            { (0x2504, 2), ("BatterySensorSpec", ChannelSpec.ChannelSpec27, BatteryXfer8.Shared) },

            { (0x0929, 1), ("DOFreshwaterSensorU26", ChannelSpec.ChannelSpec41, DissolvedOxygenXfer1.Shared) },
            { (0x0929, 2), ("TempSensor26", ChannelSpec.ChannelSpec40, TempXfer12.Shared) },
            { (0x0929, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec39, BatteryXfer14.Shared) },

            { (0x0928, 3), ("TempSensor26", ChannelSpec.ChannelSpec40, TempXfer13.Shared) },
            { (0x0928, 1), ("LowRangeConductivity", ChannelSpec.ChannelSpec42, ConductivityXfer1.Shared) },
            { (0x0928, 2), ("HighRangeConductivity", ChannelSpec.ChannelSpec42, ConductivityXfer1.Shared) },
            { (0x0928, 4), ("BatterySensorSpec", ChannelSpec.ChannelSpec39, BatteryXfer14.Shared) },

            { (0x0926, 3), ("TempSensor26", ChannelSpec.ChannelSpec40, TempXfer13.Shared) },
            { (0x0926, 1), ("LowRangeConductivity", ChannelSpec.ChannelSpec42, ConductivityXfer1.Shared) },
            { (0x0926, 2), ("HighRangeConductivity", ChannelSpec.ChannelSpec42, ConductivityXfer1.Shared) },
            { (0x0926, 4), ("BatterySensorSpec", ChannelSpec.ChannelSpec39, BatteryXfer14.Shared) },

            { (0x1107, 1), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1107, 2), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1107, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer15.Shared) },

            { (0x1127, 1), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1127, 2), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1127, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer15.Shared) },

            { (0x1108, 1), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1108, 2), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer15.Shared) },

            { (0x1128, 1), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1128, 2), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer15.Shared) },

            { (0x1109, 1), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1109, 2), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1109, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer15.Shared) },

            { (0x1129, 1), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1129, 2), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1129, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer15.Shared) },

            { (0x1003, 1), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1003, 2), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1003, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer15.Shared) },

            { (0x1023, 1), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1023, 2), ("StateSensor", ChannelSpec.ChannelSpec43, UXRuntimeXfer.Shared) },
            { (0x1023, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer15.Shared) },

            { (0x1133, 1), ("TemperatureThermocoupleSensorType", ChannelSpec.ChannelSpec46, ThermocoupleXfer.Shared) },
            { (0x1133, 2), ("InternalThermistorSensorType", ChannelSpec.ChannelSpec40, TemperatureThermistorSteinhartXfer.Shared) },
            { (0x1133, 3), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer15.Shared) },

            { (0x1110, 1), ("InternalThermistorSensorType", ChannelSpec.ChannelSpec40, TemperatureThermistorSteinhartXfer.Shared) },
            { (0x1110, 2), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer15.Shared) },

            { (0x1006, 1), ("SensorRMSVolts", ChannelSpec.ChannelSpec44, RMSVoltageXfer.Shared) },
            { (0x1006, 2), ("SensorRMSCurrent", ChannelSpec.ChannelSpec44, RMSCurrentXfer.Shared) },
            { (0x1006, 3), ("SensorActivePower", ChannelSpec.ChannelSpec44, ActivePowerXfer.Shared) },
            { (0x1006, 4), ("SensorActiveEnergy", ChannelSpec.ChannelSpec43, ActiveEnergyXfer.Shared) },
            { (0x1006, 5), ("SensorApparentPower", ChannelSpec.ChannelSpec44, ApparentPowerXfer.Shared) },
            { (0x1006, 6), ("SensorPowerFactor", ChannelSpec.ChannelSpec45, PowerFactorXfer.Shared) },
            { (0x1006, 7), ("BatterySensorSpec", ChannelSpec.ChannelSpec26, BatteryXfer16.Shared) },

            { (0x0150, 1), ("TempSensor26", ChannelSpec.ChannelSpec35, TempXfer1.Shared) },
            { (0x0150, 2), ("BatterySensorSpec", ChannelSpec.ChannelSpec39, BatteryXfer11.Shared) },

            { (0x0015, 1), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 2), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 3), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 4), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 5), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 6), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 7), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 8), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 9), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 10), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 11), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 12), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 13), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 14), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 15), ("Not Connected", ChannelSpec.ChannelSpec18, SerialXfer.Shared) },
            { (0x0015, 16), ("BatterySensorSpec", ChannelSpec.ChannelSpec29, BatteryXfer2.Shared) }
        };
    }

    /// <summary>
    /// Finds the external sensor spec for a SID and pairs it with a transfer object, choosing
    /// between three cases by the SID. Every branch uses First, so a SID that has no SensorSpecs
    /// entry marked IsExternalSensor throws InvalidOperationException instead of returning null.
    /// Every non-null transfer object returned here is newly constructed and carries
    /// selectedRangeIndex and paramString.
    /// </summary>
    private (ISensorSpec SensorSpec, IXfer xfer) GetDynamicSensor(short sid, int selectedRangeIndex = 0, string paramString = null)
    {
        // Case one: these five SIDs get a PhoenixAnalogXfer. Example: sid 0xAB matches here and
        // returns the external spec with SID 0xAB plus a new PhoenixAnalogXfer(0xAB, range,
        // param).
        if (UtilityMethods.IsEqualsToAny(sid, 0xA8, 0xAD, 0xAC, 0xAB, 0xAA))
        {
            // The predicate requires both the SID and IsExternalSensor, so a spec that shares the
            // SID but is not external is never chosen. When several specs qualify, the first in
            // SensorSpecs order wins.
            var sensorSpec = SensorSpec.SensorSpecs.First(x => x.SID == sid && x.IsExternalSensor);
            // A new transfer object is made on each call, so two lookups with the same SID never
            // share an instance. Each one holds its own range index and parameter string.
            return (sensorSpec, new PhoenixAnalogXfer(sid, selectedRangeIndex, paramString));
        }

        // Case two: these three SIDs get the spec but no transfer object of their own.
        if (UtilityMethods.IsEqualsToAny(sid, 0xAE, 0xAF, 0xA9))
        {
            // This uses the same external-spec lookup as the other branches. It throws if no
            // external spec has this SID, even though no transfer object will be built.
            var sensorSpec = SensorSpec.SensorSpecs.First(x => x.SID == sid && x.IsExternalSensor);
            // The null transfer object makes the string-keyed combined indexer fall back, through
            // ??, to the transfer object stored in the index table for that channel.
            return (sensorSpec, null);
        }

        // Case three: any other SID gets a generic AnalogSensorXFer built from the SID, range
        // index and parameter string. Example: sid 0x95 is in neither list, so the result is its
        // external spec plus a new AnalogSensorXFer(0x95, range, param).
        return (SensorSpec.SensorSpecs.First(x => x.SID == sid && x.IsExternalSensor), new AnalogSensorXFer(sid, selectedRangeIndex, paramString));
    }

    /// <summary>
    /// Byte-SID variant. It has no special cases, so it never returns a PhoenixAnalogXfer or a null
    /// transfer object. It always builds an AnalogSensorXFer and passes a CustomScalingParam where
    /// the short overload passes a string. It follows the same First rule and throws if no external
    /// spec matches.
    /// </summary>
    private (ISensorSpec SensorSpec, IXfer xfer) GetDynamicSensor(byte sid, int selectedRangeIndex = 0, CustomScalingParam customScalingParam = null)
    {
        // Example: a byte SID of 0xAB yields a new AnalogSensorXFer here, while a short 0xAB
        // passed to the overload above yields a PhoenixAnalogXfer.
        return (SensorSpec.SensorSpecs.First(x => x.SID == sid && x.IsExternalSensor), new AnalogSensorXFer(sid, selectedRangeIndex, customScalingParam));
    }

    /// <summary>
    /// Plain index-table lookup. A (SID, index) pair that is not in the table throws
    /// KeyNotFoundException from the dictionary indexer. The returned transfer object can be null
    /// for the "Not Connected" channels of 0x1104 and 0x1105.
    /// </summary>
    public (ISensorSpec SensorSpec, IChannelSpec ChannelSpec, IXfer xfer) this[(short SID, int Index) key]
    {
        get
        {
            // The stored name is used only to find the spec object in the next step.
            var (sensorSpecId, channelSpec, xfer) = _sensorInfo[key];
            // FirstOrDefault returns null for the spec when no entry in SensorSpecs has this
            // SensorName, and the first match wins when several do. Example: (0x2201, 1) gives the
            // spec named "TempSensor32", ChannelSpec4 and TempXfer2.Shared.
            return (SensorSpec.SensorSpecs.FirstOrDefault(c => c.SensorName == sensorSpecId), channelSpec, xfer);
        }
    }

    /// <summary>
    /// Name-table lookup. A (SID, name) pair that is not in the table throws KeyNotFoundException.
    /// An unknown name does not fall back to that SID's empty-name entry, so a caller that wants
    /// the catch-all must pass the empty string itself.
    /// </summary>
    public (ISensorSpec SensorSpec, IChannelSpec ChannelSpec, IXfer xfer) this[(short SID, string SensorSpecID) key]
    {
        get
        {
            // Example: (0x230C, "PARSensorSpec") gives ChannelSpec3 and
            // GenericIEE754FloatingXfer.Shared. (0x2001, "") throws here because 0x2001 has no
            // empty-name entry; the SIDs that have one are 0x09C6, 0x230A, 0x230B, 0x2419, 0x2801,
            // 0x2800 and 0x241A.
            var (channelSpec, xfer) = _dynamicSensorInfo[key];
            // The spec is chosen from the key, not the table. An empty name selects the spec whose
            // SID is 0xFD, and any other name is matched against SensorName. Either way
            // FirstOrDefault gives null when nothing matches, while the channel spec and transfer
            // object still come from the table.
            return (string.IsNullOrEmpty(key.SensorSpecID) ? SensorSpec.SensorSpecs.FirstOrDefault(s => s.SID == 0xFD) : SensorSpec.SensorSpecs.FirstOrDefault(s => s.SensorName == key.SensorSpecID), channelSpec, xfer);
        }
    }

    /// <summary>
    /// Combined lookup for a channel whose sensor is chosen at run time. The channel spec and a
    /// fallback transfer object come from the index table, and the spec and preferred transfer
    /// object come from GetDynamicSensor(short). The element types of the key tuple, a short DynSID
    /// and a string fifth element, select this overload over the byte and CustomScalingParam one.
    /// The second element has no name, so it is read by position.
    /// </summary>
    public (ISensorSpec SensorSpec, IChannelSpec ChannelSpec, IXfer xfer) this[(short SID, int, short DynSID, int SensorRangeIndex, string CustomScalingParamStr) key]
    {
        get
        {
            // Positional deconstruction. The unnamed second element becomes index.
            var (sid, index, dynSID, sensorRangeIndex, customScalingParamStr) = key;
            // The index entry's spec name is discarded, and only its channel spec and transfer
            // object are kept. A missing (sid, index) pair throws KeyNotFoundException before
            // GetDynamicSensor runs.
            var (_, channelSpec, staticXfer) = _sensorInfo[(sid, index)];
            // This can throw InvalidOperationException when dynSID has no external spec in
            // SensorSpecs.
            var (sensorSpec, dynamicXfer) = GetDynamicSensor(dynSID, sensorRangeIndex, customScalingParamStr);
            // For DynSID 0xAE, 0xAF or 0xA9 the dynamic transfer object is null, so the index
            // table's one is returned. Example: SID 0x0015, index 3, DynSID 0xA9 gives the 0xA9
            // spec, ChannelSpec18 and SerialXfer.Shared. For any other DynSID the newly built
            // object is returned. If both are null, as with DynSID 0xA9 on a "Not Connected"
            // channel of 0x1104, the result has a null transfer object.
            return (sensorSpec, channelSpec, dynamicXfer ?? staticXfer);
        }
    }

    /// <summary>
    /// Byte variant of the combined lookup. Only the channel spec is taken from the index table.
    /// That entry's transfer object is discarded even when it is non-null, and the result always
    /// carries the new AnalogSensorXFer.
    /// </summary>
    public (ISensorSpec SensorSpec, IChannelSpec ChannelSpec, IXfer xfer) this[(short SID, int, byte DynSID, int SensorRangeIndex, CustomScalingParam CustomScalingParam) key]
    {
        get
        {
            // Positional deconstruction, as in the string overload. The unnamed second element
            // becomes index.
            var (sid, index, dynSID, sensorRangeIndex, customScalingParam) = key;
            // The lookup still checks the (sid, index) pair: a missing pair throws
            // KeyNotFoundException, even though only the channel spec is used.
            var (_, channelSpec, _) = _sensorInfo[(sid, index)];
            // The byte overload of GetDynamicSensor has no SID cases, so its transfer object here
            // is never null.
            var (sensorSpec, dynamicXfer) = GetDynamicSensor(dynSID, sensorRangeIndex, customScalingParam);
            // Example: SID 0x1104, index 4, byte DynSID 0xAB gives ChannelSpec18 from entry
            // (0x1104, 4), the external 0xAB spec and a new AnalogSensorXFer. The stored
            // LightXfer1.Shared is not used.
            return (sensorSpec, channelSpec, dynamicXfer);
        }
    }

    /// <summary>
    /// ??= constructs only while the field is null, so the first read builds the table and later
    /// reads return that same object. The constructor is public, so other tables can be built as
    /// well. They hold the same entries and the same .Shared transfer objects, but each gets its
    /// own AnalogSensorXFer for (0x1104, 2).
    /// </summary>
    public static SensorTable Instance => _instance ??= new SensorTable();
}
