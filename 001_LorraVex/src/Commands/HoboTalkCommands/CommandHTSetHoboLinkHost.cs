/*
 * Builds a HoboTalk USB command that sends a HOBOlink host address and TCP and UDP ports to a
 * device as a protobuf SetConfig message. The constructor wraps a HoboLinkConfig in a config
 * record with uid 0 and serializes the message block as the argument bytes. It then builds the
 * packet bytes from those arguments. ProcessCommandResults turns an OK status into command failed
 * when any response entry in the reply reports a non-success operation status.
 */
using Google.Protobuf;
using LorraVex.Common;
using LorraVex.HoboTalk;
using LorraVex.Logs;
using System;

namespace LorraVex.Commands.HoboTalkCommands;

/// <summary>
/// Command to set Hobolink config
/// Note: this only works for AV device or HOBOlink configured device
/// 
/// This command sends a gpb packet with command type SetConfig
/// </summary>
public class CommandHTSetHoboLinkHost : HoboTalkUsbCommand
{
    public CommandHTSetHoboLinkHost(ILogger logger, byte sourceAddress, string domainAddr, uint tcpPort, uint udpPort) :
        base(logger, 11, 3)
    {
        _dataSizeNeeded = 20;
        CommandName = "CommandHTSetHoboLinkHost";

        DestinationAddress = 11;
        SourceAddress = sourceAddress;
        Command = HTCommand.GetHTDAT;
        ResponseSource = 0;
        _logger.Debug($"SourceAddr is {sourceAddress}, domainAddr is {domainAddr}, tcpPort is {tcpPort}, udpPort is {udpPort}");

        DeviceSettings hobolinkConfig = new DeviceSettings
        {
            HobolinkConfig = new HoboLinkConfig
            {
                HobolinkAddr = domainAddr,
                HobolinkTcpPort = tcpPort,
                HobolinkUdpPort = udpPort,
            }
        };

        SetConfigCmd cmd = new SetConfigCmd { };
        MessageBlock mb = MakeMessageBlock(cmd, LorraVex.HoboTalk.Command.Types.CommandType.SetConfig, SetConfigCmd.Extensions.SetConfig);
        mb.Config.Add(MakeConfigRecord(0, hobolinkConfig, DeviceSettings.Extensions.Device));

        _logger.Debug("ProtoCommand input " + CommandName + "=>" + GetFormattedMessage(mb));
        // The arguments must be set before InitializeCommandBytes, because the packet bytes are
        // built from them.
        ArgumentBytes = mb.ToByteArray();
        CommandBytes = InitializeCommandBytes();
    }

    /// <summary>
    /// Execute external implementation to process the Response GPB packet
    /// </summary>
    /// <param name="commandResponse">command response object</param>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        CommandResponse cmdResponse = (CommandResponse)commandResponse;

        try {
            // Only an OK status is checked against the reply. A parse exception is logged below
            // and leaves the status as it was.
            if (cmdResponse.CommandStatus == STATUS_CODES.STATUS_OK && !GetGpbCommandResponse(cmdResponse.ResponseData))
            {
                cmdResponse.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
            }
        } catch (Exception e) {
            _logger.Error("Error in HoboTalk set HOBOLink Host config: " + e.Message + ",\n" + e.StackTrace);
        }
        // The result is always false, so callers read the outcome only from CommandStatus.
        return false;
    }
}
