using System;
using LorraVex.Common;
using LorraVex.Devices;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Message containing the result of a data file import.
    /// </summary>
    public class FileImportResultMessage : LorraVexMessege
    {
        /// <summary>
        /// Represents the result of the data file import.
        /// </summary>
        public FileImportResult Result { get; set; }
    }

    /// <summary>
    /// Message to show future date dialog
    /// </summary>
    public class FutureDateLoggedMessage : LorraVexMessege
    {
        /// <summary>
        /// Device received from an external source
        /// </summary>
        public IDevice?Device { get; private set; }

        /// <summary>
        /// Future date of the device
        /// </summary>
        public DateTime FutureDateTime { get; private set; }

        /// <summary>
        /// Boolean value determining if it's old Hobo device
        /// </summary>
        public bool IsEvent { get; private set; }

        /// <summary>
        /// File uploaded from any source
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Constructor for future date message
        /// </summary>
        /// <param name="device"></param>
        /// <param name="futureDateTime"></param>
        /// <param name="isEvent"></param>
        /// <param name="fileName"></param>
        public FutureDateLoggedMessage(IDevice?device, DateTime futureDateTime, string fileName, bool isEvent = false)
        {
            // The device may be null, for example when the date comes from an imported file, which
            // is identified by the file name instead.
            Device = device;
            FutureDateTime = futureDateTime;
            FileName = fileName;
            IsEvent = isEvent;
        }
    }

    /// <summary>
    /// Message containing helps navigate to go back to graph page.
    /// </summary>
    public class GraphUpdatedMessage : LorraVexMessege
    { }

    /// <summary>
    /// Message containing the read file status updated message.
    /// </summary>
    public class ReadFileStatusMessage : LorraVexMessege
    {
        /// <summary>
        /// Percentage of anonymous file processed.
        /// </summary>

        public float Percentage { get; set; }
        /// <summary>
        /// File processing status.
        /// </summary>
        public ReadoutFileStatus ReadFilestatus { get; set; }
    }

}
