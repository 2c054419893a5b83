/*
 * Carries either one picked file with an open flag or a list of export files, depending on which
 * constructor is used.
 */
using System.Collections.Generic;
using NordeTor.BL.Models;

namespace NordeTor.BL.Messages
{
    public class DataFilePickedMessage : NordeTorMessage
    {
        public FileData FileData { get; private set; }
        public List<FileData> ExportFiles { get; private set; }
        public bool ShouldOpenFile { get; private set; }

        public DataFilePickedMessage(FileData fileData, bool shouldOpenFile)
        {
            FileData = fileData;
            ShouldOpenFile = shouldOpenFile;
        }

        /// <summary>
        /// Leaves FileData null and ShouldOpenFile false, so handlers must check which member is
        /// set.
        /// </summary>
        public DataFilePickedMessage(List<FileData> fileData)
        {
            ExportFiles = fileData;
        }
    }
}
