/*
 * Requests the device's configuration over the HoboTalk USB link as a protobuf GetConfig message,
 * then collects the reply, which may arrive over several frames. The first two bytes of each frame
 * are a response number and a more-data flag. The rest of each frame is queued until a frame
 * clears the flag; the chunks are then joined in arrival order and parsed. Parsing copies device
 * versions and host settings from the device entry, and UID, APN, credentials and phone number
 * from a cell-modem module entry, into read-only properties.
 */
using Google.Protobuf;
using LorraVex.Commands.HoboTalkCommands;
using LorraVex.Common;
using LorraVex.Common.Utilities;
using LorraVex.HoboTalk;
using LorraVex.Logs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorraVex.Commands
{
    [ReviewLater("The Command Name should be CommandHTGetConfig/CommandHTGetAllConfig")]
    public class CommandHTGetCellConfig : HoboTalkUsbCommand
    {
        /// <summary>
        /// Holds the joined payload of all frames received, without their two header bytes; it is
        /// set only when the final frame arrives.
        /// </summary>
        public byte[] ResponseData { get; set; }
        /// <summary>
        /// Response number taken from byte 0 of the most recent frame.
        /// </summary>
        public byte ResponseNumber { get; private set; }

        public string APN { get; private set; }
        public string PhoneNumber { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        /// <summary>
        /// Copied into the GetConfigCmd sent to the device.
        /// </summary>
        public bool GetAll { get; private set; }

        public int UID { get; private set; }

        /// <summary>
        /// HostUrl and both ports stay null until a device entry carrying a HobolinkConfig is
        /// parsed.
        /// </summary>
        public string HostUrl { get; private set; }
        public int? TcpPort { get; private set; }
        public int? UdpPort { get; private set; }

        public string HwVersion { get; private set; }
        public string FwVersion { get; private set; }

        /// <summary>
        /// Payload chunks in the order their frames arrived, and the sum of their lengths. Neither
        /// is cleared after parsing, so together they keep everything this instance has received.
        /// </summary>
        readonly List<byte[]> _bufferQueue;
        int _totalLength = 0;

        public CommandHTGetCellConfig(ILogger logger, byte sourceAddress, bool getAll = true) : base(logger, 11, 1)
        {
            // Response size reported through GetExpectedResponseSize.
            _dataSizeNeeded = 120;
            _bufferQueue = new();
            CommandName = "CommandHTGetCellConfig";
            DestinationAddress = 11;
            SourceAddress = sourceAddress;
            Command = HoboTalk.HTCommand.GetSYSID;
            // Starts true. Each OK frame replaces it with that frame's flag byte, and a non-OK
            // status sets it false.
            AdditionalRead = true;
            // UserName, Password and UID start as empty or zero, so they have defined values when
            // the APN string carries no credentials or no cell-modem entry is found.
            UserName = "";
            Password = "";
            UID = 0;
            GetAll = getAll;
            var cmd = new GetConfigCmd()
            {
                GetAll = GetAll
            };

            // Wraps the command in a message block keyed by the GetConfig extension; its
            // serialized bytes become the argument payload.
            var message = MakeMessageBlock(cmd, HoboTalk.Command.Types.CommandType.GetConfig, GetConfigCmd.Extensions.GetConfig);
            ArgumentBytes = message.ToByteArray();
            CommandBytes = InitializeCommandBytes();
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            try
            {
                CommandResponse cr = (CommandResponse)commandResponse;
                if (cr.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    var rData = ((CommandResponse)commandResponse).ResponseData;
                    if (rData == null)
                    {
                        _logger.Debug("HoboTalk GetConfig (Cellular) returned no data.");
                        cr.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                        return false;
                    }
                    // Byte 0 is the response number and byte 1 the more-data flag. A frame shorter
                    // than two bytes throws here and is logged by the catch below.
                    ResponseNumber = rData[0];
                    AdditionalRead = rData[1] != 0;
                    // Strips the two header bytes. Example: a 62-byte frame queues 60 bytes, and a
                    // following 42-byte final frame adds 40, giving a _totalLength of 100.
                    var data = new byte[rData.Length - 2];
                    Array.Copy(rData, 2, data, 0, rData.Length - 2);

                    _bufferQueue.Add(data);
                    _totalLength += data.Length;

                    if (!AdditionalRead)
                    {
                        // Joins the chunks in arrival order: with chunks of 60 and 40 bytes, the
                        // second is copied at offset 60 of the 100-byte buffer.
                        byte[] buff = new byte[_totalLength];

                        int ctr = 0;
                        foreach (var dt in _bufferQueue)
                        {
                            Array.Copy(dt, 0, buff, ctr, dt.Length);
                            ctr += dt.Length;
                        }
                        ResponseData = buff;
                        _logger.Debug("Data From the command is " + BitConverter.ToString(ResponseData).Replace("-", ""));
                        ParseProtoBuff(buff);
                    }
                }
                else
                {
                    // Clears the flag so that a failed status ends the multi-frame sequence.
                    AdditionalRead = false;
                    _logger.Debug($"HoboTalk GetCellConfig returned status {cr.CommandStatus}");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed. The method returns false on every path, so
                // results are read from the properties.
                _logger.Error($"Error in HoboTalk get cell config: {ex.Message},\n{ex.StackTrace}");
            }
            return false;
        }

        public void ParseProtoBuff(byte[] buff)
        {
            // Converts the joined bytes into the message block; any entry other than a device or a
            // cell-modem module is ignored.
            var msgBlk = ByteToProtoBuff(buff);

            foreach (var config in msgBlk.Config)
            {
                var info = config.Info;
                var settings = config.Settings;

                if (info.ComponentType == ComponentType.Device)
                {
                    // It contains device info
                    HwVersion = info.ComponentHwVersion;
                    FwVersion = info.ComponentFwVersion;

                    // Host settings are read only when the device settings carry the device
                    // extension and a HobolinkConfig.
                    if (settings.HasExtension(DeviceSettings.Extensions.Device))
                    {
                        var devInfo = settings.GetExtension(DeviceSettings.Extensions.Device);
                        if (devInfo.HobolinkConfig != null)
                        {
                            HostUrl = devInfo.HobolinkConfig.HobolinkAddr;
                            TcpPort = (int)devInfo.HobolinkConfig.HobolinkTcpPort;
                            UdpPort = (int)devInfo.HobolinkConfig.HobolinkUdpPort;
                        }
                    }
                }
                else if (info.ComponentType == ComponentType.Module)
                {
                    // Only a cell-modem module supplies UID, APN and phone number; if several are
                    // present, the last one parsed wins.
                    var type = info.GetExtension(ModuleInfo.Extensions.Module).Type;
                    if (type == ModuleType.CellModem)
                    {
                        var cellConfig = settings.GetExtension(ModuleSettings.Extensions.Module).GetExtension(CellModemModuleSettings.Extensions.Cell);
                        UID = (int)config.Uid;
                        ProcessApnString(cellConfig.APN);
                        PhoneNumber = cellConfig.PhoneNumber;
                    }
                }
            }
        }

        public void ProcessApnString(string apn)
        {
            // Splits on ';' into settings. A setting with no '=' becomes the APN, and keys
            // containing "username" or "password" in any letter case set the credentials. Example:
            // "internet;UserName=user1;password=pw" gives APN "internet", UserName "user1" and
            // Password "pw".
            var apnList = apn.Split(';');
            foreach (var apnSetting in apnList)
            {
                var splitsetting = apnSetting.Split('=');
                // An empty APN string still yields one empty piece, so APN becomes empty; if
                // several pieces lack '=', the last one wins.
                if (splitsetting.Length == 1)
                {
                    APN = splitsetting[0];
                }
                else
                {
                    // Only the text between the first and second '=' is taken, so "password=a=b"
                    // yields "a". Keys that match neither word are skipped.
                    if (splitsetting[0].ToLower().Contains("username"))
                    {
                        UserName = splitsetting[1];
                    }
                    else if (splitsetting[0].ToLower().Contains("password"))
                    {
                        Password = splitsetting[1];
                    }
                }
            }
        }
    }
}
