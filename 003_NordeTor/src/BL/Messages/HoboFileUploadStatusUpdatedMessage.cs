/*
 * Pairs a file name, fixed at construction, with a HoboFileInfoModel that keeps a public setter
 * and may be replaced after construction.
 */
using NordeTor.UI.Models.Database;

namespace NordeTor.BL.Messages
{
    public class HoboFileUploadStatusUpdatedMessage : NordeTorMessage
    {
        public string HOBOFileName { get; private set; }
        public HoboFileInfoModel UpdatedStausFile { get; set; }

        public HoboFileUploadStatusUpdatedMessage(string hoboFileName, HoboFileInfoModel updatedStausFile)
        {
            HOBOFileName = hoboFileName;
            UpdatedStausFile = updatedStausFile;
        }
    }
}
