/*
 * Sends the single PDFU program-complete command byte at index 0, built with
 * InitializeCommandBytes(1, false).
 */
using LorraVex.Common;
using LorraVex.Logs;

namespace LorraVex.Commands
{
    /// <summary>
    /// PDFUPROGCOMPLETE command
    /// </summary>
    public class CommandPDFUPROGCOMPLETE : BleCommand
	{
        public CommandPDFUPROGCOMPLETE(ILogger logger)
        : base(logger, SystemClusterIds.PDFU_IAPCMDS, (int)PDFUCommands.PDFU_CMD_PROGRAMCOMPLETE)
		{
			CommandName = "CommandPDFUPROGCOMPLETE";
			CommandBytes = InitializeCommandBytes(1, false);
			CommandBytes[0] = CommandByte;
		}

		/// <summary>
		/// Returns true whatever status the device reported.
		/// </summary>
		public override bool ProcessCommandResults(ICommandResponse commandResponse)
		{
			var status = (commandResponse as CommandResponse).CommandStatus;

			return true;
		}
	}
}
