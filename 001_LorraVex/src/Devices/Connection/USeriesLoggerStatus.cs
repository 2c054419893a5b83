/*
 * Decodes the latest CommandSTATUS reply the same way USBPhoenixLoggerStatus decodes
 * CommandSTATUS64. SetStatusValues keeps the reply, and the query methods test SFBits bits 0x01,
 * 0x02, 0x04, 0x08, 0x10 and 0x80 or read the pointer and interval; until a reply is stored these
 * read as false or 0. Here IsFull looks only at the pointer, interval and nybble bit.
 */
using Microsoft.Maui.Controls.Compatibility;
using LorraVex.Commands.USBCommands;
using LorraVex.Logs;

namespace LorraVex.Devices.Connection
{
    internal class USeriesLoggerStatus
    {
        private readonly System.UInt32 memorySize;
        private readonly System.UInt32 firstDataByteAddress;
        private readonly ILogger _logger;
        
        private CommandSTATUS statusCommand;

        public USeriesLoggerStatus(System.UInt32 firstDataByteAddress, System.UInt32 memorySize, ILogger logger)
        {
            this.memorySize = memorySize;
            this.firstDataByteAddress = firstDataByteAddress;
            _logger = logger;
        }

        /// <summary>
        /// Must receive a non-null reply, since the debug line reads its fields at once.
        /// </summary>
        public void SetStatusValues(CommandSTATUS statuscommand)
        {
            this.statusCommand = statuscommand;

            _logger.Debug($"SetStatusValues: SF = 0x{Convert.ToString(statusCommand.SFBits, 2).PadLeft(8, '0')}, " +
                $"dtfp = 0x{statusCommand.DataFilePointer.ToString("X")}, Interval = 0x{statusCommand.Interval.ToString("X")}, Delay = 0x{statusCommand.Delay.ToString("X")}");

        }

        public bool IsJustPowered()
        {
            return (statusCommand == null) ? false : (statusCommand.SFBits & 0x01) > 0;
        }

        public bool IsLogging()
        {
            return (statusCommand == null) ? false : (statusCommand.SFBits & 0x02) > 0;
        }

        public bool IsDelaying()
        {
            return (statusCommand == null) ? false : (statusCommand.SFBits & 0x04) > 0;
        }

        private bool IsWaiting()
        {
            return (statusCommand == null) ? false : (statusCommand.SFBits & 0x08) > 0;
        }

        public bool NotReadout()
        {
            return (statusCommand == null) ? false : (statusCommand.SFBits & 0x10) > 0;
        }

        public bool DtfpOnNybble()
        {
            return (statusCommand == null) ? false : (statusCommand.SFBits & 0x80) > 0;
        }

        public UInt32 GetDtfp()
        {
            return (statusCommand == null) ? 0 : statusCommand.DataFilePointer;
        }

        public UInt16 GetIntervalTime()
        {
            return (statusCommand == null) ? (ushort)0 : statusCommand.Interval;
        }

        public double GetMemoryPercentage(Device OnsetDevice)
        {
            if (IsFull())
            {
                return 100;
            }
            // A pointer below firstDataByteAddress returns -1 here instead of yielding a negative
            // percentage.
            if (OnsetDevice.Properties.IsJustPowered.Value || statusCommand == null || (statusCommand.DataFilePointer < (firstDataByteAddress)))
            {
                return -1;
            }

            // Measures from the start of the data area: with memorySize 65536,
            // firstDataByteAddress 256 and a pointer of 32768, (32768 - 256) / 65280 * 100 ≈ 49.8,
            // and a pointer equal to memorySize gives 100.
            return ((double)statusCommand.DataFilePointer - firstDataByteAddress) / (memorySize - firstDataByteAddress) * 100;
        }

        public bool isConfigured()
        {
            return this.IsLogging() || this.IsDelaying() || this.IsWaiting();
        }

        public bool IsFull()
        {
            // Example: pointer 0, interval 60 and bit 0x80 clear count as full; the same reply
            // with bit 0x80 set does not.
            return (GetDtfp() == 0 && GetIntervalTime() != 0 && !DtfpOnNybble());
        }

        public bool IsStoppedWithNoRestart()
        {
            return !IsWaiting() && !IsLogging() && !IsDelaying();
        }
        /// <summary>
        /// Returns false if the not-readout bit 0x10 or the just-powered bit 0x01 is set, and true
        /// otherwise.
        /// </summary>
        public bool IsReadOut()
        {
            if (NotReadout() || IsJustPowered())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Public view of the private waiting bit 0x08.
        /// </summary>
        public bool IsAwaitingPushButtonStart()
        {
            return IsWaiting();
        }
    }
}
