/*
 * Requests a value over HoboTalk with the OSERmultiread command. On an OK reply it decodes the
 * response as a protobuf message block and stores the DFP from the block's first command response
 * in Dfp.
 */
using LorraVex.Common;
using LorraVex.Common.Utilities;
using LorraVex.HoboTalk;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands.HoboTalkCommands
{
    [ReviewLater("Check if ArgumentBytes needs to be set or not. As Command is getting set and argument is also same as that.")]
    public class CommandHTGetDFP : HoboTalkUsbCommand
    {
        /// <summary>
        /// Stays 0 until a reply that carries a DFP value is processed.
        /// </summary>
        public uint Dfp { get; private set; }

        public CommandHTGetDFP(ILogger logger, byte sourceAddress) : base(logger, 0x0D, 8)
        {
            CommandName = nameof(CommandHTGetDFP);
            DestinationAddress = 13;
            SourceAddress = sourceAddress;
            Command = HTCommand.OSERmultiread;

            CommandBytes = InitializeCommandBytes();
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            var response = (CommandResponse)commandResponse;
            try
            {
                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    var block = ByteToProtoBuff(response.ResponseData);

                    // Dfp keeps its previous value unless the first response carries GetDfpResp
                    // with HasDfp set. An empty CmdResponse list throws here, and the catch only
                    // logs it.
                    if (block.CmdResponse[0].GetDfpResp != null && block.CmdResponse[0].GetDfpResp.HasDfp)
                    {
                        Dfp = block.CmdResponse[0].GetDfpResp.Dfp;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Error processing command results for {CommandName}. \n{e}");
            }

            return false;
        }
    }
}
