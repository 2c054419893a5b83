// Device stand-in (MockBle): one simulated MX gateway, answering the gateway commands from its own
// network settings, and advertising beside the mock scanner's loggers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using LorraVex;
using LorraVex.Advertisements;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices.Mock;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;
using Newtonsoft.Json;

namespace MockBle
{
    /// <summary>
    /// One simulated MX gateway: its name, web service address, the network it is on, and its
    /// Wi-Fi and Ethernet settings, as the configuration commands set them and the reads give them
    /// back. The connect handshake exchanges a key with it (the Diffie-Hellman exchange of
    /// KeyProvider), and the text it is sent (SETDATA packets before the command that takes it) and
    /// its Wi-Fi settings come encrypted with that key. Each reply carries the command and
    /// sub-command bytes, then the gateway's response code (big-endian), or the state a check asks
    /// for at byte 4. Other commands (the password handshake) are answered as a logger answers
    /// them.
    /// </summary>
    public class MockGateway : MockLogger
    {
        /// <summary>
        /// The serial number of the gateway that the scanner hears.
        /// </summary>
        public const int GatewaySerialNumber = 20481001;

        /// <summary>
        /// Generator and modulus of the key exchange, as KeyProvider takes them.
        /// </summary>
        private const uint KeyGenerator = 17;
        private const ushort KeyModulus = 113;

        private static Timer _advertisingTimer;
        private static MockNativeBleDevice _advertised;

        private readonly ILogger _logger;
        private readonly Random _random = new Random();
        private uint _privateKey;

        /// <summary>
        /// The encrypted bytes of the SETDATA packets since the last command that took them.
        /// </summary>
        private readonly List<byte> _data = new List<byte>();

        private string _name = string.Empty;
        private string _webserviceUrl = string.Empty;
        private bool _isConfigured;
        private bool _isRunning;
        private GatewayNetworkType _networkType = GatewayNetworkType.Ethernet;
        private string _ssid = string.Empty;
        private string _wifiPassword = string.Empty;
        private bool _isDhcpEnabled = true;
        private string _ipAddress = "192.168.1.20";
        private string _subnetMask = "255.255.255.0";
        private string _routerAddress = "192.168.1.1";
        private List<string> _dnsAddresses = new List<string>();

        /// <summary>
        /// The settings that the set commands gave and that APPLYNETWORKCONFIG or
        /// APPLYWIFINETWORKCONFIG has not applied yet.
        /// </summary>
        private string _newSsid = string.Empty;
        private string _newWifiPassword = string.Empty;
        private bool _newIsDhcpEnabled = true;
        private string _newIpAddress;
        private string _newSubnetMask;
        private string _newRouterAddress;
        private readonly List<string> _newDnsAddresses = new List<string>();

        public MockGateway(string serialNumber, short modelNumber, ILogger logger, MockNativeBleDevice advertiser = null)
            : base(serialNumber, modelNumber, logger, advertiser)
        {
            _logger = logger;
        }

        private string MacAddress => "00:1E:C0:" + string.Join(":", BitConverter.GetBytes(int.Parse(SerialNumber)).Take(3).Reverse().Select(b => b.ToString("X2")));

        /// <summary>
        /// The gateway advertises once a second, as the scanner's loggers do, from when the
        /// scanner has heard them: its advertisement is the revision 64 (gateway) packet of model
        /// 0x5001 with its serial number, the network status (stable, bits 2 and 3 of byte 8) and
        /// the status bits (byte 10: configured, running).
        /// </summary>
        public static void Advertise()
        {
            _advertisingTimer ??= new Timer(_ =>
            {
                var dispatcher = NorsaFen.Current.GetInstance<AdvertisementDispatcher>();
                if (dispatcher.Index.Count == 0)
                {
                    return;
                }
                if (_advertised == null)
                {
                    // The device the scanner makes, given the gateway's serial number and
                    // advertisement.
                    _advertised = MockNativeBleDevice.CreateRandomDevice();
                    _advertised.SerialNumber = GatewaySerialNumber;
                    _advertised.AdvertisementData = new byte[] { 64 }.Concat(BitConverter.GetBytes(GatewaySerialNumber)).Concat(BitConverter.GetBytes(Definitions.MXGateway))
                        .Concat(new byte[] { 0, 2 << 2, 0, 0x10 | 0x01, 0, 0, 0 }).ToArray();
                }
                dispatcher.RegisterNewAdvertisement(_advertised, _advertised.DeviceAddress, string.Empty, _advertised.AdvertisementData, DeviceConnectionType.BLE, -60);
            }, null, 1000, 1000);
        }

        protected override (STATUS_CODES Status, byte[] Payload) AnswerCommand(IDeviceCommand command)
        {
            switch (command)
            {
                // Key exchange: the app's public key comes big-endian; the reply is the gateway's,
                // in host order, and both sides make the same private key from them
                case CommandEXCHANGEKEY:
                    var secret = (ushort)_random.Next(2, KeyModulus);
                    _privateKey = KeyProvider.Dh2((uint)UtilityMethods.ExtractInteger(command.CommandBytes, 5, 4), secret, KeyModulus);
                    return Ok(BitConverter.GetBytes(KeyProvider.Dh2(KeyGenerator, secret, KeyModulus)));

                // Status and reads
                case CommandGATEWAYSTATUS:
                    var status = (byte)((_isConfigured ? 1 : 0) | (_isRunning ? 2 : 0) | (2 << 2));
                    return Reply(command, new byte[] { 0, 0, status }.Concat(new byte[12]).Concat(Encoding.ASCII.GetBytes("1.0.0")).ToArray());
                case CommandGATEWAYNETWORKTYPE:
                    return Reply(command, new byte[] { 0, 0, (byte)_networkType });
                case CommandGETGATEWAYNAME:
                    return Reply(command, Text(_name));
                case CommandGETGATEWAYWEBSERVICEURL:
                    return Reply(command, Text(_webserviceUrl));
                case CommandGETWIFICONFIG:
                    var wifi = JsonConvert.SerializeObject(new { ssid = _ssid, password = _wifiPassword });
                    return Ok(Encrypt(Header(command).Concat(new byte[4]).Concat(Encoding.UTF8.GetBytes(wifi)).ToArray()));
                case CommandGETETHERNETCONFIG:
                    var ethernet = JsonConvert.SerializeObject(new
                    {
                        macAddress = MacAddress,
                        dhcpEnabled = _isDhcpEnabled,
                        ipAddress = _ipAddress,
                        subnetMask = _subnetMask,
                        routerAddress = _routerAddress,
                        dnsAddresses = _dnsAddresses
                    });
                    return Reply(command, new byte[4].Concat(Encoding.UTF8.GetBytes(ethernet)).ToArray());
                case CommandGATEWAYGETNETINFO:
                    return Reply(command);

                // Text, sent encrypted in SETDATA packets (numbered from 1) before the command
                // that takes it
                case CommandSETDATA:
                    if (UtilityMethods.ExtractInteger(command.CommandBytes, 5, 2) == 1)
                        _data.Clear();
                    _data.AddRange(command.CommandBytes.Skip(9).Take(UtilityMethods.ExtractInteger(command.CommandBytes, 7, 2)));
                    return Reply(command);
                case CommandSETWIFISSID:
                    _newSsid = TakeData();
                    return Reply(command);
                case CommandSETWIFIPASSWORD:
                    _newWifiPassword = TakeData();
                    return Reply(command);
                case CommandSETGATEWAYNAME:
                    _name = TakeData();
                    return Reply(command);
                case CommandSETUSERNAME:
                case CommandSETPASSWORD:
                case CommandSETTOKEN:
                case CommandSETORGANIZATIONID:
                    TakeData();
                    return Reply(command);

                // Ethernet: DHCP on, or the static addresses, applied together
                case CommandSETDHCPCOMMAND:
                    _newIsDhcpEnabled = command.CommandBytes[5] == 1;
                    _newDnsAddresses.Clear();
                    return Reply(command);
                case CommandSETIPADDRESS:
                    _newIpAddress = Address(command, 2);
                    return Reply(command);
                case CommandSETSUBNETMASK:
                    _newSubnetMask = Address(command, 3);
                    return Reply(command);
                case CommandSETROUTER:
                    _newRouterAddress = Address(command, 4);
                    return Reply(command);
                case CommandADDDNSSERVER:
                    _newDnsAddresses.Add(Address(command, 5));
                    return Reply(command);
                case CommandAPPLYNETWORKCONFIG:
                    _networkType = GatewayNetworkType.Ethernet;
                    _isDhcpEnabled = _newIsDhcpEnabled;
                    if (!_isDhcpEnabled)
                    {
                        _ipAddress = _newIpAddress ?? _ipAddress;
                        _subnetMask = _newSubnetMask ?? _subnetMask;
                        _routerAddress = _newRouterAddress ?? _routerAddress;
                        _dnsAddresses = _newDnsAddresses.ToList();
                    }
                    return Reply(command);

                // Wi-Fi: the network named, joined at once
                case CommandAPPLYWIFINETWORKCONFIG:
                    _networkType = GatewayNetworkType.WIFI;
                    _ssid = _newSsid;
                    _wifiPassword = _newWifiPassword;
                    return Reply(command);
                case CommandCHECKWIFICONNECTION:
                    // 1: connected
                    return Reply(command, new byte[] { 0, 0, 1 });
                case CommandCHECKWIFIIPADDRESS:
                case CommandTESTNETWORKCOMMAND:
                    return Reply(command);
                case CommandCHECKNETWORKTESTCOMMAND:
                    // 1: the network test succeeded
                    return Reply(command, new byte[] { 0, 0, 1 });

                // Account, time zone, and the start of its work
                case CommandAUTHCREDS:
                case CommandSENDTIMEZONE:
                    return Reply(command);
                case CommandCONFIGUREGATEWAY:
                    _isConfigured = true;
                    return Reply(command);
                case CommandSTARTGATEWAY:
                    _isRunning = true;
                    return Reply(command);

                default:
                    return base.AnswerCommand(command);
            }
        }

        private static (STATUS_CODES Status, byte[] Payload) Ok(byte[] payload)
        {
            return (STATUS_CODES.STATUS_OK, payload);
        }

        private static byte[] Header(IDeviceCommand command)
        {
            return new byte[] { command.CommandByte, command.SubCommandByte };
        }

        /// <summary>
        /// The command and sub-command bytes, then what follows them; with nothing else, the OK
        /// response code.
        /// </summary>
        private static (STATUS_CODES Status, byte[] Payload) Reply(IDeviceCommand command, byte[] data = null)
        {
            return Ok(Header(command).Concat(data ?? new byte[4]).ToArray());
        }

        /// <summary>
        /// Text as the name and web service reads take it: its length (host order) at byte 4, the
        /// UTF-8 text from byte 6.
        /// </summary>
        private static byte[] Text(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            return new byte[2].Concat(BitConverter.GetBytes((ushort)bytes.Length)).Concat(bytes).ToArray();
        }

        /// <summary>
        /// An address as the set commands send it: the legacy sub-command carries its text after a
        /// two-byte length, the newer one its four bytes.
        /// </summary>
        private static string Address(IDeviceCommand command, byte legacySubCommand)
        {
            if (command.SubCommandByte == legacySubCommand)
            {
                return Encoding.UTF8.GetString(command.CommandBytes, 7, UtilityMethods.ExtractInteger(command.CommandBytes, 5, 2));
            }
            return string.Join(".", command.CommandBytes.Skip(5).Take(4));
        }

        private byte[] Encrypt(byte[] data)
        {
            return new KeyProvider(_logger).EncryptData(data, (int)_privateKey);
        }

        /// <summary>
        /// The text of the SETDATA packets received, decrypted; they are taken.
        /// </summary>
        private string TakeData()
        {
            var text = Encoding.UTF8.GetString(new KeyProvider(_logger).DecryptData(_data.ToArray(), (int)_privateKey));
            _data.Clear();
            return text;
        }
    }
}
