// Device stand-in (MockBle): one simulated USB logger, answering the SDK's USB commands from its own state.
using System;
using System.Collections.Generic;
using System.Linq;
using LorraVex.Commands;
using LorraVex.Commands.USBCommands;
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace MockBle
{
    /// <summary>
    /// One simulated USB logger: its memory (the header that configuration writes, then the data
    /// it logs), its EEPROM (the calibration block and, on the U26, the sensor cap), its logging
    /// state and the settings that commands give it. While logging it makes a reading from each
    /// of its sensors every interval and writes them into memory the way the data parser reads
    /// them: the enabled channels in ordinal order, each raw value in its channel's bit size, most
    /// significant bit first. It answers each command with the HID report that the SDK's USB
    /// command classes read: the payload bytes after the report id.
    /// </summary>
    public class MockUsbLogger
    {
        // Status flag bits of STATUS and STATUS64, as the commands read them
        private const byte SF_LOGG = 2;
        private const byte SF_DLAY = 4;
        private const byte SF_WAIT = 8;
        private const byte SF_NRDT = 16;

        // Sensor cap state bits of the U26 event status (byte 4 of EVENTST)
        private const byte DO_CAP_UNINITIALIZED = 0x04;
        private const byte DO_CAP_CURRENT = 0x08;

        // EEPROM addresses of the U26 sensor cap: an EEREAD at an "init" address loads that time
        // into the address after it; an EEREAD at the last one initializes the cap.
        private const int CapManufacturedTime = 0xFF10;
        private const int CapStartTime = 0xFF18;
        private const int CapExpireTime = 0xFF20;
        private const int InitializeCap = 0xFF28;

        /// <summary>
        /// Bytes of a full HID report; READ512 takes 512 bytes a command.
        /// </summary>
        private const int ReportSize = 64;
        private const int EepromSize = 256;

        /// <summary>
        /// The firmware a logger leaves the factory with (TAG_USB_VERSION: major version in the
        /// high byte, minor in the low byte).
        /// </summary>
        private const short FactoryFirmwareVersion = 0x0102;

        private readonly object _lock = new object();
        private readonly byte[] _memory;
        private readonly byte[] _eeprom = Enumerable.Repeat((byte)0xFF, EepromSize).ToArray();
        private readonly int _startOfData;
        /// <summary>
        /// The model's channels in ordinal order, as the channel mask of SETCHAN counts them, and
        /// where NEWREAD finds each reading (bit offset in its reply).
        /// </summary>
        private readonly List<IChannel> _channels;
        private readonly Dictionary<int, int> _newReadOffsets;

        private ushort? _channelMask;
        /// <summary>
        /// On the UX loggers: each port's channel type (SETSENS) and the bits it logs an
        /// interval (SETBITS), by ordinal - 1.
        /// </summary>
        private byte[] _channelTypes;
        private byte[] _channelBitSizes;
        private readonly Dictionary<string, byte[]> _settings = new Dictionary<string, byte[]>();

        private byte _statusFlags;
        /// <summary>
        /// Where LAUNCH said the data starts (the header that configuring writes sets its length).
        /// </summary>
        private int _dataStart;
        private int _dataFilePointer;
        private long _bitsLogged;
        private ushort _interval;
        private int _delay;
        private int _readingsLogged;
        private DateTime _loggingStart;

        private DateTime _capManufactured;
        private DateTime? _capStarted;
        private readonly Dictionary<int, DateTime> _capTimesLoaded = new Dictionary<int, DateTime>();

        public MockUsbLogger(string serialNumber, short modelNumber, ILogger logger)
        {
            SerialNumber = serialNumber;
            ModelNumber = modelNumber;

            // The logger is built as its model's definition describes it: header size, memory size
            // and sensors, and where its live readings sit.
            var parser = new JsonPropertyParser(logger);
            var definition = parser.ParseLoggerJsonFile(modelNumber.ToString(), true, false);
            _startOfData = (definition["StartOfData"] as IDeviceProperty<int>).Value;
            _memory = Enumerable.Repeat((byte)0xFF, (definition["DeviceSize"] as IDeviceProperty<int>).Value).ToArray();
            _channels = definition.Values.OfType<IDeviceProperty<IChannel>>().Select(c => c.Value)
                .Where(c => c != null).OrderBy(c => c.Ordinal).ToList();
            _newReadOffsets = parser.ParseUSBMappingJsonFile(modelNumber.ToString()).ToDictionary(m => m.SensorOrdinal, m => m.Offset);

            var header = FactoryHeader();
            Array.Copy(header, _memory, Math.Min(header.Length, _startOfData));
            _dataStart = _dataFilePointer = _startOfData;

            // The factory calibration: each channel's coefficient group is gain 1, offset 0; on
            // the U26 the DO calibration block (written at 12: time, gain, offset) says the same.
            Array.Clear(_eeprom, 0, 8);
            int address = 8;
            foreach (var coefficients in FactoryCoefficients(_channels.Count))
            {
                foreach (var coefficient in coefficients)
                {
                    Array.Copy(UtilityMethods.ConvertFloatToBytes(coefficient), 0, _eeprom, address, 4);
                    address += 4;
                }
            }
            _capManufactured = DateTime.UtcNow.Date.AddMonths(-2);
        }

        /// <summary>
        /// The EEPROM coefficient groups, in the order they are written after the 8 leading bytes:
        /// one group of six a channel, gain 1 and offset 0 (the U26's first group also holds its DO
        /// calibration block's gain 1).
        /// </summary>
        protected virtual IEnumerable<float[]> FactoryCoefficients(int channelCount)
        {
            for (int group = 0; group < channelCount; group++)
            {
                yield return new[] { 1f, 0f, 0f, group == 0 ? 1f : 0f, 0f, 0f };
            }
        }

        /// <summary>
        /// The header of a logger that has not been launched yet: the 'HOBO' mark and the tags that
        /// say what the logger is, in the layout that the header tag parser reads.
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
            AddTag(34819, FactoryFirmwareVersion.ConvertShortToBytes());                              // firmware version
            AddTag(34822, System.Text.Encoding.ASCII.GetBytes(SerialNumber));                         // serial number
            AddTag(34834, 0.ConvertIntegerToBytes());                                                 // time zone offset
            AddTag(34835, new byte[] { 0 });                                                          // daylight saving
            AddTag(34836, System.Text.Encoding.ASCII.GetBytes(TimeZoneInfo.Utc.Id));                  // time zone
            AddTag(34845, _startOfData.ConvertIntegerToBytes());                                     // end of header
            if (ModelNumber.IsUX90Logger())
            {
                // Each channel's block, in ordinal order; a port's holds its channel type (as its
                // definition names it), the LCD's time display and the bits it logs an interval
                // (the battery is no port: its block holds none of these).
                foreach (var channel in _channels.Where(c => c.IsConfigurable || !c.IsDerived))
                {
                    AddTag(34838, new byte[0]);
                    if (channel is LorraVex.Common.Sensors.UX90Channel)
                    {
                        AddTag(0x889B, new[] { (byte)(Enum.TryParse<LorraVex.Abstractions.Sensors.UX90ChannelType>(channel.Type, out var type) ? type : 0) });
                        AddTag(0x88A2, new byte[] { 0 });
                        AddTag(0x8890, new[] { (byte)(channel.ChannelSpec?.DataBitSize ?? 0) });
                    }
                    AddTag(34833, new byte[0]);
                }
            }
            return header.ToArray();
        }

        public string SerialNumber { get; }

        public short ModelNumber { get; }

        public bool IsConnected { get; set; }

        /// <summary>
        /// How often the logger was paged (it beeps each time).
        /// </summary>
        public int Beeps { get; private set; }

        /// <summary>
        /// The EEPROM bytes from an address, as EEREAD gives them.
        /// </summary>
        public byte[] ReadEeprom(int address, int length)
        {
            lock (_lock)
            {
                return _eeprom.Skip(address).Take(length).ToArray();
            }
        }

        /// <summary>
        /// Answers one command as the logger does: the report it sends back, read from the
        /// command's own bytes, as long as the command reads (at least the 8 bytes of a short
        /// report). A command the logger does not know gets no acknowledgement.
        /// </summary>
        public virtual byte[] Answer(IDeviceCommand command)
        {
            return AnswerCommand(command)?.Take(Math.Max(8, command.GetExpectedResponseSize())).ToArray();
        }

        private byte[] AnswerCommand(IDeviceCommand command)
        {
            lock (_lock)
            {
                LogReadings();
                var bytes = command.CommandBytes;

                switch (command)
                {
                    // Connect and status
                    case CommandCONNECT:
                    case CommandBLINK:
                        return Ack(command);
                    case LorraVex.Commands.USBCommands.CommandSTATUS64:
                        return Status64();
                    case CommandSTATUS:
                        return Status();
                    case LorraVex.Commands.USBCommands.CommandEVENTST:
                        return EventStatus();

                    // Live readings
                    case CommandNEWREAD:
                    case LorraVex.Commands.USBCommands.CommandNEWREAD64:
                        return LiveReadings();

                    // Memory: the header that configuration writes reads back, then the data
                    case CommandREAD:
                        return Read(UtilityMethods.ExtractInteger(bytes, 2, 2), ReportSize);
                    case CommandREAD512:
                        return Read(UtilityMethods.ExtractInteger(bytes, 2, 4), 512);
                    case LorraVex.Commands.USBCommands.CommandWRITE:
                        Write(UtilityMethods.ExtractInteger(bytes, 2, 2), bytes.Skip(4).ToArray());
                        return Ack(command);

                    // EEPROM: calibration and the sensor cap
                    case CommandEEREAD:
                        return EepromRead(UtilityMethods.ExtractInteger(bytes, 2, 2));
                    case CommandEEWRITE:
                        Array.Copy(bytes, 4, _eeprom, bytes[3], Math.Min(4, EepromSize - bytes[3]));
                        // EEPROM writes are acknowledged with the command byte.
                        return new byte[] { command.CommandByte, command.CommandByte, command.SubCommandByte };

                    // Start and stop logging; a readout marks the data read
                    case LorraVex.Commands.USBCommands.CommandLAUNCH:
                        Launch((short)UtilityMethods.ExtractInteger(bytes, 1, 2), (ushort)UtilityMethods.ExtractInteger(bytes, 3, 2), UtilityMethods.ExtractInteger(bytes, 5, 3));
                        return Ack(command);
                    case LorraVex.Commands.USBCommands.CommandSTOPLGR:
                        _statusFlags = (byte)(_statusFlags & ~(SF_LOGG | SF_DLAY | SF_WAIT));
                        return Ack(command);
                    case LorraVex.Commands.USBCommands.CommandCLRREAD:
                        _statusFlags = (byte)(_statusFlags & ~SF_NRDT);
                        return Ack(command);

                    // Settings that configuration sends: kept, so that a later read of the same
                    // setting gives back what was written; the channel mask also says which
                    // sensors are logged
                    case LorraVex.Commands.USBCommands.CommandSETCHAN:
                        _channelMask = (ushort)UtilityMethods.ExtractInteger(bytes, 2, 2);
                        _settings[command.CommandName] = bytes.Skip(2).ToArray();
                        return Ack(command);
                    case LorraVex.Commands.USBCommands.CommandSETSENS when ModelNumber.IsUSBPhoenixLogger():
                        _channelTypes = bytes.Skip(1).Take(7).ToArray();
                        _settings[command.CommandName] = bytes.Skip(1).ToArray();
                        return Ack(command);
                    case LorraVex.Commands.USBCommands.CommandSETBITS:
                        _channelBitSizes = bytes.Skip(2).Take(6).ToArray();
                        _settings[command.CommandName] = bytes.Skip(1).ToArray();
                        return Ack(command);
                    case LorraVex.Commands.USBCommands.CommandSETSENS:
                    case LorraVex.Commands.USBCommands.CommandNEWINTVL:
                    case LorraVex.Commands.USBCommands.CommandLCDLAUNCH:
                    case LorraVex.Commands.USBCommands.CommandSETLOGGINGOPTIONS:
                    case LorraVex.Commands.USBCommands.CommandSETSTOP:
                    case LorraVex.Commands.USBCommands.CommandSTOPBTN:
                    case LorraVex.Commands.USBCommands.CommandRESTARTBTN:
                    case LorraVex.Commands.USBCommands.CommandWRAP:
                    case LorraVex.Commands.USBCommands.CommandSETSTLH:
                    case LorraVex.Commands.USBCommands.CommandSETLCKO:
                    case LorraVex.Commands.USBCommands.CommandSETLCDUNITS:
                    case LorraVex.Commands.USBCommands.CommandSETLCDSCALE:
                    case LorraVex.Commands.USBCommands.CommandLOCKOUT:
                        _settings[command.CommandName] = bytes.Skip(1).ToArray();
                        return Ack(command);

                    // Commands of the BLE set that the SDK also sends over USB, which CommandResponse
                    // reads with the BLE framing: the password (a USB logger has none, so any key
                    // passes) and beep, the page command that the device details send
                    case CommandPASSKEY:
                        return BleOk(command);
                    case CommandPAGELOGGER:
                        Beeps++;
                        return BleOk(command);
                }

                // EVENTST64 is the SDK's own (internal) class, known by its name.
                if (command.CommandName == "CommandEVENTST64")
                {
                    return new byte[ReportSize];
                }
                return null;
            }
        }

        /// <summary>
        /// The first byte 1 acknowledges, the next two echo the command and sub-command.
        /// </summary>
        private static byte[] Ack(IDeviceCommand command)
        {
            return new byte[] { 1, command.CommandByte, command.SubCommandByte };
        }

        /// <summary>
        /// A success in the BLE framing: one packet of [1, 1, length, command, sub-command, status].
        /// </summary>
        private static byte[] BleOk(IDeviceCommand command)
        {
            return new byte[] { 1, 1, 0, command.CommandByte, command.SubCommandByte, (byte)STATUS_CODES.STATUS_OK };
        }

        /// <summary>
        /// The STATUS reply as the command reads it: flags, the data file pointer (16 bits), the
        /// interval and the delay (24 bits), most significant byte first.
        /// </summary>
        private byte[] Status()
        {
            var status = new byte[8];
            status[0] = _statusFlags;
            Array.Copy(_dataFilePointer.ConvertIntegerToBytes(), 2, status, 1, 2);
            Array.Copy(((int)_interval).ConvertIntegerToBytes(), 2, status, 3, 2);
            Array.Copy(_delay.ConvertIntegerToBytes(), 1, status, 5, 3);
            return status;
        }

        /// <summary>
        /// The STATUS64 reply as the command reads it: after two leading bytes, flags, the data
        /// file pointer (32 bits), interval, delay and the wrap flag.
        /// </summary>
        private byte[] Status64()
        {
            var status = new byte[ReportSize];
            status[1] = 4;
            status[2] = _statusFlags;
            Array.Copy(_dataFilePointer.ConvertIntegerToBytes(), 0, status, 3, 4);
            Array.Copy(((int)_interval).ConvertIntegerToBytes(), 2, status, 7, 2);
            Array.Copy(_delay.ConvertIntegerToBytes(), 1, status, 9, 3);
            return status;
        }

        /// <summary>
        /// EVENTST: no events fired; byte 4 holds the U26 sensor cap state (uninitialized until
        /// the cap is initialized, current after).
        /// </summary>
        private byte[] EventStatus()
        {
            var events = new byte[8];
            if (UtilityMethods.RequiresEEPromData(ModelNumber))
            {
                events[4] = _capStarted.HasValue ? DO_CAP_CURRENT : DO_CAP_UNINITIALIZED;
            }
            return events;
        }

        /// <summary>
        /// 64 EEPROM bytes from an address. The U26's cap addresses above the EEPROM: an "init"
        /// address loads a time that the next address reads (seconds since 1970, most significant
        /// byte first; zero when the cap has none), and the last one initializes the cap for three
        /// years from now.
        /// </summary>
        private byte[] EepromRead(int address)
        {
            var reply = new byte[ReportSize];
            if (address < EepromSize)
            {
                Array.Copy(_eeprom, address, reply, 0, Math.Min(ReportSize, EepromSize - address));
                return reply;
            }
            switch (address)
            {
                case CapManufacturedTime:
                    _capTimesLoaded[address + 4] = _capManufactured;
                    break;
                case CapStartTime when _capStarted.HasValue:
                    _capTimesLoaded[address + 4] = _capStarted.Value;
                    break;
                case CapExpireTime when _capStarted.HasValue:
                    _capTimesLoaded[address + 4] = _capStarted.Value.AddYears(3);
                    break;
                case InitializeCap:
                    _capStarted = DateTime.UtcNow;
                    break;
                default:
                    if (_capTimesLoaded.TryGetValue(address, out var time))
                    {
                        var seconds = (int)new DateTimeOffset(time, TimeSpan.Zero).ToUnixTimeSeconds();
                        Array.Copy(seconds.ConvertIntegerToBytes(), reply, 4);
                    }
                    break;
            }
            return reply;
        }

        /// <summary>
        /// LAUNCH: data starts at dtfp (the start of data that the new header gives); a delay of 0 waits for the coupler,
        /// 1 starts now, more starts after that many seconds.
        /// </summary>
        private void Launch(short dtfp, ushort interval, int delay)
        {
            _dataStart = _dataFilePointer = dtfp > 0 ? dtfp : _startOfData;
            Array.Fill(_memory, (byte)0xFF, _dataStart, _memory.Length - _dataStart);
            _bitsLogged = 0;
            _readingsLogged = 0;
            _interval = Math.Max((ushort)1, interval);
            _delay = delay;
            _statusFlags = (byte)(_statusFlags & ~(SF_LOGG | SF_DLAY | SF_WAIT | SF_NRDT));
            if (delay == 0)
            {
                _statusFlags |= SF_WAIT;
            }
            else
            {
                _loggingStart = DateTime.UtcNow.AddSeconds(delay > 1 ? delay : 0);
                _statusFlags |= delay > 1 ? SF_DLAY : SF_LOGG;
            }
        }

        /// <summary>
        /// Brings the logged data up to the clock: a delayed start begins when due, and one
        /// reading of every logged sensor is written per interval since logging started, until
        /// the memory is full.
        /// </summary>
        private void LogReadings()
        {
            if ((_statusFlags & SF_DLAY) != 0 && DateTime.UtcNow >= _loggingStart)
            {
                _statusFlags = (byte)((_statusFlags & ~SF_DLAY) | SF_LOGG);
            }
            var loggedChannels = LoggedChannels();
            if ((_statusFlags & SF_LOGG) == 0 || loggedChannels.Count == 0)
            {
                return;
            }

            var due = (int)((DateTime.UtcNow - _loggingStart).TotalSeconds / _interval) + 1;
            var sampleBits = loggedChannels.Sum(c => BitSize(c));
            while (_readingsLogged < due)
            {
                if ((_dataStart * 8L) + _bitsLogged + sampleBits > _memory.Length * 8L)
                {
                    // Memory full: the logger stops.
                    _statusFlags = (byte)(_statusFlags & ~SF_LOGG);
                    return;
                }
                var time = _loggingStart.AddSeconds((double)_readingsLogged * _interval);
                foreach (var channel in loggedChannels)
                {
                    WriteBits(Reading(channel, time), BitSize(channel));
                }
                _readingsLogged++;
                _dataFilePointer = _dataStart + (int)((_bitsLogged + 7) / 8);
                _statusFlags |= SF_NRDT;
            }
        }

        /// <summary>
        /// The channels that a reading is logged for, in ordinal order: those that SETCHAN
        /// enabled, or the definition's enabled ones.
        /// </summary>
        private List<IChannel> LoggedChannels()
        {
            return _channels.Where((channel, position) => !channel.IsDerived && channel.ChannelSpec != null && channel.SensorSpec != null
                    && (_channelMask.HasValue ? (_channelMask.Value & (1 << position)) != 0 : channel.ChannelEnabled && channel.IsLoggingEnabled))
                .ToList();
        }

        /// <summary>
        /// The bits a channel logs an interval: on the UX loggers what SETBITS gave its port,
        /// else its channel's data bit size.
        /// </summary>
        private int BitSize(IChannel channel)
        {
            return _channelBitSizes != null && channel.Ordinal >= 1 && channel.Ordinal <= _channelBitSizes.Length
                ? _channelBitSizes[channel.Ordinal - 1]
                : channel.ChannelSpec.DataBitSize;
        }

        /// <summary>
        /// A sensor's raw reading at a time: a UX port that SETSENS made a pulse input counts 10
        /// pulses a second (short of the all-ones event flag of its bit size); temperature swings
        /// slowly (one cycle a day) round 20 °C (its converter's scale and offset given); dissolved
        /// oxygen stays near 9 mg/L (raw hundredths above 5, as the DO converter reads them,
        /// before calibration); a battery reads steady near 90 %; a state channel counts none;
        /// any other sensor sits in the middle of its raw range.
        /// </summary>
        protected virtual uint Reading(IChannel channel, DateTime time)
        {
            if (_channelTypes != null && channel.Ordinal >= 1 && channel.Ordinal <= _channelTypes.Length
                && _channelTypes[channel.Ordinal - 1] == (byte)LorraVex.Abstractions.Sensors.UX90ChannelType.Pulse)
            {
                return (uint)Math.Min(10L * _interval, (1L << BitSize(channel)) - 2);
            }
            var spec = channel.ChannelSpec;
            var swing = Math.Sin(2 * Math.PI * time.TimeOfDay.TotalSeconds / 86400.0);
            var low = Math.Min(spec.SensorRangeLowRaw, spec.SensorRangeHighRaw);
            var high = Math.Max(spec.SensorRangeLowRaw, spec.SensorRangeHighRaw);
            switch (channel.SensorSpec?.SensorType)
            {
                case SensorType.DOFreshwater:
                    return (uint)Math.Round((9.0 + 0.05 * swing + 5) * 100);
                case SensorType.Temperature:
                    // Counts of 0.02 °C from -5 °C, the converter's scale and offset
                    return (uint)channel.Xfer.DataRealToRaw(20 + 2 * swing, 0.02, -5.0);
                case SensorType.Battery:
                    return BatteryRaw(channel, low, high);
                case SensorType.State:
                    return 0;
                default:
                    return (uint)(low + (high - low) / 2);
            }
        }

        /// <summary>
        /// The battery's raw count for a charge near 90 %, by the channel's own converter (some
        /// count up with the voltage, some down).
        /// </summary>
        private static uint BatteryRaw(IChannel channel, int low, int high)
        {
            var xfer = (IBatteryXfer)channel.Xfer;
            return (uint)Enumerable.Range(low, high - low + 1)
                .OrderBy(raw => Math.Abs(xfer.GetRealValueAsPercentage(xfer.DataRawToReal(raw)) - 90))
                .First();
        }

        /// <summary>
        /// NEWREAD and NEWREAD64: each sensor's reading now, at the bit offset that the model's
        /// definition gives it, in its channel's bit size.
        /// </summary>
        private byte[] LiveReadings()
        {
            var reply = new byte[ReportSize];
            var now = DateTime.UtcNow;
            foreach (var channel in _channels.Where(c => c.ChannelSpec != null && c.SensorSpec != null && _newReadOffsets.ContainsKey(c.Ordinal)))
            {
                PutBits(reply, _newReadOffsets[channel.Ordinal], Reading(channel, now), channel.ChannelSpec.DataBitSize);
            }
            return reply;
        }

        private void WriteBits(uint value, int bitCount)
        {
            PutBits(_memory, (_dataStart * 8L) + _bitsLogged, value, bitCount);
            _bitsLogged += bitCount;
        }

        private static void PutBits(byte[] data, long bitIndex, uint value, int bitCount)
        {
            for (int i = bitCount - 1; i >= 0; i--, bitIndex++)
            {
                var mask = (byte)(0x80 >> (int)(bitIndex % 8));
                if (((value >> i) & 1) == 1)
                    data[bitIndex / 8] |= mask;
                else
                    data[bitIndex / 8] &= (byte)~mask;
            }
        }

        /// <summary>
        /// Memory from an address, a whole report (erased memory past the end reads all ones).
        /// </summary>
        private byte[] Read(int address, int length)
        {
            var reply = Enumerable.Repeat((byte)0xFF, length).ToArray();
            if (address >= 0 && address < _memory.Length)
            {
                Array.Copy(_memory, address, reply, 0, Math.Min(length, _memory.Length - address));
            }
            return reply;
        }

        private void Write(int address, byte[] data)
        {
            if (address < 0 || address >= _memory.Length)
                return;
            Array.Copy(data, 0, _memory, address, Math.Min(data.Length, _memory.Length - address));
        }
    }
}
