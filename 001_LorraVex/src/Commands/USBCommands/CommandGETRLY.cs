using System;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands;

/// <summary>
///Using this command for connection check in Capture scenario
///Returns a data structure containing the shuttle clock.
/// </summary>
public class CommandGETRLY : UsbCommand
{
    /// <summary>
    /// Retrieves the shuttle clock parameter that was retrieved from the Logger
    /// </summary>
    public DateTime ShuttleClock { get; set; }

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandGETRLY"/> class
    /// </summary>
    /// <param name="logger">logger used to log messaging</param>
    public CommandGETRLY(ILogger logger) : base(logger, 2, 0x07)
    {
        CommandName = "CommandGETRLY";
        CommandBytes = InitializeCommandBytes(8);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
    }

    #endregion

    #region Class

    /// <summary>
    /// This method parses the Hobo Guf IO Control USB response for GETRLY command implementation
    /// </summary>
    /// <param name="commandResponse">The IOCTL response to the command</param>
    /// <returns>false; this performs no confirmation</returns>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        var response = ((CommandResponse)commandResponse).ResponseData;

        const byte BYTE_MONTH = 2;
        const byte BYTE_DAY = 3;
        const byte BYTE_YEAR = 1;

        // Only a reply whose first byte is 2 is decoded; any other reply leaves ShuttleClock at
        // its previous value.
        if(response[0] == 2)
        {
            _logger.Verbose("CommandGETRLY.ProcessCommandResults: Data " + UtilityMethods.ByteArrayToHexString(response));

            // Year, month and day bytes of zero are replaced by 1 before BCD decoding, because
            // DateTime rejects month or day 0; a zeroed clock therefore decodes as 2001-01-01
            // rather than throwing. The year is taken as an offset from 2000.
            var shuttleClockFromLogger = new DateTime(UtilityMethods.GetCalBCDValue(response[BYTE_YEAR] > 0 ? response[BYTE_YEAR] : Convert.ToByte(1)) + 2000,
                                                    UtilityMethods.GetCalBCDValue(response[BYTE_MONTH] > 0 ? response[BYTE_MONTH] : Convert.ToByte(1)),
                                                    UtilityMethods.GetCalBCDValue(response[BYTE_DAY] > 0 ? response[BYTE_DAY] : Convert.ToByte(1)),
                                                    UtilityMethods.GetCalBCDValue(response[4]),
                                                    UtilityMethods.GetCalBCDValue(response[5]),
                                                    UtilityMethods.GetCalBCDValue(response[6]), DateTimeKind.Utc);
            // The logger clock is read as UTC and converted to the local zone, so ShuttleClock
            // holds local time.
            ShuttleClock = TimeZoneInfo.ConvertTimeFromUtc(shuttleClockFromLogger, TimeZoneInfo.Local);
        }
        // The method always returns false, even after a successful decode; callers read
        // ShuttleClock rather than the return value.
        return false;
    }
    #endregion
}
