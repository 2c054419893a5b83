/*
 * Turns raw reply bytes from a device into a status and a payload for whatever command is stored
 * in the shared static CurrentCommand. ProcessPacket picks one of three parsers: the BLE parser
 * when NorsaFen.UseRemoteBLEService is set or the command is an IBleCommand, the HoboTalk parser
 * for IHoboTalkUsbCommand, and the plain USB parser otherwise. Each parser writes CommandStatus
 * and ResponseData and returns whether the reply is complete. The BLE parser is called once per
 * packet and builds up a multi-packet reply across calls, with XValue, YValue, LastMsgLength and
 * ResponseLength as running state. CurrentCommand must hold the pending command before packets
 * arrive, because every branch keys on it.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Commands.HoboTalkCommands;
using LorraVex.Commands.USBCommands;
using LorraVex.HoboTalk;

namespace LorraVex.Commands;

public class CommandResponse : ICommandResponse
{
    /// <summary>
    /// Static, so all instances share one lock. The BLE and plain USB parsers hold it for the whole
    /// packet, which serializes their work on every response and on the shared CurrentCommand.
    /// </summary>
    private static readonly Object TheCRLock = new();
    /// <summary>
    /// Value specifying the current command which is processed
    /// </summary>
    public static IDeviceCommand CurrentCommand { set; get; }

    /// <summary>
    /// The HoboTalk parser sets this to the packet it last decoded. IsCorrectResponseCommand reads
    /// the source address and command from it, so it must be assigned before that check runs.
    /// </summary>
    internal HoboTalkPacket HoboTalkPacket;

    /// <summary>
    /// The buffer is never smaller than 40 bytes: size 10 gives 40 bytes and size 100 gives 100.
    /// The BLE parser may later replace it through UpdateResponseDataLength or by assigning the raw
    /// packet.
    /// </summary>
    public CommandResponse(int size)
    {
        ResponseData = new byte[Math.Max(40, size)];
        ResponseLength = LastMsgLength = YValue = XValue = 0;
    }

    /// <summary>
    /// In the BLE parser this is set from byte 0 of a first packet, which is 1 on that branch, and
    /// compared with YValue to detect a single-packet reply.
    /// </summary>
    public int XValue { get; set; }

    /// <summary>
    /// Holds the packet count from byte 1 of a BLE first packet. A later packet whose first byte
    /// equals this count is handled as the last one.
    /// </summary>
    public int YValue { get; set; }

    /// <summary>
    /// Holds the byte count of the payload chunk that the BLE parser is copying or last copied into
    /// ResponseData.
    /// </summary>
    public int LastMsgLength { get; set; }

    /// <summary>
    /// The plain USB parser copies the whole packet here from offset 0. The BLE parser appends
    /// payloads at ResponseLength or assigns the raw packet. The HoboTalk parser assigns the
    /// packet's Arguments or null.
    /// </summary>
    public byte[] ResponseData { get; set; }

    /// <summary>
    /// Only the BLE parser advances this running total of appended payload bytes. The HoboTalk
    /// parser sets it to 0 when no data arrives.
    /// </summary>
    public int ResponseLength { get; set; }

    /// <summary>
    /// Not reset per packet, so branches that find no match leave the previous value in place.
    /// </summary>
    public STATUS_CODES CommandStatus { get; set; }

    /// <summary>
    /// True when the device answered with STATUS_OK.
    /// </summary>
    public bool IsSuccess => CommandStatus == STATUS_CODES.STATUS_OK;

    /// <summary>
    /// The remote-BLE flag is tested first, so while it is set even HoboTalk and plain USB commands
    /// go through the BLE parser.
    /// </summary>
    public (bool IsResponseProcessingCompleted, STATUS_CODES CommandStatus) ProcessPacket(byte[] byData, ILogger logger)
    {
        if (NorsaFen.UseRemoteBLEService)
        {
            return ProcessBLEPacket(byData, logger);
        }

        if (CurrentCommand is IBleCommand)
        {
            return ProcessBLEPacket(byData, logger);
        }

        if (CurrentCommand is IHoboTalkUsbCommand)
        {
            return ProcessHoboTalkUSBPacket(byData, logger);
        }
        return ProcessUSBPacket(byData, logger);
    }

    /// <summary>
    /// Always reports the reply as complete and treats it as a single packet. Most commands pass
    /// when reply bytes 1 and 2 equal a fixed pair for their type; for example, CommandGETANALOG
    /// needs byData[1] == 2 and byData[2] == 10.
    /// </summary>
    private (bool IsResponseProcessingCompleted, STATUS_CODES CommandStatus) ProcessUSBPacket(byte[] byData, ILogger logger)
    {
        var isResponseProcessingCompleted = true;
        lock (TheCRLock)
        {
            try
            {
                logger.Verbose($"Command is {CurrentCommand.CommandName} | Response is {byData.ByteArrayToHexString()}");

                // These four command types are judged only by a leading 1, and their reply is not
                // copied into ResponseData.
                if (CurrentCommand is USBCommands.CommandSTOPLGR or USBCommands.CommandCLRREAD or CommandBLINK or CommandCONNECT)
                {
                    if (byData[0] == 1)
                    {
                        CommandStatus = STATUS_CODES.STATUS_OK;
                    }
                }
                else
                {
                    // Type patterns are tested in order. The USBCommands prefix selects the USB
                    // class where a type of the same name also exists in this namespace, as with
                    // CommandRESTARTBTN. A mismatch only breaks: CommandGETANALOG answered with
                    // bytes 2 and 11 keeps the earlier status.
                    switch (CurrentCommand)
                    {
                        case CommandGETANALOG:
                            {
                                if (byData[1] != 2 || byData[2] != 10) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case CommandDELETESELECTEDBANK or CommandSHUTTLEDELETEBANKS or CommandSETBANKREAD:
                            {
                                if (byData[1] != 1)
                                {
                                    break;
                                }

                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandSETBITS:
                            {
                                if (byData[1] != 5 || byData[2] != 10) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case CommandSETBITS2:
                            {
                                if (byData[1] != 5 || byData[2] != 32) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandLCDLAUNCH:
                            {
                                if (byData[1] != 3 || byData[2] != 16) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandWRITE or CommandEEWRITE or USBCommands.CommandNEWINTVL:
                            {
                                if (byData[1] != 5) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case CommandWRITEPAGE or USBCommands.CommandSETCHAN or CommandSELECTBANK:
                            {
                                if (byData[1] != 3) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandLAUNCH:
                            {
                                if (byData[1] != 6) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandSETSENS:
                            {
                                if (byData[1] != 7) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandSTATUS64:
                            {
                                if (byData[1] != 4 || byData[2] != 5) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case CommandPHNXEVENTST:
                            {
                                if (byData[1] != 2 || byData[2] != 3) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandNEWREAD64:
                            {
                                if (byData[1] != 4 || byData[2] != 4) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case CommandEVENTST64:
                            {
                                if (byData[1] != 2 || byData[2] != 3) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandSETLCDUNITS:
                            {
                                if (byData[1] != 5 || byData[2] != 15) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case CommandSETLCDSCALE:
                            {
                                if (byData[1] != 5 || byData[2] != 14) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandSETLCKO:
                            {
                                if (byData[1] != 5 || byData[2] != 11) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandSETSTLH:
                            {
                                if (byData[1] != 3 || byData[2] != 8) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandSETSTOP:
                            {
                                if (byData[1] != 5 || byData[2] != 9) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case CommandSETTHRESHOLD:
                            {
                                if (byData[1] != 5 || byData[2] != 13) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandSTOPBTN:
                            {
                                if (byData[1] != 3 || byData[2] != 9) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandWRAP:
                            {
                                if (byData[1] != 3 || byData[2] != 7) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case CommandLOCKOUT:
                            {
                                if (byData[1] != 5 || byData[2] != 16) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case CommandREADPLUGLOADCAL:
                            {
                                if (byData[1] != 3 || byData[2] != 4) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandSETTEMPUNITS:
                            {
                                if (byData[1] != 3 || byData[2] != 14) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandSETLOGGINGOPTIONS:
                            {
                                if (byData[1] != 5 || byData[2] != 22) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        case USBCommands.CommandRESTARTBTN:
                            {
                                if (byData[1] != 5 || byData[2] != 10) break;
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        // These read and status command types are marked STATUS_OK whatever the
                        // reply holds; none of its bytes are checked.
                        case CommandGETRLY:
                        case CommandSHUTTLESTATUS:
                        case CommandSTATUS:
                        case CommandNEWREAD:
                        case CommandEEREAD:
                        case CommandREAD:
                        case CommandREAD512:
                        case CommandGETSENS:
                        case USBCommands.CommandEVENTST:
                            {
                                CommandStatus = STATUS_CODES.STATUS_OK;
                                break;
                            }
                        // Unlisted command types count as failed, but their reply is still copied
                        // below.
                        default: CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED; break;
                    }
                    // Copies the whole packet from offset 0. A packet longer than ResponseData
                    // makes Array.Copy throw, and the catch turns that into STATUS_COMMAND_FAILED.
                    if (byData != null)
                    {
                        Array.Copy(byData, 0, ResponseData, 0, byData.Length);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a reply too short for the byte checks, ends as
                // STATUS_COMMAND_FAILED while the reply is still reported complete.
                logger.Debug($"UpdateValue => Exception Caught {e.Message} {e}");
                CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
            }
            logger.Verbose($"Command Status for {CurrentCommand.CommandName} is {CommandStatus}");
            return (isResponseProcessingCompleted, CommandStatus);
        }
    }

    /// <summary>
    /// Always returns complete. On success it stores the packet's Arguments but never sets
    /// STATUS_OK, so CommandStatus keeps the value it held before.
    /// </summary>
    private (bool IsResponseProcessingCompleted, STATUS_CODES CommandStatus) ProcessHoboTalkUSBPacket(byte[] byData, ILogger logger)
    {
        // With no data, a prior STATUS_OK is lowered to STATUS_COMMAND_FAILED, and any other code
        // is kept.
        if (byData == null)
        {
            logger.Debug("No data returned from USB command.");
            ResponseData = null;
            ResponseLength = 0;
            if (CommandStatus == STATUS_CODES.STATUS_OK)
            {
                CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
            }
        } 
        else if (CurrentCommand is CommandHTDataRead command)
        {
            // Data reads are decoded with the command's own Command value and skip the header, CRC
            // and response-match checks.
            HoboTalkPacket = new HoboTalkPacket(command.Command, byData);
            logger.Verbose($"ProcessHoboTalkUSBPacket command: {HoboTalkPacket.SourceAddress},{(byte)HoboTalkPacket.Command}");
            ResponseData = HoboTalkPacket.Arguments;
        }
        else
        {
            // Other replies are decoded from the bytes alone and checked in order: header, then
            // CRC, then that the reply belongs to the command. The first failing check sets its
            // status and leaves ResponseData unchanged.
            HoboTalkPacket = new HoboTalkPacket(logger, byData);
            logger.Verbose($"ProcessHoboTalkUSBPacket command: {HoboTalkPacket.SourceAddress},{(byte)HoboTalkPacket.Command}");
            switch (HoboTalkPacket.IsHeaderValid)
            {
                case false:
                    CommandStatus = STATUS_CODES.STATUS_INVALID_HOBOTALK_HEADER;
                    break;
                case true when !HoboTalkPacket.IsCrcValid:
                    CommandStatus = STATUS_CODES.STATUS_INVALID_HOBOTALK_CRC;
                    break;
                case true when CurrentCommand is not CommandHTDataRead && !IsCorrectResponseCommand(logger):
                    CommandStatus = STATUS_CODES.STATUS_UNEXPECTED_HOBOTALK_RESPONSE;
                    break;
                default:
                    ResponseData = HoboTalkPacket.Arguments;
                    break;
            }
        }

        return (true, CommandStatus);
    }

    /// <summary>
    /// Both checks must pass for the reply to count as a response to CurrentCommand.
    /// </summary>
    private bool IsCorrectResponseCommand(ILogger logger)
    {
        // Addresses are compared only for a HoboTalkUsbCommand. The reply's source must equal
        // either the command's ResponseSource or its DestinationAddress.
        if (CurrentCommand is HoboTalkUsbCommand command
            && command.ResponseSource != HoboTalkPacket.SourceAddress
            && command.DestinationAddress != HoboTalkPacket.SourceAddress)
        {
            logger.Error($"Source Address and Destination address doesn't match.. "
                +$"Command - S-0x{command.ResponseSource:X2}|D-0x{command.DestinationAddress:X2}."
                +$"Response - S-0x{HoboTalkPacket.SourceAddress:X2}");
            return false;
        }

        // The reply's command byte must be one more than the request's SubCommandByte; for
        // example, subcommand 0x20 expects 0x21.
        if ((CurrentCommand as DeviceCommand).SubCommandByte + 1 != (byte)HoboTalkPacket.Command)
        {
            logger.Error($"SubCommandByte from Command doesn't match with response." +
                         $" Commad - {CurrentCommand.CommandName} {CurrentCommand.SubCommandByte} + 1 != Received - {(byte)HoboTalkPacket.Command}");
            return false;
        }


        return true;
    }

    /// <summary>
    /// Called once per received packet. Known DFU and programming commands are judged from a single
    /// packet. Any other command is read as a framed reply split across packets, where byte 0 is
    /// the packet number and each payload is appended to ResponseData at ResponseLength.
    /// </summary>
    private (bool IsResponseProcessingCompleted, STATUS_CODES CommandStatus) ProcessBLEPacket(byte[] byData, ILogger logger)
    {
        var isResponseProcessingCompleted = true;
        lock (TheCRLock)
        {
            try
            {
                logger.Verbose($"Command is {CurrentCommand.CommandName} | Response is {byData.ByteArrayToHexString()}");
                // Replies to these commands are accepted without inspecting any bytes, and nothing
                // is copied into ResponseData.
                if (CurrentCommand is CommandRADIOV2DFUSTART
                    or CommandDFUINITPKTCOMPLETE
                    or CommandDFUWRITE)
                {
                    CommandStatus = STATUS_CODES.STATUS_OK;
                }
                else if (
                    CurrentCommand is CommandSECURECALCCHECKSUM
                    or CommandSECUREDFUCREATE
                    or CommandSECUREEXECUTE
                    or CommandSECURESETPRN
                    or CommandSECUREWRITE
                    or CommandSECURESELECT)
                {
                    if (CurrentCommand is CommandSECUREWRITE)
                    {
                        logger.Verbose($"The Response is probably not of SecureWrite, but coming from Prn acknowledgement.");
                    }

                    // A checksum reply is recognised by byte 1 being 3, and ResponseData then
                    // becomes the packet array itself. Any other packet keeps the reply incomplete
                    // so the next one is awaited, but the status below is still set from it.
                    if (CurrentCommand is CommandSECURECALCCHECKSUM)
                    {

                        if (byData[1] == 3)
                        {
                            ResponseData = byData;
                        }
                        else
                        {
                            isResponseProcessingCompleted = false;
                        }
                    }

                    // For every command in this group, byte 2 equal to 1 means success and any
                    // other value means failure.
                    if (byData[2] == 1)
                    {
                        CommandStatus = STATUS_CODES.STATUS_OK;
                    }
                    else
                    {
                        CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                    }
                }
                else if (CurrentCommand is CommandDFUVALIDATE)
                {
                    CommandStatus = STATUS_CODES.STATUS_OK;
                }
                else if (CurrentCommand is CommandDFUCRCINIT)
                {
                    CommandStatus = STATUS_CODES.STATUS_OK;
                }
                else if (CurrentCommand is CommandPDFUPROGCOMPLETE)
                {
                    // A mismatch here leaves CommandStatus unchanged, unlike the query branch,
                    // which sets failure.
                    if (byData[0] == 6)
                    {
                        CommandStatus = STATUS_CODES.STATUS_OK;
                    }
                }
                else if (CurrentCommand is CommandPDFUVERIFYPROGRAM)
                {
                    // The expected 7 equals the command byte CommandPDFUVERIFYPROGRAM gives its
                    // base. Any other value leaves the status unchanged.
                    if (byData[0] == 7)
                    {
                        CommandStatus = STATUS_CODES.STATUS_OK;
                    }
                }
                else if (CurrentCommand is CommandPDFUQUERYDEVICE)
                {
                    if (byData[0] == 2)
                    {
                        CommandStatus = STATUS_CODES.STATUS_OK;
                    }
                    else
                    {
                        CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                    }
                }
                else if (CurrentCommand is CommandPDFUPROGDEV)
                {
                    CommandStatus = STATUS_CODES.STATUS_OK;
                }
                else if (byData[0] == 1)
                {
                    // First packet of a framed reply, where byte 1 gives the packet count. The
                    // reply stays incomplete unless that count is 1.
                    isResponseProcessingCompleted = false;
                    logger.Debug($"UpdateValue - Packet 1 = {byData.ByteArrayToHexString()}");

                    XValue = byData[0];

                    YValue = byData[1];
                    var index = 5;

                    // Single-packet reply: byte 2 is the payload length and byte 3 selects the
                    // layout. For 6 or 7 the status is byte 4 and the payload starts at 5. For 10,
                    // byte 4 equal to 1 means OK and the payload starts at 6. For anything else
                    // the status is byte 5 and the payload starts at 6.
                    if (YValue == 1)
                    {
                        LastMsgLength = byData[2];
                        // The buffer can grow only on a first packet, and then only enough to hold
                        // this one chunk.
                        UpdateResponseDataLength();

                        index = 6;

                        switch (byData[3])
                        {
                            case 6:
                            case 7:
                                CommandStatus = (STATUS_CODES)byData[4];

                                index = 5;
                                break;
                            case 10:
                                if (byData[4] == 1)
                                {
                                    CommandStatus = STATUS_CODES.STATUS_OK;
                                }

                                break;
                            default:
                                CommandStatus = (STATUS_CODES)byData[5];
                                break;
                        }
                    }
                    else
                    {
                        // Multi-packet first packet: everything after the 5-byte header is payload
                        // and byte 4 is the status. For example, a 20-byte first packet announcing
                        // 3 packets adds 15 bytes.
                        LastMsgLength = byData.Length - 5;

                        UpdateResponseDataLength();

                        CommandStatus = (STATUS_CODES)byData[4];
                        index = 5;
                    }

                    Array.Copy(byData, index, ResponseData, ResponseLength, LastMsgLength);
                    ResponseLength += LastMsgLength;

                    // XValue is 1 here, so this completes the reply only when YValue is also 1.
                    if (XValue == YValue)
                    {
                        isResponseProcessingCompleted = true;
                        logger.Debug($"UpdateValue: Calling UV1 TrySetResult");
                    }
                }
                else if (byData[0] == YValue)
                {
                    // Last packet: byte 1 is the payload length and the payload starts at 2.
                    // Continuing the example, a 20-byte middle packet adds 19 bytes for a total of
                    // 34, then a last packet beginning 3, 4 adds 4 more for 38.
                    isResponseProcessingCompleted = true;
                    logger.Debug($"UpdateValue - Last Packet = {byData.ByteArrayToHexString()}");

                    if (byData[1] > 0)
                    {
                        LastMsgLength = byData[1];
                        Array.Copy(byData, 2, ResponseData, ResponseLength, LastMsgLength);
                        ResponseLength += LastMsgLength;
                    }
                    logger.Debug($"UpdateValue: Calling UV2 TrySetResult");
                }
                else
                {
                    // Middle packet: every byte after the packet number is payload. The number is
                    // not compared with an expected sequence; it only has to be neither 1 nor
                    // YValue.
                    isResponseProcessingCompleted = false;
                    logger.Verbose($"UpdateValue - Intermediate Packet = {byData.ByteArrayToHexString()}Response Data = {ResponseData.ByteArrayToHexString()}");

                    LastMsgLength = byData.Length - 1;
                    Array.Copy(byData, 1, ResponseData, ResponseLength, LastMsgLength);
                    ResponseLength += LastMsgLength;
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a short packet or a payload that overruns ResponseData,
                // gives STATUS_COMMAND_FAILED. The completion flag keeps the value it had at the
                // throw, which is false inside a first packet.
                logger.Debug($"UpdateValue => Exception Caught {e.Message} {e}");
                CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
            }


            return (isResponseProcessingCompleted, CommandStatus);
        }
    }

    /// <summary>
    /// When the chunk alone would not fit, ResponseData is replaced with a new array of exactly
    /// LastMsgLength bytes, and earlier contents are not carried over. Only the chunk length is
    /// compared, not ResponseLength plus the chunk, so later packets depend on the buffer already
    /// being large enough.
    /// </summary>
    private void UpdateResponseDataLength()
    {
        if (LastMsgLength > ResponseData.Length)
        {
            ResponseData = new byte[LastMsgLength];
        }
    }
}
