/*
 * Builds the gateway command that adds a DNS server. With no version it sends the name as
 * length-prefixed UTF-8 text; otherwise it sends one raw byte per dotted part. On a successful
 * reply it reads a gateway response code.
 */
using System;
using System.Linq;
using System.Text;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands;

public class CommandADDDNSSERVER : GatewayDeviceCommand
{
    /// <summary>
    /// Sub-command 0x05 goes with the legacy text payload and 0x25 with the octet payload, both
    /// decided by the same null check on version.
    /// </summary>
    public CommandADDDNSSERVER(ILogger logger, string dnsServer, string version) : base(logger, 0x80, (byte)(version == null ? 0x05 : 0x25))
    {
        this.CommandName = "CommandADDDNSSERVER";

        if (version == null)
        {
            GenerateLeagacyCommandPayload(dnsServer);
        }
        else
        {
            GenerateNewCommandPayload(dnsServer);
        }
    }

    private void GenerateNewCommandPayload(string dnsServer)
    {
        // Body length 6 counts the command, the sub-command and four address bytes, so a four-part
        // dotted string puts one byte per part from index 5. Convert.ToByte throws on a part that
        // is not a number in 0 to 255.
        CommandBytes = InitializeCommandBytes(6, true);
        byte[] addr = dnsServer.Split('.').ToList().Select((o) => Convert.ToByte(o)).ToArray();
        var ipLength = UtilityMethods.ConvertShortToBytes((short)addr.Count());
        CommandBytes[3] = CommandByte;
        CommandBytes[4] = SubCommandByte;
        Array.ConstrainedCopy(addr, 0, CommandBytes, 5, addr.Count());
    }

    private void GenerateLeagacyCommandPayload(string dnsServer)
    {
        // The body is command, sub-command, a two-byte length, then the text. For a 7-character
        // name the body is 11 bytes and the text starts at index 7.
        CommandBytes = InitializeCommandBytes(4 + dnsServer.Length, true);
        byte[] utf8DnsServer = Encoding.UTF8.GetBytes(dnsServer);
        byte[] length = UtilityMethods.ConvertShortToBytes((short)utf8DnsServer.Length);
        CommandBytes[3] = CommandByte;
        CommandBytes[4] = SubCommandByte;
        CommandBytes[5] = length[0];
        CommandBytes[6] = length[1];
        Array.ConstrainedCopy(utf8DnsServer, 0, CommandBytes, 7, utf8DnsServer.Length);
    }
    
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        if (commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
        {
            try
            {
                // This runs only on STATUS_OK. Bytes 2 to 5 of the reply give the code, and any
                // exception while decoding them is logged and returns false.
                GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(commandResponse.ResponseData.Skip(2).Take(4).ToArray());
            }
            catch (Exception ex)
            {
                _logger.Debug("CommandADDDNSSERVER.ProcessCommandResults: Error while setting the DNS Server " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }

            return true;
        }

        return false;
    }
}
