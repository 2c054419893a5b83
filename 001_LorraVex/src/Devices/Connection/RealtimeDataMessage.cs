/*
 * Snapshot of one realtime sample: the sample time set in the constructor, plus sensor readings,
 * memory and battery figures, calibration flags and gateway status values of the same types as
 * MXGatewayStatus's properties.
 */
using LorraVex.Sensors;

namespace LorraVex.Devices.Connection;

public class RealtimeDataMessage
{
    /// <summary>
    /// A public field, not a property, and the only value the constructor sets; SensorReadings
    /// stays null until assigned.
    /// </summary>
    public DateTime SampleTimeStamp;

    public RealtimeDataMessage(DateTime sampleTimeStamp)
    {
        SampleTimeStamp = sampleTimeStamp;

    }

    public List<SensorReading> SensorReadings { get; set; }

    public double MemoryStat { get; set; }

    public double BatteryStat { get; set; }

    public bool IsLowBattery { get; set; }

    public bool IsCalibrationOld { get; set; }

    public bool IsCalibrationFactory { get; set; }

    public bool IsInvalidLoggerStateForMX2001 { get; set; }

    /// <summary>
    /// The gateway values have internal setters, so only code in this assembly can fill them.
    /// </summary>
    public int NumberOfLoggersInRange { get; internal set; }

    public bool IsGatewayConfigured { get; internal set; }

    public bool IsGatewayRunning { get; internal set; }
    public States.GatewayNetworkStatus NetworkStatus { get; internal set; }
    public Properties.GatewayNetworkType NetworkType { get; internal set; }
    public IDailyCheckStatus CheckBoxStatus { get; set; }
    public DateTime LastConnectedTime { get; internal set; }
    public DateTime LastTimeConnectedToItc { get; internal set; }
    public States.GatewayMessageCode MessageCode { get; internal set; }
}
