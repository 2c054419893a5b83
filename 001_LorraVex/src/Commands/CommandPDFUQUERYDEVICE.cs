/*
 * Queries the device for its PDFU transfer parameters. It sends a one-byte request with
 * CommandTimeOut set to 20. The reply is parsed into packet size, device and memory types, and the
 * memory region's start, size and end.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// PDFUQUERYDEVICE command
    /// </summary>
    public class CommandPDFUQUERYDEVICE : BleCommand
	{
		/// <summary>
		/// Gets the bytesPerPacket
		/// </summary>
		public int BytesPerPacket { get; private set; }

		/// <summary>
		/// Gets the DeviceType
		/// </summary>
		public int DeviceType { get; private set; }

		/// <summary>
		/// Gets the MemoryType
		/// </summary>
		public int MemoryType { get; private set; }

		/// <summary>
		/// Gets the MemoryStartAddress
		/// </summary>
		public int MemoryStartAddress { get; private set; }

		/// <summary>
		/// Gets the MemorySizeOfRegion
		/// </summary>
		public int MemorySizeOfRegion { get; private set; }

		/// <summary>
		/// Gets the MemoryEndOfRegion
		/// </summary>
		public int MemoryEndOfRegion { get; private set; }

		public CommandPDFUQUERYDEVICE(ILogger logger) 
        : base(logger, SystemClusterIds.PDFU_CMD_QUERYDEVICE, 0)
        {
			CommandName = "CommandPDFUQUERYDEVICE";
			CommandBytes = InitializeCommandBytes(1, false);
			CommandBytes[0] = (byte)PDFUCommandType.PDFU_QUERYDEVICE_CMD;
			CommandTimeOut = 20;
		}

		public override bool ProcessCommandResults(ICommandResponse commandResponse)
		{
			var status = (commandResponse as CommandResponse).CommandStatus;
			if (status == STATUS_CODES.STATUS_OK)
			{
				// Offset 0 is skipped, and bytes 1 to 3 are single-byte fields. Offsets 4 and 8
				// hold four-byte values cast to int. MemoryEndOfRegion is read as one byte at
				// offset 12.
				BytesPerPacket = (commandResponse as CommandResponse).ResponseData.ConvertBytesToUInt8(offset: 1);
				DeviceType = (commandResponse as CommandResponse).ResponseData.ConvertBytesToUInt8(offset: 2);
				MemoryType = (commandResponse as CommandResponse).ResponseData.ConvertBytesToUInt8(offset: 3);
				MemoryStartAddress = (int)(commandResponse as CommandResponse).ResponseData.ConvertBytesToUInt32(offset: 4);
				MemorySizeOfRegion = (int)(commandResponse as CommandResponse).ResponseData.ConvertBytesToUInt32(offset: 8);
				MemoryEndOfRegion = (commandResponse as CommandResponse).ResponseData.ConvertBytesToUInt8(offset: 12);

				return true;
			}

			// A non-OK status leaves every property at its previous value.
			return false;
		}
	}
}
