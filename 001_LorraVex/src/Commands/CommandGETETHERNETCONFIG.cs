using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Utilities;
using Newtonsoft.Json.Linq;

namespace LorraVex.Commands
{
    /// <summary>
    /// Requests the gateway's Ethernet settings and reads them from a JSON reply into the
    /// properties below; the properties stay unset until a reply with an OK status parses without
    /// error.
    /// </summary>
    public class CommandGETETHERNETCONFIG : GatewayDeviceCommand
    {
        /// <summary>
        /// Returns mac address of the ethernet configuration of the device.
        /// </summary>
        public string MacAddress { get; private set; }
        /// <summary>
        /// Returns whether DHCP is enabled for the ethernet configuration of the device.
        /// </summary>
        public bool DHCPEnabled { get; private set; }
        /// <summary>
        /// Returns IP Address the ethernet configuration of the device.
        /// </summary>
        public string IPAddress { get; private set; }
        /// <summary>
        /// Returns subnet mask for the ethernet configuration of the device.
        /// </summary>
        public string SubnetMask { get; private set; }
        /// <summary>
        /// Returns Router address for the ethernet configuration of the device.
        /// </summary>
        public string RouterAddress { get; private set; }
        /// <summary>
        /// Returns DNS addresses for the ethernet configuration of the device.
        /// </summary>
        public List<string> DNSMasks { get; private set; }

        /// <summary>
        /// Constructor to set the data size needed and command bytes.
        /// </summary>
        /// <param name="logger">Logger</param>
        public CommandGETETHERNETCONFIG(ILogger logger) :
            base(logger, COMMAND_BYTES.COMM_FRONT_BYTE, COMMAND_BYTES.SUB_COMM_BYTE_ETHERNET_CONFIG)
        {
            CommandName = nameof(CommandGETETHERNETCONFIG);
            // Reply buffer size to wait for; the JSON text needs far more room than the 100 bytes
            // used by the gateway name and URL commands.
            _dataSizeNeeded = 1000;
            CommandBytes = InitializeCommandBytes(METADATA.GATEWAY_COMM_METADATA_NORECORDING_LEN);
            CommandBytes[METADATA.COMM_BYTE_INDEX_COMMAND] = CommandByte;
            CommandBytes[METADATA.COMM_BYTE_INDEX_SUBCOMMAND] = SubCommandByte;
        }

        /// <summary>
        /// Processed the command response
        /// </summary>
        /// <param name="commandResponse">Command response containing data read.</param>
        /// <returns><c>true</c> if data read successfully; otherwise, <c>false</c>.</returns>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                try
                {
                    // The first 6 reply bytes are a header; the JSON text starts at offset 6, so a
                    // change in header length would break the parse.
                    string str = UtilityMethods.ConvertBytesToString(((CommandResponse)commandResponse).ResponseData.Skip(6).ToArray(), Encoding.UTF8);
                    _logger.Debug("CommandGETETHERNETCONFIG.ProcessCommandResults: Received ethernet config : " + str);

                    // Each field is read by its JSON name; a missing or mistyped field, or a
                    // missing dnsAddresses array, throws and lands in the catch, which returns
                    // false.
                    dynamic jObject = JObject.Parse(str);
                    MacAddress = (string)jObject.macAddress;
                    DHCPEnabled = (bool)jObject.dhcpEnabled;
                    IPAddress = (string)jObject.ipAddress;
                    SubnetMask = (string)jObject.subnetMask;
                    RouterAddress = (string)jObject.routerAddress;
                    var DNSMasksToken = (JArray)jObject.dnsAddresses;
                    // A fresh list on each call, so DNS entries from an earlier reply are never
                    // kept.
                    DNSMasks = new List<string>();
                    foreach (JToken token in DNSMasksToken)
                        DNSMasks.Add(token.ToString());
                }
                catch (Exception e)
                {
                    // Any parse failure is logged at debug level only and reported to the caller
                    // as false.
                    _logger.Debug("CommandGERETHERNETCONFIC.ProcessCommandResults: Error while extracting the ethernet configuration " + e.ToString()  + " " + e.StackTrace);
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
