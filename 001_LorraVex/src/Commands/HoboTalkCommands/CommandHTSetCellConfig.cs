/*
 * Sends an APN setting for the cell modem module over HoboTalk. The constructor folds the APN,
 * user name and password into one APN string. It wraps that string as CellModemModuleSettings in a
 * config record for the given uid inside a SetConfig message block, and sends the block as the
 * argument. ProcessCommandResults marks the response failed when GetGpbCommandResponse rejects the
 * reply data, and exceptions are logged, not rethrown.
 */
using Google.Protobuf;
using LorraVex.Common;
using LorraVex.HoboTalk;
using LorraVex.Logs;

namespace LorraVex.Commands.HoboTalkCommands
{
    public class CommandHTSetCellConfig : HoboTalkUsbCommand
    {
        public string APN { get; private set; }

        public CommandHTSetCellConfig(ILogger logger, byte sourceAddress, string apn, string username, string password, int uid) : base(logger, 0x0B, 3)
        {
            _dataSizeNeeded = 20;

            CommandName = nameof(CommandHTSetCellConfig);
            DestinationAddress = 11;
            SourceAddress = sourceAddress;
            Command = HTCommand.GetHTDAT;
            APN = ApnString(apn, username, password);
            ResponseSource = 5; // When the response comes back it will be from the cell module

            var moduleConfig = new CellModemModuleSettings {APN = APN};

            var cfgCmd = new SetConfigCmd();

            var block = MakeMessageBlock(cfgCmd, HoboTalk.Command.Types.CommandType.SetConfig, SetConfigCmd.Extensions.SetConfig);

            block.Config.Add(MakeConfigRecord(uid, moduleConfig, CellModemModuleSettings.Extensions.Cell));

            // The block is written to the debug log only when no password was given. Otherwise the
            // log shows <redacted>, since the APN string would carry the password.
            _logger.Debug($"ProtoCommand input {CommandName}=>{(string.IsNullOrEmpty(password) ? GetFormattedMessage(block) : "<redacted>")}");

            ArgumentBytes = block.ToByteArray();

            CommandBytes = InitializeCommandBytes();
        }

        /// <summary>
        /// A null apn throws. If either the user name or the password is null or empty, the bare
        /// apn is returned; only when both are present are they appended. For example, apn x, user
        /// u and password p give x;username=u;password=p.
        /// </summary>
        private string ApnString(string apn, string username, string password)
        {
            if (apn == null)
            {
                throw new System.Exception("Cannot set APN to null"); //apn needs to be a valid string.  String.Empty is ok
            }
            
            //if we don't have the username and password, stop here.
            if (username == null || username == "")
            {
                return apn;
            }

            if (password == null || password == "")
            {
                return apn;
            }

            return $"{apn};username={username};password={password}";
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            var response = (CommandResponse)commandResponse;

            try
            {
                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    if (!GetGpbCommandResponse(response.ResponseData))
                    {
                        response.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                    }
                }
            }
            catch (System.Exception e)
            {
                _logger.Error("Error in HoboTalk set cell config: " + e.Message + ",\n" + e.StackTrace);
            }

            return false;
        }
    }
}
