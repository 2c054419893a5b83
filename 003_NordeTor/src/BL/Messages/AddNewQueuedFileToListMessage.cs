/*
 * Carries one readout file name, given to the constructor and still settable afterwards.
 */
using NordeTor.BL.Messages;

namespace NordeTor.BL.Messages
{
    public class AddNewQueuedFileToListMessage : NordeTorMessage
    {
        public string ReadoutFileName { get; set; }

        public AddNewQueuedFileToListMessage(string queuedUploadReadoutFileName)
        {
            ReadoutFileName = queuedUploadReadoutFileName;
        }
    }
}
