// Device stand-in (MockBle): a simulated waterproof shuttle, the USB data transfer device that reads
// loggers out in the field into its banks, answering the SDK's shuttle commands from its own state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LorraVex.Commands;
using LorraVex.Commands.USBCommands;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace MockBle
{
    /// <summary>
    /// A simulated waterproof shuttle. It is a USB device like the mock USB loggers (its own
    /// header, the status and connect commands are theirs) and adds what a shuttle keeps: a clock
    /// (GETRLY reads it, SETBITS sets it), a battery (SHUTTLESTATUS), and banks, each holding the
    /// memory of a logger it read out. Bank 0 is the shuttle itself: its header and, at its
    /// definition's StartOfIndex, the index of the banks (a TAG_BANK_NUMBER and a TAG_LOGGER_STATUS
    /// for each, the status holding whether the bank holds a file and where that file ends).
    /// GETANALOG 0, 1 and 2 give the banks being written, ready to read and already read as bit
    /// masks (bit n for bank n); SELECTBANK picks the bank that READ reads from.
    /// In the field the shuttle was coupled to a U26-001 that the app had launched at a 1 s
    /// interval; the shuttle reads that logger out (through the logger's own READ and STATUS
    /// answers) into its first free bank when it is first asked for its banks.
    /// </summary>
    public class MockUsbShuttle : MockUsbLogger
    {
        public const short WaterproofShuttleModelNumber = 0x0A10;

        private const short U26ModelNumber = LorraVex.Common.Definitions.U26_001;
        private const int ReportSize = 64;

        /// <summary>
        /// Bank status flags of the index: even and not zero when the bank holds a file.
        /// </summary>
        private const byte BankHoldsFile = 2;
        private const byte BankEmpty = 1;

        /// <summary>
        /// The battery's raw count as SHUTTLESTATUS gives it (counts of 0.02578125 V): 2.7 V.
        /// </summary>
        private const byte BatteryRaw = 105;

        private readonly object _lock = new object();
        private readonly ILogger _logger;
        private readonly int _startOfIndex;
        private readonly byte[][] _banks;
        private long _banksRead;
        private byte _selectedBank;
        /// <summary>
        /// The shuttle's clock against the host's: it runs a few minutes slow until it is synced.
        /// </summary>
        private TimeSpan _clockOffset = TimeSpan.FromMinutes(-4);

        private MockUsbLogger _coupledLogger;

        public MockUsbShuttle(string serialNumber, ILogger logger)
            : base(serialNumber, WaterproofShuttleModelNumber, logger)
        {
            _logger = logger;
            var definition = new JsonPropertyParser(logger).ParseLoggerJsonFile(WaterproofShuttleModelNumber.ToString(), true, false);
            _startOfIndex = (definition["StartOfIndex"] as IDeviceProperty<int>).Value;
            _banks = new byte[(definition["NumberOfBanks"] as IDeviceProperty<int>).Value + 1][];
            _coupledLogger = LaunchU26("20912346", TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// The shuttle's clock now.
        /// </summary>
        public DateTime Clock => DateTime.UtcNow + _clockOffset;

        /// <summary>
        /// Answers the shuttle's own commands; the rest as a USB logger does.
        /// </summary>
        public override byte[] Answer(IDeviceCommand command)
        {
            var reply = AnswerShuttleCommand(command);
            return reply == null ? base.Answer(command) : reply.Take(Math.Max(8, command.GetExpectedResponseSize())).ToArray();
        }

        private byte[] AnswerShuttleCommand(IDeviceCommand command)
        {
            lock (_lock)
            {
                var bytes = command.CommandBytes;
                switch (command)
                {
                    case CommandSHUTTLESTATUS:
                        return new byte[] { 1, BatteryRaw, 0, 0, 0, 0, 0, 0 };
                    case CommandGETRLY:
                        return ClockReply();
                    case LorraVex.Commands.USBCommands.CommandSETBITS:
                        // The new clock, GMT, in BCD: years since 2000, month, day, hour, minute, second
                        var time = new DateTime(2000 + UtilityMethods.GetCalBCDValue(bytes[2]), UtilityMethods.GetCalBCDValue(bytes[3]), UtilityMethods.GetCalBCDValue(bytes[4]),
                            UtilityMethods.GetCalBCDValue(bytes[5]), UtilityMethods.GetCalBCDValue(bytes[6]), UtilityMethods.GetCalBCDValue(bytes[7]), DateTimeKind.Utc);
                        _clockOffset = time - DateTime.UtcNow;
                        return Acknowledge(command);

                    case CommandGETANALOG:
                        OffloadCoupledLogger();
                        return BankMask(command, bytes[2] switch { 1 => BanksHolding() & ~_banksRead, 2 => BanksHolding() & _banksRead, _ => 0 });
                    case CommandSELECTBANK:
                        _selectedBank = bytes[2];
                        return Acknowledge(command);
                    case CommandREAD:
                        return ReadSelectedBank(UtilityMethods.ExtractInteger(bytes, 2, 2));
                    case CommandSETBANKREAD:
                        _banksRead |= 1L << bytes[2];
                        return Acknowledge(command);
                    case CommandDELETESELECTEDBANK:
                        DeleteBank(bytes[2]);
                        return Acknowledge(command);
                    case CommandSHUTTLEDELETEBANKS:
                        for (int bank = 1; bank < _banks.Length; bank++)
                        {
                            DeleteBank(bank);
                        }
                        return Acknowledge(command);
                    case CommandWRITEPAGE:
                        return Acknowledge(command);
                }
                return null;
            }
        }

        private static byte[] Acknowledge(IDeviceCommand command)
        {
            return new byte[] { 1, command.CommandByte, command.SubCommandByte };
        }

        /// <summary>
        /// GETRLY: 2, then the clock (GMT) in BCD: years since 2000, month, day, hour, minute, second.
        /// </summary>
        private byte[] ClockReply()
        {
            var clock = Clock;
            return new byte[] { 2, UtilityMethods.SetCalBCDValue(clock.Year - 2000), UtilityMethods.SetCalBCDValue(clock.Month), UtilityMethods.SetCalBCDValue(clock.Day),
                UtilityMethods.SetCalBCDValue(clock.Hour), UtilityMethods.SetCalBCDValue(clock.Minute), UtilityMethods.SetCalBCDValue(clock.Second), 0 };
        }

        /// <summary>
        /// A GETANALOG reply: the echo of the command in bytes 1 and 2, the banks' bit mask in the
        /// bytes after (read with the echo as one number, most significant byte first).
        /// </summary>
        private static byte[] BankMask(IDeviceCommand command, long mask)
        {
            var reply = new byte[8];
            for (int i = 7; i > 2; i--, mask >>= 8)
            {
                reply[i] = (byte)mask;
            }
            reply[1] = command.CommandByte;
            reply[2] = command.SubCommandByte;
            return reply;
        }

        private long BanksHolding()
        {
            long mask = 0;
            for (int bank = 1; bank < _banks.Length; bank++)
            {
                if (_banks[bank] != null)
                    mask |= 1L << bank;
            }
            return mask;
        }

        private void DeleteBank(int bank)
        {
            if (bank > 0 && bank < _banks.Length)
            {
                _banks[bank] = null;
                _banksRead &= ~(1L << bank);
            }
        }

        /// <summary>
        /// A report of the selected bank from an address: in bank 0 the shuttle's header (as the
        /// USB logger's memory) and the index above it, in another bank the file it holds (erased
        /// memory past its end reads all ones).
        /// </summary>
        private byte[] ReadSelectedBank(int address)
        {
            byte[] memory;
            if (_selectedBank == 0)
            {
                if (address < _startOfIndex)
                    return null;
                memory = Index();
                address -= _startOfIndex;
            }
            else
            {
                memory = _selectedBank < _banks.Length ? _banks[_selectedBank] : null;
            }
            var reply = Enumerable.Repeat((byte)0xFF, ReportSize).ToArray();
            if (memory != null && address >= 0 && address < memory.Length)
            {
                Array.Copy(memory, address, reply, 0, Math.Min(ReportSize, memory.Length - address));
            }
            return reply;
        }

        /// <summary>
        /// The index of the banks, in bank order from bank 0: each bank's number, then its status
        /// (whether it holds a file, and the file's end less the last report, least significant
        /// byte first).
        /// </summary>
        private byte[] Index()
        {
            var index = new List<byte>();
            for (int bank = 0; bank < _banks.Length; bank++)
            {
                AddTag(index, 34901, new[] { (byte)bank });
                var end = _banks[bank] == null ? 0 : Math.Max(0, _banks[bank].Length - ReportSize);
                AddTag(index, 34902, new[] { _banks[bank] == null ? BankEmpty : BankHoldsFile, (byte)end, (byte)(end >> 8) });
            }
            return index.ToArray();
        }

        private static void AddTag(List<byte> header, ushort tagNumber, byte[] value)
        {
            header.Add((byte)(tagNumber >> 8));
            header.Add((byte)tagNumber);
            header.Add((byte)value.Length);
            header.AddRange(value);
        }

        /// <summary>
        /// Reads the coupled logger out into the first free bank, as a shuttle does: its STATUS
        /// gives where its data ends, and READ gives its memory up to there.
        /// </summary>
        private void OffloadCoupledLogger()
        {
            var bank = Array.FindIndex(_banks, 1, b => b == null);
            if (_coupledLogger == null || bank < 0)
                return;
            var status = _coupledLogger.Answer(new CommandSTATUS(_logger));
            var endOfData = UtilityMethods.ExtractInteger(status, 1, 2);
            var memory = new byte[endOfData];
            for (int address = 0; address < endOfData; address += ReportSize)
            {
                var block = _coupledLogger.Answer(new CommandREAD(_logger, address));
                Array.Copy(block, 0, memory, address, Math.Min(ReportSize, endOfData - address));
            }
            _banks[bank] = memory;
            _coupledLogger = null;
            _logger.Debug($"MockUsbShuttle: read {endOfData} bytes of logger into bank {bank}");
        }

        /// <summary>
        /// A U26-001 launched as the app launches one: the header that configuring writes (its
        /// identity and description, time zone, start and interval, shuttle info, its EEPROM
        /// calibration and each channel's block), written with WRITE, then LAUNCH to start now.
        /// </summary>
        private MockUsbLogger LaunchU26(string serialNumber, TimeSpan interval)
        {
            var logger = new MockUsbLogger(serialNumber, U26ModelNumber, _logger);
            var definition = new JsonPropertyParser(_logger).ParseLoggerJsonFile(U26ModelNumber.ToString(), true, false);
            var startOfData = (definition["StartOfData"] as IDeviceProperty<int>).Value;
            var channels = definition.Values.OfType<IDeviceProperty<IChannel>>().Select(c => c.Value)
                .Where(c => c != null && c.SensorSpec != null).OrderBy(c => c.Ordinal).ToList();
            var start = DateTime.UtcNow;
            var seconds = (int)interval.TotalSeconds;

            var header = new List<byte> { (byte)'H', (byte)'O', (byte)'B', (byte)'O' };
            AddTag(header, 0x880D, startOfData.ConvertIntegerToBytes());                         // start of data
            AddTag(header, 0x881D, startOfData.ConvertIntegerToBytes());                         // end of header
            AddTag(header, 0x88BD, new byte[2]);                                                // interface firmware version
            AddTag(header, 0x88B7, new byte[] { 0 });                                           // start type
            AddTag(header, 0x8807, new[] { (byte)(start.Year / 100), (byte)(start.Year % 100), (byte)start.Month, (byte)start.Day,
                (byte)start.Hour, (byte)start.Minute, (byte)start.Second, (byte)(start.Millisecond / 10) });   // start time
            AddTag(header, 0x8809, 1.ConvertIntegerToBytes());                                   // delay
            AddTag(header, 0x8863, new byte[] { 0 });                                           // wrap
            AddTag(header, 0x880E, 1.ConvertIntegerToBytes());                                   // launch count
            AddTag(header, 0x880F, new byte[] { 20, 1, 1, 1, 0, 0, 0, 0 });                     // creation date
            AddTag(header, 0x8812, 0.ConvertIntegerToBytes());                                   // time zone offset
            AddTag(header, 0x8813, new byte[] { 0 });                                           // daylight saving
            AddTag(header, 0x8814, Encoding.ASCII.GetBytes("UTC"));                              // time zone
            AddTag(header, 0x881E, UtilityMethods.ConvertFloatToBytes(3.6f));                    // battery at start
            AddTag(header, 0x881F, (definition["DeviceSize"] as IDeviceProperty<int>).Value.ConvertIntegerToBytes());
            AddTag(header, 0x8808, seconds.ConvertIntegerToBytes());                             // interval
            // Shuttle info, version 1, started from the app (not relaunched by a shuttle):
            // deployment number, start time, delay and interval
            var shuttleInfo = new byte[29];
            shuttleInfo[0] = 1;
            shuttleInfo[3] = 1;
            Array.Copy(((int)(start - new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ConvertIntegerToBytes(), 0, shuttleInfo, 4, 4);
            shuttleInfo[10] = 1;
            shuttleInfo[11] = (byte)(seconds >> 8);
            shuttleInfo[12] = (byte)seconds;
            AddTag(header, 0x8822, shuttleInfo);
            AddTag(header, 0x8801, new byte[2]);                                                // vendor id
            AddTag(header, 0x8802, U26ModelNumber.ConvertShortToBytes());                        // model number
            AddTag(header, 0x8803, new byte[2]);                                                // version
            AddTag(header, 0x8805, Encoding.ASCII.GetBytes(UtilityMethods.ModelNameFromNumber(U26ModelNumber)));
            AddTag(header, 0x8806, Encoding.ASCII.GetBytes(serialNumber));                       // serial number
            AddTag(header, 0x880A, new byte[0]);                                                // description (none)
            // The EEPROM calibration block: each channel's coefficient group as the logger's
            // EEPROM holds it (24 bytes a group from address 8)
            AddTag(header, 0x8830, new byte[0]);
            AddTag(header, 0x8888, new byte[0]);
            AddTag(header, 0x8832, new byte[2]);
            AddTag(header, 0x8833, new byte[] { 20, 1, 1, 1, 0, 0, 0, 0 });
            for (int group = 0; group < channels.Count; group++)
            {
                AddTag(header, 0x8816, new byte[0]);
                AddTag(header, 0x8888, new byte[0]);
                AddTag(header, 0x8817, new[] { (byte)group });
                AddTag(header, 0x8831, logger.ReadEeprom(8 + group * 24, 24));
                AddTag(header, 0x8811, new byte[0]);
            }
            AddTag(header, 0x8811, new byte[0]);
            // Each channel's block: enabled, its sensor
            foreach (var channel in channels)
            {
                AddTag(header, 0x8816, new byte[0]);
                AddTag(header, 0x8888, new byte[0]);
                AddTag(header, 0x880B, new byte[] { 1 });
                AddTag(header, 0x880C, new[] { (byte)channel.SensorSpec.SID });
                AddTag(header, 0x88B5, new byte[0]);
                AddTag(header, 0x8811, new byte[0]);
            }

            // Erased memory (all ones) fills the header up to the start of data.
            var bytes = header.Concat(Enumerable.Repeat((byte)0xFF, Math.Max(0, startOfData - header.Count))).ToArray();
            for (int address = 0; address < bytes.Length; address += 4)
            {
                logger.Answer(new LorraVex.Commands.USBCommands.CommandWRITE(_logger, address, bytes, address, 4));
            }
            logger.Answer(new LorraVex.Commands.USBCommands.CommandLAUNCH(_logger, (short)startOfData, (ushort)seconds, 1));
            return logger;
        }
    }
}
