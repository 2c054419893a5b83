/*
 * Reads a gateway's configuration into its property collection. It first merges a property set
 * parsed from a JSON file chosen by model number. It then sends five commands in a fixed order
 * (name, web service URL, network type, Wi-Fi config, Ethernet config) and stores each result as a
 * property. GetProperties must run before the private helpers, because it sets the _gateway field
 * they all write through. A non-OK status from any command stops the sequence with a
 * COMMAND_EXCEPTION, and properties stored before that point remain.
 */
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Common.APIExceptions;
using LorraVex.Devices.States;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Devices.Connection;

public class GatewayPropertiesOperation : Operation
{
    private readonly ILogger _logger;
    /// <summary>
    /// Null until GetProperties assigns it. AddOrUpdateProperty reads and writes this device's
    /// Properties, so the helpers cannot be used on their own.
    /// </summary>
    private Device _gateway;

    public GatewayPropertiesOperation(ILogger logger)
    {
        _logger = logger;
    }

    public async Task GetProperties(IDevice device, CancellationToken token)
    {
        // The cast throws InvalidCastException if the IDevice passed in is not a Device.
        _gateway = (Device)device;
        AddOrUpdateProperty("HeaderState", HeaderState.Valid);
        CommandResponse commandResponse;

        // Parse device information from json properties file
        JsonPropertyParser jsonPropertyParser = new(_logger);
        // The file is merged before any command runs, so keys defined there already exist and are
        // updated in place later rather than created.
        _gateway.MergeNewProperties(jsonPropertyParser.ParseLoggerJsonFile(_gateway.Properties.ModelNumber.Value.ToString(), true, false));
        token.ThrowIfCancellationRequested();

        CommandGETGATEWAYNAME commandGETGATEWAYNAME = new(_logger);
        commandResponse = await _gateway.ExecuteCommand(commandGETGATEWAYNAME, token);
        if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
        {
            _logger.Error($"GatwayPropertiesOperation.GetGatewayProperties: Throwing exception while fetching the gateway name");
            throw new COMMAND_EXCEPTION(1, $"commandGETGATEWAYNAME command failed with code {commandResponse.CommandStatus}");
        }
        ProcessNameAndPopulateProperties(commandResponse, _gateway);

        CommandGETGATEWAYWEBSERVICEURL commandGETGATEWAYWEBSERVICEURL = new(_logger);
        commandResponse = await _gateway.ExecuteCommand(commandGETGATEWAYWEBSERVICEURL, token);
        if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
        {
            _logger.Error($"GatwayPropertiesOperation.GetGatewayProperties: Throwing exception while fetching the gateway webservice url");
            throw new COMMAND_EXCEPTION(1, $"CommandGETGATEWAYWEBSERVICEURL command failed with code {commandResponse.CommandStatus}");
        }
        ProcessGatewayAndPopulateProperties(commandResponse, _gateway);

        CommandGATEWAYNETWORKTYPE commandGATEWAYNETWORKTYPE = new(_logger);
        commandResponse = await _gateway.ExecuteCommand(commandGATEWAYNETWORKTYPE, token);
        if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
        {
            _logger.Error($"GatwayPropertiesOperation.GetGatewayProperties: Throwing exception while fetching the gateway network Type");
            throw new COMMAND_EXCEPTION(1, $"commandGATEWAYNETWORKTYPE command failed with code {commandResponse.CommandStatus}");
        }
        // A raw value of -1 is mapped to Unknown. NetworkType and SelectedNetworkType then start
        // out equal.
        var networkType = commandGATEWAYNETWORKTYPE.NetworkType == (Properties.GatewayNetworkType)(-1) ? Properties.GatewayNetworkType.Unknown : commandGATEWAYNETWORKTYPE.NetworkType;
        AddOrUpdateProperty("NetworkType", networkType);
        AddOrUpdateProperty("SelectedNetworkType", networkType);

        CommandGETWIFICONFIG commandGETWIFICONFIG = new(_logger, device.PrivateKey);
        commandResponse = await _gateway.ExecuteCommand(commandGETWIFICONFIG, token);
        if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
        {
            _logger.Error($"GatwayPropertiesOperation.GetGatewayProperties: Throwing exception while fetching the gateway Wi-Fi network configuration");
            throw new COMMAND_EXCEPTION(1, $"commandGETWIFICONFIG command failed with code {commandResponse.CommandStatus}");
        }
        AddOrUpdateProperty("SSID", commandGETWIFICONFIG.SSID);
        AddOrUpdateProperty("WIFIPassword", commandGETWIFICONFIG.Password);

        CommandGETETHERNETCONFIG commandGETETHERNETCONFIG = new(_logger);
        commandResponse = await _gateway.ExecuteCommand(commandGETETHERNETCONFIG, token);
        if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
        {
            _logger.Error($"GatwayPropertiesOperation.GetGatewayProperties: Throwing exception while fetching the gateway ethernet network configuration");
            throw new COMMAND_EXCEPTION(1, $"commandGETETHERNETCONFIG command failed with code {commandResponse.CommandStatus}");
        }
        AddOrUpdateProperty("MACAddress", commandGETETHERNETCONFIG.MacAddress);
        AddOrUpdateProperty("DHCPEnabled", commandGETETHERNETCONFIG.DHCPEnabled);
        AddOrUpdateProperty("IPAddress", commandGETETHERNETCONFIG.IPAddress);
        AddOrUpdateProperty("SubnetMask", commandGETETHERNETCONFIG.SubnetMask);
        AddOrUpdateProperty("RouterAddress", commandGETETHERNETCONFIG.RouterAddress);

        // Get the DNS Masks
        AddOrUpdateProperty("DNSMask1", string.Empty);
        // All three mask slots are cleared first, so a slot the response does not fill cannot keep
        // an older value. For example, with two masks returned, DNSMask3 stays empty.
        AddOrUpdateProperty("DNSMask2", string.Empty);
        AddOrUpdateProperty("DNSMask3", string.Empty);
        // Numbering starts at 1, so the first mask goes to DNSMask1 and each further mask takes
        // the next number.
        int dnsMaskNumber = 1;
        if (commandGETETHERNETCONFIG.DNSMasks != null)
        {
            foreach (string item in commandGETETHERNETCONFIG.DNSMasks)
            {
                AddOrUpdateProperty($"DNSMask{dnsMaskNumber}", item);
                dnsMaskNumber++;
            }
        }

        // The in-range count is reset to 0 on every read.
        AddOrUpdateProperty("LoggersInRange", 0);
    }

    private void ProcessGatewayAndPopulateProperties(CommandResponse commandResponse, Device gateway)
    {
        // Bytes 4 and 5 of the response hold the URL length, and the text starts at byte 6. For
        // example, a length of 12 takes bytes 6 through 17. If the response is shorter than that,
        // Take returns only the bytes that exist.
        var temp = commandResponse.ResponseData.Skip(4).Take(2).ToArray();
        ushort webserverUrlLength = UtilityMethods.ConvertBytesToUInt16(temp, 0);

        string webserviceUrl = UtilityMethods.ConvertBytesToString(commandResponse.ResponseData.Skip(6).Take(webserverUrlLength).ToArray(), Encoding.UTF8);
        AddOrUpdateProperty("WebserviceUrl", webserviceUrl);
    }

    private void ProcessNameAndPopulateProperties(CommandResponse commandResponse, Device gateway)
    {
        // Uses the same layout as the URL response: a two-byte length at offset 4, followed by the
        // UTF-8 name at offset 6.
        var temp = commandResponse.ResponseData.Skip(4).Take(2).ToArray();
        ushort nameLength = UtilityMethods.ConvertBytesToUInt16(temp, 0);

        if (nameLength == 0)
        {
            AddOrUpdateProperty("Description", string.Empty);
        }

        // With a length of 0, Take(0) yields no bytes, so Description ends up as an empty string
        // either way.
        string name = UtilityMethods.ConvertBytesToString(commandResponse.ResponseData.Skip(6).Take(nameLength).ToArray(), Encoding.UTF8);
        AddOrUpdateProperty("Description", name);
    }

    /// <summary>
    /// Updates an existing key in place through its typed property, or creates a new Configurable
    /// property when the key is absent.
    /// </summary>
    private void AddOrUpdateProperty<T>(string key, T value)
    {
        if (_gateway.Properties.ContainsKey(key))
        {
            if (typeof(T).IsEnum)
            {
                var existing = _gateway.Properties[key];
                // An enum value written onto a property stored as Int32 (for example, one loaded
                // from the JSON file) cannot be cast to DeviceProperty<T> of the enum type. The
                // entry is therefore replaced with a freshly built property instead.
                if (existing.PropertyValueType == Devices.Properties.PropertyValueType.Int32)
                {
                    ((IDictionary<string, Properties.IDeviceProperty>)_gateway.Properties)[key] = Properties.DevicePropertyBuilder.Build(key, value, Devices.Properties.PropertyType.Configurable, false, false);
                    return;
                }
            }
            ((Properties.DeviceProperty<T>)_gateway.Properties[key]).UpdateValueInternally(value, false);
            return;
        }
        _gateway.Properties.SetValue(key, value, false, false, Devices.Properties.PropertyType.Configurable);
    }
}
