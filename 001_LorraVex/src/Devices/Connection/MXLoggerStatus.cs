/*
 * Interprets the flag words a logger reports about its own state. SetStatusValues stores a
 * CommandSTATUS64 whose SFBits, data file pointer and interval drive the logging-state and memory
 * queries. SetEventValues stores event words, and the STAT SBCD word among them drives the button,
 * battery and alarm checks. Until SetStatusValues has run, the status queries return false or 0.
 * The firstDataByteAddress passed to the constructor sets where the pointer is compared when
 * telling a first start from a restart.
 */
using LorraVex.Commands;
using LorraVex.Logs;

namespace LorraVex.Devices.Connection;

internal class MXLoggerStatus
{
    /// <summary>
    /// Used only by GetMemoryPercentage: the header size is taken off both the used and the total
    /// memory, and the default total applies when the device reports no size.
    /// </summary>
    private const double HEADER_SZ = 4096;
    private const double DEFAULT_MEM_SZ = 131072;

    /// <summary>
    /// Single-bit masks tested against status64Command.SFBits.
    /// </summary>
    private const int SF_JPWR = 1;
    private const int SF_LOGG = 2;
    private const int SF_DLAY = 4;
    private const int SF_WAIT = 8;
    private const int SF_NRDT = 16;
    private const int SF_DTFP_ON_NYBBLE = 128;

    /// <summary>
    /// Masks tested against the STAT SBCD word from SetEventValues; the channel masks span several
    /// bits, and IsAlarmTripped needs all of them set.
    /// </summary>
    private const int SF_BTND = 16;
    private const int SF_BADB = 32;
    private const int SF_CAL = 512;
    private const int SF_CH1H = 24;
    private const int SF_CH2H = 26;
    private const int SF_CH3H = 28;
    private const int SF_CH4H = 30;

    private readonly ILogger _logger;

    private bool wrapped = false;
    private uint memorySize = 0;
    private uint firstDataByteAddress = 0;
    private ushort eventSTATbits = 0;
    private ushort eventSTAT_SBCDbits = 0;
    private ushort eventFIREbits = 0;
    private ushort eventFIRE_SBCDbits = 0;
    private CommandSTATUS64 status64Command;
    private bool allowsButtonRestart = false;
    private bool isUberLogger = false;

    public MXLoggerStatus(uint firstDataByteAddress, uint memorySize, ILogger logger)
    {
        this.memorySize = memorySize;
        this.firstDataByteAddress = firstDataByteAddress;
        _logger = logger;
    }

    public bool IsJustPowered()
    {
        return status64Command != null && (status64Command.SFBits & SF_JPWR) > 0;
    }

    public bool IsLogging()
    {
        return status64Command != null && (status64Command.SFBits & SF_LOGG) > 0;
    }

    public bool IsDelaying()
    {
        return status64Command != null && (status64Command.SFBits & SF_DLAY) > 0;
    }

    private bool IsWaiting()
    {
        return status64Command != null && (status64Command.SFBits & SF_WAIT) > 0;
    }

    public bool NotReadout()
    {
        return status64Command != null && (status64Command.SFBits & SF_NRDT) > 0;
    }

    public bool DtfpOnNybble()
    {
        return status64Command != null && (status64Command.SFBits & SF_DTFP_ON_NYBBLE) > 0;
    }

    public uint GetDtfp()
    {
        if (status64Command != null)
        {
            return status64Command.DataFilePointer;
        }
        return 0;
    }

    public ushort GetIntervalTime()
    {
        if (status64Command != null)
        {
            return status64Command.Interval;
        }
        return 0;
    }

    /// <summary>
    /// status64Command must not be null, because the debug line reads its fields.
    /// </summary>
    public void SetStatusValues(CommandSTATUS64 status64Command, bool allowsButtonRestart, bool isUberLogger)
    {
        this.status64Command = status64Command;
        this.allowsButtonRestart = allowsButtonRestart;
        this.isUberLogger = isUberLogger;
        _logger.Debug("SetStatusValues: SF = 0x" + Convert.ToString(status64Command.SFBits, 2).PadLeft(8, '0') + ", dtfp = 0x"
            + status64Command.DataFilePointer.ToString("X") + ", Interval = 0x" + status64Command.Interval.ToString("X") + ", Delay = 0x"
            + status64Command.Delay.ToString("X"));
    }

    /// <summary>
    /// Checks in order: full gives 100; just powered, no status, or a pointer still inside the
    /// header gives -1; any wrap gives 100. Otherwise, for example, a pointer of 69632 with the
    /// default 131072 size gives (69632 - 4096) / (131072 - 4096) * 100 ≈ 51.6.
    /// </summary>
    public double GetMemoryPercentage(Device TelnotroDevice)
    {
        if (IsFull())
            return 100;

        if (TelnotroDevice.Properties.IsJustPowered.Value || status64Command == null || status64Command.DataFilePointer < HEADER_SZ)
            return -1;

        if (status64Command.WrapCount > 0)
            return 100;

        // This local size comes from the device properties and shadows the memorySize field set in
        // the constructor.
        double memorySize = TelnotroDevice.Properties.DeviceSize == null ? DEFAULT_MEM_SZ : TelnotroDevice.Properties.DeviceSize.Value;

        return (status64Command.DataFilePointer - HEADER_SZ) / (memorySize - HEADER_SZ) * 100.0;
    }


    public void SetEventValues(ushort fireBits, ushort fireBitsSbcd, ushort statBits, ushort statBitsSbcd)
    {
        eventFIREbits = fireBits;
        eventFIRE_SBCDbits = fireBitsSbcd;
        eventSTATbits = statBits;
        eventSTAT_SBCDbits = statBitsSbcd;
        _logger.Debug($"SetEventValues: FIRE = 0x{fireBits.ToString("X")}, sbcd = 0x{fireBitsSbcd.ToString("X")}, STAT = 0x{statBits.ToString("X")}, sbcd = 0x{statBitsSbcd.ToString("X")}");
    }

    public bool IsButtonDown()
    {
        if ((eventSTAT_SBCDbits & SF_BTND) != 0)
        {
            return true;
        }
        return false;
    }

    public bool IsCalButtonDown()
    {
        if ((eventSTAT_SBCDbits & SF_CAL) != 0)
        {
            return true;
        }
        return false;
    }

    public bool IsBatteryBad()
    {
        if ((eventSTAT_SBCDbits & SF_BADB) != 0)
        {
            return true;
        }
        return false;
    }

    public bool IsAlarmed()
    {
        return IsAlarmTripped(1) || IsAlarmTripped(2) || IsAlarmTripped(3) || IsAlarmTripped(4);
    }

    /// <summary>
    /// Example for channel 1: a STAT SBCD value of 0x18 matches mask 0x18 in full and counts as
    /// tripped, but 0x10 alone does not; channel numbers outside 1-4 return false.
    /// </summary>
    private bool IsAlarmTripped(byte channelNumber)
    {
        ushort mask;
        switch (channelNumber)
        {
            case 1: mask = SF_CH1H; break;
            case 2: mask = SF_CH2H; break;
            case 3: mask = SF_CH3H; break;
            case 4: mask = SF_CH4H; break;
            default:
                mask = 0;
                break;
        }
        if (mask != 0)
        {
            if ((eventSTAT_SBCDbits & mask) == mask)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public bool isConfigured()
    {
        return IsLogging() || IsDelaying() || IsWaiting();
    }

    /// <summary>
    /// Needs a zero data file pointer, a non-zero interval and no DTFP-on-nybble flag; the interval
    /// test keeps an unset status from counting as full.
    /// </summary>
    public bool IsFull()
    {
        return GetDtfp() == 0 && GetIntervalTime() != 0 && !DtfpOnNybble();
    }

    /// <summary>
    /// With button restart allowed, this needs the pointer to equal firstDataByteAddress, while
    /// IsAwaitingButtonRestart needs it to be beyond. With 4096 as that address, a waiting logger
    /// at 4096 matches here and one at 8000 matches the restart check. Without button restart, any
    /// waiting state matches here.
    /// </summary>
    public bool IsAwaitingPushButtonStart()
    {
        if (allowsButtonRestart)
        {
            return IsWaiting() && GetDtfp() == firstDataByteAddress;
        }
        return IsWaiting();
    }

    public bool IsAwaitingButtonRestart()
    {
        return allowsButtonRestart && (IsWaiting() && GetDtfp() > firstDataByteAddress);
    }

    /// <summary>
    /// Exactly the negation of isConfigured.
    /// </summary>
    public bool IsStoppedWithNoRestart()
    {
        return !IsWaiting() && !IsLogging() && !IsDelaying();
    }

    /// <summary>
    /// Also true when no status has been set, because both flag checks then return false.
    /// </summary>
    public bool IsReadOut()
    {
        if (NotReadout() || IsJustPowered())
        {
            return false;
        }
        return true;
    }

    public uint GetMemoryUsed()
    {
        if (wrapped)
        {
            return memorySize;
        }

        return GetDtfp();
    }

    public uint GetDataMemoryUsed()
    {

        if (wrapped)
        {
            return memorySize - firstDataByteAddress;
        }

        return GetDtfp() - firstDataByteAddress;
    }

    public bool isUnreadDataAvailable()
    {
        return NotReadout();
    }

    internal bool IsUsbPowered()
    {
        return status64Command != null && status64Command.IsUsbPowered == 1;
    }
}
