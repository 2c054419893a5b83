using LorraVex.Abstractions.Devices.Properties;
using LorraVex.Common;
using LorraVex.Common.Devices.Properties;
using LorraVex.Common.Sensors.Xfer.USBXfer;
using LorraVex.Devices;
using LorraVex.Devices.Configuration.Gateway;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Sensors;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Channel = LorraVex.Sensors.Channel;
using static LorraVex.Common.Definitions;

namespace LorraVex.Utilities
{
    /// <summary>
    /// Shared helpers of the SDK: byte codecs (the Convert...ToBytes writers and ConvertToFloat
    /// are big-endian except ConvertUnsignedIntegerToBytes; the ConvertBytesTo... readers go
    /// through BitConverter in host order), checksums, model-number families, channel helpers and
    /// time and format helpers.
    /// </summary>
    public static class UtilityMethods
    {
        #region Constants

        public const int SIZE_OF_INT16 = 2;

        /// <summary>
        /// Default calibration values of the conductivity, TDS and DO channels. No file of the
        /// project gives them; they are assigned here, in this one place: 2 %/°C linear
        /// temperature compensation and a TDS factor of 0.65 (the usual conductivity
        /// conventions), no salinity, and a slope of 1 and offset of 0 that leave a DO reading
        /// unchanged.
        /// </summary>
        public const float DEFAULT_TEMPERATURE_COMPENSATION_VALUE = 2.0f;
        public const float DEFAULT_TDS_CONSTANT_VALUE = 0.65f;
        public const float DO_DEFAULT_SALINITY_VALUE = 0.0f;
        public const float DO_CONCENTRATION_DEFAULT_SLOPE = 1.0f;
        public const float DO_CONCENTRATION_DEFAULT_OFFSET = 0.0f;
        public const double DEFAULT_PCTSAT_VALUE = 0.0;

        /// <summary>
        /// 2001-01-01 UTC, the reference date from which the iOS time values that the loggers
        /// store count seconds.
        /// </summary>
        private static readonly DateTime IOSReferenceDate = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Model code of the waterproof shuttle. No file of the project names it; it is assigned
        /// here, apart from every code in Definitions.
        /// </summary>
        private const short WaterproofShuttleModelNumber = 0x0A10;

        /// <summary>
        /// Model code of a development logger, which loads the DevLogger definition. No file of the
        /// project names it; it is assigned here, apart from every code in Definitions.
        /// </summary>
        private const short DevelopmentModelNumber = 0x0A11;

        /// <summary>
        /// Lookup table of the 16-bit frame check sequence (reflected polynomial 0x8408) used by
        /// the HoboTalk packets.
        /// </summary>
        public static readonly ushort[] FCSTAB = BuildFcsTable();

        private static ushort[] BuildFcsTable()
        {
            var table = new ushort[256];
            for (int i = 0; i < 256; i++)
            {
                int v = i;
                for (int bit = 0; bit < 8; bit++)
                {
                    v = (v & 1) != 0 ? (v >> 1) ^ 0x8408 : v >> 1;
                }
                table[i] = (ushort)v;
            }
            return table;
        }

        #endregion

        #region Model numbers

        private static readonly short[] MX2001Models = { MX2001_01, MX2001_02, MX2001_03, MX2001_04 };
        private static readonly short[] MX20SeriesModels = { MX20, MX20L };
        private static readonly short[] UX90Models = { UX90_001, UX90_001M, UX90_002, UX90_002M, UX90_004, UX90_004M, UX90_006, UX90_006M };
        private static readonly short[] UX100Models = { UX100_001, UX100_014M };
        private static readonly short[] UX120Models = { UX120_018 };

        /// <summary>
        /// U-series USB loggers with their full codes; each _LOW code is its full code minus 0x800.
        /// </summary>
        private static readonly short[] USeriesModels = { U20_001_01, U20_001_02, U20_001_03, U20L_01, U20L_02, U20L_04, U24_001, U24_002, U_DTW_1, U22_001, UTBI_001, U26_001, U12_015, H21_USB };
        private static readonly short[] USeriesLowModels = { U20_001_01_LOW, U20_001_02_LOW, U20_001_03_LOW, U20L_01_LOW, U20L_02_LOW, U20L_04_LOW, U24_001_LOW, U24_002_LOW, U_DTW_1_LOW, U22_001_LOW, UTBI_001_LOW, U26_001_LOW };

        /// <summary>
        /// Loggers whose channels come from the sensors plugged into their ports (M-Bus).
        /// </summary>
        private static readonly short[] MBusModels = { MX801, MX802, MX2308, MX2309, MX2310, MX2311, MX2502, MX2307A };
        private static readonly short[] AnalogModels = { MX1104, MX1105 };

        /// <summary>
        /// Models that have a default configuration profile, the ones the app seeds a profile for
        /// (the MX2301A and MX2302A use the MX2301 and MX2302 profiles).
        /// </summary>
        private static readonly short[] DefaultProfileModels =
        {
            MX100, MX1101, MX1102, MX1104, MX1105, MX2001_01, MX2201, MX2202, MX2203, MX2204, MX2205,
            MX2301, MX2302, MX2303, MX2304, MX2305, MX2301A, MX2302A, MX2306, MX2307, MX2501,
            MX2308, MX2309, MX2502, MX2307A, MX2310, MX2311
        };

        /// <summary>
        /// The models that a bulk configuration can hold, the ones its logger picker offers.
        /// </summary>
        private static readonly short[] BulkConfigModels =
        {
            MX100, MX1101, MX1102, MX2001_01, MX2201, MX2202, MX2203, MX2204, MX2501,
            MX2301, MX2302, MX2303, MX2304, MX2305, MX2301A, MX2302A, MX1104, MX1105
        };
        private static readonly short[] RxManagerModels = { RX3000, RX2100 };
        private static readonly short[] UberModels = { HOBOWiper, MX801, MX802 };
        private static readonly short[] SerialModels = { MXCTD, MXTD, MXCT, MXDO };

        /// <summary>
        /// The plug-load logger, the one model of Definitions that logs energy.
        /// </summary>
        private static readonly short[] LoadModels = { UX120_018 };

        /// <summary>
        /// No model code of Definitions names a pulse (V3) logger, so none is listed.
        /// </summary>
        private static readonly short[] PulseV3Models = { };

        /// <summary>
        /// Models reached over BLE.
        /// </summary>
        private static readonly short[] BleModels =
        {
            MXGateway, MX100, MX1101, MX1102, MX2001_01, MX2001_02, MX2001_03, MX2001_04, MX2201, MX2202, MX2203, MX2204, MX2205,
            MX2501, MX2301, MX2302, MX2303, MX2304, MX2305, MX2301A, MX2302A, MX2306, MX2307, MX1104, MX1105, MX801, MX802, MX20L,
            MX2308, MX2309, MX2502, MX2307A, MX2310, MX2311, MX20, HOBOWiper
        };

        private static readonly Dictionary<short, string> ModelNames = new Dictionary<short, string>
        {
            { MXGateway, "MXGateway" }, { MX100, "MX100" }, { MX1101, "MX1101" }, { MX1102, "MX1102" },
            { MX2001_01, "MX2001-01" }, { MX2001_02, "MX2001-02" }, { MX2001_03, "MX2001-03" }, { MX2001_04, "MX2001-04" },
            { MX2201, "MX2201" }, { MX2202, "MX2202" }, { MX2203, "MX2203" }, { MX2204, "MX2204" }, { MX2205, "MX2205" },
            { MX2501, "MX2501" }, { MX2301, "MX2301" }, { MX2302, "MX2302" }, { MX2303, "MX2303" }, { MX2304, "MX2304" },
            { MX2305, "MX2305" }, { MX2301A, "MX2301A" }, { MX2302A, "MX2302A" }, { MX2306, "MX2306" }, { MX2307, "MX2307" },
            { MX1104, "MX1104" }, { MX1105, "MX1105" }, { MX801, "MX801" }, { MX802, "MX802" }, { MX20L, "MX20L" },
            { MX2308, "MX2308" }, { MX2309, "MX2309" }, { RX3000, "RX3000" }, { RX2100, "RX2100" },
            { U20_001_01, "U20-001-01" }, { U20_001_02, "U20-001-02" }, { U20_001_03, "U20-001-03" },
            { U20L_01, "U20L-01" }, { U20L_02, "U20L-02" }, { U20L_04, "U20L-04" }, { U24_001, "U24-001" }, { U24_002, "U24-002" },
            { U_DTW_1, "U-DTW-1" }, { U22_001, "U22-001" }, { UTBI_001, "UTBI-001" }, { MXCTD, "MXCTD" }, { MXTD, "MXTD" },
            { MXCT, "MXCT" }, { MXDO, "MXDO" }, { UX90_001, "UX90-001" }, { UX90_001M, "UX90-001M" }, { UX90_002, "UX90-002" },
            { UX90_002M, "UX90-002M" }, { UX90_004, "UX90-004" }, { UX90_004M, "UX90-004M" }, { UX90_006, "UX90-006" },
            { UX90_006M, "UX90-006M" }, { UX120_018, "UX120-018" }, { U12_015, "U12-015" }, { U26_001, "U26-001" },
            { MX2502, "MX2502" }, { MX2307A, "MX2307A" }, { MX2310, "MX2310" }, { MX2311, "MX2311" }, { MX20, "MX20" },
            { HOBOWiper, "HOBOWiper" }, { UX100_001, "UX100-001" }, { UX100_014M, "UX100-014M" }, { H21_USB, "H21-USB" },
            { WaterproofShuttleModelNumber, "Waterproof Shuttle" },
        };

        public static bool IsMX2001(this short modelNumber) => MX2001Models.Contains(modelNumber);

        public static bool IsMX20Series(this short modelNumber) => MX20SeriesModels.Contains(modelNumber);

        public static bool IsUX90Logger(this short modelNumber) => UX90Models.Contains(modelNumber);

        public static bool IsUX100Logger(short modelNumber) => UX100Models.Contains(modelNumber);

        public static bool IsUX120Logger(short modelNumber) => UX120Models.Contains(modelNumber);

        public static bool IsUSeriesLogger(this short modelNumber) => USeriesModels.Contains(modelNumber) || USeriesLowModels.Contains(modelNumber);

        /// <summary>
        /// The UX loggers (UX90, UX100, UX120), which move 512-byte blocks instead of 64.
        /// </summary>
        public static bool IsUSBPhoenixLogger(this short modelNumber) => IsUX90Logger(modelNumber) || IsUX100Logger(modelNumber) || IsUX120Logger(modelNumber);

        public static bool IsUSBLogger(this short modelNumber) => IsUSeriesLogger(modelNumber) || IsUSBPhoenixLogger(modelNumber);

        public static bool IsWaterProofShuttle(this short modelNumber) => modelNumber == WaterproofShuttleModelNumber;

        public static bool IsMBusLogger(this short modelNumber) => MBusModels.Contains(modelNumber);

        public static bool IsMBusLogger(this IDevice device) => IsMBusLogger(device.Properties.ModelNumber.Value);

        public static bool HasDynamicChannels(short modelNumber) => IsMBusLogger(modelNumber) || IsMX20Series(modelNumber);

        public static bool HasDynamicChannels(this IDevice device) => HasDynamicChannels(device.Properties.ModelNumber.Value);

        public static bool IsAnalogLogger(this short modelNumber) => AnalogModels.Contains(modelNumber);

        public static bool IsAnalogLogger(this IDevice device) => IsAnalogLogger(device.Properties.ModelNumber.Value);

        public static bool IsRxManagerDevice(this short modelNumber) => RxManagerModels.Contains(modelNumber);

        /// <summary>
        /// True when the USB product id inside a device instance path is an RX manager's.
        /// </summary>
        public static bool IsRxManagerDevice(string deviceId) => IsRxManagerDevice((short)GetProductIdFromDeviceId(deviceId));

        public static bool IsUberLogger(int modelNumber) => UberModels.Contains((short)modelNumber);

        public static bool IsSerialLogger(short modelNumber) => SerialModels.Contains(modelNumber);

        public static bool IsSoilMoisture(this short modelNumber) => modelNumber == MX2307;

        public static bool IsNewSoilMoistureLogger(this short modelNumber) => modelNumber == MX2307A;

        public static bool IsAnySoilMoistureLogger(short modelNumber) => IsSoilMoisture(modelNumber) || IsNewSoilMoistureLogger(modelNumber);

        public static bool IsLightAndOccupancyLogger(short modelNumber) => modelNumber == UX90_004 || modelNumber == UX90_004M || modelNumber == UX90_006 || modelNumber == UX90_006M;

        public static bool IsDevelopmentDevice(int modelNumber) => modelNumber == DevelopmentModelNumber;

        /// <summary>
        /// The current BLE generation (the loggers that take MULTIRATELOGGING and the dynamic
        /// channel commands).
        /// </summary>
        public static bool IsNewLogger(this IDevice device) => HasDynamicChannels(device.Properties.ModelNumber.Value) || IsUberLogger(device.Properties.ModelNumber.Value);

        public static bool IsMXGateway(this IDevice device) => device.Properties.ModelNumber.Value == MXGateway;

        public static bool IsBulkConfigSupported(this IDevice device) => BulkConfigModels.Contains(device.Properties.ModelNumber.Value);

        public static bool IsDefaultProfileFeatureAvailable(this short modelNumber) => DefaultProfileModels.Contains(modelNumber);

        /// <summary>
        /// A USB logger's battery is field-replaceable on the UX loggers only (the rule the USB
        /// launch header writes); every model outside the USB families is taken as replaceable.
        /// </summary>
        public static bool IsBatteryReplaceable(this short modelNumber) => !IsUSBLogger(modelNumber) || IsUSBPhoenixLogger(modelNumber);

        /// <summary>
        /// Models reached over BLE: their alarm state is read per channel ordinal (GETALARMSTATE
        /// in the keep-alive loop), so each alarmed flag names one sensor.
        /// </summary>
        public static bool LoggerSupportsDetailedAlarmStatus(this short modelNumber) => BleModels.Contains(modelNumber);

        /// <summary>
        /// Models launched with the BLE tag header, the one that writes the location and the
        /// HOBOlink user and organization tags; USB models get the USB header, which writes none.
        /// </summary>
        public static bool IsNGHLUploadSupported(short modelNumber) => !SupportedUSBDevice(modelNumber) && !IsUSBLogger(modelNumber);

        /// <summary>
        /// An MX2001 whose remote sensor reports model, serial number, firmware version and
        /// calibration date all zero, the case the keep-alive loop flags as
        /// RealtimeDataMessage.IsInvalidLoggerStateForMX2001: its logger state must be restored.
        /// </summary>
        public static bool IsInvalidLoggerStateForMX2001(this IDevice device) =>
            device.Properties.RemoteSensorPID?.Value == 0 && device.Properties.RemoteSensorSerialNumber?.Value == 0 &&
            device.Properties.RemoteSensorFirmwareVersion?.Value == 0 && device.Properties.RemoteSensorCalibrationDateInterval?.Value == 0;

        public static bool IsGateway(short modelNumber) => modelNumber == MXGateway;

        /// <summary>
        /// Loggers whose channel ordinals come from the sensors found at connection time.
        /// </summary>
        public static bool IsLoggerHasDynamicOrdinals(int modelNumber) => HasDynamicChannels((short)modelNumber);

        /// <summary>
        /// The RX stations, which talk HoboTalk.
        /// </summary>
        public static bool IsHoboTalkRX(this IDevice device) => IsRxManagerDevice(device.Properties.ModelNumber.Value);

        /// <summary>
        /// An MX analog logger read through a shuttle.
        /// </summary>
        public static bool IsMXAnalogShuttle(this IDevice device) => IsAnalogLogger(device.Properties.ModelNumber.Value) && device.Properties.DeviceType?.Value == DeviceType.Shuttle;

        public static bool IsPulseV3Logger(this IDevice device) => PulseV3Models.Contains(device.Properties.ModelNumber.Value);

        public static bool IsLoadLogger(this IDevice device) => LoadModels.Contains(device.Properties.ModelNumber.Value);

        /// <summary>
        /// Loggers with a large data flash, whose data files are written in chunks sized by the
        /// file size instead of the MTU.
        /// </summary>
        public static bool IsLargeFLASHLoggerModel(this IDevice device)
        {
            var modelNumber = device.Properties.ModelNumber.Value;
            return IsUberLogger(modelNumber) || HasDynamicChannels(modelNumber) || IsRxManagerDevice(modelNumber) || IsPulseV3Logger(device) || IsLoadLogger(device);
        }

        public static bool HasMultipleLoggingIntervals(this short modelNumber) => IsMBusLogger(modelNumber) || IsMX20Series(modelNumber);

        public static bool HasMultipleLoggingIntervals(this IDevice device) => HasMultipleLoggingIntervals(device.Properties.ModelNumber.Value);

        public static bool LoggerRequiresEncryption(short modelNumber) => modelNumber == MXGateway;

        public static bool HasLEDOption(short modelNumber) => !IsUSBLogger(modelNumber) && modelNumber != MXGateway;

        public static bool HasLCDOption(short modelNumber) => modelNumber == MX1101 || modelNumber == MX1102 || modelNumber == MX1104 || modelNumber == MX1105 || IsUX90Logger(modelNumber) || IsUX100Logger(modelNumber) || IsUX120Logger(modelNumber);

        /// <summary>
        /// The pause option is offered on the UX loggers only.
        /// </summary>
        public static bool IsPauseOptionVisible(short modelNumber) => IsUSBPhoenixLogger(modelNumber);

        /// <summary>
        /// Conductivity loggers whose readings need the EEPROM calibration coefficients.
        /// </summary>
        public static bool RequiresEEPromDataForConductivity(short modelNumber) => modelNumber == U24_001 || modelNumber == U24_002 || modelNumber == U24_001_LOW || modelNumber == U24_002_LOW;

        /// <summary>
        /// DO loggers whose readings need the EEPROM calibration coefficients.
        /// </summary>
        public static bool RequiresEEPromData(short modelNumber) => modelNumber == U26_001 || modelNumber == U26_001_LOW;

        public static bool IsLaunchedFromShuttle(this IDevice device) => device.Properties.ShuttleInfo?.Value != null && device.Properties.ShuttleInfo.Value.Length > ShuttleInfoOffsetInterval;

        /// <summary>
        /// A model the SDK knows: a BLE model, or a USB logger, shuttle or RX station (whose
        /// configuration settings are read by model as the BLE models' are).
        /// </summary>
        public static bool SupportedModelNumber(int modelNumber) => BleModels.Any(m => m == modelNumber) || SupportedUSBDevice((short)modelNumber);

        public static bool SupportedUSBDevice(short modelNumber) => IsUSBLogger(modelNumber) || IsWaterProofShuttle(modelNumber) || IsRxManagerDevice(modelNumber);

        public static string ModelNameFromNumber(short modelNumber) => ModelNames.TryGetValue(modelNumber, out var name) ? name : modelNumber.ToString();

        public static DeviceType GetDeviceType(this short modelNumber)
        {
            if (IsWaterProofShuttle(modelNumber))
                return DeviceType.Shuttle;
            if (IsRxManagerDevice(modelNumber))
                return DeviceType.RX;
            if (IsUSBLogger(modelNumber))
                return DeviceType.USB;
            if (SupportedModelNumber(modelNumber))
                return DeviceType.MX;
            return DeviceType.Unknown;
        }

        /// <summary>
        /// MX limits the SDK to the MX models; All allows every supported type.
        /// </summary>
        public static List<DeviceType> GetSupportedDeviceTypes(SDKMode sdkMode) => sdkMode == SDKMode.MX
            ? new List<DeviceType> { DeviceType.MX }
            : new List<DeviceType> { DeviceType.MX, DeviceType.RX, DeviceType.USB, DeviceType.Shuttle };

        /// <summary>
        /// A U-series logger reports its _LOW code as USB product id; its model number is that
        /// code plus 0x800. Every other product id is the model number itself.
        /// </summary>
        public static int GetModelNumberFromPIDInt(int pid) => USeriesLowModels.Contains((short)pid) ? pid + 0x800 : pid;

        /// <summary>
        /// The model number as the name of its definition file.
        /// </summary>
        public static string GetModelNumberFromPID(short pid) => GetModelNumberFromPIDInt(pid).ToString();

        /// <summary>
        /// Reads a device instance path such as HID#VID_0F1B&amp;PID_0929#serial#{guid}. An RX
        /// manager path carries the serial number in its third part (see
        /// GetRXManagerBasicInfoAsync); for other devices the model number returned is the
        /// product id, which the caller converts.
        /// </summary>
        public static (string, short) GetSerialNumberAndModelNumberFromDeviceId(string deviceId, bool isRXManagerDevice)
        {
            var parts = deviceId?.Split('#') ?? Array.Empty<string>();
            var serialNumber = parts.Length > 2 ? parts[2] : string.Empty;
            var pid = (short)GetProductIdFromDeviceId(deviceId);
            return (serialNumber, isRXManagerDevice ? (short)GetModelNumberFromPIDInt(pid) : pid);
        }

        private static int GetProductIdFromDeviceId(string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId))
                return 0;
            var index = deviceId.IndexOf("PID_", StringComparison.OrdinalIgnoreCase);
            if (index < 0 || index + 8 > deviceId.Length)
                return 0;
            return int.TryParse(deviceId.Substring(index + 4, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var pid) ? pid : 0;
        }

        #endregion

        #region Comparisons

        public static bool IsEqualsToAny<T>(this T value, params T[] values) => values != null && values.Contains(value);

        /// <summary>
        /// A model number compared with integer literals.
        /// </summary>
        public static bool IsEqualsToAny(this short value, params int[] values) => values != null && values.Contains(value);

        /// <summary>
        /// A byte read from a device compared with integer literals.
        /// </summary>
        public static bool IsEqualsToAny(this byte value, params int[] values) => values != null && values.Contains(value);

        /// <summary>
        /// Null and empty strings count as equal.
        /// </summary>
        public static bool AreEqual(string first, string second) => string.IsNullOrEmpty(first) ? string.IsNullOrEmpty(second) : first == second;

        #endregion

        #region Byte codecs

        /// <summary>
        /// Host-order bytes reversed on little-endian hosts, so the result is big-endian.
        /// </summary>
        private static byte[] ToBigEndian(byte[] bytes)
        {
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return bytes;
        }

        public static byte[] ConvertByteToBytes(sbyte value) => new[] { (byte)value };

        public static byte[] ConvertShortToBytes(this short value) => ToBigEndian(BitConverter.GetBytes(value));

        public static byte[] ConvertUShortToBytes(ushort value) => ToBigEndian(BitConverter.GetBytes(value));

        public static byte[] ConvertIntegerToBytes(this int value) => ToBigEndian(BitConverter.GetBytes(value));

        /// <summary>
        /// Host byte order; callers that send it big-endian reverse it on little-endian hosts.
        /// </summary>
        public static byte[] ConvertUnsignedIntegerToBytes(uint value) => BitConverter.GetBytes(value);

        public static byte[] ConvertFloatToBytes(float value) => ToBigEndian(BitConverter.GetBytes(value));

        public static byte[] ConvertDoubleToBytes(double value) => ToBigEndian(BitConverter.GetBytes(value));

        /// <summary>
        /// The four bytes of a 32-bit value, most significant first.
        /// </summary>
        public static byte[] GetBytesForValue(int value) => ConvertIntegerToBytes(value);

        public static byte ConvertBytesToUInt8(this byte[] data, int offset = 0) => data[offset];

        public static ushort ConvertBytesToUInt16(this byte[] data, int offset = 0) => BitConverter.ToUInt16(data, offset);

        public static short ConvertBytesToInt16(this byte[] data, int offset = 0) => BitConverter.ToInt16(data, offset);

        public static uint ConvertBytesToUInt32(this byte[] data, int offset = 0) => BitConverter.ToUInt32(data, offset);

        public static int ConvertBytesToInt32(this byte[] data, int offset = 0) => BitConverter.ToInt32(data, offset);

        public static double ConvertBytesToDouble(this byte[] data, int offset = 0) => BitConverter.ToDouble(data, offset);

        /// <summary>
        /// Reads a float written by ConvertFloatToBytes, most significant byte first.
        /// </summary>
        public static float ConvertToFloat(this byte[] data, int offset = 0) => BitConverter.ToSingle(ToBigEndian(data.Skip(offset).Take(sizeof(float)).ToArray()), 0);

        public static string ConvertBytesToString(this byte[] data, Encoding encoding) => encoding.GetString(data);

        /// <summary>
        /// Combines length bytes from startIndex, most significant first. For example, 0x01 0x10
        /// gives 272.
        /// </summary>
        public static long ConvertToLong(byte[] data, int startIndex, int length)
        {
            long value = 0;
            for (int i = startIndex; i < startIndex + length; i++)
            {
                value = (value << 8) | data[i];
            }
            return value;
        }

        public static int ConvertToInteger(this byte[] data, int startIndex, int length) => (int)ConvertToLong(data, startIndex, length);

        public static int ExtractInteger(byte[] data, int startIndex, int length) => (int)ConvertToLong(data, startIndex, length);

        /// <summary>
        /// Combines length bytes from startIndex, least significant first.
        /// </summary>
        public static int ExtractIntegerLittleEndian(byte[] data, int startIndex, int length)
        {
            long value = 0;
            for (int i = startIndex + length - 1; i >= startIndex; i--)
            {
                value = (value << 8) | data[i];
            }
            return (int)value;
        }

        /// <summary>
        /// Splits the bytes into 4-byte floats; trailing bytes that do not fill a float are
        /// ignored. Null gives null.
        /// </summary>
        public static float[] ToFloatArray(this byte[] data)
        {
            if (data == null)
                return null;
            var values = new float[data.Length / sizeof(float)];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = ConvertToFloat(data, i * sizeof(float));
            }
            return values;
        }

        /// <summary>
        /// Concatenates the arrays in order.
        /// </summary>
        public static byte[] CombineToByteArray(IEnumerable<byte[]> arrays) => arrays.Where(a => a != null).SelectMany(a => a).ToArray();

        /// <summary>
        /// The value of a property as the bytes of a header tag, big-endian.
        /// </summary>
        public static byte[] ToByteArray(this IDeviceProperty deviceProperty)
        {
            switch (deviceProperty)
            {
                case IDeviceProperty<byte> p: return new[] { p.Value };
                case IDeviceProperty<sbyte> p: return new[] { (byte)p.Value };
                case IDeviceProperty<bool> p: return new[] { (byte)(p.Value ? 1 : 0) };
                case IDeviceProperty<short> p: return ConvertShortToBytes(p.Value);
                case IDeviceProperty<ushort> p: return ConvertUShortToBytes(p.Value);
                case IDeviceProperty<int> p: return ConvertIntegerToBytes(p.Value);
                case IDeviceProperty<uint> p: return ToBigEndian(BitConverter.GetBytes(p.Value));
                case IDeviceProperty<long> p: return ToBigEndian(BitConverter.GetBytes(p.Value));
                case IDeviceProperty<float> p: return ConvertFloatToBytes(p.Value);
                case IDeviceProperty<double> p: return ConvertDoubleToBytes(p.Value);
                case IDeviceProperty<string> p: return Encoding.UTF8.GetBytes(p.Value ?? string.Empty);
                case IDeviceProperty<byte[]> p: return p.Value;
                case IDeviceProperty<TimeSpan> p: return ConvertIntegerToBytes((int)p.Value.TotalSeconds);
                case IDeviceProperty<DateTime> p: return ConvertDateTimeToByteArray(p.Value);
            }

            // Enum properties: the underlying value, one byte.
            var value = deviceProperty?.GetType().GetProperty("Value")?.GetValue(deviceProperty);
            return value is Enum ? new[] { Convert.ToByte(value) } : Array.Empty<byte>();
        }

        public static string ByteArrayToHexString(this byte[] data) => data == null ? string.Empty : BitConverter.ToString(data).Replace("-", string.Empty);

        public static string ByteToHexString(byte value) => value.ToString("X2");

        /// <summary>
        /// Two hex digits per byte; spaces and dashes between them are skipped.
        /// </summary>
        public static byte[] HexStringToByteArray(this string hex)
        {
            hex = hex.Replace(" ", string.Empty).Replace("-", string.Empty);
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// The bit at position bit (0 is the least significant) of value, as 0 or 1.
        /// </summary>
        public static int Get1Bit(byte value, int bit) => (value >> bit) & 0x01;

        /// <summary>
        /// Reads bitCount bits starting at bit bitIndex, the first bit of the array being the most
        /// significant bit of its first byte; bits past the end read as 0.
        /// </summary>
        public static int GetXBits(byte[] data, int bitIndex, int bitCount)
        {
            long value = 0;
            for (int i = 0; i < bitCount; i++)
            {
                int bit = bitIndex + i;
                int byteIndex = bit / 8;
                int bitValue = byteIndex < data.Length ? (data[byteIndex] >> (7 - bit % 8)) & 0x01 : 0;
                value = (value << 1) | (uint)bitValue;
            }
            return (int)value;
        }

        /// <summary>
        /// Reads bitCount bits of a circular data area: bit positions past the end of the device
        /// memory wrap round to the start of the data at startOfData.
        /// </summary>
        public static ulong GetXBitsWrap(byte[] data, long bitIndex, long startOfData, long deviceSize, int bitCount)
        {
            ulong value = 0;
            long firstDataBit = startOfData * 8;
            long lastBit = deviceSize * 8;
            for (int i = 0; i < bitCount; i++)
            {
                long bit = bitIndex + i;
                if (bit >= lastBit && lastBit > firstDataBit)
                    bit = firstDataBit + (bit - lastBit) % (lastBit - firstDataBit);
                long byteIndex = bit / 8;
                int bitValue = byteIndex < data.Length ? (data[byteIndex] >> (7 - (int)(bit % 8))) & 0x01 : 0;
                value = (value << 1) | (uint)bitValue;
            }
            return value;
        }

        #endregion

        #region Checksums

        /// <summary>
        /// CRC-16/CCITT (polynomial 0x1021), from 0xFFFF unless a start value is given.
        /// </summary>
        public static ushort ComputeCRC16(byte[] data, ushort? startValue)
        {
            ushort crc = startValue ?? 0xFFFF;
            foreach (var b in data)
            {
                crc ^= (ushort)(b << 8);
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return crc;
        }

        /// <summary>
        /// True when the CRC-32 (IEEE) of the first length bytes equals crc.
        /// </summary>
        public static bool VerifyCRC(byte[] data, long length, long crc)
        {
            uint value = 0xFFFFFFFF;
            for (long i = 0; i < length && i < data.Length; i++)
            {
                value ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    value = (value & 1) != 0 ? (value >> 1) ^ 0xEDB88320 : value >> 1;
                }
            }
            return ~value == (uint)crc;
        }

        /// <summary>
        /// Checks the frame check sequence of a HoboTalk packet: it covers the bytes after the two
        /// BOF bytes up to the crcSize CRC bytes that end at crcLocation, stored low byte first.
        /// </summary>
        public static bool CheckHoboTalkCRC(byte[] raw, int crcLocation, int crcSize)
        {
            int crc = 0xffff;
            for (int i = 2; i < crcLocation - crcSize; i++)
            {
                crc = (crc >> 8) ^ FCSTAB[(crc ^ raw[i]) & 0xff];
            }
            crc = ~crc & 0xffff;
            int received = raw[crcLocation - crcSize] | (raw[crcLocation - crcSize + 1] << 8);
            return crc == received;
        }

        /// <summary>
        /// The data encrypted with the private key agreed with the logger (see KeyProvider).
        /// </summary>
        public static byte[] EncryptData(byte[] data, uint privateKey) => new KeyProvider(NorsaFen.Current.Logger).EncryptData(data, (int)privateKey);

        #endregion

        #region Gateway and alarm bytes

        public static GATEWAY_RESPONSE_CODE GetGatewayResponseCode(byte[] data) => (GATEWAY_RESPONSE_CODE)(int)ConvertToLong(data, 0, data.Length);

        /// <summary>
        /// The alarm chirp properties: the six argument bytes that CommandALARMCHIRP copies, and
        /// the AlarmChirpProperties header tag. The first byte is 1 for an audible alarm and 0 for
        /// none; the others stay 0.
        /// </summary>
        public static byte[] GetAlarmChirpProperties(bool isAudibleAlarmEnabled) => new byte[] { (byte)(isAudibleAlarmEnabled ? 1 : 0), 0, 0, 0, 0, 0 };

        /// <summary>
        /// The argument that stops a sounding alarm chirp.
        /// </summary>
        public static byte[] GetAlarmStatus() => GetAlarmChirpProperties(false);

        public static string GetMaintainOptionString(byte maintainOption)
        {
            switch (maintainOption)
            {
                case kONSET_MAINTAIN_VISUAL_ALARM_SENSOR_LIMITS: return "Sensor in limits";
                case kONSET_MAINTAIN_VISUAL_ALARM_BUTTON_PRESSED: return "Button pressed";
                case kONSET_MAINTAIN_VISUAL_ALARM_RECONFIGURED: return "Reconfigured";
                case kONSET_MAINTAIN_VISUAL_ALARM_READOUT_STOPPED: return "Readout stopped";
                default: return maintainOption.ToString();
            }
        }

        #endregion

        #region Time

        public static int secondsSinceIOSReference(DateTime date) => (int)(date.ToUniversalTime() - IOSReferenceDate).TotalSeconds;

        public static DateTime DateForIntervalSinceIOSReference(uint seconds) => IOSReferenceDate.AddSeconds(seconds);

        /// <summary>
        /// As DateForIntervalSinceIOSReference, in local time.
        /// </summary>
        public static DateTime DateForIntervalSinceIOSReferenceForInTemp(uint seconds) => DateForIntervalSinceIOSReference(seconds).ToLocalTime();

        /// <summary>
        /// The eight date bytes of a logger header: century, year of the century, month, day,
        /// hour, minute, second and hundredths of a second (see HOBOHeaderTag.GetBytesAsDateTime).
        /// </summary>
        public static byte[] ConvertDateTimeToByteArray(DateTime date) => new[]
        {
            (byte)(date.Year / 100), (byte)(date.Year % 100), (byte)date.Month, (byte)date.Day,
            (byte)date.Hour, (byte)date.Minute, (byte)date.Second, (byte)(date.Millisecond / 10)
        };

        /// <summary>
        /// Reads the eight date bytes written by ConvertDateTimeToByteArray.
        /// </summary>
        public static DateTime ConvertBytesToDateTime(this byte[] data) =>
            new DateTime(data[0] * 100 + data[1], data[2], data[3], data[4], data[5], data[6], Math.Min(data[7] * 10, 999), DateTimeKind.Unspecified);

        /// <summary>
        /// Logger (HWS) time is Unix seconds; the result is in the given time zone.
        /// </summary>
        public static DateTime ConvertHWSTimeToCalendar(int hwsTime, string timeZoneId) => TimeZoneInfo.ConvertTimeFromUtc(DateTimeOffset.FromUnixTimeSeconds(hwsTime).UtcDateTime, NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(timeZoneId));

        public static DateTime ConvertFromSourceToTarget(DateTime dateTime, string sourceTimeZoneId, string targetTimeZoneId)
        {
            var timeZoneService = NorsaFen.Current.GetInstance<ITimeZoneService>();
            return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), timeZoneService.GetTimeZoneInfoById(sourceTimeZoneId), timeZoneService.GetTimeZoneInfoById(targetTimeZoneId));
        }

        public static DateTime ConvertFromUTCDateToPreferredTimeZone(this DateTime utcDate, string targetTimeZoneId) => ConvertFromSourceToTarget(utcDate, TimeZoneInfo.Utc.Id, targetTimeZoneId);

        /// <summary>
        /// The en-US abbreviations of the zone, daylight first, as TimeZoneService takes them.
        /// </summary>
        public static (string dayLightSavingAbbreviation, string standardTimeAbbreviation) GetAbbrevationForTimeZone(string timeZoneId)
        {
            var zone = TimeZoneNames.TZNames.GetAbbreviationsForTimeZone(timeZoneId, "en-US");
            return (zone.Daylight, zone.Standard);
        }

        /// <summary>
        /// A date text (current culture) in the HOBOlink date format, yyyy-MM-dd HH:mm:ss; text
        /// that is no date is returned as it is.
        /// </summary>
        public static string FormatToHOBOLinkDate(this string date) => DateTime.TryParse(date, out var dateTime) ? dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : date;

        /// <summary>
        /// Whole seconds by which the logger clock is ahead of the host clock (negative when
        /// behind).
        /// </summary>
        public static int GetClockDelta(DateTime hostTime, DateTime loggerTime) => (int)Math.Round((loggerTime - hostTime).TotalSeconds);

        /// <summary>
        /// The delay in seconds that puts the first sample on the next whole logging interval after
        /// startTime plus minimumDelay seconds, counted from midnight.
        /// </summary>
        public static int CalculateNewDelay(int loggingIntervalSeconds, DateTime startTime, int minimumDelay, ILogger logger)
        {
            if (loggingIntervalSeconds <= 0)
                return minimumDelay;
            var earliest = startTime.AddSeconds(minimumDelay);
            var secondsOfDay = (long)earliest.TimeOfDay.TotalSeconds;
            var remainder = secondsOfDay % loggingIntervalSeconds;
            var delay = minimumDelay + (remainder == 0 ? 0 : (int)(loggingIntervalSeconds - remainder));
            logger?.Debug($"CalculateNewDelay: interval {loggingIntervalSeconds} s, start {startTime}, delay {delay} s");
            return delay;
        }

        /// <summary>
        /// Binary-coded decimal of a calendar byte, for example 0x23 gives 23.
        /// </summary>
        public static int GetCalBCDValue(byte value) => (value >> 4) * 10 + (value & 0x0F);

        public static byte SetCalBCDValue(int value) => (byte)(((value / 10) << 4) | (value % 10));

        #endregion

        #region Format

        public static string GetPrecisionStringFormat(int precision) => ChannelParser.GetPrecisionStringFormat(precision);

        public static string FormatReading(double value, string displayPattern) => DeviceSensors.FormatReading(value, displayPattern);

        /// <summary>
        /// Number of digits after the decimal point of a display pattern such as "#0.00".
        /// </summary>
        public static int GetDecimalPointsAllowed(this string displayPattern)
        {
            if (string.IsNullOrEmpty(displayPattern))
                return 0;
            var index = displayPattern.IndexOf('.');
            return index < 0 ? 0 : displayPattern.Length - index - 1;
        }

        /// <summary>
        /// Parses a number written with either '.' or ',' as decimal mark.
        /// </summary>
        public static double GetCorrectDoubleValueForString(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return 0;
            return double.Parse(value.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A temperature precision (a step in °C) as the same step in °F.
        /// </summary>
        public static double ConvertToUsPrecision(double precision) => precision * 9.0 / 5.0;

        /// <summary>
        /// The value in the unit of the measurement system, formatted with the unit's display
        /// pattern; isConversionRequired converts an SI value to US units first.
        /// </summary>
        public static string GetMeasurementDisplayValue(IUnit unit, double value, bool isUSUnits, bool isConversionRequired = false)
        {
            if (unit == null)
                return value.ToString(CultureInfo.CurrentCulture);
            var displayValue = isUSUnits && isConversionRequired ? unit.ToUS(value) : value;
            var unitText = isUSUnits ? unit.USUnit : unit.SIUnit;
            return $"{DeviceSensors.FormatReading(displayValue, unit.DisplayPattern)} {unitText}".Trim();
        }

        /// <summary>
        /// Latitude and longitude as degrees, minutes and seconds with their directions, for
        /// example 41°39'25.2"N 70°37'1.1"W.
        /// </summary>
        public static string ConvertLocationInformationToDegreesMinutesSecondsAndDirection(double? latitude, double? longitude)
        {
            if (latitude == null || longitude == null)
                return string.Empty;
            return $"{ToDegreesMinutesSeconds(latitude.Value)}{(latitude >= 0 ? "N" : "S")} {ToDegreesMinutesSeconds(longitude.Value)}{(longitude >= 0 ? "E" : "W")}";
        }

        private static string ToDegreesMinutesSeconds(double value)
        {
            value = Math.Abs(value);
            int degrees = (int)value;
            double minutesValue = (value - degrees) * 60;
            int minutes = (int)minutesValue;
            double seconds = (minutesValue - minutes) * 60;
            return string.Format(CultureInfo.InvariantCulture, "{0}°{1}'{2:0.0}\"", degrees, minutes, seconds);
        }

        /// <summary>
        /// The signal strength in dBm as a percentage: -100 dBm and below give 0, -50 dBm and above
        /// give 100, linear between.
        /// </summary>
        public static short RSSIToPercentage(int rssi) => (short)Math.Max(0, Math.Min(100, 2 * (rssi + 100)));

        /// <summary>
        /// What the command-line parser of DevTools accepts for a value of this type.
        /// </summary>
        public static string GetParameterTypeInfo(this PropertyValueType propertyValueType)
        {
            switch (propertyValueType)
            {
                case PropertyValueType.Byte: return "Byte 0 to 255";
                case PropertyValueType.SByte: return "SByte -128 to 127";
                case PropertyValueType.Int16: return "Int16 -32768 to 32767";
                case PropertyValueType.UInt16: return "UInt16 0 to 65535";
                case PropertyValueType.Int32: return "Int32 -2147483648 to 2147483647";
                case PropertyValueType.UInt32: return "UInt32 0 to 4294967295";
                case PropertyValueType.Int64: return "Int64";
                case PropertyValueType.UInt64: return "UInt64";
                case PropertyValueType.Float32: return "Float32, '.' as decimal mark";
                case PropertyValueType.Float64: return "Float64, '.' as decimal mark";
                case PropertyValueType.Boolean: return "Boolean true/false";
                case PropertyValueType.String: return "String";
                case PropertyValueType.ByteStream: return "ByteStream, hex digits e.g. 0A1B";
                case PropertyValueType.DateTime: return "DateTime MM/dd/yyyy";
                case PropertyValueType.Int32Array: return "Int32Array, comma-separated e.g. 1,2,3";
                case PropertyValueType.Enum: return "Enum, name or number";
                default: return propertyValueType.ToString();
            }
        }

        /// <summary>
        /// A sampling interval in seconds as its non-zero hours, minutes and seconds parts, for
        /// example 90 gives "1 Minutes 30 Seconds", the form the data file's configuration
        /// information uses.
        /// </summary>
        public static string FormatSamplingInterval(long seconds)
        {
            var resourceService = NorsaFen.Current.GetInstance<IResourceService>();
            var ts = TimeSpan.FromSeconds(seconds);
            var sb = new StringBuilder();
            if (ts.Hours > 0) sb.Append(ts.Hours + " " + resourceService.GetResourceString(ResourceKey.LabelHour.ToString()) + " ");
            if (ts.Minutes > 0) sb.Append(ts.Minutes + " " + resourceService.GetResourceString(ResourceKey.LabelMinutes.ToString()) + " ");
            if (ts.Seconds > 0) sb.Append(ts.Seconds + " " + resourceService.GetResourceString(ResourceKey.LabelSeconds.ToString()) + " ");
            return sb.ToString().Trim();
        }

        #endregion

        #region Calculations

        /// <summary>
        /// The whole divisors of value in ascending order, for example 1, 2, 3, 4, 6 and 12 for 12.
        /// </summary>
        public static Collection<long> Factors(long value)
        {
            var factors = new Collection<long>();
            for (long i = 1; i <= value; i++)
            {
                if (value % i == 0)
                    factors.Add(i);
            }
            return factors;
        }

        public static double CalculateStandardDeviation(IList<double> values)
        {
            if (values == null || values.Count == 0)
                return 0;
            var average = values.Average();
            return Math.Sqrt(values.Sum(v => (v - average) * (v - average)) / values.Count);
        }

        /// <summary>
        /// Temperature in °C of a thermistor reading of fullRaw counts, with bias resistor RB and
        /// network resistor RM: the sensors' own conversion.
        /// </summary>
        public static double TempC(double raw, double fullRaw, double RB, double RM) => Sensors.DeviceSensors.TempC(raw, fullRaw, RB, RM);

        /// <summary>
        /// Gain of a DO percent-saturation calibration: the expected saturation at the
        /// calibration pressure (100 % at 101.325 kPa) over the span of the measured values. A low
        /// value of -1 marks a one-point calibration, as in the U26 calibration: the stored offset
        /// is kept and added to the measured value instead.
        /// </summary>
        public static double CalculateGain(double temperature, double measured100, double measuredLow, double barometricPressure, double previousOffset)
        {
            var expected100 = barometricPressure > 0 ? 100.0 * barometricPressure / 101.325 : 100.0;
            if (measuredLow == -1)
                return expected100 / (measured100 + previousOffset);
            if (measured100 == measuredLow)
                return 0;
            return expected100 / (measured100 - measuredLow);
        }

        /// <summary>
        /// Offset that maps the low calibration point to zero with the given gain; a one-point
        /// calibration (low value -1) keeps the stored offset.
        /// </summary>
        public static double CalculateOffset(double gain, double previousOffset, double measuredLow) => measuredLow == -1 ? previousOffset : -1.0 * gain * measuredLow;

        /// <summary>
        /// Bits a UX90 pulse or state channel needs for one logging interval: enough to hold the
        /// most counts the interval can see. Raw pulse counts at the maximum pulse frequency the
        /// user sets; the other sensors at the frequency of their sensor table entry. A state
        /// sensor (frequency 0) logs its state alone, in one bit. For example, 60 s of raw pulse
        /// at 50 Hz is up to 3000 counts, 12 bits.
        /// </summary>
        public static int CalculateBitSize(double loggingIntervalSeconds, short sensorId, double maximumPulseFrequency)
        {
            var frequency = sensorId == SensorSpec.aRAW_PULSE ? maximumPulseFrequency : SensorSpec.BySID(sensorId)?.Frequency ?? 0;
            var maxCount = (long)Math.Ceiling(loggingIntervalSeconds * frequency);
            var bitSize = 1;
            while ((maxCount >> bitSize) > 0)
                bitSize++;
            return bitSize;
        }

        /// <summary>
        /// How long a USB logger logs before its memory is full: the device size minus 1000 bytes,
        /// in bits, over the bits per sample of the enabled channels (the capacity the data file
        /// information reports), times the logging interval. When the logger wraps, the flash page
        /// that is erased to make room is lost, so the shortest span is one page less.
        /// </summary>
        public static (TimeSpan min, TimeSpan max) CalculateLoggingDuration(IDevice device)
        {
            var bitSize = 0;
            foreach (var channel in device.Properties.Channels.Select(c => c.Value))
            {
                if (channel.IsConfigurable && channel.IsLoggingEnabled)
                    bitSize += channel is Common.Sensors.UX90Channel ux90Channel ? ux90Channel.ChannelBitSize : channel.ChannelSpec.DataBitSize;
            }
            bitSize = bitSize == 0 ? 1 : bitSize;
            var memoryBits = (long)(device.Properties.DeviceSize.Value - 1000) * 8;
            var interval = device.Properties.LoggingInterval.Value;
            var max = TimeSpan.FromSeconds(memoryBits / bitSize * interval.TotalSeconds);
            if (device.Properties.LoggingMode?.Value != Devices.Configuration.LoggingMode.WrapWhenFull)
                return (max, max);
            var pageBits = (device.Properties.FLPSize?.Value ?? 0) * 8;
            var min = TimeSpan.FromSeconds((memoryBits - pageBits) / bitSize * interval.TotalSeconds);
            return (min, max);
        }

        #endregion

        #region Channels and properties

        /// <summary>
        /// Adds the property to the device under its name, replacing one of the same name.
        /// </summary>
        public static void AddToProperties(this IDevice device, IDeviceProperty deviceProperty)
        {
            device[deviceProperty.PropertyName] = deviceProperty;
        }

        /// <summary>
        /// The group (axis) of a derived channel that cannot be configured: the ordinal and name of
        /// the first channel it depends on, or its own when it depends on none on the device.
        /// </summary>
        public static Tuple<int, string> GetGroupIdForDerivedAndNonConfigurableChannel(IDevice device, IChannel channel)
        {
            var sourceOrdinal = channel.DependentOn?.FirstOrDefault() ?? 0;
            var source = device.Properties.Channels.Select(c => c.Value).FirstOrDefault(c => c.Ordinal == sourceOrdinal);
            return source == null
                ? Tuple.Create((int)channel.Ordinal, channel.ChannelName)
                : Tuple.Create((int)source.Ordinal, source.ChannelName);
        }

        public static List<IChannel> GetOrderedChannelsByOrdinal(this IEnumerable<IDeviceProperty<IChannel>> channels) => channels.Select(c => c.Value).OrderBy(c => c.Ordinal).ToList();

        /// <summary>
        /// The sensor port and channel whose ordinal is channelOrdinal; a channel whose port is
        /// unknown comes back with a null port.
        /// </summary>
        public static (ISensorPort, IChannel) GetSensorPortAndChannelByOrdinal(this Device device, ILogger logger, int channelOrdinal)
        {
            var channel = device.Properties.Channels.Select(c => c.Value).FirstOrDefault(c => c.Ordinal == channelOrdinal);
            if (channel == null)
            {
                logger?.Debug($"GetSensorPortAndChannelByOrdinal: no channel with ordinal {channelOrdinal}");
                return (null, null);
            }
            var sensorPort = string.IsNullOrEmpty(channel.SensorPort) ? null : device.Properties.SensorPort(channel)?.Value;
            return (sensorPort, channel);
        }

        /// <summary>
        /// A new channel for the named sensor of the model, from the sensor table. A model whose
        /// channels sit in fixed slots has no entry by sensor name: it gets a bare channel, which
        /// the caller fills in from the slot.
        /// </summary>
        public static IChannel CreateChannel(string sensorName, short modelNumber)
        {
            (ISensorSpec sensorSpec, IChannelSpec channelSpec, Sensors.Xfers.IXfer xfer) = (null, null, null);
            // The UX90 and UX120 loggers keep their own channel settings in their own channel class;
            // a UX90's battery is no port: a plain channel, as its live reading and configuring take it.
            var channel = IsUX90Logger(modelNumber) && SensorSpec.SensorSpecs.FirstOrDefault(s => s.SensorName == sensorName)?.SensorType != SensorType.Battery ? new Common.Sensors.UX90Channel() : IsUX120Logger(modelNumber) ? new Common.Sensors.UX120Channel() : new Channel();
            try
            {
                (sensorSpec, channelSpec, xfer) = SensorTable.Instance[(modelNumber, sensorName)];
            }
            catch (KeyNotFoundException)
            {
                return channel;
            }
            // A sensor whose channel keeps its own settings (water level, conductivity, dissolved
            // oxygen) gets its channel class, which the parameter reads and calibrations fill in.
            if (channel.GetType() == typeof(Channel))
            {
                channel = sensorSpec?.SensorType switch
                {
                    SensorType.WaterDepth => new WaterLevelChannel(),
                    SensorType.Conductivity => new ElectricalConductivityChannel(),
                    SensorType.SpecificConductivity => new SpecficConductivityChannel(),
                    SensorType.TotalDissolvableSolids => new TDSChannel(),
                    SensorType.DissolvedOxygen or SensorType.DOFreshwater => new DOChannel(),
                    _ => channel
                };
            }
            channel.SensorSpec = sensorSpec;
            channel.ChannelSpec = channelSpec;
            channel.Xfer = xfer;
            channel.ConfiguredSensorId = sensorSpec?.SID ?? 0;
            return channel;
        }

        /// <summary>
        /// A copy of the channel whose scaling range is the sensor range of its ordinal: ordinal 1
        /// takes range 0, ordinal 2 range 1 and so on; an ordinal past the sensor's ranges takes
        /// range 0.
        /// </summary>
        public static IChannel UpdateScalingRangeByOrdinal(IChannel channel)
        {
            var updated = (Channel)channel.Clone();
            var rangeCount = channel.SensorSpec?.SensorRanges?.Length ?? 0;
            updated.ScalingRange = channel.Ordinal >= 1 && channel.Ordinal <= rangeCount ? channel.Ordinal - 1 : 0;
            return updated;
        }

        /// <summary>
        /// Adds a derived data-assistant channel (energy, average power, cost or pulse scaling)
        /// computed from the source channel.
        /// </summary>
        public static void AddKwhPulseDAChannel(Device device, IChannel sourceChannel, string observation, int channelId, string seriesName, TransferType transferType, KwhScalingAssistantModel kwhScalingAssistantModel = null, PulseScalingAssistantModel pulsescalingAssistantModel = null)
        {
            var channel = (Channel)sourceChannel.Clone();
            channel.ChannelId = channelId;
            channel.Ordinal = (byte)channelId;
            channel.Param = observation;
            channel.SeriesName = seriesName;
            channel.IsDerived = true;
            channel.IsConfigurable = false;
            channel.DependentOn = new[] { (int)sourceChannel.Ordinal };
            channel.Xfer = new PhoenixAnalogXfer(transferType, device.Properties.LoggingInterval.Value, kwhScalingAssistantModel, pulsescalingAssistantModel);
            AddToProperties(device, DevicePropertyBuilder.Build<IChannel>($"Channel{channelId}", channel));
        }

        public static ReadingValueType GetReadingValueType(this ISensorSpec sensorSpec, double reading, short modelNumber, int scalingRange = 0)
        {
            if (double.IsNaN(reading))
                return ReadingValueType.NaN;
            if (sensorSpec == null || sensorSpec.SID == kSENSOR_ANALOG_ERROR_SID)
                return ReadingValueType.Error;
            if (sensorSpec.SID == kSENSOR_ANALOG_OPEN_SID)
                return ReadingValueType.Open;
            if (reading == kSENSOR_REMOVED_DISPLAY_VALUE)
                return ReadingValueType.Invalid;
            return ReadingValueType.Valid;
        }

        /// <summary>
        /// The name of a channel as its column headers show it: series name or channel name, then
        /// the unit, then the sensor model and serial number of an M-Bus port.
        /// </summary>
        public static string GetChannelAsName(IDevice device, IParsedChannel channel, bool isUSUnits = false, bool includeUnit = true, bool includeSensor = true, bool includeSerialNumber = false)
        {
            var associated = channel.AssociatedChannel;
            var name = string.IsNullOrEmpty(channel.ChannelName) ? channel.SensorName : channel.ChannelName;
            if (associated != null && associated.IsCustomScaling && !string.IsNullOrEmpty(associated.SeriesName))
            {
                name = string.IsNullOrEmpty(channel.ChannelName) ? associated.SeriesName : $"{channel.ChannelName} - {associated.SeriesName}";
            }

            if (includeUnit && associated != null)
            {
                var unit = associated.IsCustomScaling && !string.IsNullOrWhiteSpace(associated.CustomUnit)
                    ? associated.CustomUnit
                    : (isUSUnits ? associated.Unit?.USUnit : associated.Unit?.SIUnit);
                if (!string.IsNullOrWhiteSpace(unit))
                    name += $" ({unit.Trim()})";
            }

            if ((includeSensor || includeSerialNumber) && associated != null && device is Device onsetDevice && !string.IsNullOrEmpty(associated.SensorPort))
            {
                var sensorPort = onsetDevice.Properties.SensorPort(associated)?.Value;
                if (sensorPort != null && sensorPort.PortType == SensorPortType.MBUS && sensorPort.ConnectedSensor != null)
                {
                    name += includeSerialNumber
                        ? $" ({GetSensorModelName(sensorPort)} {sensorPort.ConnectedSensor.SerialNumber})"
                        : $" ({GetSensorModelName(sensorPort)})";
                }
            }

            return name;
        }

        public static string GetSensorModelName(ISensorPort sensorPort) => ModelNameFromNumber(sensorPort.ConnectedSensor?.ModelNumber ?? 0);

        /// <summary>
        /// Only interchangeable sensor ids (not 0 and not the analog open, generic and error
        /// ids) are valid.
        /// </summary>
        public static bool IsValidSensor(short sensorId) => sensorId > 0 && sensorId != kSENSOR_ANALOG_OPEN_SID && sensorId != kSENSOR_ANALOG_GENERIC_SID && sensorId != kSENSOR_ANALOG_ERROR_SID;

        /// <summary>
        /// Sensor ids an input configured for sensorId accepts, from the SensorSpec catalogue; an
        /// input without a list there accepts its own sensor only.
        /// </summary>
        public static int[] CompatibleSensorList(short sensorId) => SensorSpec.SupportedSensors.TryGetValue(sensorId, out var sensorIds) ? sensorIds : new[] { (int)sensorId };

        public static (string, string) GetSensorMeasurementTypeAndProductTypeBySID(int sid, ISensorSpec sensorSpec = null)
        {
            var spec = sensorSpec ?? SensorSpec.BySID((short)sid);
            return (spec?.MeasurementType.ToString() ?? string.Empty, spec?.ProductCode ?? string.Empty);
        }

        /// <summary>
        /// The device model's own variant of a sensor spec: of the entries equal to spec (same SID,
        /// sensor type and measurement type, e.g. TempSensor22 and TempSensor22_32bit), the one the
        /// sensor table lists for the model. A model with no such entry keeps spec.
        /// </summary>
        public static ISensorSpec GetSensorSpec(this IDevice device, ISensorSpec spec)
        {
            foreach (var variant in SensorSpec.SensorSpecs.Where(s => s.Equals(spec)))
            {
                try
                {
                    return SensorTable.Instance[(device.Properties.ModelNumber.Value, variant.SensorName)].SensorSpec;
                }
                catch (KeyNotFoundException)
                {
                }
            }
            return spec;
        }

        /// <summary>
        /// Data source text of a kWh assistant channel: the series it was made from, then the
        /// parameter lines the assistant shows (transducer, CT size, scaling factor and, with usage
        /// cost on, the cost).
        /// </summary>
        public static string GenerateKwhChannelSource(KwhScalingAssistantModel model, string sensorName)
        {
            var lines = new List<string> { sensorName, model.EnergyTransducerParameter, model.CTSizeParameter, model.ScalingFactorParameter };
            if (model.IsUsageCostEnabled)
                lines.Add(model.UsageCostParameter);
            return string.Join("\n", lines.Where(l => !string.IsNullOrEmpty(l)));
        }

        /// <summary>
        /// Data source text of a pulse scaling assistant channel: the raw series it scales and the
        /// scaling, e.g. "1 count = 0.5 L".
        /// </summary>
        public static string GeneratePulseChannelSource(PulseScalingAssistantModel model) =>
            string.Join("\n", new[] { model.SelectedRawSeries, model.PulseScalingParameterValue }.Where(l => !string.IsNullOrEmpty(l)));

        #endregion

        #region Header

        /// <summary>
        /// Parses JSON text into plain objects: an object becomes a Dictionary&lt;string,
        /// object&gt;, an array a List&lt;object&gt;, and a value its string, number, bool or null.
        /// </summary>
        public static Dictionary<string, object> ParseDictionary(string json) => (Dictionary<string, object>)ToPlainObject(JToken.Parse(json));

        private static object ToPlainObject(JToken token)
        {
            switch (token)
            {
                case JObject jsonObject:
                    return jsonObject.Properties().ToDictionary(p => p.Name, p => ToPlainObject(p.Value));
                case JArray jsonArray:
                    return jsonArray.Select(ToPlainObject).ToList();
                case JValue jsonValue:
                    return jsonValue.Value;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The state of a logger header from its first four bytes and its length.
        /// </summary>
        public static HeaderState IsValidHeader(byte[] data, int headerSize)
        {
            if (data == null || data.Length < 4)
                return HeaderState.Corrupt;
            var marker = (uint)ConvertToLong(data, 0, 4);
            switch (marker)
            {
                case kMFG_IN_HEADER:
                    return HeaderState.MFG;
                case kFWUP_IN_HEADER:
                case kLOAD_IN_HEADER:
                    return HeaderState.FWUpdate;
                case kHOBO_IN_HEADER:
                case kHFBF_IN_HEADER:
                case kNIST_IN_HEADER:
                    return data.Length < headerSize ? HeaderState.Partial : HeaderState.Valid;
                default:
                    return HeaderState.Corrupt;
            }
        }

        /// <summary>
        /// The EEPROM calibration block of a USB logger: crystal calibration (2 bytes), calibration
        /// date (4 bytes, seconds since the iOS reference date), temperature trim (2 bytes), then
        /// one coefficient group of six floats per channel (ten on a conductivity logger). An erased
        /// (all 0xFF) or empty block gives null.
        /// </summary>
        public static IEEPROMData ParseForEEPROMData(byte[] data, short modelNumber)
        {
            if (data == null || data.Length < 8 || data.All(b => b == 0xFF))
                return null;
            int coefficientBytes = (RequiresEEPromDataForConductivity(modelNumber) ? 10 : 6) * sizeof(float);
            var channels = new List<IEEPROMChannel>();
            for (int offset = 8, group = 0; offset + coefficientBytes <= data.Length; offset += coefficientBytes, group++)
            {
                var calib = data.Skip(offset).Take(coefficientBytes).ToArray();
                if (calib.All(b => b == 0xFF))
                    break;
                channels.Add(new EEPROMChannel { GroupIndex = group, ChannelCalib = calib });
            }
            return new EEPROMData
            {
                CrystalCalib = (short)ConvertToLong(data, 0, 2),
                CalibrationDate = DateForIntervalSinceIOSReference((uint)ConvertToLong(data, 2, 4)),
                TemperatureTrim = (short)ConvertToLong(data, 6, 2),
                Channels = channels,
                EEPROMSerialString = string.Empty,
                // The 8 bytes of phase calibration that a conductivity logger's header carries
                PhaseCalib = new byte[8],
            };
        }

        #endregion
    }
}
