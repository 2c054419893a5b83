/*
 * Parses one raw radio advertisement packet from a logger into status flags, battery level,
 * identity and sensor readings, or wraps values already known from a USB connection. The
 * byte-array constructor reads the model number and packet revision at default offsets. It uses
 * them to pick a packet map of field offsets, and only then reads the serial number, flag, alarm,
 * status and battery fields, so that order must hold. Parsed values are computed once and stored
 * in properties. SensorMeasurements decodes readings on demand from device-definition channel
 * data, choosing among an MBus, an analog and a fixed-layout decoder by revision and model.
 */
using System.Text;
using LorraVex.Common.Models;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using LorraVex.Logs;
using LorraVex.Models;
using LorraVex.Sensors;
using LorraVex.Utilities;
using Buffer = System.Buffer;

namespace LorraVex.Advertisements;

/// <summary>
/// Serves both as event data and as the IAdvertisement view of one packet; parsed values live in
/// properties assigned by the constructors.
/// </summary>
public class Advertisement : EventArgs, IAdvertisement
{
    /// <summary>
    /// Sixteen readings of two bytes each give the size of the 32-byte zeroed buffer that sensor
    /// extraction returns when the revision and model match no known layout.
    /// </summary>
    public static readonly int MAX_SENSOR_READINGS = 16;
    private readonly ILogger _logger;
    /// <summary>
    /// Holds the bytes sliced out of the sensor area during parsing; they are used only to build
    /// SensorDataInHex, and the USB constructor leaves this null.
    /// </summary>
    private byte[] _sensorReading;
    /// <summary>
    /// Stays DEFAULT until ParseAdvertisement picks a layout, so the model number and revision are
    /// always read at the default offsets.
    /// </summary>
    private AdvertisementPacketMap _packetMap = AdvertisementPacketMap.DEFAULT;
    /// <summary>
    /// Refers to the caller's array itself rather than a copy, so SetPasswordLocked writes into the
    /// caller's buffer too.
    /// </summary>
    private readonly byte[] rawData;
    public short Rssi { get; set; }
    /// <summary>
    /// Stays true unless ValidateCRC runs, which happens only for analog and soil-moisture models.
    /// </summary>
    public bool IsValidAdvertisement { get; private set; } = true;
    public string SerialNumber { get; private set; } = string.Empty;
    /// <summary>
    /// The value -1 means the model is not known yet. The packet constructor leaves it that way so
    /// ParseAdvertisement reads it from the bytes, while the USB constructor sets it directly.
    /// </summary>
    public short ModelNumber { get; private set; } = -1;
    public bool IsUSBControlled { get; private set; }

    /// <summary>
    /// Recovery mode must be set before parsing because every Internal reader checks it first.
    /// </summary>
    public Advertisement(byte[] rawData, short rssi, bool isRecoveryMode = false)
    {
        _logger = NorsaFen.Current.Logger;
        IsInRecoveryMode = isRecoveryMode;
        this.rawData = rawData;
        Rssi = UtilityMethods.RSSIToPercentage(rssi);
        ParseAdvertisement();
    }

    /// <summary>
    /// The model number and revision are read while _packetMap is still DEFAULT. The map chosen
    /// from them then governs every later read, so the status readers must run after it is final.
    /// In recovery mode, for example, the revision is 0xff, which first matches the "&gt; 10"
    /// branch and picks MXUBER, and the recovery check then replaces that with RECOVERY.
    /// </summary>
    private void ParseAdvertisement()
    {
        // Set model number
        ModelNumber = ModelNumber == -1 ? InternalModelNumber() : ModelNumber;
        // Get package revision
        PacketRevision = InternalPacketRevision();
        // Analog and soil-moisture models take precedence over every revision test below, and they
        // alone get the CRC check.
        if (IsAnalog || UtilityMethods.IsSoilMoisture(ModelNumber))
        {
            _packetMap = AdvertisementPacketMap.MXANALOG;
            _logger.Debug(
                $"Advertisement.ParseAdvertisement: MXAnalog Advertisement data for {SerialNumber} <{UtilityMethods.ByteArrayToHexString(rawData)}>");
            ValidateCRC();
        }
        else if (IsGateway)
        {
            // Gateways are recognized by revision 64; MX device types get the MX gateway map and
            // all other types the CX one.
            _packetMap = DeviceType == Devices.Properties.DeviceType.MX
                ? AdvertisementPacketMap.MXGATEWAY
                : AdvertisementPacketMap.CXGATEWAY;
        }
        else if (PacketRevision == 9)
        {
            _packetMap = AdvertisementPacketMap.CX500;
        }
        else if (PacketRevision == 12)
        {
            // Updated MX-UWP (0x0C) to AdvertisementPacketMap.MXUWP
            _packetMap = AdvertisementPacketMap.MXUWP;
        }
        else if (PacketRevision == 13)
        {
            _packetMap = AdvertisementPacketMap.MXANALOG;
        }
        else if (PacketRevision > 10)
        {
            // Any remaining revision above 10 lands here: 11, 14 and up except 64, and also the
            // 0xff that a packet too short to hold a revision produces. Revision 10 and below,
            // other than 9, keep DEFAULT.
            _packetMap = AdvertisementPacketMap.MXUBER;
        }

        if (IsInRecoveryMode)
        {
            _packetMap = AdvertisementPacketMap.RECOVERY;
        }

        // The sensor bytes and serial number are read only after the map is final, since both
        // depend on its offsets.
        _sensorReading = GetSensorReading();
        // Reads the serial from the packet only when none was supplied; the packet constructor
        // never supplies one.
        SerialNumber = string.IsNullOrEmpty(SerialNumber) ? InternalSerialNumber() : SerialNumber;
        // InternalIsStoppedWithNoRestart reads the status bits itself rather than the IsLogging
        // and awaiting properties, which are only assigned a few lines later.
        IsStoppedWithNoRestart = InternalIsStoppedWithNoRestart();
        IsPasswordLocked = InternalIsPasswordLocked();
        IsAlarmed = InternalIsAlarmed();
        IsUSBPowered = InternalIsUSBPowered();
        IsUSBControlled = InternalIsUSBControlled();
        IsJustPowered = InternalIsJustPowered();
        IsLogging = InternalIsLogging();
        IsAwaitingDelayedStart = InternalIsAwaitingDelayedStart();
        IsAwaitingPushButtonStart = InternalIsAwaitingPushButtonStart();
        IsNotReadOut = InternalIsNotReadOut();
        IsGatewayConfigured = InternalIsGatewayConfigured();
        IsGatewayRunning = InternalIsGatewayRunning();
        IsWiperObstructed = InternalIsWiperObstructed();
        IsLowBattery = InternalIsWiperLowBattery();
        ButtonPressedRecently = InternalButtonPressedRecently();
        BatteryMeasurement = InternalBatteryMeasurement();
        // InternalGetGatewayConfigId returns 0, so this property is 0 on this path.
        GetGatewayConfigId = InternalGetGatewayConfigId();
        PacketRevisionInHex = InternalPacketRevisionInHex();
        SerialNumberInHex = InternalSerialNumberInHex();
        ModelNumberInHex = InternalModelNumberInHex();
        FlagsInHex = InternalFlagsInHex();
        AlarmsInHex = InternalAlarmsInHex();
        StatusInHex = InternalStatusInHex();
        SensorDataInHex = InternalSensorDataInHex();
        AdvertisementPacketInHex = InternalAdvertisementPacketInHex();
    }

    /// <summary>
    /// Nothing is parsed from rawData here. PacketRevision stays 0, _packetMap stays DEFAULT, the
    /// flag properties stay false, and every hex string except ModelNumberInHex stays null.
    /// </summary>
    public Advertisement(string serialNumber, byte[] rawData, short modelNumber, double? batteryPercentage = null,
        int shuttleClockDelta = 0, USBLoggerInfo uSBLoggerInfo = null)
    {
        _logger = NorsaFen.Current.Logger;
        this.rawData = rawData;
        SerialNumber = serialNumber;
        ModelNumber = modelNumber;
        // "X" formatting gives uppercase hex without padding, so model 9219 gives "0x2403".
        ModelNumberInHex = "0x" + ModelNumber.ToString("X");
        IsUSBControlled = true;
        // A missing battery percentage is stored as 0.
        BatteryPercentage = batteryPercentage.HasValue ? batteryPercentage.Value : 0;
        ShuttleClockDelta = shuttleClockDelta;
        USBLoggerInfo = uSBLoggerInfo;
    }

    /// <summary>
    /// Returns the slice of rawData that holds sensor data for the chosen map, using the same
    /// revision and model rules as SensorMeasurements. Revision 13 has no case here and falls
    /// through to the model switch. For example, revision 5 with model 9218 takes every byte from
    /// MEASUREMENTS_OFFSET to the end, while revision 5 with any other model returns the 32 zero
    /// bytes.
    /// </summary>
    private byte[] GetSensorReading()
    {
        try
        {
            // Recovery packets carry no sensor area.
            if (IsInRecoveryMode)
            {
                return Array.Empty<byte>();
            }

            var bytes = new byte[MAX_SENSOR_READINGS * 2];
            var offset = _packetMap.MEASUREMENTS_OFFSET;
            byte packetRevision_ = PacketRevision;
            short modelNumber = ModelNumber;
            switch (packetRevision_)
            {
                case 5:
                    if (modelNumber == 9218)
                    {
                        bytes = rawData.Skip(offset).ToArray();
                    }

                    break;
                case 6:
                    if (modelNumber == 9219)
                    {
                        bytes = rawData.Skip(offset).ToArray();
                    }

                    break;
                case 7:
                case 8:
                case 9:
                    bytes = rawData.Skip(offset).ToArray();
                    break;
                default:
                    switch (modelNumber)
                    {
                        case 9476:
                        case 8961:
                        case 8962:
                        case 8963:
                        case 8964:
                        case 8965:
                        case 8966:
                        case 8967:
                        case 8705:
                        case 8706:
                        case 8707:
                        case 8708:
                        case 8709:
                        case 9472:
                            bytes = rawData.Skip(offset).ToArray();
                            break;
                        case 4356:
                        case 4357:
                        case 8968:
                        case 8969:
                        case 10240:
                        case 10241:
                        {
                            // Drops the last three bytes of the packet as well as everything
                            // before the measurements. A 30-byte packet with MEASUREMENTS_OFFSET
                            // 10 gives 30 - 2 - 1 - 10 = 17 bytes, indices 10 through 26. A
                            // negative count makes Take return an empty sequence.
                            var offsetToBattery = rawData.Length - 2 - 1 - _packetMap.MEASUREMENTS_OFFSET;
                            bytes = rawData.Skip(_packetMap.MEASUREMENTS_OFFSET).Take(offsetToBattery).ToArray();
                            break;
                        }
                    }

                    break;
            }

            return bytes;
        }
        catch (Exception e)
        {
            // Any exception, such as a null rawData reaching Skip, is logged and turned into an
            // empty array so parsing continues.
            _logger.Debug("Advertisement.SensorReading: exception while parsing sensor readings " +
                          e.StackTrace);
            var result = Array.Empty<byte>();
            return result;
        }
    }

    /// <summary>
    /// Treats the last two bytes as the received CRC-16, reversing their order before conversion,
    /// and compares them with a CRC computed over all preceding bytes. A null packet or one shorter
    /// than two bytes is marked invalid without computing anything.
    /// </summary>
    private void ValidateCRC()
    {
        if (rawData == null || rawData.Length < 2)
        {
            IsValidAdvertisement = false;
            return;
        }

        var crcReceiveOffset = rawData.Length - 2;
        var crcReceived =
            UtilityMethods.ConvertBytesToUInt16(rawData.Skip(crcReceiveOffset).Reverse().ToArray(), 0);
        var crcCalculated =
            UtilityMethods.ComputeCRC16(rawData.Take(crcReceiveOffset).ToArray(), null);
        IsValidAdvertisement = crcReceived == crcCalculated;
        _logger.Debug(
            $"Advertisement.ValidateCRC: MXAnalog crcReceived : {crcReceived}, crcCalculated : {crcCalculated} IsValidAdvertisement {IsValidAdvertisement}");
    }

    #region PROPERTIES

    /// <summary>
    /// These type checks are recomputed from ModelNumber on each access rather than stored.
    /// </summary>
    public bool IsAnalog => UtilityMethods.IsAnalogLogger(ModelNumber);
    public bool IsMBusLogger => UtilityMethods.IsMBusLogger(ModelNumber);
    public bool IsShuttle => UtilityMethods.IsWaterProofShuttle(ModelNumber);
    /// <summary>
    /// Gateway packets are recognized solely by revision byte 64, whatever the model.
    /// </summary>
    public bool IsGateway => PacketRevision == 64;

    public DeviceType DeviceType => UtilityMethods.GetDeviceType(ModelNumber);
    public bool IsStoppedWithNoRestart { get; private set; }
    public bool IsPasswordLocked { get; private set; }
    public bool IsAlarmed { get; private set; }
    public bool IsUSBPowered { get; private set; }
    public bool IsJustPowered { get; private set; }
    public bool IsLogging { get; private set; }
    public bool IsAwaitingDelayedStart { get; private set; }
    public bool IsAwaitingPushButtonStart { get; private set; }
    public bool IsNotReadOut { get; private set; }
    public bool IsGatewayConfigured { get; private set; }
    public bool IsGatewayRunning { get; private set; }
    public bool IsWiperObstructed { get; private set; }
    public bool IsLowBattery { get; private set; }
    public bool ButtonPressedRecently { get; private set; }
    public byte BatteryMeasurement { get; private set; }
    public double BatteryPercentage { get; private set; }
    public byte PacketRevision { get; private set; }
    public int GetGatewayConfigId { get; private set; }
    public string PacketRevisionInHex { get; private set; }
    public string SerialNumberInHex { get; private set; }
    public string ModelNumberInHex { get; private set; }
    public string FlagsInHex { get; private set; }
    public string AlarmsInHex { get; private set; }
    public string StatusInHex { get; private set; }
    public string SensorDataInHex { get; private set; }
    public string AdvertisementPacketInHex { get; private set; }
    public int ShuttleClockDelta { get; private set; }
    public USBLoggerInfo USBLoggerInfo { get; private set; }
    public bool IsInRecoveryMode { get; private set; }

    public GatewayNetworkStatus NetworkStatus()
    {
        // Network status sits in bits 2 and 3 of the byte at NETWORKSTATUS_OFFSET. For example,
        // 0x0C shifts to 0x03 and gives 3, and 0x04 gives 1; all other bits are ignored, and a
        // missing byte reads as 0.
        return (GatewayNetworkStatus)((ByteAt(_packetMap.NETWORKSTATUS_OFFSET) >> 2) &
                                      0x03);
    }

    /// <summary>
    /// Recovery packets and packets too short to contain the revision both report 0xff, which
    /// ParseAdvertisement then treats as a revision above 10.
    /// </summary>
    private byte InternalPacketRevision()
    {
        if (IsInRecoveryMode)
        {
            return 0xff;
        }

        return ByteAt(_packetMap.PACKET_REVISION_OFFSET, 0xff);
    }

    /// <summary>
    /// Uses the same 0xff fallback as InternalPacketRevision, so the hex string matches the stored
    /// revision.
    /// </summary>
    public string InternalPacketRevisionInHex()
    {
        if (IsInRecoveryMode)
        {
            return UtilityMethods.ByteToHexString(0xff);
        }

        return UtilityMethods.ByteToHexString(ByteAt(_packetMap.PACKET_REVISION_OFFSET, 0xff));
    }

    /// <summary>
    /// Needs at least six bytes and four bytes available from SERIAL_OFFSET. Otherwise it returns
    /// "00000", the same text InternalSerialNumber uses, so the two agree on failure.
    /// </summary>
    public string InternalSerialNumberInHex()
    {
        if (rawData != null && rawData.Length >= 6 && _packetMap.SERIAL_OFFSET >= 0 &&
            rawData.Length >= _packetMap.SERIAL_OFFSET + 4)
        {
            var serialNumberBytes = new byte[4];
            Buffer.BlockCopy(rawData, _packetMap.SERIAL_OFFSET, serialNumberBytes, 0, 4);
            return UtilityMethods.ByteArrayToHexString(serialNumberBytes);
        }

        return "00000";
    }

    /// <summary>
    /// The four serial bytes are read with BitConverter, which follows the machine's byte order; on
    /// little-endian hardware the bytes 39 30 00 00 give 12345.
    /// </summary>
    public string InternalSerialNumber()
    {
        if (rawData != null && rawData.Length >= 6 && _packetMap.SERIAL_OFFSET >= 0 &&
            rawData.Length >= _packetMap.SERIAL_OFFSET + 4)
        {
            var serialNumberBytes = new byte[4];
            Buffer.BlockCopy(rawData, _packetMap.SERIAL_OFFSET, serialNumberBytes, 0, 4);
            return BitConverter.ToInt32(serialNumberBytes, 0).ToString();
        }

        return "00000";
    }

    /// <summary>
    /// Requires at least seven bytes and two bytes available from MODEL_OFFSET; otherwise it
    /// returns the hex of zero.
    /// </summary>
    public string InternalModelNumberInHex()
    {
        if (rawData != null && rawData.Length >= 7 && _packetMap.MODEL_OFFSET >= 0 &&
            rawData.Length >= _packetMap.MODEL_OFFSET + 2)
        {
            var modelNumberBytes = new byte[2];
            Buffer.BlockCopy(rawData, _packetMap.MODEL_OFFSET, modelNumberBytes, 0, 2);
            return UtilityMethods.ByteArrayToHexString(modelNumberBytes);
        }

        return UtilityMethods.ByteToHexString(0);
    }

    /// <summary>
    /// Buffer.BlockCopy throws when FLAGS_OFFSET lies outside the packet; the error is logged and
    /// "0" is returned.
    /// </summary>
    public string InternalFlagsInHex()
    {
        var flags = "0";
        try
        {
            if (rawData != null)
            {
                var flagByte = new byte[1];
                Buffer.BlockCopy(rawData, _packetMap.FLAGS_OFFSET, flagByte, 0, 1);
                return UtilityMethods.ByteArrayToHexString(flagByte);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex?.Message);
        }


        return flags;
    }

    public string InternalAlarmsInHex()
    {
        var alarms = "0";
        try
        {
            if (rawData != null)
            {
                var alarmByte = new byte[1];
                Buffer.BlockCopy(rawData, _packetMap.ALARMS_OFFSET, alarmByte, 0, 1);
                return UtilityMethods.ByteArrayToHexString(alarmByte);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex?.Message);
        }

        return alarms;
    }

    /// <summary>
    /// Unlike the flag and alarm readers, this takes the byte from fixed index 9 rather than from
    /// the packet map, so it does not follow STATUS_BITS_OFFSET.
    /// </summary>
    public string InternalStatusInHex()
    {
        var flags = "0";
        try
        {
            if (rawData != null)
            {
                var flagByte = new byte[1];
                Buffer.BlockCopy(rawData, 9, flagByte, 0, 1);
                return UtilityMethods.ByteArrayToHexString(flagByte);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex?.Message);
        }


        return flags;
    }

    /// <summary>
    /// Reports "NA" when either the packet or the extracted slice is null. The empty slice of a
    /// recovery packet is still converted to hex rather than reported as NA.
    /// </summary>
    public string InternalSensorDataInHex()
    {
        if (rawData != null && _sensorReading != null)
        {
            return UtilityMethods.ByteArrayToHexString(_sensorReading);
        }
        else
        {
            return "NA";
        }
    }

    public string InternalAdvertisementPacketInHex()
    {
        if (rawData != null)
        {
            return UtilityMethods.ByteArrayToHexString(rawData);
        }
        else
        {
            return "NA";
        }
    }

    /// <summary>
    /// Reads a 16-bit value in machine byte order; on little-endian hardware the bytes 03 24 give
    /// 0x2403, which is 9219. Short packets give 0, which matches none of the model numbers listed
    /// in this class.
    /// </summary>
    public short InternalModelNumber()
    {
        if (rawData != null && rawData.Length >= 7 && _packetMap.MODEL_OFFSET >= 0 &&
            rawData.Length >= _packetMap.MODEL_OFFSET + 2)
        {
            var modelNumberBytes = new byte[2];
            Buffer.BlockCopy(rawData, _packetMap.MODEL_OFFSET, modelNumberBytes, 0, 2);
            return BitConverter.ToInt16(modelNumberBytes, 0);
        }

        return 0;
    }

    /// <summary>
    /// True only when none of the three start states is set in the packet.
    /// </summary>
    public bool InternalIsStoppedWithNoRestart()
    {
        // In recovery mode all three readers return false, so this returns true.
        return !InternalIsAwaitingDelayedStart() && !InternalIsAwaitingPushButtonStart() && !InternalIsLogging();
    }

    public bool InternalIsPasswordLocked()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        // The password lock is bit 0 of the flags byte.
        return (ByteAt(_packetMap.FLAGS_OFFSET) & 0x01) == 0x01;
    }

    /// <summary>
    ///     This method shouldn't be used by App developer, it has been be used internally by SDK to manipulate the raw
    ///     advetisement
    /// instant
    /// </summary>
    /// <param name="lockDevice"></param>
    public void SetPasswordLocked(bool lockDevice)
    {
        // Indexes rawData directly, so unlike ByteAt an offset outside the packet throws.
        // IsPasswordLocked was computed once during parsing and does not change here, but the
        // caller's array does.
        var flag = rawData[_packetMap.FLAGS_OFFSET];
        if (lockDevice)
        {
            flag |= 0x01;
        }
        else
        {
            // Clears bit 0 only: flags 0x05 stay 0x05 when locking and become 0x04 when unlocking.
            flag &= 0b11111110;
        }

        rawData[_packetMap.FLAGS_OFFSET] = flag;
    }

    public bool InternalIsAlarmed()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        // Gateway packets never report alarms; for other packets any nonzero alarm byte counts,
        // 0x40 as much as 0x01.
        if (IsGateway) return false;

        return ByteAt(_packetMap.ALARMS_OFFSET) > 0;
    }

    public bool InternalIsUSBPowered()
    {
        var modelNumber = ModelNumber;
        // Only model 9219 reports USB power, in bit 2 of the flags byte; InternalIsUSBControlled
        // applies the same model rule to bit 3.
        if (IsInRecoveryMode || modelNumber != 9219)
        {
            return false;
        }

        return (ByteAt(_packetMap.FLAGS_OFFSET) & 0x04) > 0;
    }

    public bool InternalIsUSBControlled()
    {
        var modelNumber = ModelNumber;
        if (IsInRecoveryMode || modelNumber != 9219)
        {
            return false;
        }

        return (ByteAt(_packetMap.FLAGS_OFFSET) & 0x08) > 0;
    }

    public byte AdvertisingToggle()
    {
        if (IsInRecoveryMode)
        {
            return 0;
        }

        // The masked bit is not shifted down, so the result is 0 or 2, never 1.
        return (byte)(ByteAt(_packetMap.FLAGS_OFFSET) &
                      0x02);
    }

    public bool BlindTransferEnabled()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        // The result is true only for revision 9 with bit 2 (0x04) of the flags byte set.
        byte packetRevision_ = PacketRevision;
        return packetRevision_ != 5 && packetRevision_ == 9 &&
               (ByteAt(_packetMap.FLAGS_OFFSET) & 0x04) == 0x04;
    }

    /// <summary>
    /// For revision 9, reads two bytes starting at FLAGS_OFFSET as one machine-order short and
    /// keeps bits 3 and 4 (mask 24, that is 0x18). On little-endian hardware, flags 0x1C followed
    /// by 0x07 give 0x071C &amp; 0x18 = 0x18, returned as {0x18, 0x00}. All other revisions return
    /// {0xFF, 0xFF}. This BlockCopy is not guarded, so flags in the last byte throw.
    /// </summary>
    public byte[] AdvertisingSecMode()
    {
        if (IsInRecoveryMode)
        {
            return Array.Empty<byte>();
        }

        byte packetRevision_ = PacketRevision;
        if (packetRevision_ != 5)
        {
            if (packetRevision_ != 9)
            {
                return new byte[2]
                {
                    byte.MaxValue,
                    byte.MaxValue
                };
            }

            var newByteArray = new byte[2];
            Buffer.BlockCopy(rawData, _packetMap.FLAGS_OFFSET, newByteArray, 0, 2);
            newByteArray = BitConverter.GetBytes((short)(BitConverter.ToInt16(newByteArray, 0) & 24));
            return newByteArray;
        }

        return new byte[2]
        {
            byte.MaxValue,
            byte.MaxValue
        };
    }

    public bool InternalButtonPressedRecently()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        byte packetRevision_ = PacketRevision;
        // The button bit differs by revision: 0x20 for revision 9, 0x04 for revisions 10 through
        // 13, and no bit for 5 or any other revision.
        switch (packetRevision_)
        {
            case 5:
                return false;
            case 9:
                return (ByteAt(_packetMap.FLAGS_OFFSET) & 0x20) == 0x20;
            case 10:
                return (ByteAt(_packetMap.FLAGS_OFFSET) & 0x04) == 0x04;
            case 11:
            case 12:
            case 13:
                return (ByteAt(_packetMap.FLAGS_OFFSET) & 0x04) == 0x04;
            default:
                return false;
        }
    }

    public bool InternalIsJustPowered()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        // The status byte's bits are: bit 0 just powered, 1 logging, 2 awaiting delayed start, 3
        // awaiting push-button start, 4 not read out, 5 low battery, and 7 wiper obstructed. A
        // missing byte reads as 0, so all of them come out false.
        return (ByteAt(_packetMap.STATUS_BITS_OFFSET) & 0x01) == 0x01;
    }

    public bool InternalIsLogging()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        return (ByteAt(_packetMap.STATUS_BITS_OFFSET) & 0x02) == 0x02;
    }

    public bool InternalIsAwaitingDelayedStart()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        return (ByteAt(_packetMap.STATUS_BITS_OFFSET) & 0x04) == 0x04;
    }

    public bool InternalIsAwaitingPushButtonStart()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        return (ByteAt(_packetMap.STATUS_BITS_OFFSET) & 0x08) == 0x08;
    }

    public bool InternalIsNotReadOut()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        return (ByteAt(_packetMap.STATUS_BITS_OFFSET) & 0x10) == 0x10;
    }

    public bool InternalIsGatewayConfigured()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        // Shares bit 4 with InternalIsNotReadOut, so the two properties are equal for any parsed
        // packet.
        return (ByteAt(_packetMap.STATUS_BITS_OFFSET) & 0x10) == 0x10;
    }

    public bool InternalIsGatewayRunning()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        // MX devices report the running state in bit 0 and others in bit 1, the same bits that
        // other packets use for just powered and logging.
        if (DeviceType == DeviceType.MX)
            return (ByteAt(_packetMap.STATUS_BITS_OFFSET) & 0x01) > 0;

        return (ByteAt(_packetMap.STATUS_BITS_OFFSET) & 0x02) > 0;
    }

    public bool InternalIsWiperLowBattery()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        return IsBitSet(ByteAt(_packetMap.STATUS_BITS_OFFSET), 5);
    }

    public bool InternalIsWiperObstructed()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        return IsBitSet(ByteAt(_packetMap.STATUS_BITS_OFFSET), 7);
    }

    public int InternalGetGatewayConfigId()
    {
        return 0;
    }

    public bool HasExitedStorageMode()
    {
        if (IsInRecoveryMode)
        {
            return false;
        }

        // Reads bit 1, the same bit InternalIsLogging reads.
        return (ByteAt(_packetMap.STATUS_BITS_OFFSET) & 0x02) > 0;
    }

    private bool IsBitSet(byte value, int position)
    {
        // Positions count from the least significant bit, so position 7 tests 0x80.
        return (value & (1 << position)) != 0;
    }

    private byte ByteAt(int offset, byte fallback = 0)
    {
        // Returns the fallback for a null packet and for offsets that are negative or past the
        // end.
        return rawData != null && offset >= 0 && offset < rawData.Length ? rawData[offset] : fallback;
    }

    public byte InternalBatteryMeasurement()
    {
        if (IsInRecoveryMode)
        {
            return 0;
        }

        // The battery byte's offset from MEASUREMENTS_OFFSET depends on revision and model. A
        // revision, or a revision 10 model, with no case returns 0xff.
        var measurementOffset = _packetMap.MEASUREMENTS_OFFSET;
        byte packetRevision_ = PacketRevision;
        switch (packetRevision_)
        {
            case 5:
            case 8:
                {
                    measurementOffset += 4;
                    return ByteAt(measurementOffset);
                }
            case 6:
                {
                    measurementOffset += 6;
                    return ByteAt(measurementOffset);
                }
            case 7:
            case 9:
                {
                    measurementOffset += 2;
                    return ByteAt(measurementOffset);
                }
            case 10:
                {
                    switch (ModelNumber)
                    {
                        case 8705:
                        case 8707:
                        case 8708:
                        case 8709:
                        case 8706:
                            {
                                measurementOffset += 4;
                                return ByteAt(measurementOffset);
                            }
                        case 8961:
                        case 8962:
                        case 8963:
                        case 8964:
                        case 8965:
                            {
                                measurementOffset += 4;
                                return ByteAt(measurementOffset);
                            }
                        case 9476:
                            {
                                measurementOffset += 2;
                                return ByteAt(measurementOffset);
                            }
                        default: break;
                    }

                    break;
                }
            case 11 when ModelNumber == 9472:
                {
                    measurementOffset += 8;
                    return ByteAt(measurementOffset);
                }
            // Revisions 11 and 12, other than model 9472 on 11, take the third byte from the end,
            // so a 25-byte packet gives index 22.
            case 11:
            case 12:
                {
                    measurementOffset = rawData.Length - 2 - 1;
                    return ByteAt(measurementOffset);
                }
            case 13:
                // Scales the first measurement byte by 0.4 and truncates it: 200 gives 80, 250
                // gives 100, and a missing byte gives 0.
                var percentage = rawData.Skip(_packetMap.MEASUREMENTS_OFFSET).FirstOrDefault() * 0.4;
                return (byte)percentage;
        }

        return 0xff;
    }

    /// <summary>
    /// Decodes readings from rawData rather than reusing _sensorReading, with GetSensorReading's
    /// slice rules plus a revision 13 case. There is no try block around extraction, so its
    /// exceptions reach the caller; recovery mode gives an empty list.
    /// </summary>
    public List<SensorReading> SensorMeasurements()
    {
        if (IsInRecoveryMode)
        {
            return [];
        }

        var bytes = new byte[MAX_SENSOR_READINGS * 2];
        var offset = _packetMap.MEASUREMENTS_OFFSET;
        byte packetRevision_ = PacketRevision;
        short modelNumber = ModelNumber;
        switch (packetRevision_)
        {
            case 5:
                if (modelNumber == 9218)
                {
                    bytes = rawData.Skip(offset).ToArray();
                }

                break;
            case 6:
                if (modelNumber == 9219)
                {
                    bytes = rawData.Skip(offset).ToArray();
                }

                break;
            case 7:
            case 8:
            case 9:
                bytes = rawData.Skip(offset).ToArray();
                break;
            case 13:
                {
                    // Revision 13 skips the first measurement byte, which
                    // InternalBatteryMeasurement reads as battery, and stops one byte before the
                    // end. A 20-byte packet with offset 10 takes 8 bytes starting at index 11,
                    // indices 11 through 18.
                    var offsetToBattery = rawData.Length - 2 - _packetMap.MEASUREMENTS_OFFSET;
                    bytes = rawData.Skip(_packetMap.MEASUREMENTS_OFFSET + 1).Take(offsetToBattery).ToArray();
                    break;
                }
            default:
                switch (modelNumber)
                {
                    case 9476:
                    case 8961:
                    case 8962:
                    case 8963:
                    case 8964:
                    case 8965:
                    case 8966:
                    case 8967:
                    case 8705:
                    case 8706:
                    case 8707:
                    case 8708:
                    case 8709:
                    case 9472:
                        bytes = rawData.Skip(offset).ToArray();
                        break;
                    case 4356:
                    case 4357:
                    case 8968:
                    case 8969:
                    case 10240:
                    case 10241:
                    {
                        var offsetToBattery = rawData.Length - 2 - 1 - _packetMap.MEASUREMENTS_OFFSET;
                        bytes = rawData.Skip(_packetMap.MEASUREMENTS_OFFSET).Take(offsetToBattery).ToArray();
                        break;
                    }
                }

                break;
        }

        return ParseSensorBytesUsingNewProperties(bytes,
            modelNumber, packetRevision_);
    }

    /// <summary>
    /// Chooses one of three decoders: revision 0x0D as sensor ID and value entries, analog and
    /// soil-moisture models as tagged records, and all other models by walking the model's channel
    /// definitions. In the first two decoders an exception ends decoding with the readings found so
    /// far.
    /// </summary>
    private List<SensorReading> ParseSensorBytesUsingNewProperties(
        byte[] sensorRawData, short modelNumber, byte packetRevision_)
    {
        var analogChannelDetailsUtility = new List<SensorReading>();
        // Device definitions are keyed by the decimal model string; population runs before the
        // channel and property lookups that follow.
        DeviceDefProperties.Instance.PopulateDeviceProperties(modelNumber.ToString());
        var channelDetails = DeviceDefProperties.Instance.GetDeviceChannelDetails(modelNumber.ToString());
        var readingCount = 0;
        var properties = DeviceDefProperties.GetDeviceProperties(modelNumber.ToString());
        _logger.Information("Advertisement sensor data = " +
                            UtilityMethods.ByteArrayToHexString(sensorRawData));
        if (packetRevision_ == 0x0D)
        {
            //Mbus
            var readingIndex = 0;
            var onsetDeviceProperty = new JsonPropertyParser(_logger);
            // The mappings tie a 16-bit sensor ID to a sensor name, which together with the model
            // number selects the spec and transfer from SensorTable.
            var sensorMappings = onsetDeviceProperty.ParseDynamicSensorMappingJsonFile(modelNumber.ToString());

            try
            {
                // Each entry starts with a 2-byte sensor ID. IDs 253, 254 and 255 are two-byte
                // entries with no value, and any other ID is followed by a 4-byte raw value. For
                // example, an 8-byte buffer holding a 255 entry and then one sensor entry moves
                // the index 0, 2, 8. A trailing fragment shorter than its entry ends the loop.
                while (readingIndex < sensorRawData.Length)
                {
                    if (readingIndex + 2 > sensorRawData.Length)
                    {
                        break;
                    }

                    var sensorID = UtilityMethods.ConvertBytesToInt16(sensorRawData, readingIndex);
                    if (sensorID == 253 || sensorID == 254 || sensorID == byte.MaxValue)
                    {
                        readingIndex += 2;
                    }
                    else
                    {
                        if (readingIndex + 6 > sensorRawData.Length)
                        {
                            break;
                        }

                        readingIndex += 2;
                        var sensorDetails = SensorTable.Instance[
                            (modelNumber, sensorMappings.FirstOrDefault(x => x.SID == (ushort)sensorID)?.SensorName ?? "")];
                        var sensorSpec = sensorDetails.Item1;
                        var transfer = sensorDetails.Item3;
                        // For models 8970 and 8971 only the listed sensor types are decoded; other
                        // entries are stepped over their four value bytes without producing a
                        // reading.
                        if (modelNumber == 8970 && !UtilityMethods.IsEqualsToAny(sensorSpec.SensorType,
                                SensorType.Temperature, SensorType.Humidity,
                                SensorType.PhotosyntheticallyActiveRadiation))
                        {
                            readingIndex += 4;
                        }
                        else if (modelNumber == 8971 && !UtilityMethods.IsEqualsToAny(sensorSpec.SensorType,
                                     SensorType.Temperature, SensorType.Humidity,
                                     SensorType.SolarRadiation))
                        {
                            readingIndex += 4;
                        }
                        else
                        {
                            var readingValue = UtilityMethods.ConvertBytesToUInt32(sensorRawData, readingIndex);
                            var reading = transfer.DataRawToReal((int)readingValue, Array.Empty<object>());
                            // A missing spec stops decoding of all remaining bytes rather than
                            // skipping one entry.
                            if (sensorSpec == null) break;

                            // The count starts at 0, so the first reading gets ordinal and order
                            // 1.
                            readingCount++;
                            analogChannelDetailsUtility.Add(new SensorReading(sensorSpec, reading, "", readingCount,
                                false, true, readingCount, true, "",
                                UtilityMethods.GetReadingValueType(sensorSpec, reading, modelNumber)));

                            readingIndex += 4;
                        }
                    }
                }

                // Built only for the debug log line below.
                var x = new StringBuilder();
                foreach (var sensorReading in analogChannelDetailsUtility)
                {
                    x.Append(sensorReading.ToStringSI("{0} {1}") + "|");
                }

                _logger.Debug(
                    $"Advertisement data for MBUS device. Model Num=> {ModelNumberInHex}. data=> {x}");
            }
            catch (Exception e)
            {
                _logger.Error(
                    $"Advertisement error whlie parsing for 0x0D => {e} Stacktrace => {e.StackTrace}");
            }
        }
        else if (IsAnalog || UtilityMethods.IsSoilMoisture(modelNumber))
        {
            //Analog
            var byteIndex = 0;
            var readingIndex = 0;
            var advOrder = 0;
            var sensorType = string.Empty;
            var advIsLoggingEnabled = true;
            var advDefaultVisible = true;
            var channelName = string.Empty;

            try
            {
                // SupportsDynamicSensors decides whether ordinal and order come from a running
                // count or from the channel at the record's index. In either mode channelDetails
                // is indexed per record for ScalingRange, so more records than channels throws and
                // ends decoding.
                var isDynamicSensor = ((IDeviceProperty<bool>)properties["SupportsDynamicSensors"]).Value;
                while (byteIndex < sensorRawData.Length)
                {
                    // Each record starts with a one-byte sensor ID. 0xFE and 0xFF take one byte
                    // and give a zero reading. Any other ID takes eight bytes: four value bytes,
                    // reversed before ConvertToFloat, then three bytes of unit text. An ordinary
                    // record followed by 0xFF moves byteIndex 0, 8, 9 and readingIndex 0, 1, 2.
                    var advSensorID = sensorRawData[byteIndex];

                    var isSensorByte = SensorSpec.BySID(advSensorID);

                    if (isDynamicSensor)
                    {
                        // In dynamic mode the count advances for every record, including unknown
                        // IDs that are skipped below, so skipped records still use up an ordinal.
                        readingCount++;
                        advOrder++;
                    }
                    else
                    {
                        readingCount = channelDetails[readingIndex].Ordinal;
                        advOrder = channelDetails[readingIndex].Order;
                        sensorType = channelDetails[readingIndex].Type;
                        advIsLoggingEnabled = channelDetails[readingIndex].ChannelEnabled;
                        advDefaultVisible = channelDetails[readingIndex].DefaultVisible;
                        channelName = channelDetails[readingIndex].ChannelName;
                    }

                    // These one-byte records write their spec into the channel object in both
                    // modes, whereas ordinary records update the channel only in fixed mode.
                    if (advSensorID == 0xFE || advSensorID == 0xFF)
                    {
                        ((Channel)channelDetails[readingIndex]).SensorSpec = isSensorByte;
                        ((Channel)channelDetails[readingIndex]).ConfiguredSensorId =
                            isSensorByte.SID;
                        byteIndex += 1;
                        {
                            analogChannelDetailsUtility.Add(new SensorReading(isSensorByte, 0, string.Empty,
                                readingCount, false,
                                true, advOrder, advDefaultVisible, sensorType,
                                UtilityMethods.GetReadingValueType(isSensorByte, 0, ModelNumber,
                                    channelDetails[readingIndex].ScalingRange), true,
                                advIsLoggingEnabled, channelName));
                        }
                    }
                    else
                    {
                        var byteIndexStep1 = byteIndex + 1;
                        var byteIndexStep2 = byteIndexStep1 + 4;
                        double readingValue = 0;
                        // An ID that SensorSpec.BySID does not know skips a full 8-byte record and
                        // its channel slot without adding a reading.
                        if (isSensorByte == null)
                        {
                            byteIndex += 8;
                            readingIndex++;
                            continue;
                        }

                        readingValue = UtilityMethods.ConvertToFloat(sensorRawData.Skip(byteIndexStep1).Take(4)
                            .Reverse().ToArray(), 0);
                        // The unit text is decoded as UTF-8 only when the sensor allows custom
                        // scaling; otherwise those three bytes are ignored.
                        var customUnit = isSensorByte.AllowsCustomScaling
                            ? UtilityMethods.ConvertBytesToString(
                                sensorRawData.Skip(byteIndexStep2).Take(3).ToArray(), Encoding.UTF8)
                            : "";
                        // Fixed mode writes the detected sensor, its ID and its unit back into the
                        // channel objects returned by GetDeviceChannelDetails.
                        if (!isDynamicSensor)
                        {
                            ((Channel)channelDetails[readingIndex]).SensorSpec = isSensorByte;
                            ((Channel)channelDetails[readingIndex]).ConfiguredSensorId =
                                isSensorByte.SID;
                            ((Channel)channelDetails[readingIndex]).CustomUnit = customUnit;
                        }

                        // For MBus models, values with sensor ID 0x2B are converted to SI pressure
                        // before they are stored.
                        if (UtilityMethods.IsMBusLogger(modelNumber) && advSensorID == 0x2B)
                        {
                            readingValue = Units.Pressure.ToSI(readingValue, true);
                        }

                        analogChannelDetailsUtility.Add(new SensorReading(isSensorByte, readingValue,
                            customUnit,
                            readingCount, false,
                            true, advOrder, advDefaultVisible, sensorType,
                            UtilityMethods.GetReadingValueType(isSensorByte, readingValue, ModelNumber,
                                channelDetails[readingIndex].ScalingRange),
                            true, advIsLoggingEnabled, channelName));
                       

                        byteIndex += 8;
                    }

                    readingIndex++;
                }
            }
            catch (Exception e)
            {
                _logger.Debug("Advertisement.ParseSensorBytes: exception while parsing sensor readings " +
                              e.StackTrace);
            }
        }
        else
        {
            // Channels are walked in definition order while byteIndex moves through sensorRawData.
            // For example, two advertised 16-bit channels followed by a battery channel move
            // byteIndex 0, 2, 4, 5 in the default SDK mode.
            var byteIndex = 0;
            foreach (var channelDetail in channelDetails)
            {
                try
                {
                    // Channels with no advertised size consume no bytes.
                    if (channelDetail.ChannelSpec.AdvBitSize == 0)
                    {
                        continue;
                    }

                    // A battery channel consumes one byte and gives no reading here.
                    if (channelDetail.SensorSpec.SensorType == SensorType.Battery)
                    {
                        byteIndex++;
                        continue;
                    }

                    // A 32-bit channel reads four bytes and any other nonzero size reads two. A
                    // read past the end throws and is logged below, leaving byteIndex unchanged
                    // for the next channel.
                    var value = (uint)(channelDetail.ChannelSpec.AdvBitSize == 32
                        ? BitConverter.ToInt32(sensorRawData, byteIndex)
                        : BitConverter.ToUInt16(sensorRawData, byteIndex));

                    var sensorSpec = channelDetail.SensorSpec;
                    var reading = channelDetail.Xfer.DataRawToReal((int)value);

                    // Revision 7 values are reported as NaN whenever the logger is not logging.
                    if (PacketRevision == 7 && !IsLogging)
                    {
                        reading = double.NaN;
                    }

                    // Channels that are not advertised are read, but they are neither added nor
                    // allowed to advance byteIndex.
                    if (channelDetail.IsAdvertised)
                    {
                        analogChannelDetailsUtility.Add(new SensorReading(sensorSpec, reading, string.Empty,
                            channelDetail.Ordinal,
                            false,
                            true, channelDetail.Order, channelDetail.DefaultVisible,
                            channelDetail.Type, UtilityMethods.GetReadingValueType(channelDetail.SensorSpec, reading,
                                ModelNumber,
                                channelDetail.ScalingRange), true,
                            channelDetail.ChannelEnabled, channelDetail.ChannelName));

                        if (NorsaFen.Current.SDKMode == default) //Old Mode
                        {
                            // byteIndex advances only when SDKMode has its default value; in any
                            // other mode every advertised channel reads from the same offset.
                            byteIndex += channelDetail.ChannelSpec.AdvBitSize / 8;
                        }
                    }
                }
                catch (Exception e)
                {
                    _logger.Debug("Advertisement.ParseSensorBytes: exception while parsing sensor readings " +
                                  e.StackTrace);
                }
            }
        }

        // OrderBy is stable, so readings that share an Order keep the order in which they were
        // decoded.
        return [.. analogChannelDetailsUtility.OrderBy(s => s.Order)];
    }

    #endregion
}
