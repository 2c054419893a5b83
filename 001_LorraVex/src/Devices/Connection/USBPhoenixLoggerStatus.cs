/*
 * Interprets the latest CommandSTATUS64 reply from a logger. SetStatusValues stores the reply, and
 * the other methods decode its SFBits flag byte, data file pointer or interval. Before any reply
 * is stored, the bit tests return false and the getters return 0, so IsStoppedWithNoRestart and
 * IsReadOut both return true. GetMemoryPercentage turns the pointer into a fill level using the
 * memory layout given at construction.
 */
using Microsoft.Maui.Controls.Compatibility;
using LorraVex.Commands.USBCommands;
using LorraVex.Logs;

namespace LorraVex.Devices.Connection
{
    internal class USBPhoenixLoggerStatus
    {
        private readonly System.UInt32 memorySize;
        private readonly System.UInt32 firstDataByteAddress;
        private readonly ILogger _logger;

        private CommandSTATUS64 statusCommand;

        public USBPhoenixLoggerStatus(System.UInt32 firstDataByteAddress, System.UInt32 memorySize, ILogger logger)
        {
            this.memorySize = memorySize;
            this.firstDataByteAddress = firstDataByteAddress;
            _logger = logger;
        }

        /// <summary>
        /// statuscommand must be non-null because the debug line reads its fields straight away; SF
        /// is written as eight binary digits (18 prints 00010010) and the other fields in hex.
        /// </summary>
        public void SetStatusValues(CommandSTATUS64 statuscommand)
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

        /// <summary>
        /// IsFull is tested first, so a full log reports 100 even when the -1 conditions also hold.
        /// Example: with memorySize 65536, firstDataByteAddress 256 and a pointer of 32768, the
        /// result is 32768 / 65280 * 100 ≈ 50.2.
        /// </summary>
        public double GetMemoryPercentage(Device OnsetDevice)
        {
            if (IsFull())
            {
                return 100;
            }
            // Uses the device's IsJustPowered property, not the 0x01 status bit.
            if (OnsetDevice.Properties.IsJustPowered.Value || statusCommand == null || (statusCommand.DataFilePointer < (firstDataByteAddress)))
            {
                return -1;
            }

            return ((double)statusCommand.DataFilePointer ) / (memorySize   - firstDataByteAddress) * 100;
        }

        /// <summary>
        /// True if any of the logging, delaying or waiting bits is set; IsStoppedWithNoRestart is
        /// exactly its negation.
        /// </summary>
        public bool isConfigured()
        {
            return this.IsLogging() || this.IsDelaying() || this.IsWaiting();
        }

        public bool IsFull()
        {
            // Full when the reply is marked wrapped, or when the pointer is 0 while an interval is
            // set and bit 0x80 is clear; e.g. pointer 0, interval 60 and SFBits 0x02 count as
            // full.
            return (statusCommand != null && statusCommand.IsWrapped) || (GetDtfp() == 0 && GetIntervalTime() != 0 && !DtfpOnNybble());
        }
        public bool IsStoppedWithNoRestart()
        {
            return !IsWaiting() && !IsLogging() && !IsDelaying();
        }
        public bool IsReadOut()
        {
            if (NotReadout() || IsJustPowered())
            {
                return false;
            }
            return true;
        }

        public bool IsAwaitingPushButtonStart()
        {
            return IsWaiting();
        }
    }
}
