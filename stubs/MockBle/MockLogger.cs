// Device stand-in (MockBle): one simulated logger, answering the app's commands from its own state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices.Mock;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;
using Google.Protobuf;

namespace MockBle
{
    /// <summary>
    /// One simulated logger: its memory (the header that configuration writes, then the data it
    /// logs), its logging state, its clock, its password and the settings that commands give it.
    /// While logging it makes a reading from each of its sensors every interval and writes them
    /// into memory the way the data parser reads them: the enabled channels in ordinal order, each
    /// raw value in its channel's bit size, most significant bit first. A logger that the mock
    /// scanner advertises puts its state into that advertisement.
    /// </summary>
    public class MockLogger
    {
        // Status flag bits of STATUS64, as MXLoggerStatus reads them
        private const byte SF_LOGG = 2;
        private const byte SF_DLAY = 4;
        private const byte SF_WAIT = 8;
        private const byte SF_NRDT = 16;

        /// <summary>
        /// The firmware a logger leaves the factory with: its radio version and its interface
        /// (PIC) version, which the header reports in TAG_USB_VERSION and TAG_INTERFACE_FW_VERSION.
        /// </summary>
        private const short FactoryRadioVersion = 2;
        private const short FactoryInterfaceVersion = 10;

        /// <summary>
        /// Header and memory sizes used when the model's definition gives none.
        /// </summary>
        private const int DefaultStartOfData = 4096;
        private const int DefaultDeviceSize = 131072;

        private readonly object _lock = new object();
        private readonly Random _random = new Random();
        private readonly byte[] _memory;
        private readonly int _startOfData;

        /// <summary>
        /// How long the logger keeps showing an alarm (TAG_MAINTAIN_ALARM_MODE), as its model's
        /// definition gives it; 0 (while sensors are beyond their limits) where it gives none.
        /// </summary>
        private readonly byte _maintainVisualAlarm;
        /// <summary>
        /// The model's channels in ordinal order, derived ones included, as the channel mask of
        /// SETCHAN counts them.
        /// </summary>
        private readonly List<IChannel> _channels;

        /// <summary>
        /// The channels to log, by position in _channels, as SETCHAN last set them; null logs every
        /// enabled channel of the definition.
        /// </summary>
        private ushort? _channelMask;

        /// <summary>
        /// Argument bytes of the last setting command of each kind, keyed by command name.
        /// </summary>
        private readonly Dictionary<string, byte[]> _settings = new Dictionary<string, byte[]>();

        private byte _statusFlags;
        private int _dataFilePointer;
        private long _bitsLogged;
        private ushort _interval;
        private int _delay;
        private int _readingsLogged;
        private DateTime _loggingStart;
        private DateTime _launchTime;
        private TimeSpan _clockOffset = TimeSpan.Zero;
        private short _radioVersion = FactoryRadioVersion;
        private short _interfaceVersion = FactoryInterfaceVersion;
        private byte[] _password;
        private byte _firmwareObjectType;
        private readonly Dictionary<byte, List<byte>> _firmwareObjects = new Dictionary<byte, List<byte>>();

        /// <summary>
        /// What the init packet of a secure update, once executed, says of its image: the firmware
        /// version it carries, its size and its SHA-256 hash; null until one is executed.
        /// </summary>
        private (uint Version, int Size, byte[] Hash)? _initCommand;

        /// <summary>
        /// The pH probe's calibration as SETPHCAL and SETPHBUFFER last set it: slope (x 10000),
        /// offset (x -1000) and date, and the buffer readings (mV, temperature, pH) by buffer
        /// (pH 4, 7, 10); a logger that left the factory has slope 1, no offset and date 0.
        /// </summary>
        private ushort _phSlope = 10000;
        private short _phOffset;
        private uint _phDate;
        private readonly byte[][] _phBuffers = { new byte[12], new byte[12], new byte[12] };

        /// <summary>
        /// Alarms: the low and high limits that configuration set per channel (by ordinal - 1),
        /// each a real value or a raw count; the alarm raised per channel (by ordinal - 1); whether the
        /// alarm sounds (audible alarms on) and whether it is sounding now.
        /// </summary>
        private readonly Dictionary<int, (double Limit, bool IsReal)> _lowAlarmLimits = new Dictionary<int, (double, bool)>();
        private readonly Dictionary<int, (double Limit, bool IsReal)> _highAlarmLimits = new Dictionary<int, (double, bool)>();
        private readonly byte[] _alarms = new byte[32];

        /// <summary>
        /// A water-level logger's water parameters as SETWATERPARAMS last set them (reference
        /// water level and water density, each a float as sent), and the calibration of its
        /// pressure sensor: the coefficients by which a raw count becomes psi (offset, temperature,
        /// raw, temperature², raw², temperature x raw), one psi per 1000 counts.
        /// </summary>
        private byte[] _referenceWaterLevel = UtilityMethods.ConvertFloatToBytes(0);
        private byte[] _waterDensity = UtilityMethods.ConvertFloatToBytes(1000);
        private static readonly float[] PressureCoefficients = { 0, 0, 0.001f, 0, 0, 0 };
        private bool _isAudibleAlarmOn;
        private bool _isAlarmChirping;

        /// <summary>
        /// An M-Bus logger's measured channels (0-based ordinal, the SID and name of their sensor)
        /// as its model's channel mapping lists them, and the parameters that SETPARAMS set per
        /// channel (-1 for the logger), each the parameter type and four value bytes as sent. The
        /// PAR sensor leaves the factory with its calibration constant on parameter channel 4.
        /// </summary>
        private readonly List<(byte Ordinal, ushort SID, string SensorName)> _mbusChannels = new List<(byte, ushort, string)>();
        private readonly Dictionary<(short Channel, ushort ID), byte[]> _parameters = new Dictionary<(short, ushort), byte[]>();
        private const short FactoryConstantChannel = 4;
        private const short CalibrationConstantChannel = 5;
        private const short UserFactorChannel = 6;
        private const float FactoryPARConstant = 5.0f;

        /// <summary>
        /// The sensor on an MX801's M-Bus (the logger is configured only with one attached): a
        /// dissolved oxygen sensor, its model, hardware and firmware revisions, and its serial
        /// number, which GETSENSORLIST lists; 0 for other loggers, whose M-Bus holds no sensor
        /// besides the logger's own.
        /// </summary>
        private const short MBusSensorModel = Definitions.MXDO;
        private const short MBusSensorRevision = 21;
        private const short MBusSensorFirmware = 23;
        private readonly uint _mbusSensorSerialNumber;

        /// <summary>
        /// The radio bootloader's state: whether the logger runs it, the image size that DFU start
        /// announced, the image CRC of the init packet and the image bytes received.
        /// </summary>
        private bool _isInBootloader;
        private int _radioImageSize;
        private ushort _radioImageCrc;
        private readonly List<byte> _radioImage = new List<byte>();

        /// <summary>
        /// The device the mock scanner advertises for this logger, the advertisement it sent when
        /// the logger was first connected, and the clock that keeps the advertised state current
        /// while no command comes.
        /// </summary>
        private readonly MockNativeBleDevice _advertiser;
        private readonly byte[] _advertisement;
        private readonly Timer _advertisingTimer;

        public MockLogger(string serialNumber, short modelNumber, ILogger logger, MockNativeBleDevice advertiser = null)
        {
            SerialNumber = serialNumber;
            ModelNumber = modelNumber;

            // The logger is built as its model's definition describes it: header size, memory size
            // and sensors.
            var definition = new JsonPropertyParser(logger).ParseLoggerJsonFile(UtilityMethods.GetModelNumberFromPID(modelNumber), true, false);
            _startOfData = (definition.TryGetValue("StartOfData", out var startOfData) ? (startOfData as IDeviceProperty<int>)?.Value : null) ?? DefaultStartOfData;
            var deviceSize = (definition.TryGetValue("DeviceSize", out var size) ? (size as IDeviceProperty<int>)?.Value : null) ?? DefaultDeviceSize;
            _maintainVisualAlarm = (definition.TryGetValue("MaintainVisualAlarm", out var maintainVisualAlarm) ? (maintainVisualAlarm as IDeviceProperty<byte>)?.Value : null) ?? 0;
            _channels = definition.Values.OfType<IDeviceProperty<IChannel>>().Select(c => c.Value)
                .Where(c => c != null).OrderBy(c => c.Ordinal).ToList();

            if (UtilityMethods.IsMBusLogger(ModelNumber))
            {
                var mappings = new JsonPropertyParser(logger).ParseDynamicSensorMappingJsonFile(ModelNumber.ToString());
                _mbusChannels.AddRange(mappings.Where(m => !m.IsDerived).Select((m, i) => ((byte)i, m.SID, m.SensorName)));
                // It logs its measured channels, each a float, in the order it measures them.
                _channels = _mbusChannels.Select(c =>
                {
                    var (sensorSpec, channelSpec, xfer) = SensorTable.Instance[(ModelNumber, c.SensorName)];
                    return (IChannel)new Channel { SensorSpec = sensorSpec, ChannelSpec = channelSpec, Xfer = xfer, Ordinal = (byte)(c.Ordinal + 1), ChannelEnabled = true, IsLoggingEnabled = true };
                }).ToList();
                SetParameter(FactoryConstantChannel, "PARCalConstant", UtilityMethods.ConvertFloatToBytes(FactoryPARConstant));
                SetParameter(FactoryConstantChannel, "CalibrationEpochTime", UtilityMethods.ConvertUnsignedIntegerToBytes((uint)new DateTimeOffset(2024, 1, 1, 12, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds()));
                SetParameter(FactoryConstantChannel, "SensorSerialNumber", UtilityMethods.ConvertUnsignedIntegerToBytes(uint.Parse(SerialNumber)));
                // The dissolved oxygen sensor has a cap fitted, good for a year: each of its
                // channels reports when the cap expires
                foreach (var (ordinal, _, _) in _mbusChannels.Where(c => c.SensorName is "DOFreshwaterSensor" or "DissolvedOxygenSensor" or "PercentSaturationSensor"))
                    SetParameter(ordinal, "CapExpirationEpochDateTime", UtilityMethods.ConvertUnsignedIntegerToBytes((uint)DateTimeOffset.UtcNow.AddYears(1).ToUnixTimeSeconds()));
                if (ModelNumber == Definitions.MX801)
                    _mbusSensorSerialNumber = uint.Parse(SerialNumber) + 1;
            }

            // Erased memory reads all ones; the header is the one the logger left the factory with.
            _memory = Enumerable.Repeat((byte)0xFF, Math.Max(deviceSize, _startOfData)).ToArray();
            var header = FactoryHeader();
            Array.Copy(header, _memory, Math.Min(header.Length, _startOfData));
            _dataFilePointer = _startOfData;

            _advertiser = advertiser;
            _advertisement = advertiser?.AdvertisementData?.ToArray();
            if (_advertisement != null)
            {
                // The logger is in the state it advertised: a logger seen logging has been
                // logging at its model's interval since it was found.
                _statusFlags = (byte)(_advertisement[StatusOffset(_advertisement)] & (SF_LOGG | SF_DLAY | SF_WAIT | SF_NRDT));
                var loggingInterval = (definition.TryGetValue("LoggingInterval", out var interval) ? (interval as IDeviceProperty<TimeSpan>)?.Value : null) ?? TimeSpan.FromMinutes(1);
                _interval = (ushort)Math.Max(1, loggingInterval.TotalSeconds);
                _loggingStart = Now;
                // Its header holds the launch that started it.
                header = FactoryHeader();
                Array.Copy(header, _memory, Math.Min(header.Length, _startOfData));
                _advertisingTimer = new Timer(_ =>
                {
                    lock (_lock)
                    {
                        LogReadings();
                        Advertise();
                    }
                }, null, 0, 1000);
            }
        }

        /// <summary>
        /// The header of a logger that has not been launched yet: the 'HOBO' mark and the tags that
        /// say what the logger is and how the factory set it (tag number high byte first, a
        /// one-byte length, the value), in the layout that the header tag parser reads.
        /// </summary>
        private byte[] FactoryHeader()
        {
            var header = new List<byte> { (byte)'H', (byte)'O', (byte)'B', (byte)'O' };
            void AddTag(ushort tagNumber, byte[] value)
            {
                header.Add((byte)(tagNumber >> 8));
                header.Add((byte)tagNumber);
                header.Add((byte)value.Length);
                header.AddRange(value);
            }
            AddTag(34829, _startOfData.ConvertIntegerToBytes());                                     // start of data
            AddTag(34818, ModelNumber.ConvertShortToBytes());                                         // model number
            AddTag(34821, System.Text.Encoding.ASCII.GetBytes(UtilityMethods.ModelNameFromNumber(ModelNumber))); // product name
            AddTag(34819, _radioVersion.ConvertShortToBytes());                                       // radio firmware version
            AddTag(35005, _interfaceVersion.ConvertShortToBytes());                                   // interface firmware version
            AddTag(34822, System.Text.Encoding.ASCII.GetBytes(SerialNumber));                         // serial number
            AddTag(34834, 0.ConvertIntegerToBytes());                                                 // time zone offset
            AddTag(34835, new byte[] { 0 });                                                          // daylight saving
            AddTag(34836, System.Text.Encoding.ASCII.GetBytes(TimeZoneInfo.Utc.Id));                  // time zone
            AddTag(34845, _startOfData.ConvertIntegerToBytes());                                     // end of header
            AddTag(34996, new byte[] { 0 });                                                          // logging mode: fixed interval
            AddTag(34995, new byte[] { _maintainVisualAlarm });                                       // visual alarm kept until
            AddTag(35057, new byte[] { 0 });                                                          // upload data enabled
            if ((_statusFlags & (SF_LOGG | SF_DLAY)) != 0)
            {
                // A logger found logging was launched as the SDK's configure launches one: start
                // type (now), start time (the header's time zone, UTC), delay, no wrap, and its
                // interval (an M-Bus logger's is in its interval group)
                AddTag(34999, new byte[] { 0 });                                                      // start type
                AddTag(34823, UtilityMethods.ConvertDateTimeToByteArray(_loggingStart));              // start time
                AddTag(34825, 0.ConvertIntegerToBytes());                                             // delay
                AddTag(34915, new byte[] { 0 });                                                      // wrap
                if (!UtilityMethods.IsMBusLogger(ModelNumber))
                    AddTag(34824, ((int)_interval).ConvertIntegerToBytes());                          // interval (s)
            }
            if (UtilityMethods.IsMBusLogger(ModelNumber))
            {
                // One logging interval for the whole deployment, as an M-Bus logger's interval
                // group gives it: its type (logging), period, points (0: until stopped) and
                // sampling period; the data parser takes the period as the file's interval
                AddTag(34856, new byte[0]);                                                           // interval group
                AddTag(35046, new byte[] { (byte)MBUSMultiRateLoggingType.Logging });                 // interval type
                AddTag(34824, 60.ConvertIntegerToBytes());                                            // period (s)
                AddTag(34857, 0.ConvertIntegerToBytes());                                             // points
                AddTag(34913, 60.ConvertIntegerToBytes());                                            // sampling period (s)
                AddTag(34833, new byte[0]);                                                           // group end
                // Its own sensor port (serial number 0) and measured channels, as the SDK's header
                // writer gives dynamic channels: they are read from the header on connecting
                AddTag(35045, new byte[0]);                                                           // sensor
                AddTag(34952, new byte[0]);                                                           // group start
                AddTag(35022, ((short)0).ConvertShortToBytes());                                      // sensor model
                AddTag(35017, 0.ConvertIntegerToBytes());                                             // sensor serial number
                AddTag(35018, ((short)0).ConvertShortToBytes());                                      // sensor firmware
                AddTag(34833, new byte[0]);                                                           // group end
                if (_mbusSensorSerialNumber != 0)
                {
                    // The sensor on its M-Bus, as the SDK's header writer gives a sensor port
                    AddTag(35045, new byte[0]);                                                       // sensor
                    AddTag(34952, new byte[0]);                                                       // group start
                    AddTag(35022, MBusSensorModel.ConvertShortToBytes());                             // sensor model
                    AddTag(35074, ((short)0).ConvertShortToBytes());                                  // sensor PID
                    AddTag(35017, ((int)_mbusSensorSerialNumber).ConvertIntegerToBytes());            // sensor serial number
                    AddTag(35018, MBusSensorFirmware.ConvertShortToBytes());                          // sensor firmware
                    AddTag(34833, new byte[0]);                                                       // group end
                }
                foreach (var (ordinal, sid, _) in _mbusChannels)
                {
                    AddTag(34838, new byte[0]);                                                       // channel
                    AddTag(34952, new byte[0]);                                                       // group start
                    AddTag(34827, new byte[] { 1 });                                                  // enabled
                    AddTag(34905, new byte[] { (byte)(ordinal + 1) });                                // ordinal
                    AddTag(34828, new byte[] { (byte)(sid >> 8), (byte)sid });                        // sensor ID
                    AddTag(34833, new byte[0]);                                                       // group end
                }
            }
            if (UtilityMethods.IsMX2001(ModelNumber))
            {
                // The channel groups up to the pressure sensor's, which holds its calibration
                foreach (var channel in _channels.TakeWhile(c => c.SensorSpec?.SensorType != SensorType.AbsolutePressure).Append(_channels.First(c => c.SensorSpec?.SensorType == SensorType.AbsolutePressure)))
                {
                    AddTag(34838, new byte[0]);                                                       // channel
                    if (channel.SensorSpec.SensorType == SensorType.AbsolutePressure)
                        AddTag(34865, PressureCoefficients.SelectMany(UtilityMethods.ConvertFloatToBytes).ToArray()); // channel calibration
                    AddTag(34833, new byte[0]);                                                       // group end
                }
            }
            return header.ToArray();
        }

        public string SerialNumber { get; }

        public short ModelNumber { get; }

        public bool IsConnected { get; set; }

        /// <summary>
        /// The pH of the solution that the logger's pH probe is in (a pH 7 buffer unless it is
        /// put into another): its millivolt channel reads the probe's response to it.
        /// </summary>
        public double ProbeSolutionPH { get; set; } = 7.0;

        /// <summary>
        /// The oxygen saturation (%) of the water that an M-Bus logger's dissolved oxygen sensor is
        /// in; 100 is water in balance with air.
        /// </summary>
        public double ProbeOxygenSaturation { get; set; } = 100;

        /// <summary>
        /// The conductivity (µS/cm) of the water that an M-Bus logger's conductivity sensor is in,
        /// as the sensor's factory calibration reads it.
        /// </summary>
        public double ProbeConductivity { get; set; } = 500;

        /// <summary>
        /// Called when the logger drops the link by restarting; the connector sets it on connect.
        /// </summary>
        public Action LinkDropped { get; set; }

        /// <summary>
        /// The logger's clock: host time moved by what SETLOCALTIME set.
        /// </summary>
        private DateTime Now => DateTime.UtcNow + _clockOffset;

        /// <summary>
        /// Answers one command as the logger does: the status and the reply payload, as read from
        /// the command's own bytes; what the command changed is advertised. A command the logger
        /// does not know gets the command-failed status.
        /// </summary>
        public (STATUS_CODES Status, byte[] Payload) Answer(IDeviceCommand command)
        {
            lock (_lock)
            {
                var answer = AnswerCommand(command);
                Advertise();
                return answer;
            }
        }

        protected virtual (STATUS_CODES Status, byte[] Payload) AnswerCommand(IDeviceCommand command)
        {
            lock (_lock)
            {
                LogReadings();
                var arguments = Arguments(command);

                switch (command)
                {
                    // Connect handshake and password
                    case CommandEXCHANGEKEY:
                        var key = new byte[4];
                        _random.NextBytes(key);
                        return Ok(key);
                    case CommandPASSKEY:
                        return Passkey(arguments);

                    // Status, events, alarms and live readings
                    case LorraVex.Commands.CommandSTATUS64:
                        return Ok(Status());
                    case LorraVex.Commands.CommandEVENTST:
                        return Ok(new byte[8]);
                    case CommandGETALARMSTATE:
                        return Ok(new byte[2].Concat(_alarms).ToArray());
                    case CommandCLEARALARM:
                        Array.Clear(_alarms);
                        return Ok();
                    case CommandALARMCHIRP:
                        // 1 turns audible alarms on, 3 stops a sounding alarm; the reply says
                        // whether it sounds
                        if (command.CommandBytes[5] == 1)
                            _isAudibleAlarmOn = true;
                        else if (command.CommandBytes[5] == 3)
                            _isAlarmChirping = false;
                        return Ok(new byte[] { command.CommandByte, command.SubCommandByte, (byte)(_isAlarmChirping ? 1 : 0) });
                    case CommandSETRAWLIMIT:
                        (command.SubCommandByte == 23 ? _lowAlarmLimits : _highAlarmLimits)[command.CommandBytes[5]] = (UtilityMethods.ExtractInteger(command.CommandBytes, 6, 4), false);
                        return Ok();
                    case CommandSETREALLIMIT:
                        (command.SubCommandByte == 26 ? _lowAlarmLimits : _highAlarmLimits)[command.CommandBytes[5]] = (BitConverter.ToSingle(command.CommandBytes.Skip(6).Take(4).Reverse().ToArray(), 0), true);
                        return Ok();
                    case LorraVex.Commands.CommandNEWREAD64:
                        return Ok(new byte[] { 0, _statusFlags }.Concat(LiveReadings()).ToArray());
                    case CommandGETPROP:
                        // No calibration block to report
                        return Ok();

                    // Memory: the header that configuration writes (over an erased one) reads back
                    case CommandDATAREAD:
                        return Ok(Read(UtilityMethods.ExtractInteger(command.CommandBytes, 5, 4), UtilityMethods.ExtractInteger(command.CommandBytes, 9, 4)));
                    case CommandERASEHEADER:
                        Array.Fill(_memory, (byte)0xFF, 0, _startOfData);
                        return Ok();
                    case CommandWRITE:
                    case CommandWRITE12:
                        Write(UtilityMethods.ExtractInteger(command.CommandBytes, 5, 2), command.CommandBytes.Skip(7).ToArray());
                        return Ok();

                    // Clock
                    case CommandSETLOCALTIME:
                        var localSeconds = BitConverter.ToUInt32(command.CommandBytes, 5);
                        _clockOffset = DateTimeOffset.FromUnixTimeSeconds(localSeconds).UtcDateTime - DateTime.UtcNow;
                        return Ok(new byte[4]);

                    // Start, stop, pause and restart logging; readout marks the data read
                    case CommandLAUNCH:
                        Launch((short)UtilityMethods.ExtractInteger(command.CommandBytes, 4, 2), (ushort)UtilityMethods.ExtractInteger(command.CommandBytes, 6, 2), UtilityMethods.ExtractInteger(command.CommandBytes, 8, 3));
                        return Ok();
                    case CommandSTOPLGR:
                        _statusFlags = (byte)(_statusFlags & ~(SF_LOGG | SF_DLAY | SF_WAIT));
                        return Ok();
                    case CommandSTARTSTOPBTN:
                        PauseOrRestart();
                        return Ok();
                    case CommandCLRREAD:
                        _statusFlags = (byte)(_statusFlags & ~SF_NRDT);
                        return Ok();

                    // Settings that configuration and calibration send: kept, so that a later read
                    // of the same setting gives back what was written; the channel mask also says
                    // which sensors are logged
                    case CommandSETCHAN:
                        // A new configuration starts: its alarm settings follow
                        _lowAlarmLimits.Clear();
                        _highAlarmLimits.Clear();
                        _isAudibleAlarmOn = false;
                        _channelMask = (ushort)UtilityMethods.ExtractInteger(command.CommandBytes, 5, 2);
                        _settings[command.CommandName] = arguments;
                        return Ok();
                    case CommandLCDLAUNCH:
                    case CommandDYNAMICSETCHAN:
                    case CommandSETSENS:
                    case CommandSETTEMPUNITS:
                    case CommandWRAP:
                    case CommandSETBITS:
                    case CommandSTOPBTN:
                    case CommandRESTARTBTN:
                    case CommandSETSTLH:
                    case CommandSETLCKO:
                    case CommandSETBUTTONSTARTDELAY:
                    case CommandSETLOGGINGOPTIONS:
                    case CommandSETSAMP:
                    case CommandNEWINTVL:
                    case CommandMULTIRATELOGGING:
                    case CommandADVSTEALTH:
                    case CommandSETWATERDETECT:
                    case CommandSETSTOP:
                    case CommandSETALTITUDE:
                    case CommandSETTRIGGER:
                    case CommandALARMBUTTON:
                    case CommandALARMCHIRPCHANNEL:
                    case CommandSETCOMPASID:
                    case CommandCLRCOMPASID:
                    case CommandSETLCDUNITS:
                    case CommandSETLCDUNITSUS:
                    case CommandSETCONVERPARAM:
                    case CommandSETXFERPARAM:
                    case CommandENABLEAUTOCAL:
                    case CommandENABLEMANUALCAL:
                    case CommandCONTROLPHCAL:
                    case CommandSETCONDUCTIVITYCAL:
                    case CommandSETCONDUCTIVITYBUFFER:
                    case CommandCONTROLCONDUCTIVITYCAL:
                    case CommandPAGELOGGER:
                        _settings[command.CommandName] = arguments;
                        return Ok();
                    case CommandSETPHCAL:
                        _phSlope = (ushort)((command.CommandBytes[5] << 8) | command.CommandBytes[6]);
                        _phOffset = (short)((command.CommandBytes[7] << 8) | command.CommandBytes[8]);
                        _phDate = (uint)UtilityMethods.ExtractInteger(command.CommandBytes, 9, 4);
                        return Ok();
                    case CommandSETPHBUFFER:
                        if (command.CommandBytes[5] > 2)
                            return (STATUS_CODES.STATUS_COMMAND_FAILED, null);
                        _phBuffers[command.CommandBytes[5]] = command.CommandBytes.Skip(6).Take(12).ToArray();
                        return Ok();
                    case CommandGETPHCAL:
                        // Slope, offset and date in the byte order GETPHCAL reads them, then the
                        // three buffers as they were set
                        return Ok(new byte[2].Concat(BitConverter.GetBytes(_phSlope)).Concat(BitConverter.GetBytes(_phOffset))
                            .Concat(BitConverter.GetBytes(_phDate)).Concat(_phBuffers.SelectMany(b => b)).ToArray());
                    case CommandGETCONDUCTIVITYCAL:
                        return Ok(Setting(nameof(CommandSETCONDUCTIVITYCAL)));

                    // Water level: the water parameters and the pressure sensor's calibration
                    case CommandSETWATERPARAMS:
                        _referenceWaterLevel = command.CommandBytes.Skip(6).Take(4).ToArray();
                        _waterDensity = command.CommandBytes.Skip(11).Take(4).ToArray();
                        return Ok();
                    case CommandGETWATERPARAMS:
                        return Ok(new byte[2].Concat(_referenceWaterLevel).Concat(_waterDensity).ToArray());
                    case CommandGETREMSENS:
                        // The pressure sensor: its model, firmware, serial number, calibration
                        // coefficients and calibration date, after the reply's five leading bytes
                        return Ok(new byte[5].Concat(BitConverter.GetBytes((ushort)ModelNumber)).Concat(BitConverter.GetBytes((ushort)1))
                            .Concat(BitConverter.GetBytes(uint.Parse(SerialNumber))).Concat(PressureCoefficients.SelectMany(UtilityMethods.ConvertFloatToBytes))
                            .Concat(BitConverter.GetBytes((uint)UtilityMethods.secondsSinceIOSReference(new DateTime(2024, 1, 1)))).ToArray());

                    // M-Bus: the measurements of the logger's channels, the parameters set per
                    // channel and the channel lock that calibration takes; the sensors on the bus
                    // besides the logger's own (an MX801's one sensor) and their information
                    case CommandCHANNELCONTROL:
                        return Ok(new byte[5]);
                    case CommandGETSENSORLIST:
                        return Ok(_mbusSensorSerialNumber == 0 ? new byte[5] : new byte[] { 0, 0, 0, 0, 1 }.Concat(BitConverter.GetBytes(_mbusSensorSerialNumber)).ToArray());
                    case CommandGETSENSORINFO:
                        return SensorInfo(arguments);
                    case CommandDYNAMICREAD:
                        return Ok(DynamicRead());
                    case CommandRETURNMEASUREMENTS:
                        return Ok(ReturnMeasurement((short)UtilityMethods.ExtractInteger(command.CommandBytes, 7 + command.CommandBytes[6], 2)));
                    case CommandSETPARAMS:
                        if (!UtilityMethods.IsMBusLogger(ModelNumber))
                        {
                            _settings[command.CommandName] = arguments;
                            return Ok();
                        }
                        return Ok(SetParameters(arguments) ? new byte[4] : new byte[] { 0, 0, 0, 1 });
                    case CommandGETPARAMS:
                        return Ok(Parameters(arguments));
                    case CommandRESETPARAMS:
                        var resetChannel = (short)((arguments[0] << 8) | arguments[1]);
                        foreach (var parameter in _parameters.Keys.Where(k => resetChannel == -1 || k.Channel == resetChannel).ToList())
                            _parameters.Remove(parameter);
                        return Ok(new byte[4]);

                    // Developer commands: RESET restarts the logger, which drops the link and comes
                    // back advertising; enumerating its M-Bus, or resetting the sensors on it
                    // (an MX801's keeps its state), it answers with its status alone
                    case CommandRESET:
                        Restart(false);
                        return Ok();
                    case CommandENUMERATEDEVICE:
                    case CommandRESETATTACHEDDEVICE:
                        return Ok();

                    // Firmware update: the secure bootloader keeps the init packet (object type 1)
                    // and the image (type 2) that it is sent, and checks them by offset and CRC
                    case CommandSECURESELECT:
                        _firmwareObjectType = command.SubCommandByte;
                        return Ok();
                    case CommandSECUREDFUCREATE:
                        _firmwareObjectType = command.SubCommandByte;
                        if (_firmwareObjectType == 1)
                            _firmwareObjects.Clear();
                        return Ok();
                    case CommandSECUREWRITE:
                        FirmwareObject().AddRange(arguments);
                        return Ok();
                    case CommandSECURECALCCHECKSUM:
                        var written = FirmwareObject();
                        return Ok(BitConverter.GetBytes((uint)written.Count).Concat(BitConverter.GetBytes(Crc32(written))).ToArray());
                    case CommandSECUREEXECUTE:
                        return SecureExecute();

                    // Radio update: BOOTLOAD restarts the logger into its bootloader, which takes
                    // the image size, the init packet's CRC and the image, acknowledges the bytes
                    // received, checks the image against the CRC, and on activate restarts into
                    // the application if the image checks out (else into the bootloader again)
                    case CommandBOOTLOAD:
                        Restart(true);
                        return Ok();
                    case CommandRADIOV2DFUSTART:
                        _radioImageSize = BitConverter.ToInt32(command.ArgumentBytes, 8);
                        _radioImage.Clear();
                        return Ok();
                    case CommandDFUINITPKT:
                        _radioImageCrc = BitConverter.ToUInt16(command.ArgumentBytes, 12);
                        return Ok();
                    case CommandDFUWRITE:
                        _radioImage.AddRange(command.ArgumentBytes);
                        return Ok(BitConverter.GetBytes((uint)_radioImage.Count));
                    case CommandDFUVALIDATE:
                        return IsRadioImageValid() ? Ok() : (STATUS_CODES.STATUS_COMMAND_FAILED, null);
                    case CommandDFUACTIVATE:
                        Restart(!IsRadioImageValid());
                        return Ok();

                    // Other firmware update packets are taken in
                    case CommandRADIOV1DFUSTART:
                    case CommandDFUCRCINIT:
                    case CommandDFUIMGRCV:
                    case CommandDFUINITPKTCOMPLETE:
                    case CommandDFURECEIPT:
                    case CommandSECURESETPRN:
                    case CommandPDFUQUERYDEVICE:
                    case CommandPDFUPROGDEV:
                    case CommandPDFUVERIFYPROGRAM:
                    case CommandPDFUPROGCOMPLETE:
                    case CommandPDFURESETDEVICE:
                    case CommandBOOTLOADSENSOR:
                        return Ok();

                    default:
                        return (STATUS_CODES.STATUS_COMMAND_FAILED, null);
                }
            }
        }

        /// <summary>
        /// Keeps a parameter of a channel by its name in the SDK's parameter table, as SETPARAMS
        /// sends it.
        /// </summary>
        private void SetParameter(short channel, string name, byte[] value)
        {
            var metadata = ParameterInfo.GetParameterMappings()[name];
            _parameters[(channel, metadata.ID)] = new[] { (byte)metadata.ParameterType }.Concat(value).ToArray();
        }

        /// <summary>
        /// SETPARAMS: the channel (0xFFFF for the logger), the count, then per parameter its ID,
        /// type and four value bytes. A parameter the table does not know, or of another type,
        /// refuses the whole set.
        /// </summary>
        private bool SetParameters(byte[] arguments)
        {
            var channel = (short)((arguments[0] << 8) | arguments[1]);
            var parameters = new List<(ushort ID, byte[] Value)>();
            for (int i = 0, index = 3; i < arguments[2]; i++, index += 7)
            {
                var id = (ushort)((arguments[index] << 8) | arguments[index + 1]);
                var metadata = ParameterInfo.GetParameterMappings().Values.FirstOrDefault(x => x.ID == id);
                if (metadata == null || (byte)metadata.ParameterType != arguments[index + 2] || index + 7 > arguments.Length)
                    return false;
                parameters.Add((id, arguments.Skip(index + 2).Take(5).ToArray()));
            }
            foreach (var (id, value) in parameters)
                _parameters[(channel, id)] = value;

            // The dissolved oxygen sensor's calibration mode: 0xE000 turns it on, 0xE001 takes the
            // calibration written and 0xE002 leaves it; each reports its state in RDOCalState.
            if (_parameters.TryGetValue((channel, ParameterInfo.GetParameterID("RDOCalModeReg")), out var mode) && parameters.Any(p => p.ID == ParameterInfo.GetParameterID("RDOCalModeReg")))
            {
                var state = BitConverter.ToUInt32(mode, 1) == 0xE000 ? ParameterInfo.CalibrationState.CAL_STATE_ON : ParameterInfo.CalibrationState.CAL_STATE_OFF;
                SetParameter(channel, "RDOCalState", UtilityMethods.ConvertUnsignedIntegerToBytes((uint)state));
            }
            return true;
        }

        /// <summary>
        /// GETPARAMS: per parameter asked, its ID (host byte order), whether it is set (2) or not
        /// present (1), its type and its four value bytes, after the reply's four leading bytes.
        /// </summary>
        private byte[] Parameters(byte[] arguments)
        {
            var channel = (short)((arguments[0] << 8) | arguments[1]);
            var reply = new List<byte>(new byte[4]);
            for (int i = 0; i < arguments[2]; i++)
            {
                var id = (ushort)((arguments[3 + 2 * i] << 8) | arguments[4 + 2 * i]);
                var metadata = ParameterInfo.GetParameterMappings().Values.FirstOrDefault(x => x.ID == id);
                reply.AddRange(BitConverter.GetBytes(id));
                if (_parameters.TryGetValue((channel, id), out var value))
                {
                    reply.Add(2);
                    reply.AddRange(value);
                }
                else
                {
                    reply.Add(1);
                    reply.Add((byte)(metadata?.ParameterType ?? 0));
                    reply.AddRange(new byte[4]);
                }
            }
            return reply.ToArray();
        }

        private float? FloatParameter(short channel, string name)
        {
            return _parameters.TryGetValue((channel, ParameterInfo.GetParameterID(name)), out var value) ? UtilityMethods.ConvertToFloat(value, 1) : null;
        }

        /// <summary>
        /// An M-Bus channel's reading now, as its sensor gives it after the calibration that its
        /// parameters hold: temperature round 22 °C; PAR from the sensor's signal times its
        /// calibration constant (the factory's unless one was set) and the user factor; the
        /// conductivity of the water the sensor is in (as its factory calibration reads it)
        /// corrected by the user calibration, and its specific conductance at 25 °C;
        /// water depth round 1.2 m moved by the reference offset; absolute pressure of the air and
        /// about a metre of water (psi), barometric pressure of the air alone; the dissolved oxygen of the water the sensor is in (mg/L,
        /// fresh and salinity-adjusted alike) and its saturation.
        /// </summary>
        private double MBusReading(byte ordinal, string sensorName, DateTime time, bool factoryCalibrated = false)
        {
            var swing = Math.Sin(2 * Math.PI * time.TimeOfDay.TotalSeconds / 86400.0);
            var channel = (short)ordinal;
            switch (sensorName)
            {
                case "TempSensor23_16":
                case "TempSensor22_32bit":
                    return 22 + 3 * swing;
                case "AbsolutePressureSensor2B_32bit":
                    // The air above and about a metre of water over the sensor (psi)
                    return 14.7 + 1.42 + 0.05 * swing;
                case "BarometricPressureSensor2C_32bit":
                    // The air (psi)
                    return 14.7 + 0.05 * swing;
                case "PARSensorSpec":
                    var constant = FloatParameter(CalibrationConstantChannel, "PARCalConstant") ?? FloatParameter(FactoryConstantChannel, "PARCalConstant") ?? FactoryPARConstant;
                    return (160 + 5 * swing) * constant * (FloatParameter(UserFactorChannel, "PARUserFactor") ?? 1);
                case "ConductivitySensor51":
                    return Conductivity(channel, ProbeConductivity, factoryCalibrated);
                case "SpecificConductivitySensor":
                    // The sensor's conductivity compensated to 25 °C at 1.91 %/°C
                    var conductivityChannel = _mbusChannels.First(c => c.SensorName == "ConductivitySensor51").Ordinal;
                    return Conductivity(conductivityChannel, ProbeConductivity, false) * 100 / (100 + 1.91 * (22 + 3 * swing - 25));
                case "WaterDepthSensor2E":
                    return 1.2 + 0.01 * swing + (FloatParameter(channel, "WaterLevelReferenceOffset") ?? 0);
                case "DOFreshwaterSensor":
                case "DissolvedOxygenSensor":
                    return DissolvedOxygen(22 + 3 * swing);
                case "PercentSaturationSensor":
                    return DissolvedOxygen(22 + 3 * swing) * 100 / SaturatedOxygen(22 + 3 * swing);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The conductivity that the factory calibration gives, corrected by the user calibration
        /// points that the channel's parameters hold: the line through the first two points'
        /// measured and expected values, or the ratio of the first alone.
        /// </summary>
        private double Conductivity(short channel, double factoryCalibrated, bool factoryOnly)
        {
            var (measured0, expected0) = (FloatParameter(channel, "ECMeasuredPoint0"), FloatParameter(channel, "ECExpectedPoint0"));
            var (measured1, expected1) = (FloatParameter(channel, "ECMeasuredPoint1"), FloatParameter(channel, "ECExpectedPoint1"));
            if (factoryOnly || measured0 == null || expected0 == null || measured0 == 0)
                return factoryCalibrated;
            if (measured1 == null || expected1 == null || measured1 == measured0)
                return factoryCalibrated * expected0.Value / measured0.Value;
            return expected0.Value + (factoryCalibrated - measured0.Value) * (expected1.Value - expected0.Value) / (measured1.Value - measured0.Value);
        }

        /// <summary>
        /// Oxygen (mg/L) that fresh water holds at saturation at a temperature (°C), at sea level.
        /// </summary>
        private static double SaturatedOxygen(double temperature)
        {
            return 14.62 - 0.3898 * temperature + 0.006969 * temperature * temperature - 0.00005897 * temperature * temperature * temperature;
        }

        /// <summary>
        /// The dissolved oxygen sensor's reading (mg/L): its sensing element has drifted to 95 % of
        /// the water's oxygen, which it reports as is while its calibration mode is on; otherwise
        /// the calibration its parameters hold corrects it: a concentration calibration's slope
        /// and offset, or a saturation calibration's 100 % point (and 0 % point) taken at its
        /// temperature.
        /// </summary>
        private double DissolvedOxygen(double temperature)
        {
            var channel = (short)_mbusChannels.OrderBy(c => c.SensorName == "DOFreshwaterSensor" ? 0 : 1).First(c => c.SensorName == "DOFreshwaterSensor" || c.SensorName == "DissolvedOxygenSensor").Ordinal;
            var raw = 0.95 * SaturatedOxygen(temperature) * ProbeOxygenSaturation / 100;
            if (_parameters.TryGetValue((channel, ParameterInfo.GetParameterID("RDOCalState")), out var state) && BitConverter.ToUInt32(state, 1) == (uint)ParameterInfo.CalibrationState.CAL_STATE_ON)
                return raw;
            var slope = FloatParameter(channel, "RDOCalConcSlopeReg") ?? 0;
            if (slope != 0)
                return slope * raw + (FloatParameter(channel, "RDOCalConcOffsetReg") ?? 0);
            var measured100 = FloatParameter(channel, "RDOCalPct100DO2Reg") ?? 0;
            if (measured100 > 0)
            {
                var measured0 = FloatParameter(channel, "RDOCalPct0DO2Reg") ?? 0;
                return (raw - measured0) * SaturatedOxygen(FloatParameter(channel, "RDOCalPc100TEMPReg") ?? temperature) / (measured100 - measured0);
            }
            return raw;
        }

        /// <summary>
        /// DYNAMICREAD: after the reply's three leading bytes, a 0 (read), the number of
        /// measurements and a spare byte, one group (type 0: the logger's own channels, serial 0)
        /// holding per channel its 0-based ordinal, its SID and its reading as the bits of a float,
        /// in host byte order as the command reads them.
        /// </summary>
        private byte[] DynamicRead()
        {
            var now = Now;
            var reply = new List<byte> { 0, 0, 0, 0, (byte)_mbusChannels.Count, 0, 0 };
            reply.AddRange(BitConverter.GetBytes(0u));
            reply.Add((byte)_mbusChannels.Count);
            foreach (var (ordinal, sid, sensorName) in _mbusChannels)
            {
                reply.Add(ordinal);
                reply.AddRange(BitConverter.GetBytes(sid));
                reply.AddRange(BitConverter.GetBytes((float)MBusReading(ordinal, sensorName, now)));
            }
            return reply.ToArray();
        }

        /// <summary>
        /// GETSENSORINFO for the sensor whose serial number (most significant byte first) it
        /// names: after the reply's four leading bytes, the model, hardware and firmware revisions
        /// and the job it runs (none), in host byte order as the command reads them, and an empty
        /// 32-byte name; a serial number not on the bus is not supported.
        /// </summary>
        private (STATUS_CODES Status, byte[] Payload) SensorInfo(byte[] arguments)
        {
            if (_mbusSensorSerialNumber == 0 || (uint)UtilityMethods.ExtractInteger(arguments, 0, 4) != _mbusSensorSerialNumber)
                return (STATUS_CODES.STATUS_COMMAND_FAILED, null);
            return Ok(new byte[4].Concat(BitConverter.GetBytes(MBusSensorModel)).Concat(BitConverter.GetBytes(MBusSensorRevision))
                .Concat(BitConverter.GetBytes(MBusSensorFirmware)).Concat(new byte[4]).Concat(new byte[32]).ToArray());
        }

        /// <summary>
        /// RETURNMEASUREMENTS: measurement 7 is the conductivity that the sensor's factory
        /// calibration gives, a float most significant byte first after the status (0); any other
        /// measurement is not supported (status 5).
        /// </summary>
        private byte[] ReturnMeasurement(short measurement)
        {
            var conductivity = _mbusChannels.FirstOrDefault(c => c.SensorName == "ConductivitySensor51");
            if (measurement != 7 || conductivity.SensorName == null)
                return new byte[] { 0, 0, 0, 5 };
            return new byte[] { 0, 0, 0, 0 }.Concat(UtilityMethods.ConvertFloatToBytes((float)MBusReading(conductivity.Ordinal, conductivity.SensorName, Now, true))).ToArray();
        }

        /// <summary>
        /// EXECUTE of the secure bootloader: an init packet (object type 1) is taken when it reads
        /// as an init command; the image (type 2) is executed chunk by chunk, and once it is
        /// whole it is checked against the init command's size and hash. An image that checks
        /// out becomes the logger's application, with the firmware version of its init command;
        /// one that fails is refused and the logger restarts into the application it had.
        /// </summary>
        private (STATUS_CODES, byte[]) SecureExecute()
        {
            if (_firmwareObjectType == 1)
            {
                _initCommand = InitCommand(FirmwareObject().ToArray());
                return _initCommand.HasValue ? Ok() : (STATUS_CODES.STATUS_COMMAND_FAILED, null);
            }
            var image = FirmwareObject();
            if (_initCommand == null || image.Count < _initCommand.Value.Size)
            {
                return _initCommand == null ? (STATUS_CODES.STATUS_COMMAND_FAILED, null) : Ok();
            }
            var hash = _initCommand.Value.Hash;
            var isValid = image.Count == _initCommand.Value.Size
                && (hash == null || SHA256.HashData(image.ToArray()).Reverse().SequenceEqual(hash));
            if (isValid)
            {
                _interfaceVersion = (short)_initCommand.Value.Version;
            }
            _initCommand = null;
            Restart(false);
            return isValid ? Ok() : (STATUS_CODES.STATUS_COMMAND_FAILED, null);
        }

        /// <summary>
        /// The init command of a secure update's init packet (the protocol buffers message of the
        /// radio's secure bootloader: a packet holding a command, plain or signed, whose init
        /// command gives the firmware version in field 1, the application size in field 7 and
        /// the hash in field 8, the hash bytes least significant first). Null when the packet
        /// does not read as one.
        /// </summary>
        private static (uint Version, int Size, byte[] Hash)? InitCommand(byte[] initPacket)
        {
            try
            {
                var packet = MessageFields(initPacket);
                var command = packet.TryGetValue(1, out var plain) ? plain as byte[]
                    : packet.TryGetValue(2, out var signed) ? MessageFields(signed as byte[]).GetValueOrDefault(1) as byte[] : null;
                if (command == null || !(MessageFields(command).GetValueOrDefault(2) is byte[] init))
                {
                    return null;
                }
                var fields = MessageFields(init);
                if (!(fields.GetValueOrDefault(1) is ulong version) || !(fields.GetValueOrDefault(7) is ulong size))
                {
                    return null;
                }
                var hash = fields.GetValueOrDefault(8) is byte[] hashMessage ? MessageFields(hashMessage).GetValueOrDefault(2) as byte[] : null;
                return ((uint)version, (int)size, hash);
            }
            catch (InvalidProtocolBufferException)
            {
                return null;
            }
        }

        /// <summary>
        /// The varint and length-delimited fields of a protocol buffers message, by field number.
        /// </summary>
        private static Dictionary<int, object> MessageFields(byte[] message)
        {
            var fields = new Dictionary<int, object>();
            var input = new CodedInputStream(message ?? new byte[0]);
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (WireFormat.GetTagWireType(tag))
                {
                    case WireFormat.WireType.Varint:
                        fields[WireFormat.GetTagFieldNumber(tag)] = input.ReadUInt64();
                        break;
                    case WireFormat.WireType.LengthDelimited:
                        fields[WireFormat.GetTagFieldNumber(tag)] = input.ReadBytes().ToByteArray();
                        break;
                    default:
                        input.SkipLastField();
                        break;
                }
            }
            return fields;
        }

        /// <summary>
        /// Gives a tag of the header a new value of the same length, where the header holds it.
        /// </summary>
        private void SetHeaderTag(byte[] memory, ushort tagNumber, byte[] value)
        {
            var position = 4;
            while (position + 3 <= _startOfData)
            {
                var number = (ushort)((memory[position] << 8) | memory[position + 1]);
                var length = memory[position + 2];
                if (number == 0xFFFF)
                {
                    return;
                }
                if (number == tagNumber && length == value.Length)
                {
                    Array.Copy(value, 0, memory, position + 3, length);
                    return;
                }
                position += 3 + length;
            }
        }

        /// <summary>
        /// The memory as the logger reports it: its header carries the firmware versions it runs,
        /// whatever header configuration wrote.
        /// </summary>
        private byte[] MemoryWithOwnHeaderTags()
        {
            var memory = (byte[])_memory.Clone();
            SetHeaderTag(memory, 34819, _radioVersion.ConvertShortToBytes());
            SetHeaderTag(memory, 35005, _interfaceVersion.ConvertShortToBytes());
            return memory;
        }

        /// <summary>
        /// The radio image received is as long as DFU start announced and has the init packet's
        /// CRC.
        /// </summary>
        private bool IsRadioImageValid()
        {
            return _radioImage.Count == _radioImageSize
                && UtilityMethods.ComputeCRC16(_radioImage.ToArray(), null) == _radioImageCrc;
        }

        /// <summary>
        /// The logger restarts, into its bootloader or into the application, once its answer is
        /// sent: the link drops.
        /// </summary>
        private void Restart(bool intoBootloader)
        {
            _isInBootloader = intoBootloader;
            var linkDropped = LinkDropped;
            Task.Run(async () =>
            {
                await Task.Delay(100);
                linkDropped?.Invoke();
            });
        }

        /// <summary>
        /// Puts the logger's state into its advertisement where the advertisement parser reads it:
        /// the password lock in bit 0 of the flags byte (offset 7), the status flags (as STATUS64
        /// gives them) in the status byte, which is at offset 9 in the revision 11 and later and
        /// the analog layouts and at offset 12 in the others; an analog packet closes with its
        /// CRC, made anew. The bootloader advertises only the revision, serial and model bytes,
        /// which the parser reads as a recovery packet.
        /// </summary>
        private void Advertise()
        {
            if (_advertisement == null)
            {
                return;
            }
            var data = _advertisement.ToArray();
            if (_isInBootloader)
            {
                data = data.Take(7).ToArray();
            }
            else
            {
                var statusOffset = StatusOffset(data);
                data[7] = (byte)((data[7] & ~1) | (_password != null ? 1 : 0));
                data[statusOffset] = (byte)((data[statusOffset] & 0xE0) | _statusFlags);
                if (IsAnalog)
                {
                    MockNativeBleDevice.UpdateAnalogCrc(data);
                }
            }
            if (!data.SequenceEqual(_advertiser.AdvertisementData ?? new byte[0]))
            {
                _advertiser.AdvertisementData = data;
            }
        }

        private bool IsAnalog => UtilityMethods.IsAnalogLogger(ModelNumber) || UtilityMethods.IsSoilMoisture(ModelNumber);

        private int StatusOffset(byte[] advertisement)
        {
            return IsAnalog || advertisement[0] > 10 ? 9 : 12;
        }

        private static (STATUS_CODES Status, byte[] Payload) Ok(byte[] payload = null)
        {
            return (STATUS_CODES.STATUS_OK, payload ?? new byte[0]);
        }

        /// <summary>
        /// What follows the command and sub-command bytes of the command packet, and the argument
        /// packet if the command has one.
        /// </summary>
        private static byte[] Arguments(IDeviceCommand command)
        {
            // Short command packets (the radio bootloader's) have no bytes after those five.
            var bytes = command.CommandBytes?.Length > 5 ? command.CommandBytes[5..] : new byte[0];
            return bytes.Concat(command.ArgumentBytes ?? new byte[0]).ToArray();
        }

        private byte[] Setting(string commandName)
        {
            return _settings.TryGetValue(commandName, out var value) ? value : new byte[0];
        }

        private List<byte> FirmwareObject()
        {
            if (!_firmwareObjects.TryGetValue(_firmwareObjectType, out var bytes))
            {
                bytes = new List<byte>();
                _firmwareObjects.Add(_firmwareObjectType, bytes);
            }
            return bytes;
        }

        /// <summary>
        /// CRC-32 (IEEE), as the firmware update checks it.
        /// </summary>
        private static uint Crc32(IEnumerable<byte> data)
        {
            uint value = 0xFFFFFFFF;
            foreach (var b in data)
            {
                value ^= b;
                for (int bit = 0; bit < 8; bit++)
                {
                    value = (value & 1) != 0 ? (value >> 1) ^ 0xEDB88320 : value >> 1;
                }
            }
            return ~value;
        }

        /// <summary>
        /// Mode 0 sets the password (none when empty), mode 1 and 2 authenticate: with no password
        /// set any key passes, otherwise the key must match the one set.
        /// </summary>
        private (STATUS_CODES, byte[]) Passkey(byte[] arguments)
        {
            var mode = arguments.Length > 0 ? arguments[0] : (byte)1;
            // The key is sent with a closing zero byte.
            var key = arguments.Skip(1).ToArray();
            if (key.Length > 0 && key[^1] == 0)
                key = key[..^1];
            if (mode == 0)
            {
                _password = key.Length > 0 ? key : null;
                return Ok();
            }
            if (_password == null || _password.SequenceEqual(key))
            {
                return Ok();
            }
            return (STATUS_CODES.STATUS_AUTHENTICATION_FAILED, null);
        }

        /// <summary>
        /// The STATUS64 reply as the command reads it (big-endian fields after two leading bytes):
        /// flags, data file pointer, interval, delay, wrap count, block count and size, alarm
        /// chirp and USB power.
        /// </summary>
        private byte[] Status()
        {
            var status = new byte[23];
            status[2] = _statusFlags;
            Array.Copy(_dataFilePointer.ConvertIntegerToBytes(), 0, status, 3, 4);
            Array.Copy(((int)_interval).ConvertIntegerToBytes(), 2, status, 7, 2);
            Array.Copy(_delay.ConvertIntegerToBytes(), 1, status, 9, 3);
            status[12] = 0;
            Array.Copy(((_dataFilePointer - _startOfData) / 2048).ConvertIntegerToBytes(), 0, status, 13, 4);
            Array.Copy(2048.ConvertIntegerToBytes(), 0, status, 17, 4);
            return status;
        }

        /// <summary>
        /// LAUNCH: data starts at dtfp (the start of data); a delay of 0 waits for the button, 1
        /// starts now, more starts after that many seconds.
        /// </summary>
        private void Launch(short dtfp, ushort interval, int delay)
        {
            // The header and the data of the last launch are erased: the header is written anew
            // after a launch (a stop and launch alone leaves the flash's header erased, as the
            // developer tools' manufacturer header takes it).
            Array.Fill(_memory, (byte)0xFF);
            _dataFilePointer = dtfp > 0 ? dtfp : _startOfData;
            _bitsLogged = 0;
            _readingsLogged = 0;
            _interval = Math.Max((ushort)1, interval);
            _delay = delay;
            _launchTime = Now;
            Array.Clear(_alarms);
            _isAlarmChirping = false;
            _statusFlags = (byte)(_statusFlags & ~(SF_LOGG | SF_DLAY | SF_WAIT | SF_NRDT));
            if (delay == 0)
            {
                _statusFlags |= SF_WAIT;
            }
            else
            {
                _loggingStart = Now.AddSeconds(delay > 1 ? delay : 0);
                _statusFlags |= delay > 1 ? SF_DLAY : SF_LOGG;
            }
        }

        /// <summary>
        /// The start/stop button: a logging logger pauses and waits for a restart; a waiting or
        /// delayed one starts (or restarts) logging from now.
        /// </summary>
        private void PauseOrRestart()
        {
            if ((_statusFlags & SF_LOGG) != 0)
            {
                _statusFlags = (byte)((_statusFlags & ~SF_LOGG) | SF_WAIT);
            }
            else if ((_statusFlags & (SF_WAIT | SF_DLAY)) != 0)
            {
                _loggingStart = Now;
                _readingsLogged = 0;
                _statusFlags = (byte)((_statusFlags & ~(SF_WAIT | SF_DLAY)) | SF_LOGG);
            }
        }

        /// <summary>
        /// Brings the logged data up to the logger's clock: a delayed start begins when due, and
        /// one reading of every sensor is written per interval since logging started, until the
        /// memory is full.
        /// </summary>
        private void LogReadings()
        {
            if ((_statusFlags & SF_DLAY) != 0 && Now >= _loggingStart)
            {
                _statusFlags = (byte)((_statusFlags & ~SF_DLAY) | SF_LOGG);
            }
            var loggedChannels = LoggedChannels();
            if ((_statusFlags & SF_LOGG) == 0 || loggedChannels.Count == 0)
            {
                return;
            }

            var due = (int)((Now - _loggingStart).TotalSeconds / _interval) + 1;
            var sampleBits = loggedChannels.Sum(c => (int)c.ChannelSpec.DataBitSize);
            while (_readingsLogged < due)
            {
                var time = _loggingStart.AddSeconds((double)_readingsLogged * _interval);
                if (!OpenBlockIfDue(loggedChannels[0].ChannelSpec.DataBitSize, sampleBits, time)
                    || (_startOfData * 8L) + _bitsLogged + sampleBits > _memory.Length * 8L)
                {
                    // Memory full: the logger stops.
                    _statusFlags = (byte)(_statusFlags & ~SF_LOGG);
                    return;
                }
                foreach (var channel in loggedChannels)
                {
                    var raw = Reading(channel, time);
                    WriteBits(raw, channel.ChannelSpec.DataBitSize);
                    RaiseAlarm(channel, raw);
                }
                _readingsLogged++;
                _dataFilePointer = _startOfData + (int)((_bitsLogged + 7) / 8);
                _statusFlags |= SF_NRDT;
            }
        }

        /// <summary>
        /// A logger set to wrap (WRAP) writes its data in 4 KB blocks, each opened by its block
        /// event header, which the data parser reads there: the block count, the time from launch
        /// to the block's first reading, the sampling interval, then the header's end. A block is
        /// opened before the first reading, and the next one where the rest of a block can't take
        /// a reading and the end-of-data mark (the erased memory left) that moves the parser on to
        /// the next block. False where memory has no room for another block.
        /// </summary>
        private bool OpenBlockIfDue(int eventFlagBits, int sampleBits, DateTime time)
        {
            const long blockBits = 4096 * 8;
            var used = _bitsLogged % blockBits;
            if (Setting(nameof(CommandWRAP)).FirstOrDefault() == 0
                || (used != 0 && used + sampleBits + eventFlagBits + LorraVex.HOBO.HOBOEvent.EventCodeSize <= blockBits))
            {
                return true;
            }
            var blockStart = used == 0 ? _bitsLogged : _bitsLogged - used + blockBits;
            if ((_startOfData * 8L) + blockStart + blockBits > _memory.Length * 8L)
            {
                return false;
            }
            _bitsLogged = blockStart;
            void WriteEvent(byte subCode, uint temporalOffset, uint data)
            {
                // Event flag (the first channel's bits all ones), extended event, sub-code, then
                // the temporal offset and the data, each as its count of nibbles and the nibbles
                WriteBits(uint.MaxValue >> (32 - eventFlagBits), eventFlagBits);
                WriteBits(14, LorraVex.HOBO.HOBOEvent.EventCodeSize);
                WriteBits(subCode, 8);
                foreach (var value in new[] { temporalOffset, data })
                {
                    var nibbles = value == 0 ? 0 : (32 - System.Numerics.BitOperations.LeadingZeroCount(value) + 3) / 4;
                    WriteBits((uint)nibbles, 4);
                    WriteBits(value, nibbles * 4);
                }
            }
            WriteEvent(0x11, 0, (uint)(blockStart / blockBits) + 1);                                 // block count
            WriteEvent(0x01, (uint)Math.Max(0, Math.Round((time - _launchTime).TotalSeconds)), 0);   // time offset (s)
            WriteEvent(0x10, 0, _interval);                                                          // sample interval
            WriteEvent(0x13, 0, 0);                                                                  // header end
            return true;
        }

        /// <summary>
        /// A reading beyond a limit that configuration set for its channel raises the sensor's
        /// alarm, which sounds where audible alarms are on; the alarm stays until cleared, and
        /// sounds again only when raised again.
        /// </summary>
        private void RaiseAlarm(IChannel channel, uint raw)
        {
            var index = channel.Ordinal - 1;
            bool Beyond(Dictionary<int, (double Limit, bool IsReal)> limits, int sign)
            {
                if (!limits.TryGetValue(index, out var limit))
                    return false;
                var value = limit.IsReal ? channel.Xfer.DataRawToReal((int)raw) : raw;
                return sign * (value - limit.Limit) > 0;
            }
            if (_alarms[index] == 0 && (Beyond(_lowAlarmLimits, -1) || Beyond(_highAlarmLimits, 1)))
            {
                _alarms[index] = 1;
                _isAlarmChirping |= _isAudibleAlarmOn;
            }
        }

        /// <summary>
        /// The channels that a reading is logged for, in ordinal order: those that SETCHAN
        /// enabled, or the definition's enabled ones; derived channels are worked out from the
        /// others when the data is read, and a channel with no sensor has nothing to log.
        /// </summary>
        private List<IChannel> LoggedChannels()
        {
            return _channels.Where((channel, position) => !channel.IsDerived && channel.ChannelSpec != null && channel.SensorSpec != null
                    && (_channelMask.HasValue ? (_channelMask.Value & (1 << position)) != 0 : channel.ChannelEnabled && channel.IsLoggingEnabled))
                .ToList();
        }

        /// <summary>
        /// A sensor's raw reading at a time: temperature swings slowly (one cycle a day) round
        /// 22 °C and humidity round 45 %, each turned into its raw count by the channel's own
        /// converter; a battery reads steady near the top of its range; any other sensor swings
        /// round the middle of its raw range; a pH probe gives the millivolts of its solution at
        /// that temperature. An M-Bus logger's channel logs its reading as the bits of a float.
        /// </summary>
        private uint Reading(IChannel channel, DateTime time)
        {
            if (_mbusChannels.Any())
            {
                return BitConverter.ToUInt32(BitConverter.GetBytes((float)MBusReading((byte)(channel.Ordinal - 1), channel.SensorSpec.SensorName, time)), 0);
            }
            var (low, high) = RawRange(channel);
            var swing = Math.Sin(2 * Math.PI * time.TimeOfDay.TotalSeconds / 86400.0);
            switch (channel.SensorSpec?.SensorType)
            {
                case SensorType.AbsolutePressure:
                    // The air above and about a metre of water over the pressure sensor, in its
                    // counts
                    return (uint)((14.7 + 1.42 + 0.05 * swing) / PressureCoefficients[2]);
                case SensorType.Millivolt:
                    // The probe's Nernst response: 59.16 mV per pH unit at 25 °C, 0 mV at pH 7
                    return RawFor(channel, low, high, (7 - ProbeSolutionPH) * 0.19841 * (22 + 3 * swing + 273.15));
                case SensorType.Battery:
                    return (uint)(low + (long)((high - low) * 0.9));
                case SensorType.Temperature:
                    return RawFor(channel, low, high, 22 + 3 * swing);
                case SensorType.Humidity:
                    return RawFor(channel, low, high, 45 + 10 * swing);
                default:
                    return (uint)(low + (long)((high - low) * (0.5 + 0.2 * swing)));
            }
        }

        /// <summary>
        /// The channel's raw range, lowest count first; a channel without one takes what its bit
        /// size holds, short of all ones (which marks an event).
        /// </summary>
        private static (int Low, int High) RawRange(IChannel channel)
        {
            var spec = channel.ChannelSpec;
            var low = Math.Min(spec.SensorRangeLowRaw, spec.SensorRangeHighRaw);
            var high = Math.Max(spec.SensorRangeLowRaw, spec.SensorRangeHighRaw);
            if (high <= low)
            {
                low = 0;
                high = (int)Math.Min(int.MaxValue, (1L << spec.DataBitSize) - 2);
            }
            return (low, high);
        }

        /// <summary>
        /// The raw count for the value, from the channel's own converter; where the converter
        /// gives no count within the channel's range, the middle of the range.
        /// </summary>
        private static uint RawFor(IChannel channel, int low, int high, double value)
        {
            try
            {
                var raw = channel.Xfer.DataRealToRaw(value);
                if (raw >= low && raw <= high)
                    return (uint)raw;
            }
            catch (Exception)
            {
            }
            return (uint)(low + (high - low) / 2);
        }

        /// <summary>
        /// NEWREAD64: each sensor's reading now, in ordinal order, four bytes each in host byte
        /// order as the command reads them. A battery reads one byte; the water-detect models put
        /// the (dry) water-detect state in four bytes before it, and model 9222 pads it to two.
        /// </summary>
        private byte[] LiveReadings()
        {
            var now = Now;
            var readings = new List<byte>();
            foreach (var channel in _channels.Where(c => !c.IsDerived))
            {
                if (channel.Xfer == null || channel.ChannelSpec == null)
                {
                    // No sensor on this channel: the command skips its four bytes.
                    readings.AddRange(new byte[4]);
                    continue;
                }
                var raw = Reading(channel, now);
                if (channel.SensorSpec?.SensorType == SensorType.Battery)
                {
                    if (ModelNumber == Definitions.MX2203 || ModelNumber == Definitions.MX2204 || ModelNumber == Definitions.MX2501)
                        readings.AddRange(BitConverter.GetBytes(0u));
                    readings.Add((byte)Math.Min(raw, 255));
                    if (ModelNumber == Definitions.MX2001_01)
                        readings.Add(0);
                }
                else
                {
                    readings.AddRange(BitConverter.GetBytes(raw));
                }
            }
            return readings.ToArray();
        }

        private void WriteBits(uint value, int bitCount)
        {
            for (int i = bitCount - 1; i >= 0; i--)
            {
                var bitIndex = (_startOfData * 8L) + _bitsLogged;
                var mask = (byte)(0x80 >> (int)(bitIndex % 8));
                if (((value >> i) & 1) == 1)
                    _memory[bitIndex / 8] |= mask;
                else
                    _memory[bitIndex / 8] &= (byte)~mask;
                _bitsLogged++;
            }
        }

        /// <summary>
        /// Memory from an address, as much as asked and as there is; the header as the logger
        /// reports it.
        /// </summary>
        private byte[] Read(int address, int length)
        {
            if (address < 0 || address >= _memory.Length)
                return new byte[0];
            var memory = address < _startOfData ? MemoryWithOwnHeaderTags() : _memory;
            return memory.Skip(address).Take(Math.Min(length, _memory.Length - address)).ToArray();
        }

        private void Write(int address, byte[] data)
        {
            if (address < 0 || address >= _memory.Length)
                return;
            Array.Copy(data, 0, _memory, address, Math.Min(data.Length, _memory.Length - address));
        }
    }
}
